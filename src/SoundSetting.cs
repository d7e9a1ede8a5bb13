using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.UI;
using DarkTonic.MasterAudio;


/// <summary>
/// 声音设置管理器
/// </summary>
public class SoundSetting : MonoBehaviour {

	/// <summary>
	/// The music.
	/// </summary>
	public Toggle music;
	/// <summary>
	/// The sound.
	/// </summary>
	public Toggle sound;

	/// <summary>
	/// The is setting open.
	/// </summary>
	private bool isSettingOpen;
	
	/// <summary>
	/// The additions the sound.
	/// </summary>
	private static List<AudioSource> additionSoundList = new List<AudioSource>();

	/// <summary>
	/// 额外的配乐（当停止），会收到播放效果
	/// </summary>
	private static List<AudioSource> additionSoundMuteInTimeFreezeList = new List<AudioSource>();

	/// <summary>
	/// The view additions the sound.
	/// </summary>
	private List<AudioSource> viewAdditionSoundList = new List<AudioSource>();
	/// <summary>
	/// The view additions the sound mute in time freeze list.
	/// </summary>
	private List<AudioSource> viewAdditionSoundMuteInTimeFreezeList = new List<AudioSource>();
	
	/// <summary>
	/// The additions the music.
	/// </summary>
	private static List<AudioSource> additionMusicList = new List<AudioSource>();

	/// <summary>
	/// The view additions the music.
	/// </summary>
	private List<AudioSource> viewAdditionMusicList = new List<AudioSource>();

	/// <summary>
	/// The pre not mute time freeze.
	/// </summary>
	private static bool preNotMuteTimeFreeze = false;
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start () {
		if (sound != null) {
			sound.isOn = !MixerMuted;
			sound.onValueChanged.AddListener(OnSound);
		}
		if (music != null) {
			music.isOn = !MusicMuted;
			music.onValueChanged.AddListener(OnMusic);
		}
		FreshStaticList ();
	}

	/// <summary>
	/// Frehs the static list.
	/// </summary>
	[ContextMenu("FreshStaticList")]
	public void FreshStaticList () {
		viewAdditionSoundList = additionSoundList;
		viewAdditionSoundMuteInTimeFreezeList = additionSoundMuteInTimeFreezeList;
		viewAdditionMusicList = additionMusicList;
	}

	/// <summary>
	/// TimeFreeze.
	/// </summary>
	public static bool TimeFreeze {
		get {
			// 通过TimeManager.scale来判断是否暂停
			return TimeManager.scale == 0;
		}
	}

	/// <summary>
	/// 检查是否有paused
	/// </summary>
	private void Update () {
		if (preNotMuteTimeFreeze != TimeFreeze && !MixerMuted){
			CheckTimeScaleAdditionMixerMuted();
		}
	}

	/// <summary>
	/// 检查TimeScaleAdditionMixerMuted
	/// </summary>
	public static void CheckTimeScaleAdditionMixerMuted () {
		if (!MixerMuted) {
			preNotMuteTimeFreeze = TimeFreeze;
			
			if (TimeFreeze) {
				ToggleMute(additionSoundMuteInTimeFreezeList, true);
			}
			else {
				ToggleMute(additionSoundMuteInTimeFreezeList, false);
			}
		}
	}

	/// <summary>
	/// Gets or sets a value indicating whether <see cref="SoundSetting"/> mixer muted.
	/// </summary>
	/// <value><c>true</c> if mixer muted; otherwise, <c>false</c>.</value>
	public static bool MixerMuted {
		get {
			return PersistentAudioSettings.MixerMuted == true;
		}
		set {
			PersistentAudioSettings.MixerMuted = value;

			ToggleMute(additionSoundList, value);
			if (value || !TimeFreeze){
				ToggleMute(additionSoundMuteInTimeFreezeList, value);
			}
		}
	}
	
	/// <summary>
	/// Additions the sound audio effect.
	/// </summary>
	/// <param name="audio">Audio.</param>
	/// <param name="muteInTimeFreeze">If set to <c>true</c> mute in time freeze.</param>
	public static void AdditionSoundAudio (AudioSource audio, bool muteInTimeFreeze) {
		if (muteInTimeFreeze) {
			AddToList (ref additionSoundMuteInTimeFreezeList, audio, MixerMuted);
		}
		else {
			AddToList (ref additionSoundList, audio, MixerMuted);
		}
	}
	
	/// <summary>
	/// Additions the sound audio.
	/// </summary>
	/// <param name="audios">Audios.</param>
	/// <param name="muteInTimeFreeze">If set to <c>true</c> mute in time freeze.</param>
	public static void AdditionSoundAudio (List<AudioSource> audios, bool muteInTimeFreeze) {
		if (muteInTimeFreeze) {
			AddToList (ref additionSoundMuteInTimeFreezeList, audios, MixerMuted);
		}
		else {
			AddToList (ref additionSoundList, audios, MixerMuted);
		}
	}

	/// <summary>
	/// Gets or sets a value indicating whether <see cref="SoundSetting"/> music muted.
	/// </summary>
	/// <value><c>true</c> if music muted; otherwise, <c>false</c>.</value>
	public static bool MusicMuted {
		get {
			return PersistentAudioSettings.MusicMuted == true;
		}
		set {
			PersistentAudioSettings.MusicMuted = value;
			
			ToggleMute(additionMusicList, MusicMuted);
			if (value) {
				MasterAudio.PauseAllPlaylists();
			}
			else {
				MasterAudio.ResumeAllPlaylists();
			}
		}
	}
	
	/// <summary>
	/// Additions the music audio.
	/// </summary>
	/// <param name="audio">Audio.</param>
	public static void AdditionMusicAudio (AudioSource audio) {
		AddToList(ref additionMusicList, audio, MusicMuted);
	}

	/// <summary>
	/// Additions the music audio.
	/// </summary>
	/// <param name="audios">Audios.</param>
	private static void AdditionMusicAudio (List<AudioSource> audios) {
		AddToList(ref additionMusicList, audios, MusicMuted);
	}

	/// <summary>
	/// Toggles the mute.
	/// </summary>
	/// <param name="list">List.</param>
	/// <param name="mute">If set to <c>true</c> mute.</param>
	private static void ToggleMute(List<AudioSource> list, bool mute) {

		RemoveNullElement (ref list);

		if (list.Count == 0) {
			return;
		}

		for (int i=0; i < list.Count; i++) {
			list[i].mute = mute;
		}
	}
	
	/// <summary>
	/// Adds to list.
	/// </summary>
	/// <param name="list">List.</param>
	/// <param name="item">Item.</param>
	/// <param name="mute">If set to <c>true</c> mute.</param>
	private static void AddToList (ref List<AudioSource> list, AudioSource item, bool mute) {

		RemoveNullElement (ref list);

		if (item != null && !list.Contains(item)) {
			list.Add(item);
			item.mute = mute;
		}
	}
	
	/// <summary>
	/// Adds to list.
	/// </summary>
	/// <param name="list">List.</param>
	/// <param name="items">Items.</param>
	/// <param name="mute">If set to <c>true</c> mute.</param>
	private static void AddToList(ref List<AudioSource> list, List<AudioSource> items, bool mute) {

		RemoveNullElement(ref list);

		for (int i=0; i < items.Count; i++) {
			if (items[i] != null && !list.Contains(items[i])) {
				list.Add (items[i]);
			}
		}

		ToggleMute (items, mute);
	}

	private static void RemoveNullElement (ref List<AudioSource> list) {
		if (list.Count == 0) {
			return;
		}

		for (int i=0; i < list.Count; i++) {
			if (list[i] == null) {
				list.RemoveAt(i);
				i--;
			}
		}
	}
	
	/// <summary>
	/// Ons the sound.
	/// </summary>
	/// <param name="ison">If set to <c>true</c> ison.</param>
	public void OnSound (bool ison) {
		MixerMuted = !ison;
	}

	/// <summary>
	/// Ons the music.
	/// </summary>
	/// <param name="ison">If set to <c>true</c> ison.</param>
	public void OnMusic (bool ison) {
		MusicMuted = !ison;
	}
	
	/// <summary>
	/// Ons the setting.
	/// </summary>
	public void OnSetting () {
		if (!isSettingOpen) {
			OnOpenSetting();
		}
		else {
			OnCloseSetting();
		}
	}

	/// <summary>
	/// Ons the open setting.
	/// </summary>
	private void OnOpenSetting () {
		isSettingOpen = true;
		UITween.ShowTween ("Setting");
	}
	
	/// <summary>
	/// Ons the close setting.
	/// </summary>
	public void OnCloseSetting () {
		isSettingOpen = false;
		UITween.HideTween ("Setting");
	}
}

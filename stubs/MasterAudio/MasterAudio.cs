// Stand-in for the MasterAudio add-on (audio device: plain stand-in; nothing is heard): what plays is kept and logged.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    /// <summary>
    /// No audio is played: each call only logs and records names, unlike MasterAudio, which plays
    /// the named sound group or playlist clip.
    /// </summary>
    public static class MasterAudio
    {
        public static readonly List<string> SoundsPlaying = new List<string>();
        public static string PlaylistPlaying, ClipPlaying;
        public static bool PlaylistsPaused;

        static MasterAudio()
        {
            Host.Resetting += () =>
            {
                SoundsPlaying.Clear();
                PlaylistPlaying = ClipPlaying = null;
                PlaylistsPaused = false;
            };
        }

        static void Log(string line)
        {
            Debug.Log("MasterAudio: " + line);
        }

        public static void PlaySound(string sound)
        {
            Log("PlaySound " + sound);
            SoundsPlaying.Add(sound);
        }

        public static void StopAllOfSound(string sound)
        {
            Log("StopAllOfSound " + sound);
            SoundsPlaying.RemoveAll(s => s == sound);
        }

        public static void StartPlaylist(string controller, string playlist)
        {
            Log("StartPlaylist " + controller + " " + playlist);
            PlaylistPlaying = playlist;
            ClipPlaying = null;
        }

        public static void TriggerPlaylistClip(string controller, string clip)
        {
            Log("TriggerPlaylistClip " + controller + " " + clip);
            ClipPlaying = clip;
        }

        public static void StopPlaylist(string controller)
        {
            Log("StopPlaylist " + controller);
            PlaylistPlaying = ClipPlaying = null;
        }

        public static void StopAllPlaylists()
        {
            Log("StopAllPlaylists");
            PlaylistPlaying = ClipPlaying = null;
        }

        public static void PauseAllPlaylists()
        {
            Log("PauseAllPlaylists");
            PlaylistsPaused = true;
        }

        public static void ResumeAllPlaylists()
        {
            Log("ResumeAllPlaylists");
            PlaylistsPaused = false;
        }
    }

    // The mute settings, kept in PlayerPrefs as ints (1 muted, 0 not, -1 never set).
    public static class PersistentAudioSettings
    {
        public static bool? MixerMuted
        {
            get { return Get("MA_MixerMuted"); }
            set { Set("MA_MixerMuted", value); }
        }

        public static bool? MusicMuted
        {
            get { return Get("MA_MusicMuted"); }
            set { Set("MA_MusicMuted", value); }
        }

        static bool? Get(string key)
        {
            int v = PlayerPrefs.GetInt(key, -1);
            return v < 0 ? (bool?)null : v == 1;
        }

        static void Set(string key, bool? value)
        {
            PlayerPrefs.SetInt(key, value == null ? -1 : value.Value ? 1 : 0);
        }
    }
}

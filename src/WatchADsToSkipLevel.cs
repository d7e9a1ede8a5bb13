/*
 * Hooks a RewardWatchAdButton so that a click starts a reward ad and a finished ad advances to the
 * next level.
 */
using UnityEngine;
/// <summary>
/// 选用：观看广告跳关
/// </summary>
public class WatchADsToSkipLevel : MonoBehaviour {
    public RewardWatchAdButton watchADToSkipLevel;
	// Use this for initialization
	void Start () 
    {
        if (watchADToSkipLevel != null)
        {
            // Plain assignment replaces any callback set earlier.
            watchADToSkipLevel.finishWatchAdAction = SuccessSkipLevel;
            watchADToSkipLevel.availableActionButton = OnClickWatchVideo;
        }
	}
    private void OnClickWatchVideo(RewardWatchAdButton target)
    {
        SDKManager.Instance().WatchRewardAd(target);
    }
    public void SuccessSkipLevel()
    {
        // If the next level has no data, the player is sent to the Cover scene. Otherwise that
        // level is unlocked, the level index moves on, and the current scene reloads with time
        // scale 1.
        if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel+1) == null)
        {
            Loading.LoadScene("Cover", "Loading");
        }
        else
        {
            Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1).isunlcok = true;
            Main.Sington().GetUserData().nowlevel += 1;

            TimeManager.scale = 1;
            Loading.LoadScene(Application.loadedLevelName, "Loading");
        }
    }
}

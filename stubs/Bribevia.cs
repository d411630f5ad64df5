// Stand-ins for the ad, sharing and games-service plug-ins, which are not rebuilt: each call says on
// standard output what it was asked, and nothing is shown or sent.
using UnityEngine;

public enum GameState { LEVEL_COMPLETE }

public class BribeviaAdsManager {
	public static readonly BribeviaAdsManager Instance = new BribeviaAdsManager();
	// The more-games overlay: never up unless the example or a test puts it up.
	public bool IsMoreGamesShowing;
	public void ShowRatePopup() => Debug.Log("BribeviaAdsManager.ShowRatePopup()");
	public void ShowAd(GameState state) => Debug.Log("BribeviaAdsManager.ShowAd(" + state + ")");
	public void ShowPopupAd(GameState state) => Debug.Log("BribeviaAdsManager.ShowPopupAd(" + state + ")");
	public void WhatsappShare(string text, string url) => Debug.Log("BribeviaAdsManager.WhatsappShare(" + text + ", " + url + ")");
	public void Share() => Debug.Log("BribeviaAdsManager.Share()");
}

public class BribeviaPGS {
	public static readonly BribeviaPGS Instance = new BribeviaPGS();
	public void UnlockAchievement(string id) => Debug.Log("BribeviaPGS.UnlockAchievement(" + id + ")");
	public void SubmitScore(long score) => Debug.Log("BribeviaPGS.SubmitScore(" + score + ")");
	public void ShowLeaderBoard() => Debug.Log("BribeviaPGS.ShowLeaderBoard()");
	public void ShowAchievements() => Debug.Log("BribeviaPGS.ShowAchievements()");
}

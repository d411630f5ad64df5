using UnityEngine;

// The games-service settings: the level achievements and whether the player is signed in.
public class GSConfig {
	public const string ACH_1 = "ACH_1", ACH_2 = "ACH_2", ACH_3 = "ACH_3", ACH_4 = "ACH_4", ACH_5 = "ACH_5";
	public const string ACH_6 = "ACH_6", ACH_7 = "ACH_7", ACH_8 = "ACH_8", ACH_9 = "ACH_9", ACH_10 = "ACH_10";
	public static bool isSignG;

	// Unlocks every level achievement that the stored progress has earned: ACH_n once level n+1 is unlocked.
	public static void checkAchievments() {
		string[] achievements = { ACH_1, ACH_2, ACH_3, ACH_4, ACH_5, ACH_6, ACH_7, ACH_8, ACH_9, ACH_10 };
		for (int n = 1; n <= achievements.Length; n++)
			if (PlayerPrefs.GetInt(gameEnum.LevelsUnlocked) >= n + 1)
				BribeviaPGS.Instance.UnlockAchievement(achievements[n - 1]);
	}
}

// The PlayerPrefs keys under which the game keeps its progress.
public class gameEnum {
	public const string Score = "Score";
	public const string LevelsUnlocked = "LevelsUnlocked";
}

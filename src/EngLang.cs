/// <summary>
/// English texts of the labels the scripts fill in.
/// </summary>
public static class EngLang
{
	public const string STR_LevelObtainNewEpisode1LabelText = "Episode 2 unlocked!";
	public const string STR_LevelObtainNewEpisode2LabelText = "Episode 3 unlocked!";
}

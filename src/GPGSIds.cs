/// <summary>
/// Holds compile-time string constants naming five achievements and one leaderboard; because they
/// are const, each value is copied into any code that uses it at build time.
/// </summary>
public static class GPGSIds
{
    public const string achievement_get_10_wins = "YOUR_ACHIEVEMENT_GET_10_WINS_ID";
    public const string leaderboard_leaderboard = "YOUR_LEADERBOARD_ID";
    public const string achievement_get_5_wins = "YOUR_ACHIEVEMENT_GET_5_WINS_ID";
    public const string achievement_welcome = "YOUR_ACHIEVEMENT_WELCOME_ID";
    public const string achievement_get_15_wins = "YOUR_ACHIEVEMENT_GET_15_WINS_ID";
    public const string achievement_get_20_wins = "YOUR_ACHIEVEMENT_GET_20_WINS_ID";
}

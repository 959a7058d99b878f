/// <summary>
/// Holds the leaderboard identifier for the popsicle sticks score as a compile-time constant.
/// </summary>
public static class GPGSIds {
    public const string leaderboard_popsicle_sticks_score = "LEADERBOARD_ID_PLACEHOLDER";
}

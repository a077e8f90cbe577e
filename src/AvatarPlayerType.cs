/// <summary>
/// Marks an avatar as belonging to the player or the challenger.
/// </summary>
public enum AvatarPlayerType
    {
        Player,
        Challenger
    }

/// <summary>
/// Bonus an avatar item grants: none, or to total score.
/// </summary>
public enum AvatarItemBonusType 
{
	None = 0,
	TotalScore = 1
}

/// <summary>
/// Card alignment, with Left as 0 and Right as 1.
/// </summary>
public enum CardJustification
{
    Left = 0,
    Right = 1
}

/// <summary>
/// Position of a piece within a card: left, middle, right or single.
/// </summary>
public enum CardPieceType 
{
    Left = 0,
    Middle = 1,
    Right = 2,
    Single = 3,
}

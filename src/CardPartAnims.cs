/// <summary>
/// Card-piece animation indices in blocks of four, each block ordered Left, Middle, Right, Single
/// to match CardPieceType values 0 to 3. Block start plus piece type gives the index, so
/// HighlightedRight is 4 + 2 = 6.
/// </summary>
public enum CardPartAnims
{
    IdleLeft = 0,
    IdleMiddle = 1,
    IdleRight = 2,
    IdleSingle = 3,

    HighlightedLeft = 4,
    HighlightedMiddle = 5,
    HighlightedRight = 6,
    HighlightedSingle = 7,

    InactiveLeft = 8,
    InactiveMiddle = 9,
    InactiveRight = 10,
    InactiveSingle = 11,

    InactiveHighlightedLeft = 12,
    InactiveHighlightedMiddle = 13,
    InactiveHighlightedRight = 14,
    InactiveHighlightedSingle = 15,

    CompletedLeft = 16,
    CompletedMiddle = 17,
    CompletedRight = 18,
    CompletedSingle = 19,

    FailLeft = 20,
    FailMiddle = 21,
    FailRight = 22,
    FailSingle = 23,

    LegendLeft = 24,
    LegendMiddle = 25,
    LegendRight = 26,
    LegendSingle = 27,

    InactiveLegendLeft = 28,
    InactiveLegendMiddle = 29,
    InactiveLegendRight = 30,
    InactiveLegendSingle = 31,

    EarlyLeft = 32,
    EarlyMiddle = 33,
    EarlyRight = 34,
    EarlySingle = 35,

    /// <summary>
    /// The two transition entries break the block pattern: they sit at 36 and 40, with no members
    /// at 37 to 39.
    /// </summary>
    RightToWrong = 36,
    RightToWrongLegend = 40
}

/// <summary>
/// Handler delegate for events that score one move iteration.
/// </summary>
public delegate void DLMoveItrScoreEventHandler(object sender, DLMoveItrScoreEventArgs args);

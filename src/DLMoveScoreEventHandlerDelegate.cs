/// <summary>
/// Handler delegate for move score events.
/// </summary>
public delegate void DLMoveScoreEventHandler(object sender, DLMoveScoreEventArgs args);

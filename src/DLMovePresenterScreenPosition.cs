/// <summary>
/// Presenter screen placement: on deck, transitioning in, or active.
/// </summary>
public enum DLMovePresenterScreenPosition
    {
        ON_DECK, TRANSITIONING_IN, ACTIVE
    }

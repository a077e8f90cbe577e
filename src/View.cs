/*
 * Contract for a view tied to a presenter, with reset and release calls.
 */
using UnityEngine;

public interface View {
    PresenterType GetPresenter<PresenterType>() where PresenterType: class, Presenter;
    Presenter Presenter { get; }
    void Reset();
    void Release();
}

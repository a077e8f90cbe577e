/*
 * Scene presenter for the "gameplay" camera, defaulting to GamePlayScreen. It adds a modal alert
 * presenter, which starts with NoModel after the base presenters and is unbound before the base
 * unbind. Bind does nothing.
 */
using UnityEngine;

public class LL2GamePlayScenePresenter : ScenePresenter<SimpleScreenSetModel, LL2GamePlaySceneView>
{
    public static readonly string ID = "gameplay"; // the id of the camera it manages
    public override string Id { get { return ID; } }

    public ModalAlertPresenter m_modalAlertPresenter;

    protected override Place DefaultPlace { get { return GamePlayScreen.PLACE; } }

    #region Implementation of IPresenter

    public override void
    Bind()
    {}

    public override void
    Unbind()
    {
        m_modalAlertPresenter.Unbind();
        base.Unbind();
    }

    protected override void
    GoWithPresentersTo(Place p)
    {
        base.GoWithPresentersTo(p);
        m_modalAlertPresenter.GoWith(NoModel.INSTANCE);
    }

    #endregion
}

/*
 * Loads two avatar body asset bundles from a local folder, male first and then female. A coroutine
 * records each request's progress and stops with a load failure at the first error. Each bundle's
 * main asset is taken as a GameObject and its AvatarBody component is stored. After both succeed,
 * it reports success and raises Complete. IsLoaded is fixed at true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#pragma warning disable 0067

public class FakeAssetDownloadModel : AbstractCoLoadableModel, AssetDownloadModel {
    private float m_progressPct;
    
    public event EventHandler Complete;
    public event EventHandler Progress;

    private string m_localAssetsPath = "/Users/devuser/project-trunk/LL2/AvatarBodies/ios/";

    #region AssetDownloadModel

    public override bool IsLoaded {
        get { return true; }
    }

    public float ProgressPct { get { return m_progressPct; } }

    public string DisplayName { get { return "Avatar Bodies"; } }

    public AvatarBody MaleBody { get; set; }

    public AvatarBody FemaleBody { get; set; }

    #endregion

    #region AbstractCoLoadableModel

    protected override IEnumerator DoLoadCoroutine() {
        Debug.Log("[" + Time.time + "] " + GetType() + "::DoLoadCoroutine()");
        // Progress restarts at 0 and then tracks only the request in flight, so it rises during
        // the male download and starts over with the female download's progress.
        m_progressPct = 0;
        
        // Load the male body
        WWW maleAsset = new WWW("file:" + m_localAssetsPath + "Male.unity3d");
        // Polls once per frame until the request finishes or reports an error; a non-null error
        // exits the loop early.
        while (!maleAsset.isDone && maleAsset.error == null) {
            m_progressPct = maleAsset.progress;
            yield return new WaitForEndOfFrame();
        }
        if (maleAsset.error != null) {
            Debug.LogError("[" + Time.time + "] " + GetType() + " error loading " + maleAsset.url + ", error=" + maleAsset.error);
            // Failure is reported through LoadFail and the coroutine ends, so the female bundle is
            // not loaded and Complete is not raised.
            LoadFail(ErrorType.FAIL, "Error loading asset url=" + maleAsset.url + ", error=" + maleAsset.error);
            yield break;
        }
        MaleBody = (maleAsset.assetBundle.mainAsset as GameObject).GetComponent<AvatarBody>();

        
        // Load the female body
        WWW femAsset = new WWW("file:" + m_localAssetsPath + "Female.unity3d");
        while (!femAsset.isDone && femAsset.error == null) {
            m_progressPct = femAsset.progress;
            yield return new WaitForEndOfFrame();
        }
        if (femAsset.error != null) {
            Debug.LogError("[" + Time.time + "] " + GetType() + " error loading " + femAsset.url + ", error=" + femAsset.error);
            LoadFail(ErrorType.FAIL, "Error loading asset url=" + femAsset.url + ", error=" + femAsset.error);
            yield break;
        }
        FemaleBody = (femAsset.assetBundle.mainAsset as GameObject).GetComponent<AvatarBody>();

        LoadSuccess();
        OnAllComplete();
    }

    protected override void DoUnload() {}
    #endregion

    /// <summary>
    /// Raises Complete only when a handler is subscribed, avoiding a call on a null delegate.
    /// </summary>
    protected void OnAllComplete() {
        if (Complete != null) {
            Complete(this, EventArgs.Empty);
        }
    }

    protected void OnProgress() {
        if (Progress != null) {
            Progress(this, EventArgs.Empty);
        }
    }

}

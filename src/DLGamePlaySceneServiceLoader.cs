/// <summary> 
/// Service Loader for Down Low's Game Scene. Provide functionality specific to Down Low 
/// </summary> 
public class DLGamePlaySceneServiceLoader : ServiceLoader { 
     
    #region Abstract ServiceLoader Impl 
     
    /// <summary>
    /// Keeps the base registrations and adds a scene-level factory for DLGamePlayModel.
    /// </summary>
    protected override void DoSetFactoryServiceRegistrations () { 
        base.DoSetFactoryServiceRegistrations (); 
        new FactoryServiceRegistration<DLGamePlayModel,DLGamePlayModel> ().SetServiceRegistration (this); 
    } 
     
    #endregion 
} 

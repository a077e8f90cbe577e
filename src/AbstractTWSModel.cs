/*
 * Loads a model from a single web-service request inside a coroutine. Subclasses supply the
 * request and read its successful response. The base checks server reachability first and reports
 * any failure to both the load state and the network-access model.
 */
using System.Collections;

using UnityEngine;

public abstract class AbstractTWSModel<LoadRequestType> : AbstractCoLoadableModel
  where LoadRequestType : ServiceRequest
{
  protected abstract LoadRequestType CreateLoadRequest();
  protected abstract void ProcessSuccessResponse(LoadRequestType req);
   
  protected AbstractTWSModel()
  {
  }
 
  protected override IEnumerator DoLoadCoroutine()
  {
    NetworkAccessModel networkAccess = NetworkAccessModel;
    
    ClearError();
    
    if (!networkAccess.CheckAndUpdateLLServerReachability())
    {
      LoadFail(ErrorType.NETWORK, "Unable to access quavovel service");
      yield break;
    }

    LoadRequestType req = CreateLoadRequest();

    yield return StartCoroutine(req.Execute(this));
    
    if (req.IsError)
    {
      networkAccess.UpdateForError(req.ErrorType);
      LoadFail(req.ErrorType, req.Error);
      yield break;
    }
    
    // Response data is applied before LoadSuccess, so anything reacting to success already sees
    // it. The network model is marked reachable only after a completed, error-free request.
    ProcessSuccessResponse(req);
    LoadSuccess(); 
    networkAccess.TWSReachable();
  }
  
  protected AccountModel AccountModel
  {
    get 
    { 
      return ServiceLocator.Get.GetService<AccountModel>(); 
    }
  }
  
  protected NetworkAccessModel NetworkAccessModel
  {
    get 
    { 
      return ServiceLocator.Get.GetService<NetworkAccessModel>(); 
    }
  }
  
}

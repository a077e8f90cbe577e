/*
 * Builds the server calls behind credit boosts. The abstract class is the contract the model
 * calls. The subclass names each server action, adds the parameters, runs the builder and wraps
 * the result in a CreditBoostRequest. That request parses the XML answer, and the caller still has
 * to execute it.
 */
using UnityEngine;

public abstract class CreditBoostService : MonoBehaviour
{
    public abstract CreditBoostRequest GetCreditBoost(string uuid);
    public abstract CreditBoostRequest PurcahseCreditBoost(string uuid);
    public abstract CreditBoostRequest SetCreditBoost(string uuid, int newValue);
    public abstract CreditBoostRequest GetMaxCreditBoost();
}

public class TWCreditBoostService : CreditBoostService
{
    private const string GET_CREDIT_BOOST = "getCreditBoost";
    private const string PURCHASE_CREDIT_BOOST = "purchaseCreditBoost";
    private const string SET_CREDIT_BOOST = "setCreditBoost";
    private const string GET_MAX_CREDIT_BOOST = "getMaxCreditBoost";

    public override CreditBoostRequest GetCreditBoost(string uuid)
    {
        TWRequestBuilder reqBuilder = new TWRequestBuilder(GET_CREDIT_BOOST).AddParam(TWParam.UUID, uuid);
        // The builder's result becomes the request's content, which the caller later runs with
        // Execute.
        return new CreditBoostRequest(reqBuilder.Execute());
    }

    public override CreditBoostRequest PurcahseCreditBoost(string uuid)
    {
        TWRequestBuilder reqBuilder = new TWRequestBuilder(PURCHASE_CREDIT_BOOST).AddParam(TWParam.UUID, uuid);
        return new CreditBoostRequest(reqBuilder.Execute());
    }

    public override CreditBoostRequest SetCreditBoost(string uuid, int newValue)
    {
        // Takes the UUID plus the new value as a second parameter.
        TWRequestBuilder reqBuilder = new TWRequestBuilder(SET_CREDIT_BOOST).AddParam(TWParam.UUID, uuid)
                                                                            .AddParam(TWParam.VALUE, newValue);
        return new CreditBoostRequest(reqBuilder.Execute());
    }

    public override CreditBoostRequest GetMaxCreditBoost()
    {
        // No parameters are added, so the maximum is requested without identifying the player.
        TWRequestBuilder reqBuilder = new TWRequestBuilder(GET_MAX_CREDIT_BOOST);
        return new CreditBoostRequest(reqBuilder.Execute());
    }
}

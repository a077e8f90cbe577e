/*
 * Silver star currency model that ties the generic currency model to TWSilverStarService and its
 * request type, adding nothing of its own.
 */
using UnityEngine;

public class TWMySilverStarsModel : GenericTWCurrencyModel<TWSilverStarService, MySilverStarsRequest, MySilverStarsRequest>, MySilverStarsModel {
}

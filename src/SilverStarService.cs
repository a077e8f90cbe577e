/*
 * Abstract component whose two methods fetch or add a player's silver stars, each returning a
 * MySilverStarsRequest for the reply.
 */
using UnityEngine;
using System;

public abstract class SilverStarService : MonoBehaviour, CurrencyService<MySilverStarsRequest, MySilverStarsRequest> {
  public abstract MySilverStarsRequest RequestMyQty(String uuid);
  public abstract MySilverStarsRequest AddQty(String uuid, int qty);
}

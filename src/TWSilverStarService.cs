/*
 * Looks up and adds silver stars through one getSetSilverStars endpoint, telling the two apart by
 * a TYPE parameter of "get" or "set". Adding also sends the amount under "stars". Each call runs
 * straight away and wraps the reply in MySilverStarsRequest for parsing.
 */
using UnityEngine;
using System;
using LitJson;

public class TWSilverStarService : SilverStarService {
  public static String GET_SET_SILVERSTARS = "getSetSilverStars";
  public static String PARAM_STARS = "stars";

  public override MySilverStarsRequest RequestMyQty(String uuid) {
    TWRequestBuilder builder =
        new TWRequestBuilder(GET_SET_SILVERSTARS)
        .AddParam(TWParam.TYPE, "get")
        .AddParam(TWParam.UUID, uuid);

    return new MySilverStarsRequest(builder.Execute());
  }

  public override MySilverStarsRequest AddQty(String uuid, int qty) {
    TWRequestBuilder builder =
        new TWRequestBuilder(GET_SET_SILVERSTARS)
        .AddParam(TWParam.TYPE, "set")
        .AddParam(PARAM_STARS, qty)
        .AddParam(TWParam.UUID, uuid);
    return new MySilverStarsRequest(builder.Execute());
  }
}

/*
 * Builds a setScoreXML service call with the player id, song id, difficulty and score, then runs
 * it straight away. The result is returned as a ScoreSubmissionRequest that parses the ranked
 * reply.
 */
using UnityEngine;
using System;

public class ScoreSubmissionService : MonoBehaviour {
  public static string SET_SCORE_XML = "setScoreXML";

  public ScoreSubmissionRequest SubmitScore(String uuid, String songId,
      int difficultyLevel, int score) {
    TWRequestBuilder builder = new TWRequestBuilder(SET_SCORE_XML)
      .AddParam(TWParam.UUID, uuid)
      .AddParam(TWParam.SONG_ID, songId)
      .AddParam(TWParam.CHART, difficultyLevel)
      .AddParam(TWParam.SCORE, score);
    return new ScoreSubmissionRequest(builder.Execute());
  }
}

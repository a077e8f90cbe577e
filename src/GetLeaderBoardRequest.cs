/*
 * Turns the leaderboard XML reply into a list of scores. A list mapper collects one
 * LeaderBoardScore per result element, filled field by field as its child elements close. Each
 * mapped score is then checked for a positive score and a player name. Scores never returns null.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetLeaderBoardRequest : TWMonoXmlObjectServiceRequest<List<LeaderBoardScore>> 
{
	private static string ELEM_RESULT = "result";
	private static string ELEM_RANK = "rank";
	private static string ELEM_UUID = "uuid";
	private static string ELEM_SCORE = "score";
	private static string ELEM_USER = "user";
	private static string ELEM_SCORE_DATE = "score_date";
	
	public GetLeaderBoardRequest(ServiceRequestContent req) : base(req)
	{
		// The item mapper handles each result element, the list mapper wraps it to gather all of
		// them, and SetMapper hands the pair to the base request.
		LeaderBoardScoreXmlObjectMapper scoreItemMapper = new LeaderBoardScoreXmlObjectMapper(ELEM_RESULT);
		GenericMonoXmlListMapper<LeaderBoardScore> scoreMapper = new GenericMonoXmlListMapper<LeaderBoardScore>(scoreItemMapper);

		SetMapper(scoreMapper);
	}
		
	public List<LeaderBoardScore> Scores
	{
		get 
		{
			 List<LeaderBoardScore> ret = MappedObject;
			// An absent mapped list becomes a fresh empty list, so callers can iterate without a
			// null check; each such call returns a new list.
			return ret != null ? ret : (new List<LeaderBoardScore>()); 
		}
	}
	
	internal class LeaderBoardScoreXmlObjectMapper : GenericMonoXmlObjectMapper<LeaderBoardScore>
	{
		public LeaderBoardScoreXmlObjectMapper(string elemName) : base(elemName)
		{
			
		}
		
		public override bool IsMappedObectValid(out string error)
		{
			// The base check runs first. After it, a null score, a score of zero or below (for
			// example a missing score element, which leaves the default 0), or a missing user name
			// fails with a message.
			if (!base.IsMappedObectValid(out error))
			{
				return false;
			}
			
			LeaderBoardScore score = CurMappedObject;
			
			if (score == null)
			{
				error = "Score is null";
				return false;		
			}
			else if (score.Score <= 0)
			{
				error = "Score must be positive";
				return false;		
			}
			else if (score.PlayerName == null)
			{
				error = "Score must have a player name";
				return false;						
			}
			
			error = null;
			return true;
		}
		
		protected override void DoSelfOnEndElement(string name)
		{
			// Child element names are matched one by one, and unrecognized ones are ignored.
			LeaderBoardScore score = CurMappedObject;
			
			if (name == ELEM_RANK)
			{
				score.Rank = TWUtils.ParseInt(GetElementContent(), 0);
			}
			else if (name == ELEM_SCORE) 
			{
				score.Score = TWUtils.ParseInt(GetElementContent(), 0);
			}
			else if (name == ELEM_UUID) 
			{
				score.UUID = GetElementContent();
			}
			else if (name == ELEM_USER)
			{
				score.PlayerName = GetElementContent();
			}
			else if (name == ELEM_SCORE_DATE) 
			{
				score.ScoreDate = TWUtils.ParseDateTime(GetElementContent(), System.DateTime.Now);
			}
		}
	}
}

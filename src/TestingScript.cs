/*
 * Debug behaviour that, on any active touch or a mouse click on the object, appends true to a test
 * list and logs the data and its JSON form with timestamps.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestingScript : MonoBehaviour {

	private TestData m_testData = new TestData();
	
	// Use this for initialization
	void Start () {
	
		
	}
	
	// Update is called once per frame
	void Update () {
	
		int activeTouchCount = 0;
		
		foreach(Touch t in Input.touches)
		{
			// Touches that ended or were canceled this frame don't count, so a held touch runs
			// DoIt every frame.
			if (t.phase != TouchPhase.Canceled && t.phase != TouchPhase.Ended)
			{
				activeTouchCount++;
			}
		}
		
		if(activeTouchCount>0)
		{
			DoIt ();
		}
	}
	
	void OnMouseDown()
	{
		DoIt ();
	}
	
	private void DoIt()
	{
		Debug.Log("["+Time.time+"] - Start");
		// The list grows by one on each call, so each logged JSON string is longer than the last.
		m_testData.BoolList.Add ( true );
		Debug.Log("["+Time.time+"] - "+m_testData.ToString());
		string s = JsonUtil.ToJsonObj( m_testData );
		Debug.Log("["+Time.time+"] - json : "+s);
	}
	
	public class TestData : JsonWriteable
	{
		public TestData()
		{
			BoolList = new List<bool>();
		}
		
		public int Data1
		{
			get;
			set;
		}
		
		public List<bool> BoolList
		{
			get;
			set;
		}
		
        /// <summary>
        /// Writes an object with Data1 and BoolList properties; the start and end calls must pair
        /// around them.
        /// </summary>
        public void WriteJson(LitJson.JsonWriter w)
        {
            w.WriteObjectStart();
            JsonUtil.WriteProp("Data1", Data1, w);
			JsonUtil.WriteProp("BoolList", BoolList, w);	
			w.WriteObjectEnd();
        }
	}
}

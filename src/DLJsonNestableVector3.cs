using LitJson;
using UnityEngine;

/// <summary>
/// A Vector3 that LitJson can read and write as a nested {x, y, z} object, e.g. a swipe spline
/// point.
/// </summary>
public class DLJsonNestableVector3 : JsonWriteable {
	public float x;
	public float y;
	public float z;

	public Vector3 ToV3() {
		return new Vector3(x, y, z);
	}

	public void WriteJson(JsonWriter w) {
		w.WriteObjectStart();
		JsonUtil.WriteProp("x", x, w);
		JsonUtil.WriteProp("y", y, w);
		JsonUtil.WriteProp("z", z, w);
		w.WriteObjectEnd();
	}
}

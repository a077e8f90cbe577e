using UnityEngine;

public class Attachment : MonoBehaviour
{
	public MeshFilter mesh;
	public string bonePath;

	// Use this for initialization
	void Start ()
	{
		// Clones the mesh, parents it under the bone at bonePath relative to this transform, and
		// offsets it by the bone position.
		MeshFilter groove = Instantiate(mesh) as MeshFilter;
		Transform bone = transform.Find(bonePath);
		groove.transform.parent = bone;
		groove.transform.position += bone.position;

		Debug.Log(string.Format("Attached '{0}' to '{1}' at '{2}'", groove.name, name, bone.name));
	}
}

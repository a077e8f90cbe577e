/*
 * On Start, clones the assigned mesh and parents it under the child bone found at bonePath,
 * offsetting it by the bone's world position, then logs the attachment.
 */
using UnityEngine;

public class Attachment : MonoBehaviour
{
	public MeshFilter mesh;
	public string bonePath;

	// Use this for initialization
	void Start ()
	{
		MeshFilter attachedMesh = Instantiate(mesh) as MeshFilter;
		Transform bone = transform.Find(bonePath);
		attachedMesh.transform.parent = bone;
		attachedMesh.transform.position += bone.position;

		Debug.Log(string.Format("Attached '{0}' to '{1}' at '{2}'", attachedMesh.name, name, bone.name));
	}
}

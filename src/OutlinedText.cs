/*
 * Draws outlined text with two child TextMesh objects named innerText and outlineText, and also
 * runs in edit mode. Awake finds them by name, copies the inspector text, size, anchor, alignment
 * and font to both, then gives each renderer its own material and color. The Text property keeps
 * both meshes showing the same string.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[ExecuteInEditMode]
public class OutlinedText : MonoBehaviour
{
    public string text;
    public float characterSize;
    public TextAnchor anchor;
    public TextAlignment alignment;
    public Font font;
    public Material innerMaterial;
    public Color innerColor;
    public Material outlineMaterial;
    public Color outlineColor;
	public bool updateInEditor;

    private TextMesh innerText;
    private TextMesh outlineText;

    /// <summary>
    /// Reading returns the inner mesh's text; writing sets both meshes so they stay aligned.
    /// </summary>
    public string Text { get { return innerText.text; } set { innerText.text = outlineText.text = value; } }

	void Awake()
	{
	    IEnumerable<TextMesh> tms = GetComponentsInChildren<TextMesh>();
        foreach (TextMesh tm in tms)
        {
            // Children with other names are ignored; both named children must exist, or
            // SetProperties hits a null reference.
            if (tm.name == "innerText")
                innerText = tm;
            else if (tm.name == "outlineText")
                outlineText = tm;
        }

        SetProperties();
	}

    private void SetProperties()
    {
        innerText.text = outlineText.text = text;
        innerText.characterSize = outlineText.characterSize = characterSize;
        innerText.anchor = outlineText.anchor = anchor;
        innerText.alignment = outlineText.alignment = alignment;
        innerText.font = outlineText.font = font;

        MeshRenderer innerMr = innerText.GetComponent<MeshRenderer>();

        innerMr.material = innerMaterial;
        innerMr.material.color = innerColor;

        MeshRenderer outlineMr = outlineText.GetComponent<MeshRenderer>();

        outlineMr.material = outlineMaterial;
        outlineMr.material.color = outlineColor;
    }
}

using System;
using UnityEngine;

public class StarsView : MonoBehaviour, IView
{
	/// <summary>
	/// The star renderers.
	/// </summary>
    public MeshRenderer[] starRenderers;

	/// <summary>
	/// The active material color.
	/// </summary>
    public Color activeMaterialColor = Color.white;
	
	/// <summary>
	/// The inactive material color.
	/// </summary>
    public Color inactiveMaterialColor = new Color(1,1,1,0.5f);
	
    private int _count = 0;
	/// <summary>
	/// Gets or sets the count.
	/// </summary>
	/// <value>
	/// The count.
	/// </value>
    public int Count
    {
        get
        {
            return _count;
        }
        set
        {
            // The count is held between 0 and the number of renderers, so both Count and Maximum
            // stay consistent with the star meshes.
            this._count = Mathf.Clamp(value, 0, this.starRenderers.Length);

            for (int i = 0; i < this.starRenderers.Length; i++)
            {
				// change the stars material color
                this.starRenderers[i].material.color = (i < this.Count) ? activeMaterialColor : inactiveMaterialColor;
            }
        }
    }
	
	public int Maximum {
		get
		{
			return this.starRenderers.Length;
		}
	}

    // Use this for initialization
    private void Awake()
    {
       this.Count = 0;
    }
}

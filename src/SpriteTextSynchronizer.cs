/*
 * Mirrors a source SpriteText onto the SpriteText on this object every LateUpdate. Anchor,
 * alignment and text are always copied. Character size and spacing are copied when syncSize is
 * set, and single-line max width when syncDynamicMaxWidth is set and both texts are
 * DynamicFontSizeSpriteText.
 */
using System;
using UnityEngine;

public class SpriteTextSynchronizer : MonoBehaviour
{
    public SpriteText sourceText;
    public bool syncSize;
    public bool syncDynamicMaxWidth;

    private SpriteText targetText;

    private void Awake()
    {
        targetText = GetComponent<SpriteText>();
        if(targetText==null)
        {
            Debug.LogError(String.Format("SpriteTextSynchronizer[{0}] - Missing SpriteText component.", name));
        }
    }

    /// <summary>
    /// LateUpdate runs after all Update calls, so changes the source made during this frame's
    /// Update are copied in the same frame.
    /// </summary>
    void LateUpdate()
    {
        // Anchor and alignment go through their setter methods, and only when they differ.
        if (targetText.Anchor != sourceText.Anchor)
        {
            targetText.SetAnchor(sourceText.Anchor);
        }

        if (targetText.alignment != sourceText.alignment)
        {
            targetText.SetAlignment(sourceText.alignment);
        }

        if (syncSize)
        {
            targetText.characterSize = sourceText.characterSize;
            targetText.characterSpacing = sourceText.characterSpacing;
        }

        if (syncDynamicMaxWidth)
        {
            DynamicFontSizeSpriteText src = sourceText as DynamicFontSizeSpriteText;
            DynamicFontSizeSpriteText tgt = targetText as DynamicFontSizeSpriteText;
            // The as casts give null for other SpriteText types, so the width sync is skipped for
            // them.
            if (src != null && tgt != null && tgt.MaxWidthSingleLine != src.MaxWidthSingleLine)
            {
                tgt.MaxWidthSingleLine = src.MaxWidthSingleLine;
            }
        }

        targetText.Text = sourceText.Text;
    }
}

using UnityEngine;

// Where the blocks rest, and how fits and creatures look.
[System.Serializable]
public class BlockFormatData
{
    // Slot k is the k-th block from the current one
    public BlockFormat[] blockFormats;
    public Color fittingHighlightColor;
    public float minimumCreatureScale;
    public float reduceCreatureScale;
}

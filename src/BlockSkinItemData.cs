using UnityEngine;

// The colours of one block.
[System.Serializable]
public class BlockSkinItemData
{
    public Color topColor;
    public Color sideColor;
}

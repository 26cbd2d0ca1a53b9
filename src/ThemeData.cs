using UnityEngine;

// A theme: how it is unlocked, its block skins and background colours.
[System.Serializable]
public class ThemeData
{
    public string ID;
    public int price;
    public PurchaseType purchaseType;
    // Owned by the player; set when the save is loaded
    [System.NonSerialized]
    public bool isAvailable;

    public BlockSkin[] blockSkins;
    public Color[] backgroundColors;

    [System.NonSerialized]
    private int blockSkinIndex;

    // The skin in use
    public BlockSkin BlockSkin
    {
        get { return blockSkins[blockSkinIndex]; }
    }

    public void NextBlockSkin()
    {
        blockSkinIndex++;
        if (blockSkinIndex >= blockSkins.Length)
        {
            blockSkinIndex = 0;
        }
    }

    public void Initialize()
    {
        blockSkinIndex = 0;
    }
}

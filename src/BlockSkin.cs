// The block colours of a theme, used by blocks in turn.
[System.Serializable]
public class BlockSkin
{
    public BlockSkinItemData[] blockSkinItemDatas;
}

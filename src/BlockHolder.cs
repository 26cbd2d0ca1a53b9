using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Keeps the blocks of a run in the order they were made, with a cursor on the falling one. Block k
/// from the current rests at local Y blockFormats[k].location.
/// </summary>
public class BlockHolder : MonoBehaviour
{
    public DataManager dataManager;
    public GameController gameController;
    public DefaultBlockHolder defaultBlockHolder;

    private List<Block> blocks = new List<Block>();
    private int cursor;
    private int skinIndex;

    // 떨어지는 블락
    public Block CurrentBlock
    {
        get { return GetBlockRelatively(0); }
    }

    // 받는 블락
    public Block NextBlock
    {
        get { return GetBlockRelatively(1); }
    }

    public float DistanceBetweenBlocks
    {
        get { return CurrentBlock.TopPosition - CurrentBlock.Height - NextBlock.TopPosition; }
    }

    private BlockFormat[] Formats
    {
        get { return dataManager.blockFormatData.blockFormats; }
    }

    // 이번 판에 만들어진 index 번째 블락 (0은 플레이어의 첫 블락)
    public Block GetBlock(int index)
    {
        return index >= 0 && index < blocks.Count ? blocks[index] : null;
    }

    public Block GetBlockRelatively(int offset)
    {
        return GetBlock(cursor + offset);
    }

    public void CreateHomeBlocks(ThemeData[] themes)
    {
        defaultBlockHolder.CreateBlocks(themes);
    }

    public void CreateInitialBlocks(ThemeData theme)
    {
        Clear();
        dataManager.MoveNextBlockSetData();

        AddBlock(dataManager.GetInitialBlock(), theme, Formats[0].location);
        for (int i = 1; i < Formats.Length; i++)
        {
            AddBlock(dataManager.GetBlock(), theme, Formats[i].location);
        }

        // The first block carries the player's creature and comes down from where home showed it.
        Block first = blocks[0];
        first.creature.MakeHappy();
        Block homeBlock = defaultBlockHolder.CurrentBlock;
        first.transform.position = homeBlock != null ? homeBlock.transform.position : new Vector3(0, Formats[0].location + 2f, 0);
    }

    public void CreateNextBlock(ThemeData theme)
    {
        AddBlock(dataManager.GetBlock(), theme, Formats[Formats.Length - 1].location);
    }

    private void AddBlock(Block block, ThemeData theme, float y)
    {
        block.transform.parent = transform;
        block.transform.localPosition = new Vector3(0, y, 0);

        BlockSkinItemData[] items = theme.BlockSkin.blockSkinItemDatas;
        block.ApplyBlockSkin(items[skinIndex++ % items.Length]);
        block.RotationRatio = dataManager.gamePlayData.NextBlockMovement();
        block.creature.MakeSad();
        blocks.Add(block);
    }

    // The old next block, now holding the seated one, becomes current and moves to y; the others
    // move up one slot.
    public void MoveToNext(float time, float y)
    {
        cursor++;
        CurrentBlock.transform.DOLocalMoveY(y, time).SetEase(Ease.InOutSine);
        for (int k = 1; GetBlockRelatively(k) != null; k++)
        {
            float location = Formats[Mathf.Min(k, Formats.Length - 1)].location;
            GetBlockRelatively(k).transform.DOLocalMoveY(location, time).SetEase(Ease.InOutSine);
        }
    }

    public void AddCursor()
    {
        cursor++;
    }

    // 이번 판의 블락을 모두 없앤다
    public void Clear()
    {
        // The creature holder rides on a block but belongs to the scene.
        foreach (CreatureHolder holder in GetComponentsInChildren<CreatureHolder>())
        {
            holder.transform.parent = null;
        }

        foreach (Block block in blocks)
        {
            // The player's creature left its block for the creature holder, so it goes on its own.
            if (block.creature != null && block.creature.transform.parent != block.transform)
            {
                Destroy(block.creature.gameObject);
            }
            // Seated blocks go with the block that holds them.
            if (block != null && block.transform.parent == transform)
            {
                Destroy(block.gameObject);
            }
        }

        blocks.Clear();
        cursor = 0;
        skinIndex = 0;
    }
}

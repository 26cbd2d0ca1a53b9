using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// The home carousel: one block per theme side by side, the shown one at the centre.
/// </summary>
public class DefaultBlockHolder : MonoBehaviour
{
    public DataManager dataManager;

    // 블락 사이 간격
    public float spacing = 3f;

    private List<Block> blocks = new List<Block>();

    public int Index { get; private set; }

    public Block CurrentBlock
    {
        get { return Index < blocks.Count ? blocks[Index] : null; }
    }

    void Update()
    {
        // 보이는 블락은 천천히 돈다
        if (CurrentBlock != null)
        {
            CurrentBlock.Rotation += 20f * Time.deltaTime;
        }
    }

    // Blocks copy the first prefab of the first set, skinned with each theme's first item; a locked
    // theme's creature is dark and carries a LockIcon.
    public void CreateBlocks(ThemeData[] themes)
    {
        DestroyBlocks();
        foreach (ThemeData theme in themes)
        {
            Block block = dataManager.blockSetDatas[0].GetInitialBlock();
            block.transform.parent = transform;
            block.transform.localPosition = Vector3.zero;
            block.ApplyBlockSkin(theme.BlockSkin.blockSkinItemDatas[0]);

            if (theme.isAvailable)
            {
                block.creature.MakeHappy();
            }
            else
            {
                block.creature.MakeSad();
                block.creature.color = Color.black;
                Transform lockIcon = new GameObject("LockIcon").transform;
                lockIcon.parent = block.creature.transform;
                lockIcon.localPosition = Vector3.zero;
            }
            blocks.Add(block);
        }
        Layout(0f, false);
    }

    public void MoveTo(int index)
    {
        Index = index;
        Layout(0.3f, false);
    }

    public void MoveToImmediately(int index)
    {
        Index = index;
        Layout(0f, false);
    }

    // 게임 시작: 보이는 블락 말고는 밖으로
    public void SpreadBlocks()
    {
        Layout(0.25f, true);
    }

    public void SpreadBlockByIndex(int index)
    {
        Index = index;
        Layout(0f, true);
    }

    public void GatherBlocks(float time)
    {
        Layout(time, false);
    }

    public void DestroyBlocks()
    {
        foreach (Block block in blocks)
        {
            if (block != null)
            {
                block.Destroy();
            }
        }
        blocks.Clear();
    }

    // Block i sits (i - Index) spacings from the centre; spread pushes the others four times as far.
    private void Layout(float time, bool spread)
    {
        for (int i = 0; i < blocks.Count; i++)
        {
            float x = (i - Index) * spacing * (spread ? 4f : 1f);
            Transform blockTransform = blocks[i].transform;
            if (time > 0f)
            {
                blockTransform.DOLocalMoveX(x, time).SetEase(Ease.InOutSine);
            }
            else
            {
                blockTransform.localPosition = new Vector3(x, blockTransform.localPosition.y, blockTransform.localPosition.z);
            }
        }
    }
}

// A set of block prefabs drawn in turn; the first is the one a run starts with.
[System.Serializable]
public class BlockSetData
{
    public Block[] blockSetPrefabs;

    // A copy of the first block of the set.
    public Block GetInitialBlock()
    {
        return UnityEngine.Object.Instantiate(blockSetPrefabs[0]);
    }

    // A copy of block i of the set.
    public Block GetBlock(int i)
    {
        return UnityEngine.Object.Instantiate(blockSetPrefabs[i]);
    }

    // Shuffles every block but the first.
    public void Reset()
    {
        for (int i = blockSetPrefabs.Length - 1; i > 1; i--)
        {
            int j = UnityEngine.Random.Range(1, i + 1);
            Block temp = blockSetPrefabs[i];
            blockSetPrefabs[i] = blockSetPrefabs[j];
            blockSetPrefabs[j] = temp;
        }
    }
}

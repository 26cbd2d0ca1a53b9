// One resting place of the stack.
[System.Serializable]
public class BlockFormat
{
    // Local Y of the block's top
    public float location;
}

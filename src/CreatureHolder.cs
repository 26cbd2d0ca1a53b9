using UnityEngine;

/// <summary>
/// Carries the run's creatures on top of the block that holds the stack.
/// </summary>
public class CreatureHolder : MonoBehaviour
{
    private Block target;

    public Block Target
    {
        get { return target; }
        set
        {
            target = value;
            transform.parent = target.transform;
            transform.localPosition = Vector3.zero;
        }
    }

    public void AddCreature(Creature creature)
    {
        creature.transform.parent = transform;
    }
}

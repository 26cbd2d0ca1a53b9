using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes the happy creatures of a run and keeps them in order of age: dynamic ones still move,
/// static ones are the old ones kept for show.
/// </summary>
public class CreatureManager : MonoBehaviour
{
    public Creature creaturePrefab;

    private List<Creature> dynamicCreatures = new List<Creature>();
    private List<Creature> staticCreatures = new List<Creature>();

    public int CreatureCount
    {
        get { return dynamicCreatures.Count + staticCreatures.Count; }
    }

    public int DynamicCreatureCount
    {
        get { return dynamicCreatures.Count; }
    }

    public Creature GenerateDynamicCreature()
    {
        Creature creature = Instantiate(creaturePrefab);
        dynamicCreatures.Add(creature);
        return creature;
    }

    // 가장 오래된 동적 크리쳐를 정적으로
    public void MakeStaticCreature()
    {
        if (dynamicCreatures.Count == 0)
        {
            return;
        }
        staticCreatures.Add(dynamicCreatures[0]);
        dynamicCreatures.RemoveAt(0);
    }

    // Destroys the oldest static creature, or the oldest dynamic one when none is static, so a
    // caller's loop on CreatureCount always ends.
    public void DestroyStaticCreature()
    {
        List<Creature> creatures = staticCreatures.Count > 0 ? staticCreatures : dynamicCreatures;
        if (creatures.Count == 0)
        {
            return;
        }
        Destroy(creatures[0].gameObject);
        creatures.RemoveAt(0);
    }

    // A block's own sad creature, replaced by a happy one when the block takes the stack.
    public void DestroySadCreature(Creature creature)
    {
        Destroy(creature.gameObject);
    }

    public void Clear()
    {
        foreach (Creature creature in dynamicCreatures)
        {
            Destroy(creature.gameObject);
        }
        foreach (Creature creature in staticCreatures)
        {
            Destroy(creature.gameObject);
        }
        dynamicCreatures.Clear();
        staticCreatures.Clear();
    }
}

/*
 * Sets only the local y of a transform, keeping local x and z.
 */
using UnityEngine;

public static class TransformExtension
{
    public static void SetLocalY(this Transform transform, float y)
    {
        Vector3 position = transform.localPosition;
        position.y = y;
        transform.localPosition = position;
    }
}

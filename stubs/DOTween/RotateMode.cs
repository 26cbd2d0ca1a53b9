// Stand-in for DOTween's RotateMode enum: how a rotation tween reads its end value.
namespace DG.Tweening
{
    public enum RotateMode
    {
        // Shortest way to the end angles.
        Fast,
        // Straight to the end angles, even past 360.
        FastBeyond360,
        // The end value is added to the current angles.
        WorldAxisAdd,
        LocalAxisAdd
    }
}

// Stand-in for DOTween's Tweener: one value tweened over time.
namespace DG.Tweening
{
    public abstract class Tweener : Tween
    {
        // Makes the target jump to the given value now and tween back to the value it had.
        internal abstract void ApplyFrom();
    }
}

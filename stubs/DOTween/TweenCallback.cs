// Stand-in for DOTween's TweenCallback delegate: a tween's complete or kill callback.
namespace DG.Tweening
{
    public delegate void TweenCallback();
}

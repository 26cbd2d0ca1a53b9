// Stand-in for DOTween's hidden runner: ticks the running tweens once a frame on scaled time.
using UnityEngine;

namespace DG.Tweening.Core
{
    internal class DOTweenComponent : MonoBehaviour
    {
        void LateUpdate()
        {
            TweenManager.Update(this, Time.deltaTime);
        }
    }
}

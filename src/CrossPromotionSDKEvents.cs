/*
 * Two callbacks pause and resume the game through the GameController singleton.
 */
using UnityEngine;

public class CrossPromotionSDKEvents : MonoBehaviour
{

    public void onStartCrosspromotion()
    {
        GameController.Instance.Pause();
    }

    public void onCloseCrosspromotion()
    {
        GameController.Instance.Resume();
    }
}

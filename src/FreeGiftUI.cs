using UnityEngine;

/// <summary>
/// The gift box that opens over the result screen; OnFreeGiftClicked sets its Alpha.
/// </summary>
public class FreeGiftUI : UIComponent
{
    public Animator animator;

    public void PlayAnimation()
    {
        animator.Play("Open");
    }
}

using UnityEngine;
using DG.Tweening;
using DraronexFramework.MVC;

/// <summary>
/// Base of every panel. Panels stay active and are shown or hidden through the canvas group's
/// alpha.
/// </summary>
public class UIComponent : MonoBehaviour
{
    public DataManager dataManager;
    public SoundEffector soundEffector;
    public CanvasGroup canvasGroup;

    /// <summary>
    /// Every panel starts hidden; its Show fades it in.
    /// </summary>
    public virtual void Start()
    {
        Alpha = 0;
    }

    public virtual void ResetText()
    {
    }

    public float Alpha
    {
        get { return canvasGroup.alpha; }
        set { canvasGroup.alpha = value; }
    }

    public void DispatchEvent(eDriven.Core.Events.Event evt)
    {
        CommandManager.DispatchEvent(evt);
    }

    public Tweener DoAlpha(float endValue, float duration)
    {
        return DOTweenShortcut.DoAlpha(this, endValue, duration);
    }
}

/*
 * Pause screen panel; Start only runs the shared UIComponent setup.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;

public class PauseUI : UIComponent {

    public override void Start () {
        base.Start ();
    }
}

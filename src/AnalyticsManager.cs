/*
 * Holds inspector references to the game controller and data manager, and its Awake does nothing.
 */
using UnityEngine;
using DraronexFramework.MVC;
using DG.Tweening;


public class AnalyticsManager : MonoBehaviour
{
	
	public GameController gameController;
    public DataManager dataManager;


    private void Awake()
    {
    }



}

using UnityEngine;
public class TelbetorPromo
{
	private static int showCount = 0;
	public static void RequestTelbetorPromo()
	{

		if (showCount != 0)
		{
			return;
		}
		showCount++;
#if UNITY_ANDROID 
		Debug.Log("Show Cross");
		TelbetorPromotionAndroid.Show();
#endif
	}


	public static void FetchTelbetorSquare()
	{
		

	}

	public static void OpenFaceBook()
	{
	}

	public static void OpenInstaGram()
	{

	}

	public static void ShowTelbetorSquare(float positionX, float positionY)
	{

	}

	public static void RemoveTelbetorSquare()
	{
		
	}

}

#if UNITY_ANDROID
class TelbetorPromotionAndroid
{
    public static void Show()
    {
        using (AndroidJavaClass Plugin = new AndroidJavaClass("com.telbetor.promotion.Unity3d.Unity3dHelper"))
        {
            Plugin.CallStatic("showPromotion");
        }
    }

}
#endif

/*
 * Applies the saved graphics quality. It scales the screen resolution to the quality's target
 * height and toggles the blower particles and the camera overlay. The first call records the
 * native resolution, which later calls scale from.
 */
using UnityEngine;
using eDriven.Core.Events;
using DraronexFramework.MVC;

public class OnQualityChanged : Command {

  public DataManager dataManager;
  public SnapFitCamera snapFitCamera;
  public SceneParticleGenerator sceneParticleGenerator;

  /// <summary>
  /// Native screen size, captured on the first Execute; zero means it has not been captured yet.
  /// </summary>
  private int originWidth;
  private int originHeight;

  public override void Execute(eDriven.Core.Events.Event evt)
  {
    if(originWidth == 0)
      {
        originWidth = Screen.width;
        originHeight = Screen.height;

        // At launch the processor frequency, not the stored value, decides the quality; a later
        // run applies the quality the player chose.
        if(SystemInfo.processorFrequency <= 1600)
          dataManager.playerData.quality = GameQuality.Lower;
        if(SystemInfo.processorFrequency > 1600)
          dataManager.playerData.quality = GameQuality.Medium;
      }

    Debug.Log("[Quality] Quality Setted to : " + dataManager.playerData.quality);

    // The resolution never goes above native size: a target height larger than the native height
    // keeps the native resolution.
    if(TargetHeight > originHeight)
      {
        Debug.Log("[Quality] Resolution Setted to " + originWidth + "x" + originHeight);
        Screen.SetResolution(originWidth, originHeight, true, 60);
      }
    else
      {
        Debug.Log("[Quality] Resolution Setted to " + TargetWidth + "x" + TargetHeight);
        Screen.SetResolution(TargetWidth, TargetHeight, true, 60);
      }
      
    sceneParticleGenerator.blower.gameObject.SetActive(dataManager.CurrentQualityData.emitBlowerParticle);
    snapFitCamera.cover.GetComponent<Renderer>().enabled = dataManager.CurrentQualityData.showOverlayImage;
  }

  /// <summary>
  /// Reads the static android.os.Build.VERSION.SDK_INT field through JNI, which gives the Android
  /// API level.
  /// </summary>
  public int GetAndroidSDKLevel()
  {
      System.IntPtr clazz = AndroidJNI.FindClass("android.os.Build$VERSION");
      System.IntPtr fieldID = AndroidJNI.GetStaticFieldID(clazz, "SDK_INT", "I");
      int apiLevel = AndroidJNI.GetStaticIntField(clazz, fieldID);
      return apiLevel;
  }

  /// <summary>
  /// Keeps the native aspect ratio. A native size of 1080x1920 with a target height of 1280 gives a
  /// ratio of about 0.667 and a width of about 720.
  /// </summary>
  public int TargetWidth
  {
    get
    {
      float screenRatio = (float)TargetHeight / originHeight;

      return (originWidth * screenRatio).ToInt();
    }
  }

  public int TargetHeight
  {
    get { return dataManager.CurrentQualityData.targetHeightResolution;} 
  }
}

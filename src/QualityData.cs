// Effects and limits of one graphics quality.
[System.Serializable]
public class QualityData
{
    public bool emitBlowerParticle;
    public bool emitFittingParticle;
    public bool showOverlayImage;
    public int maximumDisplayingBlockAmount;
    public int maximumDisplayingCreatureAmount;
    public int maximumDynamicCreatureAmount;
    public int targetHeightResolution;
}

// Active blocks rotate; inactive ones stand still.
public enum BlockStatus
{
    Active,
    Inactive
}

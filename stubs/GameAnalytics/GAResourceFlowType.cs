// Stand-in for the analytics SDK's resource flow enum: currency gained or spent.
namespace GameAnalyticsSDK
{
    public enum GAResourceFlowType
    {
        Undefined,
        Source,
        Sink
    }
}

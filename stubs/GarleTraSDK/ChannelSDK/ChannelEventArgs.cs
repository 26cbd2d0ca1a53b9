// Stand-in for the channel SDK's event arguments: the message an ad or store event carries.
using System;

namespace GarleTraSDK.ChannelSDK.Common
{
    public class ChannelEventArgs : EventArgs
    {
        public string Message { get; set; }
    }
}

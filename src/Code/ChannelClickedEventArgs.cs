/*
 * Event data that carries one channel identifier, set once by the constructor and read-only
 * afterwards.
 */
using System;

namespace TV4Home.WebInterface.UI.Code
{
    public class ChannelClickedEventArgs : EventArgs
    {
        public ChannelClickedEventArgs(int channelID)
        {
            this.ChannelID = channelID;
        }

        public int ChannelID { get; private set; }
    }
}

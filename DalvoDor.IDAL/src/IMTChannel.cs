/*
 * Abstract contract that returns strings for a channel given by string id, including navigation
 * text built with an image source.
 */
using DalvoDor.Model;


namespace DalvoDor.IDAL
{
    public abstract class IMTChannel
    {
        public abstract string ChannelNavigation(string channelID, string imgSrc);

        public abstract string GetPicNameFront(string channelID);

        public abstract string GetChannelCaseName(string channelID);
    }
}

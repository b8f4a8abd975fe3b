/*
 * Gives the update library a feed whose address is the current mirror's update URL, read again at
 * each call.
 */
using com.evralin.AppUpdate;
using com.evralin.AppUpdate.Configuration;
using GarmeRia.Classes;
using System;

namespace GarmeRia.Configuration
{
    public sealed class FeedSource : IFeedSource
    {
        public Feed GetNextFeed()
        {
            return new Feed(new Uri(Mirror.Instance.UpdateUrl));
        }
    }
}

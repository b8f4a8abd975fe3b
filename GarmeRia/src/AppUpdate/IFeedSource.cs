namespace com.evralin.AppUpdate
{
    public interface IFeedSource
    {
        /// <summary>
        /// The feed to read the next update from.
        /// </summary>
        Feed GetNextFeed();
    }
}

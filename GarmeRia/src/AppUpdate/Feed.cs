using System;

namespace com.evralin.AppUpdate
{
    /// <summary>
    /// Address of an update feed: an XML file such as
    /// &lt;feed version="1.2.0.0"&gt;&lt;file&gt;GarmeRia.exe&lt;/file&gt;&lt;/feed&gt;,
    /// whose files lie beside it.
    /// </summary>
    public class Feed
    {
        public Feed(Uri uri)
        {
            Uri = uri;
        }

        public Uri Uri { get; private set; }
    }
}

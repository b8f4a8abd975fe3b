/*
 * Immutable, serializable pair of two strings, Hash and Version; ToString prints both in full.
 */
using System;
using System.Runtime.Serialization;

namespace com.evralin.api.dordevo.punter.to.impl
{
    /// <summary>
    /// Signature of the client application: device hash and application version.
    /// </summary>
    [DataContract (Namespace="http://www.sportsbook.example/dordevo/punter")]
    [KnownType (typeof (Sign))]
    public class Sign : ISign
    {
        /// <summary>
        /// Neither value is checked; null or empty strings are stored as given.
        /// </summary>
        public Sign (String hash, String version)
        {
            Hash = hash;
            Version = version;
        }

#region ISign implementation

        [DataMember]
        public String Hash { get; private set; }

        [DataMember]
        public String Version { get; private set; }

#endregion

        public override String ToString ()
        {
            // Gives output such as Hash=..., Version=1.2.3, and a null value prints as empty.
            return string.Format ("{0}={1}, {2}={3}", "Hash", Hash, "Version", Version);
        }
    }
}

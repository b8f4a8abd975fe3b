/*
 * Wraps a single session hash string as a data contract, with constructors for an empty instance,
 * a copy of another IPunterSession, or a given hash.
 */
using System;
using System.Runtime.Serialization;

namespace com.evralin.api.dordevo.punter.to.impl
{
    [DataContract (Namespace="http://www.sportsbook.example/dordevo/punter")]
    [KnownType (typeof (PunterSession))]
    public class PunterSession : IPunterSession
    {
        public PunterSession()
        { }

        /// <summary>
        /// Reads Hash from source, so source must not be null.
        /// </summary>
        public PunterSession (IPunterSession source) : this (source.Hash)
        { }

        public PunterSession (String hash)
        {
            Hash = hash;
        }

#region IPunterSession implementation

        [DataMember]
        public String Hash { get; private set; }

#endregion

        public override String ToString ()
        {
            return string.Format ("{0}={1}", "Hash", Hash);
        }
    }
}

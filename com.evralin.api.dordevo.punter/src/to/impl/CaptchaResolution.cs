/*
 * Pairs a resolution string with a hash as a data contract; unlike Captcha, both setters are
 * public, so the values can be changed after construction.
 */
using System;
using System.Runtime.Serialization;

namespace com.evralin.api.dordevo.punter.to.impl
{
    [DataContract (Namespace="http://www.sportsbook.example/dordevo/punter")]
    [KnownType (typeof (CaptchaResolution))]
    public class CaptchaResolution : ICaptchaResolution
    {
        public CaptchaResolution()
        { }

        /// <summary>
        /// Copy constructor: source must not be null, as Hash and Resolution are read from it
        /// before the body runs.
        /// </summary>
        public CaptchaResolution (ICaptchaResolution source) : this (source.Hash, source.Resolution)
        { }

        public CaptchaResolution (String hash, String resolution)
        {
            Hash = hash;
            Resolution = resolution;
        }

#region ICaptchaResolution implementation

        [DataMember]
        public String Resolution { get; set; }

        [DataMember]
        public String Hash { get; set; }

#endregion

        public override String ToString ()
        {
            return string.Format ("{0}={1}, {2}={3}", "Resolution", Resolution, "Hash", Hash);
        }
    }
}

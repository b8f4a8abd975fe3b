/*
 * Carries a captcha as a hash and an image string, built from the two values, from another
 * ICaptcha, or empty for the serializer.
 */
using System;
using System.Runtime.Serialization;

namespace com.evralin.api.dordevo.punter.to.impl
{
    [DataContract (Namespace="http://www.sportsbook.example/dordevo/punter")]
    [KnownType (typeof (Captcha))]
    public class Captcha : ICaptcha
    {
        public Captcha()
        { }

        /// <summary>
        /// Copy constructor: source must not be null, because both of its properties are read
        /// before any body runs.
        /// </summary>
        public Captcha (ICaptcha source) : this (source.Hash, source.Image)
        { }

        public Captcha (String hash, String image)
        {
            Hash = hash;
            Image = image;
        }

#region ICaptcha implementation

        [DataMember]
        public String Hash { get; private set; }

        [DataMember]
        public String Image { get; private set; }

#endregion
        
        public override String ToString ()
        {
            return string.Format ("{0}={1}, {2}={3}", "Hash", Hash, "Image", Image);
        }
    }
}

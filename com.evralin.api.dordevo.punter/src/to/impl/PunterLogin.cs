/*
 * Carries login credentials plus an optional agent, token and captcha resolution as a data
 * contract. The copy constructor chains into the four-argument constructor, which chains into the
 * two-argument one; the copy constructor then sets Agent itself, since no constructor takes it.
 */
using System;
using System.Runtime.Serialization;

using com.evralin.api.dordevo.punter.Extensions;

namespace com.evralin.api.dordevo.punter.to.impl
{
    [DataContract (Namespace="http://www.sportsbook.example/dordevo/punter")]
    [KnownType (typeof (PunterLogin))]
    [KnownType (typeof (CaptchaResolution))]
    public class PunterLogin : IPunterLogin
    {
        /// <summary>
        /// Copy constructor.
        /// </summary>
        public PunterLogin (IPunterLogin source) : this (source.Login, source.Password, source.Token, source.CaptchaResolution)
        {
            // Agent is the only value not passed through the chained constructors, so it has to be
            // copied here.
            Agent = source.Agent;
        }

        public PunterLogin (String login, String password)
        {
            Login = login;
            Password = password;
        }

        public PunterLogin (String login, String password, String token, ICaptchaResolution captchaResolution) : this (login, password)
        {
            Token = token;
            CaptchaResolution = captchaResolution.SmartClone ();
        }

#region IPunterLogin implementation
        
        /// <summary>
        /// Deserialization fails when this member is missing; Password below is marked the same
        /// way.
        /// </summary>
        [DataMember (IsRequired=true)]
        public String Login { get; set; }

        [DataMember (IsRequired=true)]
        public String Password { get; set; }

        [DataMember]
        public String Agent { get; set; }

        [DataMember]
        public String Token { get; set; }

        [DataMember]
        public ICaptchaResolution CaptchaResolution { get; set; }
#endregion
        
        public override String ToString ()
        {
          // Password is shown as asterisks only; its value is never formatted.
          return  string.Format ("{0}={1}, {2}=*****, {3}={4}, {5}={6}, ", "Login", Login, "Password", "Agent", Agent, "Token", Token) +

          string.Format ("{0}={1}", "CaptchaResolution", CaptchaResolution);
        }
    }
}

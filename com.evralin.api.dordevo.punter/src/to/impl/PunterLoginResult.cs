/*
 * Reports the outcome of a login: a result code and description, plus a session, token, captcha
 * and user email. It is built from the values or from another IPunterLoginResult, passing session
 * and captcha through SmartClone, and Sucess is derived from Code rather than stored.
 */
using System;
using System.Runtime.Serialization;

using com.evralin.api.dordevo.punter.misc;
using com.evralin.api.dordevo.punter.Extensions;

namespace com.evralin.api.dordevo.punter.to.impl
{
    [DataContract (Namespace="http://www.sportsbook.example/dordevo/punter")]
    [KnownType (typeof (PunterLoginResult))]
    [KnownType (typeof (PunterSession))]
    [KnownType (typeof (PunterLoginResultCode))]
    [KnownType (typeof (Captcha))]
    public class PunterLoginResult : IPunterLoginResult
    {
        public PunterLoginResult (IPunterLoginResult source) : this (source.Code, source.Description, source.Session, source.Token, source.Captcha, source.UserEmail)
        { }

        public PunterLoginResult (PunterLoginResultCode code, String description, IPunterSession session, String token, ICaptcha captcha, String userEmail)
        {
            Code = code;
            Description = description;
            Session = session.SmartClone ();
            Token = token;
            Captcha = captcha.SmartClone ();
            UserEmail = userEmail;
        }

#region IPunterLoginResult implementation

        /// <summary>
        /// True only when Code equals PunterLoginResultCode.NONE; any other code makes it false. It
        /// has no DataMember attribute, so it is not serialized, and the receiving side computes it
        /// again from Code.
        /// </summary>
        public Boolean Sucess
        { 
            get
            {
                return PunterLoginResultCode.NONE.Equals (Code);
            }
        }

        /// <summary>
        /// IsRequired makes deserialization fail when the code is absent, so a received instance
        /// always has a code for Sucess to compare against.
        /// </summary>
        [DataMember (IsRequired=true)]
        public PunterLoginResultCode Code { get; private set; }

        [DataMember]
        public String Description { get; private set; }

        [DataMember]
        public IPunterSession Session { get; private set; }

        [DataMember]
        public String Token { get; private set; }

        [DataMember]
        public ICaptcha Captcha { get; private set; }

        [DataMember]
        public String UserEmail { get; private set; }
#endregion

        public override String ToString ()
        {
          return  string.Format ("{0}={1}, {2}={3}, {4}={5}, {6}={7}, ", "Sucess", Sucess, "Code", Code, "Description", Description, "Session", Session) + 

          string.Format ("{0}={1}, {2}={3}, {4}={5}", "Token", Token, "Captcha", Captcha, "UserEmail", UserEmail);
        }
    }
}

/*
 * Gathers the parts of a join request into one data contract: login, password, the detail,
 * address, settings and security parts, currency, referral and an ads signup part. Interface-typed
 * members are resolved on the wire through the KnownType list, and ToString builds a log line that
 * masks the password.
 */
using System;
using System.Runtime.Serialization;

using com.evralin.api.dordevo.punter.Extensions;

namespace com.evralin.api.dordevo.punter.to.impl
{
    /// <summary>
    /// These entries name the concrete classes the serializer may meet behind the interface-typed
    /// members; a new implementation used in one of them needs its own entry here.
    /// </summary>
    [DataContract (Namespace="http://www.sportsbook.example/dordevo/punter")]
    [KnownType (typeof (PunterDetails))]
    [KnownType (typeof (PunterAddress))]
    [KnownType (typeof (PunterSettings))]
    [KnownType (typeof (SecurityDetails))]
    [KnownType (typeof (ClientAdsSignupRequest))]
    public class JoinPunter : IJoinPunter
    {
        public JoinPunter()
        { }

        public JoinPunter (String login, String password, IPunterDetails details, IPunterAddress address, IPunterSettings settings, Int32? currencyId, ISecurityDetails securityDetails, String referral, IClientAdsSignupRequest adsSignupRequest)
        {
            Login = login;
            Password = password;
            Details = details;
            Address = address;
            Settings = settings;
            SecurityDetails  = securityDetails;
            CurrencyId = currencyId;
            Referral = referral;
            AdsSignupRequest = adsSignupRequest;
        }

#region IJoinPunter implementation

        [DataMember]
        public String Login { get; set; }

        [DataMember]
        public String Password { get; set; }

        [DataMember]
        public IPunterDetails Details { get; set; }

        [DataMember]
        public IPunterAddress Address { get; set; }

        [DataMember]
        public IPunterSettings Settings { get; set; }

        [DataMember]
        public ISecurityDetails SecurityDetails  { get; set; }

        /// <summary>
        /// Nullable, so it can be left without a value.
        /// </summary>
        [DataMember]
        public Int32? CurrencyId { get; set; }

        [DataMember]
        public String Referral { get; set; }

        [DataMember]
        public IClientAdsSignupRequest AdsSignupRequest { get; set; }

#endregion

        public override String ToString ()
        {     
          // The password value is never formatted, only its label followed by asterisks; the three
          // parts are joined, with the first two ending in a comma and space.
          return  string.Format ("{0}={1}, {2}=*****, {3}={4}, {5}={6}, ", "Login", Login, "Password", "Details", Details, "Address", Address) +

          string.Format ("{0}={1}, {2}={3}, {4}={5}, ", "Settings", Settings, "SecurityDetails", SecurityDetails, "CurrencyId", CurrencyId) + 

          string.Format ("{0}={1}", "Referral", Referral);
        }
    }
}

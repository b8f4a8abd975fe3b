/*
 * Carries two strings, Pref and Landing, as a data contract; with no parameterless constructor,
 * the serializer fills the private setters directly when reading it back.
 */
using System;
using System.Runtime.Serialization;

namespace com.evralin.api.dordevo.punter.to.impl
{
    [DataContract (Namespace="http://www.sportsbook.example/dordevo/punter")]
    public class ClientAdsSignupRequest : IClientAdsSignupRequest
    {
        public ClientAdsSignupRequest (String pref, String landing)
        {
            Pref = pref;
            Landing = landing;
        }

#region IClientAdsSignupRequest implementation

        [DataMember]
        public string Pref { get; private set; }

        [DataMember]
        public string Landing { get; private set; }

#endregion
    }
}

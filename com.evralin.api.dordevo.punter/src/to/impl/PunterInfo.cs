/*
 * Collects a punter's state, login and five nested records into one serializable object. The
 * KnownType list names the concrete classes the serializer may meet behind the interface-typed
 * members, so a new implementation used there needs its own entry. The copy constructor passes any
 * IPunterInfo's parts to the full constructor, which runs each nested part through SmartClone.
 */
using System;
using System.Runtime.Serialization;

using com.evralin.api.dordevo.punter.misc;
using com.evralin.api.dordevo.punter.Extensions;

namespace com.evralin.api.dordevo.punter.to.impl
{
    /// <summary>
    /// Punter state with details, account, address, settings and security details.
    /// </summary>
    [DataContract (Namespace="http://www.sportsbook.example/dordevo/punter")]
    [KnownType (typeof (PunterInfo))]
    [KnownType (typeof (PunterState))]
    [KnownType (typeof (PunterDetails))]
    [KnownType (typeof (PunterAccount))]
    [KnownType (typeof (PunterAddress))]
    [KnownType (typeof (PunterSettings))]
    [KnownType (typeof (SecurityDetails))]
    public class PunterInfo : IPunterInfo
    {
        /// <summary>
        /// A null source throws here. SmartClone is an extension method, so a null nested part is
        /// handed to it rather than failing at the call.
        /// </summary>
        public PunterInfo (IPunterInfo source) : this (source.State, source.Details, source.Account, source.Address, source.Settings, source.SecurityDetails, source.Login)
        { }

        public PunterInfo (PunterState state, IPunterDetails details, IPunterAccount account, IPunterAddress address, IPunterSettings settings, ISecurityDetails securityDetails, String login)
        {
            State = state;
            // The nested values are held as SmartClone copies, not the caller's objects.
            Details = details.SmartClone ();
            Account = account.SmartClone ();
            Address = address.SmartClone ();
            Settings = settings.SmartClone ();
            SecurityDetails = securityDetails.SmartClone ();
            Login = login;
        }

#region IPunterInfo implementation

        [DataMember]
        public PunterState State { get; private set; }

        [DataMember]
        public IPunterDetails Details { get; private set; }

        [DataMember]
        public IPunterAccount Account { get; private set; }

        [DataMember]
        public IPunterAddress Address { get; private set; }

        [DataMember]
        public IPunterSettings Settings { get; private set; }

        [DataMember]
        public ISecurityDetails SecurityDetails { get; private set; }

        [DataMember]
        public String Login { get; private set; }

#endregion

        public override String ToString ()
        {
            // Nested members print through their own ToString, so the output embeds each one's
            // field list, e.g. Account=Balance=..., Currency=...
            return string.Format ("{0}={1}, {2}={3}, {4}={5}, {6}={7}, ", "State", State, "Details", Details, "Account", Account, "Address", Address) +

            string.Format ("{0}={1}, {2}={3}, {4}={5}", "Settings", Settings, "SecurityDetails", SecurityDetails, "Login", Login);
        }
    }
}

/*
 * Immutable, serializable snapshot of a punter's account: balance, currency, registration date,
 * unsettled bets sum and pending withdraw sum. The copy constructor reads each member of any
 * IPunterAccount and forwards them to the full constructor. A new member must therefore be added
 * in both constructors and in ToString.
 */
using System;
using System.Runtime.Serialization;

using com.evralin.api.dordevo.common.currency;

namespace com.evralin.api.dordevo.punter.to.impl
{
    [DataContract (Namespace="http://www.sportsbook.example/dordevo/punter")]
    [KnownType (typeof (PunterAccount))]
    public class PunterAccount : IPunterAccount
    {
        /// <summary>
        /// A null source throws NullReferenceException, because its members are read before any
        /// constructor body runs.
        /// </summary>
        public PunterAccount (IPunterAccount source) : this (source.Balance, source.Currency, source.RegistrationDate, source.UnsettledBetsSum, source.PendingWithdrawSum)
        { }

        public PunterAccount (Decimal balance, ICurrency currency, DateTime registrationDate, Decimal unsettledBetsSum, Decimal pendingWithdrawSum)
        {
            Balance = balance;
            Currency = currency;
            RegistrationDate = registrationDate;
            UnsettledBetsSum = unsettledBetsSum;
            PendingWithdrawSum = pendingWithdrawSum;
        }

#region IPunterAccount implementation

        [DataMember]
        public Decimal Balance { get; private set; }

        [DataMember]
        public ICurrency Currency { get; private set; }

        [DataMember]
        public DateTime RegistrationDate { get; private set; }

        [DataMember]
        public Decimal UnsettledBetsSum { get; private set; }

        [DataMember]
        public Decimal PendingWithdrawSum { get; private set; }

#endregion

        public override String ToString ()
        {
            // Two Format calls joined by +. The trailing comma and space of the first one make the
            // join seamless, giving e.g. Balance=10.50, Currency=..., RegistrationDate=...,
            // UnsettledBetsSum=0, PendingWithdrawSum=0.
            return string.Format ("{0}={1}, {2}={3}, {4}={5}, ", "Balance", Balance, "Currency", Currency, "RegistrationDate", RegistrationDate) +

            string.Format ("{0}={1}, {2}={3}", "UnsettledBetsSum", UnsettledBetsSum, "PendingWithdrawSum", PendingWithdrawSum);
        }
    }
}

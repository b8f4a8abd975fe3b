using System;
using System.Runtime.Serialization;

namespace com.evralin.api.dordevo.punter.to.impl
{
    /// <summary>
    /// Data contract for one entry of a punter's session history; shares the punter namespace with
    /// the filter.
    /// </summary>
    [DataContract(Namespace = "http://www.bookmaker.example/dordevo/punter")]
    public class SessionHistoryReview : ISessionHistoryReview
    {
        /// <summary>
        /// Copy constructor used to turn any ISessionHistoryReview into this serializable type; a
        /// null source throws NullReferenceException.
        /// </summary>
        public SessionHistoryReview(ISessionHistoryReview source)
            : this(source.HostAddress, source.OpenTime, source.CloseTime)
        {
        }

        /// <summary>
        /// No check that closeTime is not before openTime, and hostAddress may be null.
        /// </summary>
        public SessionHistoryReview(string hostAddress, DateTime openTime, DateTime closeTime)
        {
            HostAddress = hostAddress;
            OpenTime = openTime;
            CloseTime = closeTime;
        }

        #region ISessionHistoryReview Members

        /// <summary>
        /// Сетевой адрес, с которого была открыта сессия
        /// </summary>
        [DataMember]
        public string HostAddress { get; private set; }

        /// <summary>
        /// Время открытия сессии
        /// </summary>
        [DataMember]
        public DateTime OpenTime { get; private set; }

        /// <summary>
        /// Время закрытия сессии
        /// </summary>
        [DataMember]
        public DateTime CloseTime { get; private set; }

        #endregion

        /// <summary>
        /// A string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            // A null HostAddress prints as an empty value.
            return string.Format("{0}={1}, {2}={3}, {4}={5}", "HostAddress", HostAddress, "OpenTime", OpenTime, "CloseTime", CloseTime);
        }
    }
}

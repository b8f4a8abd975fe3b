using System;
using System.Runtime.Serialization;

namespace com.evralin.api.dordevo.punter.to.impl
{
    /// <summary>
    /// Data contract for filtering session history; every bound is optional, and a null bound
    /// leaves that side of the range open. The namespace is part of the wire contract, so changing
    /// it breaks existing clients.
    /// </summary>
    [DataContract(Namespace = "http://www.bookmaker.example/dordevo/punter")]
    public class SessionHistoryFilter : ISessionHistoryFilter
    {
        /// <summary>
        /// Copy constructor that turns any ISessionHistoryFilter into this serializable type before
        /// it goes over the wire; a null source throws NullReferenceException.
        /// </summary>
        public SessionHistoryFilter(ISessionHistoryFilter source)
            : this(source.OpenTimeFrom, source.OpenTimeTo, source.CloseTimeFrom, source.CloseTimeTo)
        {

        }

        /// <summary>
        /// No ordering check is made, so a From later than its To is accepted as given.
        /// </summary>
        public SessionHistoryFilter(
            DateTime? openTimeFrom,
            DateTime? openTimeTo,
            DateTime? closeTimeFrom,
            DateTime? closeTimeTo)
        {
            OpenTimeFrom = openTimeFrom;
            OpenTimeTo = openTimeTo;
            CloseTimeFrom = closeTimeFrom;
            CloseTimeTo = closeTimeTo;
        }

        #region ISessionHistoryFilter Members

        /// <summary>
        /// Минимальное время открытия сессии включительно
        /// </summary>
        [DataMember]
        public DateTime? OpenTimeFrom { get; private set; }

        /// <summary>
        /// Максимальное время открытия сессии включительно
        /// </summary>
        [DataMember]
        public DateTime? OpenTimeTo { get; private set; }

        /// <summary>
        /// Минимальное время закрытия сессии включительно
        /// </summary>
        [DataMember]
        public DateTime? CloseTimeFrom { get; private set; }

        /// <summary>
        /// Максимальное время закрытия сессии включительно
        /// </summary>
        [DataMember]
        public DateTime? CloseTimeTo { get; private set; }

        #endregion

        /// <summary>
        /// A string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            // The output is built in two Format calls and the first ends in ", ", so all four
            // pairs come out joined by commas; null bounds print as empty values.
            return string.Format("{0}={1}, {2}={3}, {4}={5}, ", "OpenTimeFrom", OpenTimeFrom, "OpenTimeTo", OpenTimeTo, "CloseTimeFrom", CloseTimeFrom)
                   + string.Format("{0}={1}", "CloseTimeTo", CloseTimeTo);
        }
    }
}

/*
 * Immutable, serializable record of eleven punter preferences, among them mail and terms flags,
 * the language as both a code string and an ILocale, the odds format, the bet placing mode and a
 * time zone id. Its enum types are listed as KnownType so the serializer accepts them. The copy
 * constructor forwards every value from any IPunterSettings in the full constructor's order.
 */
using System;
using System.Runtime.Serialization;

using com.evralin.api.dordevo.common.misc.betting;
using com.evralin.api.dordevo.common.misc.oddsType;
using com.evralin.api.dordevo.common.misc.priceChangeNotificationViewType;
using com.evralin.cs.api.common.locale;

namespace com.evralin.api.dordevo.punter.to.impl
{
    [DataContract (Namespace="http://www.sportsbook.example/dordevo/punter")]
    [KnownType (typeof (PunterSettings))]
    [KnownType (typeof (OddsType))]
    [KnownType (typeof (BetPlacingMode))]
    [KnownType (typeof (PriceChangeNotificationViewType))]
    public class PunterSettings : IPunterSettings
    {
        /// <summary>
        /// There are eleven positional arguments, three of them Booleans and two Strings besides
        /// the ILocale, so a swapped pair still compiles. Keep this list in step with the full
        /// constructor.
        /// </summary>
        public PunterSettings (IPunterSettings source) : this (source.IsNoEmailCorrespondence, source.IsTermsAgreement, source.LanguageCode, source.Language, source.OddsType, source.BetPlacingMode,
            source.PriceChangeNotificationViewType, source.TimeZoneId, source.StandbyTimeoutMillis, source.ShowCurrentBalance, source.TimeOfCalculatedBetInOpenBetsSec)
        { }

        /// <summary>
        /// Every value is stored as given: there is no range check on the numeric values, and
        /// LanguageCode is never matched against Language.
        /// </summary>
        public PunterSettings (Boolean isNoEmailCorrespondence, Boolean isTermsAgreement, String languageCode, ILocale language, OddsType oddsType, BetPlacingMode betPlacingMode,
            PriceChangeNotificationViewType priceChangeNotificationViewType, String timeZoneId, Int64 standbyTimeoutMillis, Boolean showCurrentBalance, Int32 timeOfCalculatedBetInOpenBetsSec)
        {
            IsNoEmailCorrespondence = isNoEmailCorrespondence;
            IsTermsAgreement = isTermsAgreement;
            LanguageCode = languageCode;
            Language = language;
            OddsType = oddsType;
            BetPlacingMode = betPlacingMode;
            PriceChangeNotificationViewType = priceChangeNotificationViewType;
            TimeZoneId = timeZoneId;
            StandbyTimeoutMillis = standbyTimeoutMillis;
            ShowCurrentBalance = showCurrentBalance;
            TimeOfCalculatedBetInOpenBetsSec = timeOfCalculatedBetInOpenBetsSec;
        }

#region IPunterSettings implementation

        [DataMember]
        public Boolean IsNoEmailCorrespondence { get; private set; }

        [DataMember]
        public Boolean IsTermsAgreement { get; private set; }

        [DataMember]
        public String LanguageCode { get; private set; }

        [DataMember]
        public ILocale Language { get; private set; }

        /// <summary>
        /// When deserialized data lacks this member, it keeps the default 0, which is
        /// OddsType.NotSupported.
        /// </summary>
        [DataMember]
        public OddsType OddsType { get; private set; }

        [DataMember]
        public BetPlacingMode BetPlacingMode { get; private set; }

        [DataMember]
        public PriceChangeNotificationViewType PriceChangeNotificationViewType { get; private set; }

        [DataMember]
        public String TimeZoneId { get; private set; }

        [DataMember]
        public Int64 StandbyTimeoutMillis { get; private set; }

        [DataMember]
        public Boolean ShowCurrentBalance { get; private set; }

        [DataMember]
        public Int32 TimeOfCalculatedBetInOpenBetsSec { get; private set; }

#endregion

        public override String ToString ()
        {
            // Three Format calls joined by +, the first two ending in a comma and space so the
            // list reads as one. Enums print by member name, e.g. OddsType=Decimal, and Language
            // prints through the ILocale object's ToString.
            return string.Format ("{0}={1}, {2}={3}, {4}={5}, {6}={7}, ", "IsNoEmailCorrespondence", IsNoEmailCorrespondence, "IsTermsAgreement", IsTermsAgreement, "LanguageCode", LanguageCode, "Language", Language) +

            string.Format ("{0}={1}, {2}={3}, {4}={5}, {6}={7}, ", "OddsType", OddsType, "BetPlacingMode", BetPlacingMode, "PriceChangeNotificationViewType", PriceChangeNotificationViewType, "TimeZoneId", TimeZoneId) +

            string.Format ("{0}={1}, {2}={3}, {4}={5}", "StandbyTimeoutMillis", StandbyTimeoutMillis, "ShowCurrentBalance", ShowCurrentBalance, "TimeOfCalculatedBetInOpenBetsSec", TimeOfCalculatedBetInOpenBetsSec);
        }
    }
}

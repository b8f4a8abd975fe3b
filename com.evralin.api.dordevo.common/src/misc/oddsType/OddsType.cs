/*
 * Odds formats exchanged through data contracts. NotSupported is zero, the default for an unset
 * value, and the other numbers stay fixed on the wire.
 */
using System.Runtime.Serialization;

namespace com.evralin.api.dordevo.common.misc.oddsType {
	/// <summary>
	/// Формат котировок
	/// </summary>
	[DataContract(Namespace = "http://www.bookmaker.example/client/common")]
	public enum OddsType {
		[EnumMember]
		NotSupported = 0,
		[EnumMember]
		Decimal = 1,
		[EnumMember]
		Fractional = 2,
		[EnumMember]
		American = 3,
		[EnumMember]
		HongKong = 4,
		[EnumMember]
		Malay = 5,
		[EnumMember]
		Indonesian = 6,
	}
}

using System.Runtime.Serialization;

namespace com.evralin.api.dordevo.common.misc.priceChangeNotificationViewType {
	/// <summary>
	/// Вариант показа предупреждения об изменении коэффициента
	/// </summary>
	[DataContract(Namespace = "http://www.bookmaker.example/client/common")]
	public enum PriceChangeNotificationViewType {
		[EnumMember]
		NotSupported = 0,
		[EnumMember]
		Popup = 1,
		[EnumMember]
		Inline = 2,
	}
}

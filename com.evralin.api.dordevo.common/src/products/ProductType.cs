/*
 * Product kinds in data contracts; zero is NotSupported, so an unset or default value maps there.
 */
using System.Runtime.Serialization;

namespace com.evralin.api.dordevo.common.products {
	/// <summary>
	/// Продукт, доступный пользователю
	/// </summary>
	[DataContract(Namespace = "http://www.bookmaker.example/client/common")]
	public enum ProductType {
		[EnumMember]
		NotSupported = 0,
		[EnumMember]
		Sport = 1,
		[EnumMember]
		Live = 2,
		[EnumMember]
		Casino = 3,
	}
}

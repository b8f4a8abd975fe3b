/*
 * Data-contract enum whose three members are each marked EnumMember, so each can be serialized
 * across the service boundary.
 */
using System.Runtime.Serialization;

namespace com.evralin.api.dordevo.punter.misc {
	[DataContract(Namespace = "http://www.bookmaker.example/dordevo/punter")]
	public enum ChangePunterPasswordResult {
		[EnumMember]
		NotSupported,
		[EnumMember]
		Ok,
		[EnumMember]
		WrongPassword,
	}
}

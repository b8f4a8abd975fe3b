/*
 * Mutable data contract for IUserAccessInfo with its own XML namespace. Its serialized elements
 * therefore carry that namespace instead of the default one derived from the CLR namespace.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using com.evralin.api.dordevo.registration.to;

namespace com.evralin.api.dordevo.registration.to.impl {

	[DataContract(Namespace = "http://www.betting-service.example/client/registration")]
	public class UserAccessInfo : IUserAccessInfo {

		[DataMember]
		public string Hash { get; set; }

		[DataMember]
		public string Version { get; set; }

		[DataMember]
		public string Os { get; set; }

		[DataMember]
		public string LocaleCode { get; set; }

		[DataMember]
		public List<string> ScreenResolutions { get; set; }

		[DataMember]
		public Dictionary<string, string> Properties { get; set; }

	}

}

/*
 * Data contract for IUserAccessResult, filled only through its constructor. Private setters still
 * let the serializer restore the values on the receiving side.
 */
using System.Runtime.Serialization;

namespace com.evralin.api.dordevo.registration.to.impl {

	[DataContract]
	public class UserAccessResult : IUserAccessResult {

		public UserAccessResult(
			bool hasAccess,
			string casinoHash,
			string siteHash,
			string country
		) {
			HasAccess = hasAccess;
			CasinoHash = casinoHash;
			SiteHash = siteHash;
			Country = country;
		}

		[DataMember]
		public bool HasAccess { get; private set; }

		[DataMember]
		public string CasinoHash { get; private set; }

		[DataMember]
		public string SiteHash { get; private set; }

		[DataMember]
		public string Country { get; private set; }

		/// <summary>
		/// For example: "HasAccess: True, CasinoHash: a, SiteHash: b, Country: c".
		/// </summary>
		public override string ToString() {
			return $"HasAccess: { HasAccess }, CasinoHash: { CasinoHash }, SiteHash: { SiteHash }, Country: { Country }";
		}

	}
}

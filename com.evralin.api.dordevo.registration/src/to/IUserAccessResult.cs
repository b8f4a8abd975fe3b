/*
 * Access check result: an access flag, two hashes and a country.
 */
namespace com.evralin.api.dordevo.registration.to {

	public interface IUserAccessResult {

		bool HasAccess { get; }

		string CasinoHash { get; }

		string SiteHash { get; }

		string Country { get; }

	}
}

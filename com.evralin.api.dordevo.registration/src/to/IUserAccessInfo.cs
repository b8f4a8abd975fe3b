/*
 * Client details sent to CheckUserAccess2, including screen resolutions and free-form properties.
 */
using System.Collections.Generic;

namespace com.evralin.api.dordevo.registration.to {

	public interface IUserAccessInfo {
		string Hash {get;}
		string Version {get;}
		string Os {get;}
		string LocaleCode {get;}
		List<string> ScreenResolutions {get;}
		Dictionary<string, string> Properties {get;}
	}
}

/*
 * Elements whose access is checked per country by IsHaveAccessToElementFromCountry.
 */
using System.Runtime.Serialization;

namespace com.evralin.api.dordevo.registration.to.misc {

	[DataContract]
	public enum ElementsAccessedFromCountry {
		[EnumMember]
		LiverpoolLogo,
		[EnumMember]
		ManchesterUnitedLogo
	}
}

/*
 * Regular expression strings for checking and for changing a password.
 */
namespace com.evralin.api.dordevo.registration.to {

	public interface IPasswordValidationConfig {
		string CheckPasswordValidationRegExp { get; }
		string ChangePasswordValidationRegExp { get; }
	}
}

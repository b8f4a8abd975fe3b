/*
 * Serializable implementation of IPasswordValidationConfig holding the two regular expression
 * strings. Its copy constructor converts any implementation into this type.
 */
using System.Runtime.Serialization;

namespace com.evralin.api.dordevo.registration.to.impl {

	[DataContract]
	public class PasswordValidationConfig : IPasswordValidationConfig {

		/// <summary>
		/// A null source throws NullReferenceException when its properties are read.
		/// </summary>
		public PasswordValidationConfig(IPasswordValidationConfig source) : this(
			source.CheckPasswordValidationRegExp,
			source.ChangePasswordValidationRegExp
		) {
		}

		public PasswordValidationConfig(
			string checkPasswordValidationRegExp,
			string changePasswordValidationRegExp
		) {
			// Strings are stored as given; nothing here compiles or checks them as regular
			// expressions.
			CheckPasswordValidationRegExp = checkPasswordValidationRegExp;
			ChangePasswordValidationRegExp = changePasswordValidationRegExp;
		}

		[DataMember]
		public string CheckPasswordValidationRegExp { get; private set; }

		[DataMember]
		public string ChangePasswordValidationRegExp { get; private set; }

		public override string ToString() {
			return
				$"{ nameof(CheckPasswordValidationRegExp) }={ CheckPasswordValidationRegExp }, " +
				$"{ nameof(ChangePasswordValidationRegExp) }={ ChangePasswordValidationRegExp }";
		}

	}
}

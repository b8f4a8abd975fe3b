/*
 * Identity and contact details of the punter attached to a crash report.
 */
using System.Runtime.Serialization;

namespace com.evralin.api.dordevo.registration.to.crashreporting {

	[DataContract]
	public class PunterDetails {

		[DataMember]
		public long PunterId { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string Surname { get; set; }

		[DataMember]
		public string Email { get; set; }

		/// <summary>
		/// The returned text includes name and email, so anything that logs this object records
		/// them.
		/// </summary>
		public override string ToString() {
			return $"PunterId: { PunterId }, Name: { Name }, Surname: { Surname }, Email: { Email }";
		}

	}

}

/*
 * Root data contract for a crash report sent through SendCrashReport, bundling error, environment
 * and punter details with tags and free-form variables.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using com.evralin.api.dordevo.registration.to;

namespace com.evralin.api.dordevo.registration.to.crashreporting {

	[DataContract]
	public class CrashReport {

		[DataMember]
		public string OwnerCode { get; set; }

		[DataMember]
		public DateTime OccurredOn { get; set; }

		[DataMember]
		public string Version { get; set; }

		[DataMember]
		public string UserHash { get; set; }

		[DataMember]
		public string GroupingKey { get; set; }

		/// <summary>
		/// Nested causes travel inside ErrorDetails itself, so this one member carries the whole
		/// exception chain.
		/// </summary>
		[DataMember]
		public ErrorDetails Error { get; set; }

		[DataMember]
		public EnviromentDetails Environment { get; set; }

		[DataMember]
		public IList<string> Tags { get; set; }

		[DataMember]
		public Dictionary<string, string> Variables { get; set; }

		[DataMember]
		public PunterDetails Punter { get; set; }

	}
}

/*
 * Serializable description of an exception. It is recursive through InnerError and InnerErrors, so
 * a chain or tree of causes can be sent.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace com.evralin.api.dordevo.registration.to.crashreporting {

	[DataContract]
	public class ErrorDetails {

		[DataMember]
		public ErrorDetails InnerError { get; set; }

		[DataMember]
		public ErrorDetails[] InnerErrors { get; set; }

		[DataMember]
		public IDictionary<string, string> Data { get; set; }

		[DataMember]
		public string ClassName { get; set; }

		[DataMember]
		public string Message { get; set; }

		/// <summary>
		/// Frames are sent as structured entries rather than as one block of text.
		/// </summary>
		[DataMember]
		public ErrorStackTraceLineDetails[] StackTrace { get; set; }

	}
}

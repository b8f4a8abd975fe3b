/*
 * One stack frame of a reported error, kept as separate fields.
 */
using System.Runtime.Serialization;

namespace com.evralin.api.dordevo.registration.to.crashreporting {

	[DataContract]
	public class ErrorStackTraceLineDetails {

		[DataMember]
		public int LineNumber { get; set; }

		[DataMember]
		public string ClassName { get; set; }

		[DataMember]
		public string FileName { get; set; }

		[DataMember]
		public string MethodName { get; set; }

		/// <summary>
		/// Gives a one-line form for logs, for example "LineNumber: 12, ClassName: A, FileName:
		/// A.cs, MethodName: Run".
		/// </summary>
		public override string ToString() {
			return $"LineNumber: { LineNumber }, ClassName: { ClassName }, FileName: { FileName }, MethodName: { MethodName }";
		}

	}
}

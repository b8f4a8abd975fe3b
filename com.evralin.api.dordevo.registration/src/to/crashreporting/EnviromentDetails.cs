/*
 * Snapshot of machine and process state attached to a crash report, covering processor, OS, window
 * size, memory, disk space and locale.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace com.evralin.api.dordevo.registration.to.crashreporting {

	[DataContract]
	public class EnviromentDetails {

		[DataMember]
		public int ProcessorCount { get; set; }

		[DataMember]
		public string OsName { get; set; }

		[DataMember]
		public double WindowBoundsWidth { get; set; }

		[DataMember]
		public double WindowBoundsHeight { get; set; }

		[DataMember]
		public string Cpu { get; set; }

		[DataMember]
		public string Architecture { get; set; }

		/// <summary>
		/// Memory sizes use ulong, so values beyond the int and uint ranges fit without overflow.
		/// Units depend on whoever fills these fields.
		/// </summary>
		[DataMember]
		public ulong TotalVirtualMemory { get; set; }

		[DataMember]
		public ulong AvailableVirtualMemory { get; set; }

		[DataMember]
		public List<double> DiskSpaceFree { get; set; }

		[DataMember]
		public ulong TotalPhysicalMemory { get; set; }

		[DataMember]
		public ulong AvailablePhysicalMemory { get; set; }

		[DataMember]
		public double UtcOffset { get; set; }

		[DataMember]
		public string Locale { get; set; }
	}
}

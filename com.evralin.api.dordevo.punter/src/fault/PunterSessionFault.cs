/*
 * Data contract used as the declared fault of session-checked service operations; it carries one
 * serialized string, Hash.
 */
using System.Runtime.Serialization;

namespace com.evralin.api.dordevo.punter.fault
{
	[DataContract(Namespace = "http://www.bookmaker.example/dordevo/fault")]
	public class PunterSessionFault {
	    [DataMember]
		public string Hash;
		public PunterSessionFault() {}

        public PunterSessionFault(string hash) {
            Hash = hash;
        }
	}
}

/*
 * Holds error strings as a serializable data contract; Errors is the only member written to the
 * wire.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace com.evralin.api.dordevo.punter.to.impl
{
    [DataContract (Namespace="http://www.sportsbook.example/dordevo/punter")]
    public class AppDiagnostic : IAppDiagnostic
    {
        /// <summary>
        /// Stores the caller's collection reference itself rather than a copy, so later changes
        /// made by the caller show through Errors.
        /// </summary>
        public AppDiagnostic (ICollection<String> errors)
        {
            Errors = errors;
        }

#region IAppDiagnostic implementation

        [DataMember]
        public ICollection<String> Errors { get; set; }

#endregion

        public override String ToString ()
        {
            return string.Format ("{0}={1}", "Errors", Errors);
         }

        
    }
}

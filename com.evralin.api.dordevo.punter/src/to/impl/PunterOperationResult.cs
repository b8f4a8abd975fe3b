/*
 * Describes the outcome of a punter operation: punter info, status, error type, document errors
 * and a description. The constructors normalize the inputs. They pass punter info through
 * SmartClone and turn the document error collection into either an empty collection or a private
 * copy.
 */
using System;
using System.Runtime.Serialization;
using System.Linq;

using System.Collections.Generic;

using com.evralin.api.dordevo.punter.misc;
using com.evralin.api.dordevo.punter.Extensions;

namespace com.evralin.api.dordevo.punter.to.impl
{
    [DataContract (Namespace="http://www.sportsbook.example/dordevo/punter")]
    [KnownType (typeof (PunterInfo))]
    [KnownType (typeof (PunterOperationResultStatus))]
    [KnownType (typeof (PunterOperationResultErrorType))]
    [KnownType (typeof (DocumentErrorType))]
    public class PunterOperationResult : IPunterOperationResult
    {
        public PunterOperationResult (IPunterOperationResult source) : this (source.PunterInfo, source.Status, source.ErrorType, source.DocumentErrors, source.Description)
        { }

        public PunterOperationResult (IPunterInfo punterInfo, PunterOperationResultStatus status, PunterOperationResultErrorType errorType, ICollection<DocumentErrorType> documentErrors, String description)
        {
            PunterInfo = punterInfo.SmartClone ();
            Status = status;
            ErrorType = errorType;
            // Null or zero-count input becomes Enumerable.Empty, so DocumentErrors is not null
            // after construction. Otherwise a new List copies the items: for example, {A, B} gives
            // a separate list holding A and B, which later changes to the caller's collection do
            // not affect.
            DocumentErrors = (documentErrors == null || documentErrors.Count <= 0) ? (ICollection<DocumentErrorType>) Enumerable.Empty<DocumentErrorType> () : new List<DocumentErrorType> (documentErrors);
            Description = description;
        }

        [DataMember]
        public IPunterInfo PunterInfo { get; private set; }

        [DataMember]
        public PunterOperationResultStatus Status { get; private set; }

        [DataMember]
        public PunterOperationResultErrorType ErrorType { get; private set; }

        /// <summary>
        /// The serializer sets this member directly without running the constructor, so on a
        /// received instance the normalization above has not been applied.
        /// </summary>
        [DataMember]
        public ICollection<DocumentErrorType> DocumentErrors { get; private set; }

        [DataMember]
        public String Description { get; private set; }

        public override String ToString ()
        {
            return string.Format ("{0}={1}, {2}={3}, {4}={5}, ", "PunterInfo", PunterInfo, "Status", Status, "ErrorType", ErrorType) +
            string.Format ("{0}={1}, {2}={3}", "DocumentErrors", DocumentErrors, "Description", Description);                
        }
    }
}

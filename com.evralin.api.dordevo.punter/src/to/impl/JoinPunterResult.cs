/*
 * Bundles an operation result with a token string as a data contract, built either from another
 * IJoinPunterResult or from the two values.
 */
using System;
using System.Runtime.Serialization;

using com.evralin.api.dordevo.punter.Extensions;

namespace com.evralin.api.dordevo.punter.to.impl
{
    [DataContract (Namespace="http://www.sportsbook.example/dordevo/punter")]
    [KnownType (typeof (PunterOperationResult))]
    public class JoinPunterResult : IJoinPunterResult
    {
        public JoinPunterResult (IJoinPunterResult source) : this (source.OperationResult, source.Token)
        { }

        public JoinPunterResult (IPunterOperationResult operationResult, String token)
        {
            // The operation result goes through SmartClone from the Extensions namespace instead
            // of being stored directly; the token string is assigned as given.
            OperationResult = operationResult.SmartClone ();
            Token = token;
        }

        [DataMember]
        public IPunterOperationResult OperationResult { get; private set; }

        [DataMember]
        public String Token { get; private set; }

        public override String ToString ()
        {
            return string.Format ("{0}={1}, {2}={3}", "OperationResult", OperationResult, "Token", Token);
        }
    }
}

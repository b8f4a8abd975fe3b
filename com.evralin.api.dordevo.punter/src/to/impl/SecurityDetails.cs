/*
 * Holds a punter's web and call-centre security question and answer pairs for data contract
 * transfer. Unlike the other records here, all four properties have public setters, so the values
 * can change after construction.
 */
using System;
using System.Runtime.Serialization;

namespace com.evralin.api.dordevo.punter.to.impl
{
    /// <summary>
    /// Security questions and answers; the answers never appear in ToString.
    /// </summary>
    [DataContract (Namespace="http://www.sportsbook.example/dordevo/punter")]
    [KnownType (typeof (SecurityDetails))]
    public class SecurityDetails : ISecurityDetails
    {
        /// <summary>
        /// Arguments go in question-then-answer order, first for the web pair and then for the
        /// call-centre pair, matching the full constructor.
        /// </summary>
        public SecurityDetails (ISecurityDetails source) : this (source.WebQuestion, source.WebAnswer, source.CallCentreQuestion, source.CallCentreAnswer)
        { }

        public SecurityDetails (String webQuestion, String webAnswer, String callCentreQuestion, String callCentreAnswer)
        {
            WebQuestion = webQuestion;
            WebAnswer = webAnswer;
            CallCentreQuestion = callCentreQuestion;
            CallCentreAnswer = callCentreAnswer;
        }

#region ISecurityDetails implementation

        [DataMember]
        public String WebQuestion { get; set; }

        [DataMember]
        public String WebAnswer { get; set; }

        [DataMember]
        public String CallCentreQuestion { get; set; }

        [DataMember]
        public String CallCentreAnswer { get; set; }

#endregion

        /// <summary>
        /// Placeholders {2} and {5} take the answer labels, not their values, giving e.g.
        /// WebQuestion=Pet?, WebAnswer=*****, CallCentreQuestion=City?, CallCentreAnswer=*****.
        /// </summary>
        public override String ToString ()
        {
          // Both answers are masked, so log text never holds them.
          return string.Format ("{0}={1}, {2}=*****, {3}={4}, {5}=*****", "WebQuestion", WebQuestion, "WebAnswer", "CallCentreQuestion", CallCentreQuestion, "CallCentreAnswer");
        }
    }
}

/*
 * Holds an old and a new password in a data contract; ToString prints only labels and asterisks,
 * so neither password value reaches its text.
 */
using System.Runtime.Serialization;

namespace com.evralin.api.dordevo.punter.to.impl
{
    [DataContract (Namespace="http://www.sportsbook.example/dordevo/punter")]
    [KnownType (typeof (PasswordChanger))]
    public class PasswordChanger : IPasswordChanger
    {
        [DataMember]
        public string OldPassword { get; set; }

        [DataMember]
        public string NewPassword { get; set; }

        public override string ToString ()
        {
            return string.Format ("{0}=*****, {1}=*****", "OldPassword", "NewPassword");
        }
    }
}

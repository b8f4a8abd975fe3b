/*
 * Carries one action as a hash, an action type, a value and a table of named string variables.
 */
using System.Collections.Generic;

namespace GarmeRia.Classes
{
    public class ActionModel
    {
        public string Hash { get; set; }
        public string ActionType { get; set; }
        public string Value { get; set; }
        public Dictionary<string, string> Variables { get; set; }

        public ActionModel(string hash, string actionType, string value, Dictionary<string, string> variables)
        {
            Hash = hash;
            ActionType = actionType;
            Value = value;
            // A null table becomes an empty one, so Variables is not null right after
            // construction.
            Variables = variables ?? new Dictionary<string, string>();
        }
    }
}

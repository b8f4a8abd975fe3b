/*
 * Serializable name and value pair. Both are set only in the constructor, and the private setters
 * still let the data contract serializer fill them.
 */
using System;
using System.Runtime.Serialization;

namespace com.evralin.api.dordevo.common.Changes
{
    [DataContract (Namespace="http://www.bookmaker.example/dordevo/common")]
    public class ChangesItem : IChangesItem
    {
        public ChangesItem (String name, String value)
        {
            Name = name;
            Value = value;
        }

        [DataMember]
        public String Name { get; private set; }

        [DataMember]
        public String Value { get; private set; }
    }
}

/*
 * Serializable pairing of a ProductType with a name. It is fixed after construction, apart from
 * what deserialization writes.
 */
using System;
using System.Runtime.Serialization;

namespace com.evralin.api.dordevo.common.products.impl
{
    [DataContract (Namespace="http://www.bookmaker.example/dordevo/common")]
    public class Product
    {
        public Product (ProductType type, String name)
        {
            Type = type;
            Name = name;
        }

        [DataMember]
        public ProductType Type { get; private set; }

        [DataMember]
        public String Name { get; private set; }
    }
}

/*
 * Immutable, serializable postal address of a punter, with the country held as a numeric id. The
 * copy constructor forwards any IPunterAddress's values to the full one and yields a concrete type
 * listed for the serializer.
 */
using System;
using System.Runtime.Serialization;

namespace com.evralin.api.dordevo.punter.to.impl
{
    [DataContract (Namespace="http://www.sportsbook.example/dordevo/punter")]
    [KnownType (typeof (PunterAddress))]
    public class PunterAddress : IPunterAddress
    {
        /// <summary>
        /// A null source throws before the constructor body runs.
        /// </summary>
        public PunterAddress (IPunterAddress source) : this (source.AddressLine, source.City, source.CountryId, source.PostCode)
        { }

        public PunterAddress (String addressLine, String city, Int32 countryId, String postCode)
        {
            AddressLine = addressLine;
            City = city;
            CountryId = countryId;
            PostCode = postCode;
        }

#region IPunterAddress implementation

        [DataMember]
        public String AddressLine { get; private set; }

        [DataMember]
        public String City { get; private set; }

        [DataMember]
        public Int32 CountryId { get; private set; }

        [DataMember]
        public String PostCode { get; private set; }

#endregion

        public override String ToString ()
        {
            // Gives output such as AddressLine=..., City=..., CountryId=7, PostCode=...; a null
            // string prints as empty.
            return string.Format ("{0}={1}, {2}={3}, {4}={5}, ", "AddressLine", AddressLine, "City", City, "CountryId", CountryId) +

            string.Format ("{0}={1}", "PostCode", PostCode);
        }
    }
}

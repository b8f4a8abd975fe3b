/*
 * Immutable, serializable personal details of a punter: birth date, email, names, phone, title and
 * Chinese full name. The copy constructor takes every value from any IPunterDetails and forwards
 * it in the full constructor's parameter order. Since six of the parameters are strings, a swapped
 * pair still compiles.
 */
using System;
using System.Runtime.Serialization;

namespace com.evralin.api.dordevo.punter.to.impl
{
    [DataContract (Namespace="http://www.sportsbook.example/dordevo/punter")]
    [KnownType (typeof (PunterDetails))]
    public class PunterDetails : IPunterDetails
    {
        public PunterDetails (IPunterDetails source) : this (source.BirthDate, source.Email, source.FirstName, source.LastName, source.Phone, source.Title, source.ChineseFullName)
        { }

        /// <summary>
        /// All values are stored as given; no string is checked, trimmed or defaulted, and
        /// BirthDate keeps its DateTimeKind.
        /// </summary>
        public PunterDetails (DateTime birthDate, String email, String firstName, String lastName, String phone, String title, String chineseFullName)
        {
            BirthDate = birthDate;
            Email = email;
            FirstName = firstName;
            LastName = lastName;
            Phone = phone;
            Title = title;
            ChineseFullName = chineseFullName;
        }

#region IPunterDetails implementation

        [DataMember]
        public DateTime BirthDate { get; private set; }

        [DataMember]
        public String Email { get; private set; }

        [DataMember]
        public String FirstName { get; private set; }

        [DataMember]
        public String LastName { get; private set; }

        [DataMember]
        public String Phone { get; private set; }

        [DataMember]
        public String Title { get; private set; }

        [DataMember]
        public String ChineseFullName { get; private set; }

#endregion

        public override String ToString ()
        {
            // The first Format ends with a comma and space so the second continues the same list;
            // BirthDate prints in the current culture's date format.
            return string.Format ("{0}={1}, {2}={3}, {4}={5}, {6}={7}, ", "BirthDate", BirthDate, "Email", Email, "FirstName", FirstName, "LastName", LastName) +

            string.Format ("{0}={1}, {2}={3}, {4}={5}", "Phone", Phone, "Title", Title, "ChineseFullName", ChineseFullName);
        }
    }
}

/*
 * Prints, as indented XML, a login request and a registration written the way the punter service
 * contract sends them, then writes a login result and reads it back to print its outcome and
 * session hash. Main builds one DataContractSerializer per operation from the known types that the
 * contract description lists for that operation, and Write turns any message into XML text with
 * one of them. The locale code is converted once and used both in the registration settings and in
 * the last line printed.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel.Description;
using System.Text;
using System.Xml;
using com.evralin.api.dordevo.common.misc.betting;
using com.evralin.api.dordevo.common.misc.oddsType;
using com.evralin.api.dordevo.common.misc.priceChangeNotificationViewType;
using com.evralin.api.dordevo.punter;
using com.evralin.api.dordevo.punter.misc;
using com.evralin.api.dordevo.punter.to;
using com.evralin.api.dordevo.punter.to.impl;
using com.evralin.cs.api.common.locale;

namespace ContractsExample
{
    /// <summary>
    /// Uses the contract libraries as a WCF caller does: builds a login request and a registration,
    /// writes each as the punter contract sends it, reads back a login result and converts a locale.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            var contract = ContractDescription.GetContract(typeof(IDordeVoPunterService));
            // The root type is object, so each message is written with its concrete data contract
            // type named in the XML, and that type must be among the operation's known types for
            // reading back to work.
            var login = new DataContractSerializer(typeof(object), contract.Operations.Find("Login").KnownTypes);
            var register = new DataContractSerializer(typeof(object), contract.Operations.Find("RegisterPunter").KnownTypes);
            var locale = LocaleConverter.GetServerLocaleCode("id-ID");

            Console.WriteLine("Login request:");
            Console.WriteLine(Write(login, new PunterLogin("punter", "secret", null, new CaptchaResolution("captcha-hash", "x7k"))));

            Console.WriteLine("Registration:");
            Console.WriteLine(Write(register, new JoinPunter("punter", "secret",
                new PunterDetails(new DateTime(1990, 5, 17), "punter@mail.test", "Ivan", "Petrov", null, "Mr", null),
                new PunterAddress("Main st. 1", "Jakarta", 62, "10110"),
                new PunterSettings(false, true, locale, null, OddsType.Decimal, BetPlacingMode.Manual, PriceChangeNotificationViewType.Popup, "Asia/Jakarta", 600000, true, 30),
                360, new SecurityDetails("Pet?", "Rex", null, null), null, new ClientAdsSignupRequest("pref", "landing"))));

            // The answer a service sends back, read as the caller reads it.
            var answer = Write(login, new PunterLoginResult(PunterLoginResultCode.NONE, null, new PunterSession("session-hash"), "token", null, "punter@mail.test"));
            // ReadObject builds the concrete class named in the XML, and the cast to the interface
            // depends on that class being one of the Login known types.
            var result = (IPunterLoginResult)login.ReadObject(XmlReader.Create(new StringReader(answer)));
            Console.WriteLine("Login result: Sucess={0}, Session={1}", result.Sucess, result.Session.Hash);
            Console.WriteLine("Locale id-ID: server code {0}, language {1}", locale, LocaleConverter.GetTwoLetterISOLanguageName("id-ID"));
        }

        private static string Write(DataContractSerializer serializer, object message)
        {
            var text = new StringBuilder();
            // The XML declaration is left out so the printed text starts at the message element,
            // and the writer is disposed before ToString so its output reaches the builder.
            using (var writer = XmlWriter.Create(text, new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true }))
                serializer.WriteObject(writer, message);
            return text.ToString();
        }
    }
}

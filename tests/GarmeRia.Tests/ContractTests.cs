/*
 * Checks the punter and registration service contracts and their data classes. It tests that WCF
 * builds contract descriptions from the interfaces and that each sample message in Messages
 * survives a write and read with the serializer its operation's known types give. The data classes
 * are checked for login success, copied error lists, conversion of foreign interface
 * implementations and masking of secrets in ToString. Details, Settings and Info build the shared
 * sample values, Write turns a message into UTF-8 XML so two serializations compare as text, and
 * LocaleConverter is checked on server codes and two-letter names.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel.Description;
using System.Text;
using com.evralin.api.dordevo.common.misc.betting;
using com.evralin.api.dordevo.common.misc.oddsType;
using com.evralin.api.dordevo.common.misc.priceChangeNotificationViewType;
using com.evralin.api.dordevo.punter;
using com.evralin.api.dordevo.punter.fault;
using com.evralin.api.dordevo.punter.misc;
using com.evralin.api.dordevo.punter.to;
using com.evralin.api.dordevo.punter.to.impl;
using com.evralin.api.dordevo.registration;
using com.evralin.api.dordevo.registration.to.crashreporting;
using com.evralin.api.dordevo.registration.to.impl;
using com.evralin.cs.api.common.locale;
using PunterDetails = com.evralin.api.dordevo.punter.to.impl.PunterDetails;
using Xunit;

namespace GarmeRia.Tests
{
    public class ContractTests
    {
        /// <summary>
        /// Kind is Utc so the date is written with an explicit Z and the XML text does not depend
        /// on the machine's time zone.
        /// </summary>
        private static readonly DateTime Birth = new DateTime(1990, 5, 17, 0, 0, 0, DateTimeKind.Utc);

        private static PunterDetails Details() => new PunterDetails(Birth, "punter@mail.test", "Ivan", "Petrov", "+1 555 0100", "Mr", null);

        private static PunterSettings Settings() => new PunterSettings(false, true, "ru_RU", null, OddsType.Decimal, BetPlacingMode.Manual,
            PriceChangeNotificationViewType.Popup, "Europe/Moscow", 600000, true, 30);

        private static PunterInfo Info() => new PunterInfo(PunterState.Opened, Details(), new PunterAccount(10.5m, null, Birth, 1m, 2m),
            new PunterAddress("Main st. 1", "Moscow", 7, "101000"), Settings(), new SecurityDetails("Pet?", "Rex", null, null), "punter");

        /// <summary>
        /// Each row gives the contract type, the operation name, the root type the serializer is
        /// built with and a sample message; only the crash report row uses its own class instead of
        /// object as the root.
        /// </summary>
        public static IEnumerable<object[]> Messages()
        {
            var punter = typeof(IDordeVoPunterService);
            var registration = typeof(IDordeVoRegistrationService);
            yield return new object[] { punter, "Login", typeof(object), new PunterLogin("punter", "secret", "token", new CaptchaResolution("captcha", "x7k")) };
            yield return new object[] { punter, "Login", typeof(object), new PunterLoginResult(PunterLoginResultCode.NONE, null, new PunterSession("session"), "token", new Captcha("captcha", "png"), "punter@mail.test") };
            yield return new object[] { punter, "RegisterPunter", typeof(object), new JoinPunter("punter", "secret", Details(), new PunterAddress("Main st. 1", "Moscow", 7, "101000"), Settings(), 643,
                new SecurityDetails("Pet?", "Rex", "Town?", "Tver"), "friend", new ClientAdsSignupRequest("pref", "landing")) };
            yield return new object[] { punter, "RegisterPunter", typeof(object), new JoinPunterResult(new PunterOperationResult(Info(), PunterOperationResultStatus.OK, PunterOperationResultErrorType.NotSupported, null, "done"), "token") };
            yield return new object[] { punter, "GetPunterInfo", typeof(object), Info() };
            yield return new object[] { punter, "UpdatePunterPersonalInfo", typeof(object), new PunterOperationResult(null, PunterOperationResultStatus.ERROR, PunterOperationResultErrorType.NotSupported,
                new List<DocumentErrorType> { DocumentErrorType.Err_EXIST }, "document") };
            // Two different classes under GetPunterSessionHistory, so both must be among that
            // operation's known types.
            yield return new object[] { punter, "GetPunterSessionHistory", typeof(object), new SessionHistoryFilter(Birth, null, null, Birth.AddDays(1)) };
            yield return new object[] { punter, "GetPunterSessionHistory", typeof(object), new SessionHistoryReview("127.0.0.1", Birth, Birth.AddHours(2)) };
            yield return new object[] { registration, "CheckUserAccess2", typeof(object), new UserAccessInfo { Hash = "hash", Version = "1.0.0.0", Os = "Windows", LocaleCode = "ru_RU",
                ScreenResolutions = new List<string> { "1920x1080" }, Properties = new Dictionary<string, string> { { "Browser", "Firefox" } } } };
            yield return new object[] { registration, "CheckUserAccess2", typeof(object), new UserAccessResult(true, "casino", "site", "RU") };
            // With CrashReport itself as root, the top-level class needs no known type; the inner
            // error and the stack trace lines check that deeply nested members round-trip.
            yield return new object[] { registration, "SendCrashReport", typeof(CrashReport), new CrashReport { Version = "1.0.0.0", OccurredOn = Birth, UserHash = "hash",
                Error = new ErrorDetails { ClassName = "System.Exception", Message = "outer", InnerError = new ErrorDetails { Message = "inner" },
                    StackTrace = new[] { new ErrorStackTraceLineDetails { LineNumber = 12, MethodName = "Main" } } },
                Environment = new EnviromentDetails { ProcessorCount = 2, DiskSpaceFree = new List<double> { 10.5 } } } };
            yield return new object[] { registration, "GetPasswordValidationConfig", typeof(object), new PasswordValidationConfig("^.{6,}$", "^.{8,}$") };
        }

        [Fact]
        public void ServiceContractsBuildAsWcfContracts()
        {
            // GetContract throws if the interface's WCF attributes do not form a valid contract,
            // so merely building the description is part of the test.
            var punter = ContractDescription.GetContract(typeof(IDordeVoPunterService));
            var registration = ContractDescription.GetContract(typeof(IDordeVoRegistrationService));

            Assert.Equal("DordeVoPunterService", punter.Name);
            Assert.Contains(typeof(PunterInfo), punter.Operations.Find("GetPunterInfo").KnownTypes);
            // Single throws unless exactly one fault is declared, so this also checks that
            // GetPunterInfo declares no other fault.
            Assert.Equal(typeof(PunterSessionFault), punter.Operations.Find("GetPunterInfo").Faults.Single().DetailType);
            Assert.Equal("DordeVoRegistrationService", registration.Name);
            Assert.Contains(typeof(com.evralin.api.dordevo.common.Changes.ChangesItem), registration.Operations.Find("TouchSession").KnownTypes);
        }

        [Theory]
        [MemberData(nameof(Messages))]
        public void MessagesTravelWithTheKnownTypesThatTheContractDeclares(Type contract, string operation, Type declared, object message)
        {
            // An interface-typed parameter or result travels as object, so its class must be a known type.
            var serializer = new DataContractSerializer(declared, ContractDescription.GetContract(contract).Operations.Find(operation).KnownTypes);
            var sent = Write(serializer, message);

            object received;
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(sent)))
                received = serializer.ReadObject(stream);

            // The same concrete type shows the known types resolved the type name in the XML, and
            // identical text after writing again shows no member was lost or changed, without the
            // classes needing Equals.
            Assert.IsType(message.GetType(), received);
            Assert.Equal(sent, Write(serializer, received));
        }

        [Fact]
        public void LoginSucceedsOnlyWithCodeNone()
        {
            // Sucess depends only on the code: NONE succeeds even with every other part null, and
            // CaptchaRequired fails even with a captcha supplied.
            Assert.True(new PunterLoginResult(PunterLoginResultCode.NONE, null, null, null, null, null).Sucess);
            Assert.False(new PunterLoginResult(PunterLoginResultCode.CaptchaRequired, null, null, null, new Captcha("captcha", "png"), null).Sucess);
        }

        [Fact]
        public void OperationResultKeepsItsOwnDocumentErrors()
        {
            var errors = new List<DocumentErrorType> { DocumentErrorType.Err_EXIST };
            var copied = new PunterOperationResult(null, PunterOperationResultStatus.ERROR, PunterOperationResultErrorType.NotSupported, errors, null);
            // The caller's list changes after construction, yet the result must still show only
            // the one original error, so the constructor must keep its own copy.
            errors.Add(DocumentErrorType.Err_DOCUMENT_TYPE_OR_STATE);

            Assert.Equal(new[] { DocumentErrorType.Err_EXIST }, copied.DocumentErrors);
            // Both a null list and an empty list must give an empty DocumentErrors, never null.
            Assert.Empty(new PunterOperationResult(null, PunterOperationResultStatus.OK, PunterOperationResultErrorType.NotSupported, null, null).DocumentErrors);
            Assert.Empty(new PunterOperationResult(null, PunterOperationResultStatus.OK, PunterOperationResultErrorType.NotSupported, new List<DocumentErrorType>(), null).DocumentErrors);
        }

        /// <summary>
        /// An IPunterDetails that is not the PunterDetails data contract, used to check that
        /// PunterInfo converts such values.
        /// </summary>
        private sealed class ForeignDetails : IPunterDetails
        {
            public DateTime BirthDate => Birth;
            public string Email => "punter@mail.test";
            public string FirstName => "Ivan";
            public string LastName => "Petrov";
            public string Phone => null;
            public string Title => null;
            public string ChineseFullName => null;
        }

        [Fact]
        public void NestedValuesOfAForeignImplementationBecomeTheConcreteDataContracts()
        {
            var concreteDetails = Details();
            var withForeign = new PunterInfo(PunterState.Opened, new ForeignDetails(), null, null, null, null, "punter");
            var withConcrete = new PunterInfo(PunterState.Opened, concreteDetails, null, null, null, null, "punter");

            // A foreign value becomes a PunterDetails holding the same data, a value that already
            // is PunterDetails stays the same instance, and a null account stays null.
            Assert.IsType<PunterDetails>(withForeign.Details);
            Assert.Equal("Petrov", withForeign.Details.LastName);
            Assert.Same(concreteDetails, withConcrete.Details);
            Assert.Null(withForeign.Account);
            Assert.IsType<PunterInfo>(new PunterOperationResult(withForeign, PunterOperationResultStatus.OK, PunterOperationResultErrorType.NotSupported, null, null).PunterInfo);
        }

        [Fact]
        public void SecretsAreMaskedInText()
        {
            // Every part except the credentials and the security details is null, so ToString must
            // also cope with missing parts.
            var text = new JoinPunter("punter", "secret", null, null, null, null, new SecurityDetails("Pet?", "Rex", "Town?", "Tver"), null, null).ToString();

            // The password and both security answers must be hidden while a question stays
            // visible, so masking is chosen field by field.
            Assert.DoesNotContain("secret", text);
            Assert.DoesNotContain("Rex", text);
            Assert.DoesNotContain("Tver", text);
            Assert.Contains("Pet?", text);
        }

        [Fact]
        public void LocaleConverterGivesServerCodesAndTwoLetterNames()
        {
            // The server code joins the parts with underscores. For id-ID the string overload
            // gives the language as in, while the CultureInfo overload for id returns id, so the
            // two overloads differ for this culture.
            Assert.Equal("in_ID", LocaleConverter.GetServerLocaleCode("id-ID"));
            Assert.Equal("zh_Hans_CN", LocaleConverter.GetServerLocaleCode("zh-Hans-CN"));
            Assert.Equal("in", LocaleConverter.GetTwoLetterISOLanguageName("id-ID"));
            Assert.Equal("id", LocaleConverter.GetTwoLetterISOLanguageName(CultureInfo.GetCultureInfo("id")));
            Assert.Equal("ru", LocaleConverter.GetTwoLetterISOLanguageName("ru-RU"));
            Assert.Throws<CultureNotFoundException>(() => LocaleConverter.GetTwoLetterISOLanguageName("xx-unknown-culture"));
        }

        private static string Write(DataContractSerializer serializer, object message)
        {
            using (var stream = new MemoryStream())
            {
                // Writing to a stream uses the serializer's plain UTF-8 text writer with no
                // indentation, so equal content gives equal strings.
                serializer.WriteObject(stream, message);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }
    }
}

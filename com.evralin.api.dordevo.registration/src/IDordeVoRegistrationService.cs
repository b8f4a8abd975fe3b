/*
 * Declares the WCF service contract a client uses to check its access and to fetch configuration
 * such as the line server address, password rules and available products. It also lets the client
 * report crashes and notifications and keep a punter session alive. Operations take and return
 * interface types, so each one lists the concrete data contract types the serializer must
 * recognise. TouchSession and TouchSession2 return change items and can raise a
 * PunterSessionFault.
 */
using System.Collections.Generic;
using System.ServiceModel;
using com.evralin.api.dordevo.common.Changes;
using com.evralin.api.dordevo.common.products;
using com.evralin.api.dordevo.common.products.impl;
using com.evralin.api.dordevo.punter.fault;
using com.evralin.api.dordevo.punter.to;
using com.evralin.api.dordevo.punter.to.impl;
using com.evralin.api.dordevo.registration.to;
using com.evralin.api.dordevo.registration.to.crashreporting;
using com.evralin.api.dordevo.registration.to.impl;
using com.evralin.api.dordevo.registration.to.misc;

namespace com.evralin.api.dordevo.registration {

	[ServiceContract(
		Namespace = "http://www.betting-service.example/client/",
		Name = "DordeVoRegistrationService"
	)]
	public interface IDordeVoRegistrationService {

		/// <summary>
		/// Marked obsolete. CheckUserAccess2 carries client details in an IUserAccessInfo and
		/// registers UserAccessInfo as a known type so that argument can be deserialized.
		/// </summary>
		[OperationContract]
		[ServiceKnownType(typeof(UserAccessResult))]
		[System.Obsolete]
		IUserAccessResult CheckUserAccess();

		[OperationContract]
		[ServiceKnownType(typeof(UserAccessResult))]
		[ServiceKnownType(typeof(UserAccessInfo))]
		IUserAccessResult CheckUserAccess2(IUserAccessInfo userAccessInfo);

		[OperationContract]
		string GetLineServerUrl();

		[OperationContract]
		bool IsHaveAccessToElementFromCountryByName(string elementName);

		[OperationContract]
		[ServiceKnownType(typeof(ElementsAccessedFromCountry))]
		bool IsHaveAccessToElementFromCountry(ElementsAccessedFromCountry element);

		[OperationContract]
		[ServiceKnownType(typeof(Product))]
		[ServiceKnownType(typeof(PunterSession))]
		ICollection<ProductType> GetAvaliableProducts(IPunterSession session, string locale);

		[OperationContract]
		[ServiceKnownType(typeof(PasswordValidationConfig))]
		IPasswordValidationConfig GetPasswordValidationConfig();

		[OperationContract]
		void CloseApplication(string hash);

		[OperationContract]
		void Notify(string action, string value, Dictionary<string, string> additionalInfo);

		[OperationContract]
		[ServiceKnownType(typeof(PunterSession))]
		void SendCrashReport(IPunterSession session, CrashReport crashReport);

		/// <summary>
		/// The declared fault contract lets a PunterSessionFault reach the client as a typed fault
		/// rather than a generic one.
		/// </summary>
		[OperationContract]
		[ServiceKnownType(typeof(PunterSession))]
		[ServiceKnownType(typeof(ChangesItem))]
		[FaultContract(typeof(PunterSessionFault))]
		ICollection<IChangesItem> TouchSession(IPunterSession session);

		[OperationContract]
		[ServiceKnownType(typeof(PunterSession))]
		[ServiceKnownType(typeof(ChangesItem))]
		[FaultContract(typeof(PunterSessionFault))]
		ICollection<IChangesItem> TouchSession2(IPunterSession session, Dictionary<string, string> properties);

	}
}

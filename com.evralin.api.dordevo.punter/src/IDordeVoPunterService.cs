using System;
using System.Collections.Generic;
using System.ServiceModel;
using com.evralin.api.dordevo.punter.fault;
using com.evralin.api.dordevo.punter.to;
using com.evralin.api.dordevo.punter.to.impl;

namespace com.evralin.api.dordevo.punter {
	/// <summary>
	/// Every interface-typed parameter and result needs a ServiceKnownType for its concrete class,
	/// or the serializer cannot send it. New operations taking such types must list them too.
	/// </summary>
	[ServiceContract(Namespace = "http://www.bookmaker.example/dordevo/punter"
		, Name = "DordeVoPunterService")]
	public interface IDordeVoPunterService {

		/// <summary>
		/// Выполняет авторизацию пользователя
		/// </summary>
		/// <param name="login">Данные, необходимые для авторизации</param>
		/// <returns>Результат авторизации и диагностические данные соединения</returns>
		[OperationContract]
		[ServiceKnownType(typeof(PunterLogin))]
		[ServiceKnownType(typeof(PunterLoginResult))]
		IPunterLoginResult Login(IPunterLogin login);

		/// <summary>
		/// Закрывает сессию пользователя
		/// </summary>
		/// <param name="session">Сессия</param>
		/// <returns>Результат выполнения операции завершения сессии</returns>
		[OperationContract]
		[ServiceKnownType(typeof(PunterSession))]
		bool Logout(IPunterSession session);

		/// <summary>
		/// Подтверждает действительность сессии
		/// </summary>
		/// <param name="session">Пользовательская сессия</param>
		/// <returns>True - если сессия действительна, иначе - false</returns>
		[OperationContract]
		[ServiceKnownType(typeof(Sign))]
		[ServiceKnownType(typeof(PunterSession))]
		[ServiceKnownType(typeof(AppDiagnostic))]
		bool TouchSession(ISign sign, IPunterSession session, IAppDiagnostic diagnostic);

		/// <summary>
		/// Возвращает информацию о пользователе
		/// </summary>
		/// <param name="session">Сессия</param>
		/// <returns>Информация о пользователе</returns>
		[OperationContract]
		[ServiceKnownType(typeof(PunterSession))]
		[ServiceKnownType(typeof(PunterInfo))]
		[FaultContract(typeof(PunterSessionFault))]
		IPunterInfo GetPunterInfo(IPunterSession session);

		/// <summary>
		/// Возвращает обновленную информацию о пользователе, без использования закэшированной информации
		/// </summary>
		/// <param name="session">Сессия</param>
		/// <returns>Информация о пользователе</returns>
		[OperationContract]
		[ServiceKnownType(typeof(PunterSession))]
		[ServiceKnownType(typeof(PunterInfo))]
		[FaultContract(typeof(PunterSessionFault))]
		IPunterInfo RefreshPunterInfo(IPunterSession session);

		/// <summary>
		/// Регистрирует нового пользователя
		/// </summary>
		/// <param name="joinPunter">Данные для регистрации</param>
		/// <returns>Результат регистрации</returns>
		[OperationContract]
		[ServiceKnownType(typeof(JoinPunterResult))]
		[ServiceKnownType(typeof(PunterInfo))]
		[ServiceKnownType(typeof(JoinPunter))]
		IJoinPunterResult RegisterPunter(IJoinPunter joinPunter);

		/// <summary>
		/// Обновляет информацию о пользователе
		/// </summary>
		/// <param name="punterSession">Сессия пользователя</param>
		/// <param name="password">Пароль (должен быть в том же состоянии, что и в операции регистрации)</param>
		/// <param name="punterAddress">Адрес пользователя</param>
		/// <param name="punterDetails">Иные данные о пользователе</param>
		/// <returns>Результат обновления</returns>
		[OperationContract]
		[ServiceKnownType(typeof(PunterOperationResult))]
		[ServiceKnownType(typeof(PunterSession))]
		[ServiceKnownType(typeof(PunterAddress))]
		[ServiceKnownType(typeof(PunterDetails))]
		IPunterOperationResult UpdatePunterPersonalInfo(
			IPunterSession punterSession, string password,
			IPunterAddress punterAddress, IPunterDetails punterDetails);

		/// <summary>
		/// Обновляет настройки пользователя
		/// </summary>
		/// <param name="punterSession">Сессия пользователя</param>
		/// <param name="punterSettings">Настройки</param>
		/// <returns>Результат обновления</returns>
		[OperationContract]
		[ServiceKnownType(typeof(PunterOperationResult))]
		[ServiceKnownType(typeof(PunterSession))]
		[ServiceKnownType(typeof(PunterSettings))]
		IPunterOperationResult UpdatePunterSettings(IPunterSession punterSession, IPunterSettings punterSettings);

		/// <summary>
		/// Выполняет смену пароль
		/// </summary>
		/// <param name="punterSession">Сессия пользователя</param>
		/// <param name="passwordChanger">Старый и новый пароли</param>
		/// <returns>Результат смены пароля</returns>
        [OperationContract]
		[ServiceKnownType(typeof(PunterOperationResult))]
		[ServiceKnownType(typeof(PunterSession))]
		[ServiceKnownType(typeof(PasswordChanger))]
		IPunterOperationResult ChangePunterPassword(IPunterSession punterSession, IPasswordChanger passwordChanger);

	    /// <summary>
	    /// Возвращает историю сессий пользователя
	    /// </summary>
	    /// <param name="punterSession">Сессия пользователя</param>
	    /// <param name="filter">Параметры возвращаемых сессий</param>
	    /// <returns>Сессии пользователя</returns>
	    [OperationContract]
        [ServiceKnownType(typeof(SessionHistoryReview))]
        [ServiceKnownType(typeof(PunterSession))]
        [ServiceKnownType(typeof(SessionHistoryFilter))]
	    ICollection<ISessionHistoryReview> GetPunterSessionHistory(IPunterSession punterSession, ISessionHistoryFilter filter);

		/// <summary>
		/// Выполняет процедуру восстановления пароля
		/// Пароль отсылается на e-mail пользователя
		/// </summary>
		/// <param name="login">Логин</param>
		/// <param name="birthDate">Дата рождения</param>
		/// <returns>Результат восстановления пароля</returns>
		[OperationContract]
		[ServiceKnownType(typeof(PunterOperationResult))]
		IPunterOperationResult RecoverPunterPassword(string login, DateTime birthDate);

		/// <summary>
		/// Подтверждает регистрацию пользователя
		/// </summary>
		/// <param name="punterSession">Сессия</param>
		/// <param name="hash">Хэш</param>
		/// <returns>Результат подтверждения регистрации</returns>
		[OperationContract]
		[ServiceKnownType(typeof(PunterOperationResult))]
		[ServiceKnownType(typeof(PunterSession))]
		IPunterOperationResult ConfirmRegistration(IPunterSession punterSession, string hash);

		/// <summary>
		/// Отсылает пользавателю письмо с Хэшом подтверждения регистрации
		/// </summary>
		/// <param name="punterSession">Сессия</param>
		[OperationContract]
		[ServiceKnownType(typeof(PunterSession))]
		void SendMailToConfirmRegistration(IPunterSession punterSession);

		/// <summary>
		/// Проверяет возможность перехода в казино
		/// </summary>
		/// <param name="punterSession">Сессия</param>
		/// <returns>True - если пользователь может перейти в казино, иначе - false</returns>
		[OperationContract]
		[ServiceKnownType(typeof(PunterSession))]
		bool CheckCasinoAvaliable(IPunterSession punterSession);

		/// <summary>
		/// Возвращает доступный для данного пользователя кредит
		/// </summary>
		/// <param name="session">Сессия пользователя</param>
		/// <returns>Кредит, доступный пользователю</returns>
		[OperationContract]
		[ServiceKnownType(typeof(PunterSession))]
		decimal? GetAvailableCredit(IPunterSession session);

		/// <summary>
		/// Возвращает значение кредита, использованного пользователем
		/// </summary>
		/// <param name="session">Сессия пользователя</param>
		/// <returns>Кредит, использованный пользователем</returns>
		[OperationContract]
		[ServiceKnownType(typeof(PunterSession))]
		decimal GetUsedCreditValue(IPunterSession session);

		#region Balance
		/// <summary>
		/// Returns punter balance
		/// </summary>
		/// <param name="session">Punter Session</param>
		/// <returns>Punter Balance</returns>
		[OperationContract]
		[ServiceKnownType(typeof(PunterSession))]
		[FaultContract(typeof(PunterSessionFault))]
		decimal GetPunterBalance(IPunterSession session);

		/// <summary>
		/// Declares the same session fault as GetPunterBalance; by analogy with RefreshPunterInfo
		/// it is the uncached counterpart, but that is not stated here.
		/// </summary>
		[OperationContract]
		[ServiceKnownType(typeof(PunterSession))]
		[FaultContract(typeof(PunterSessionFault))]
		decimal RefreshPunterBalance(IPunterSession session);
		#endregion

	}
}

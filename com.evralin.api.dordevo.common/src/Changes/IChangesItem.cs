namespace com.evralin.api.dordevo.common.Changes {
	/// <summary>
	/// Изменение, о котором сервер сообщает клиенту при подтверждении сессии
	/// </summary>
	public interface IChangesItem {
		string Name { get; }
		string Value { get; }
	}
}

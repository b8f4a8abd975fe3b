namespace com.evralin.api.dordevo.common.currency {
	public interface ICurrency {
		/// <summary>
		/// Код валюты, например "EUR"
		/// </summary>
		string Code { get; }
	}
}

/*
 * Read-only view of client display settings, implemented and copied by ClientSettings.
 */
namespace com.evralin.api.dordevo.registration.to {

	public interface IClientSettings {
		string Language { get; }
		string FontSize { get; }
		string MainMarketPresentationType { get; }
		string SelectionIndicationType { get; }
		string SelectionPresentationType { get; }
	}
}

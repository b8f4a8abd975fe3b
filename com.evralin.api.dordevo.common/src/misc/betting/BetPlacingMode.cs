using System.Runtime.Serialization;

namespace com.evralin.api.dordevo.common.misc.betting {
	/// <summary>
	/// Режим приема ставок: автоматический без задержек (0) или ручной с предупреждениями (1).
	/// </summary>
	[DataContract(Namespace = "http://www.bookmaker.example/client/common")]
	public enum BetPlacingMode {
		[EnumMember]
		Automatic = 0,
		[EnumMember]
		Manual = 1,
	}
}

/*
 * Data contract implementation of IClientSettings whose values are set once through a constructor.
 * The private setters block outside changes but still let the data contract serializer fill the
 * values. The copy constructor reads each property of any IClientSettings and forwards it to the
 * field constructor. This turns an arbitrary implementation into this serializable type.
 */
using System.Runtime.Serialization;

namespace com.evralin.api.dordevo.registration.to.impl {

	[DataContract]
	public class ClientSettings : IClientSettings {

		/// <summary>
		/// Reads source directly, so a null source throws NullReferenceException before anything is
		/// assigned.
		/// </summary>
		public ClientSettings(IClientSettings source) : this(
			source.Language,
			source.FontSize,
			source.MainMarketPresentationType,
			source.SelectionIndicationType,
			source.SelectionPresentationType
		) {
		}

		public ClientSettings(
			string language,
			string fontSize,
			string mainMarketPresentationType,
			string selectionIndicationType,
			string selectionPresentationType
		) {
			Language = language;
			FontSize = fontSize;
			MainMarketPresentationType = mainMarketPresentationType;
			SelectionIndicationType = selectionIndicationType;
			SelectionPresentationType = selectionPresentationType;
		}

		[DataMember]
		public string Language { get; private set; }

		[DataMember]
		public string FontSize { get; private set; }

		[DataMember]
		public string MainMarketPresentationType { get; private set; }

		[DataMember]
		public string SelectionIndicationType { get; private set; }

		[DataMember]
		public string SelectionPresentationType { get; private set; }

		/// <summary>
		/// Produces comma-separated name=value pairs, for example "Language=en, FontSize=12, ...".
		/// </summary>
		public override string ToString() {
			return
				$"{ nameof(Language) }={ Language }, " +
				$"{ nameof(FontSize) }={ FontSize }, " +
				$"{ nameof(MainMarketPresentationType) }={ MainMarketPresentationType }, " +
				$"{ nameof(SelectionIndicationType) }={ SelectionIndicationType }, " +
				$"{ nameof(SelectionPresentationType) }={ SelectionPresentationType }";
		}

	}
}

/*
 * Keys for the three resolvers that DnsFindServerProvider builds and queries.
 */
namespace GarmeRia.Helper
{
	public enum DnsTypes
	{
		SystemDns,
		YandexDns,
		GoogleDns
	}
}

// Stand-in for the Heijden.DNS library (not served by any package registry): the members that
// GarmeRia calls, handing the queries on to the DnsClient package.
using System;
using System.Linq;
using System.Net;
using DnsClient;

namespace Heijden.DNS
{
    public enum QType
    {
        SRV = 33,
        TXT = 16
    }

    public enum QClass
    {
        IN = 1
    }

    public class RecordSRV
    {
        public ushort PRIORITY { get; set; }
        public ushort WEIGHT { get; set; }
        public ushort PORT { get; set; }
        public string TARGET { get; set; }
    }

    public class RecordTXT
    {
        public string[] TXT { get; set; }
    }

    public class Response
    {
        public RecordSRV[] RecordsSRV { get; set; } = new RecordSRV[0];
        public RecordTXT[] RecordsTXT { get; set; } = new RecordTXT[0];
    }

    /// <summary>
    /// Asks the system's resolvers, or the one server given. A name that does not exist, or a
    /// server that does not answer, gives empty record arrays.
    /// </summary>
    public class Resolver
    {
        private readonly LookupClient _client;

        public Resolver()
        {
            _client = new LookupClient(new LookupClientOptions { UseCache = false, Timeout = TimeSpan.FromSeconds(2), Retries = 1 });
        }

        public Resolver(string server)
        {
            _client = new LookupClient(new LookupClientOptions(IPAddress.Parse(server)) { UseCache = false, Timeout = TimeSpan.FromSeconds(2), Retries = 1 });
        }

        public Response Query(string name, QType qtype, QClass qclass)
        {
            var response = new Response();
            try
            {
                var answers = _client.Query(name, (QueryType)qtype, (QueryClass)qclass).Answers;
                response.RecordsSRV = answers.SrvRecords().Select(r => new RecordSRV { PRIORITY = r.Priority, WEIGHT = r.Weight, PORT = r.Port, TARGET = r.Target.Value }).ToArray();
                response.RecordsTXT = answers.TxtRecords().Select(r => new RecordTXT { TXT = r.Text.ToArray() }).ToArray();
            }
            catch (DnsResponseException)
            {
                // No answer: the records stay empty.
            }
            return response;
        }
    }
}

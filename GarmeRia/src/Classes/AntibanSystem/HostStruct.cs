namespace GarmeRia.Classes.AntibanSystem
{
    /// <summary>
    /// Address and port of a mirror server.
    /// </summary>
    public struct HostStruct
    {
        public HostStruct(string host, int port)
        {
            Host = host;
            Port = port;
        }

        public string Host { get; }
        public int Port { get; }
    }
}

using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using GarmeRia.Classes.Helper;
using GarmeRia.Extenstions;
using GarmeRia.Helper;

namespace GarmeRia.Classes.AntibanSystem
{
    /// <summary>
    /// Контекст с обычной стратегией определения рабочего зеркала и обновления.
    /// </summary>
    public class CommonStrategy : IFindMirrorStrategy
    {
        private readonly List<HostStruct> _hostsList;

        public CommonStrategy()
        {
            _hostsList = new List<HostStruct>
            {
                new HostStruct(AppSettingsHelper.GetProperty("MirrorHost") ?? "203.0.113.10", 3389),
                
            };
        }

        public string SearchActiveMirrorForRegion()
        {

            List<Task<string>> tasks = new List<Task<string>>();

            tasks.Add(Task.Factory.StartNew(CheckAvailableBaseSiteAddress));
            tasks.Add(Task.Factory.StartNew(TcpQueryMirrors));
            tasks.Add(Task.Factory.StartNew(DnsQueryMirrors));

            var task = tasks.WaitAnyWithResult(x => !string.IsNullOrWhiteSpace(x));

            return task?.Result;
        }

        public string GetUpdateUrl()
        {
            var tasks = new List<Task<string>>
                        {
                            Task.Factory.StartNew(CheckAvailableBaseSiteAddress),
                            Task.Factory.StartNew(GetMirrorUrlWithoutHash),
                            Task.Factory.StartNew(DnsMirrorsHelper.GetMirrorFromDns)
                        };
            
            Task<string> task = tasks.WaitAnyWithResult(x => !string.IsNullOrWhiteSpace(x));
            
            if (task == null)
            {
                return null;
            }

            string url = UrlBuilder.BuildUpdateAppUrl(task.Result);
           
            if (!UrlBuilder.IsCorrectUrl(url))
            {
                return null;
            }

            return url;
        }

        private string GetMirrorUrlWithHash(HostStruct item)
        {
            int timeoutValue = 2;

            string requestString = AppSignHelper.Sign.Hash + ";" + AppSignHelper.AlgorithmName;

            byte[] req = Encoding.ASCII.GetBytes(requestString);

            byte[] bytes = new byte[256];

            string result;

            using (TcpClient tcpClient = new TcpClient(item.Host, item.Port))
            {
                tcpClient.ReceiveTimeout = timeoutValue * 1000;
                using (NetworkStream stream = tcpClient.GetStream())
                {
                    stream.Write(req, 0, req.Length);

                    DateTime start = DateTime.Now;

                    while (!stream.DataAvailable && string.IsNullOrEmpty(Mirror.Instance.Url))
                    {
                        Thread.Sleep(200);

                        if ((DateTime.Now - start).TotalSeconds > timeoutValue)
                            return null;
                    }

                    int read = stream.Read(bytes, 0, bytes.Length);

                    result = Encoding.ASCII.GetString(bytes, 0, read);
                }
            }

            return result.Trim('/');
        }

        private string GetMirrorUrlWithoutHash(HostStruct item)
        {
            using (TcpClient tcpClient = new TcpClient(item.Host, item.Port))
            {
                // A server that accepts but sends nothing ends the read with an IOException.
                tcpClient.ReceiveTimeout = 2000;
                using (NetworkStream stream = tcpClient.GetStream())
                {
                    byte[] bytes = new byte[256];

                    int read = stream.Read(bytes, 0, bytes.Length);

                    string result = Encoding.ASCII.GetString(bytes, 0, read);

                    return !string.IsNullOrEmpty(result) ? result.Trim('/') : null;
                }
            }

        }

        private string GetMirrorUrlWithoutHash()
        {
            foreach (var item in _hostsList)
            {
                try
                {

                    string mirrorUrlWithoutHash = GetMirrorUrlWithoutHash(item);

                    if (!string.IsNullOrWhiteSpace(mirrorUrlWithoutHash))
                    {
                        return mirrorUrlWithoutHash;
                    }
                }
                catch
                {
                    // ignored
                }
            }

            return null;
        }

        private string TcpQueryMirrors()
        {
            foreach (var item in _hostsList)
            {
                try
                {
                    string mirror;

                    if (OsInfoHelper.IsWindowsXp())
                    {
                        mirror = GetMirrorUrlWithoutHash(item);
                    }
                    else
                    {
                        mirror = GetMirrorUrlWithHash(item);

                        if (string.IsNullOrEmpty(mirror))

                            mirror = GetMirrorUrlWithoutHash(item);
                    }

                    return mirror;
                }
                catch (Exception)
                {
                    //ignored
                }
            }

            return null;

        }
    
        private string DnsQueryMirrors()
        {
            Thread.Sleep(1500);
            return DnsMirrorsHelper.GetMirrorFromDns();
        }

        private string CheckAvailableBaseSiteAddress()
        {
            string baseDomain = "https://www.bookmaker.example";

            if (baseDomain.IsProxyHostAvaliableWithSheme().IsAvaliable)
            {
                return baseDomain;
            }

            return null;
        }
    }
}

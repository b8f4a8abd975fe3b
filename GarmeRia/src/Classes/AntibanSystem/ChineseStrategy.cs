using System.Collections.Generic;
using System.Threading.Tasks;
using GarmeRia.Extenstions;
using GarmeRia.Helper;

namespace GarmeRia.Classes.AntibanSystem
{
    /// <summary>
    /// Контекст с китайской стратегией определения рабочего зеркала и обновления.
    /// </summary>
    public class ChineseStrategy : IFindMirrorStrategy
    {
        public string SearchActiveMirrorForRegion()
        {
            var tasks = new List<Task<string>>
                        {
                            Task.Factory.StartNew(CheckAvailableSiteAddress, "https://www.bookmaker.example"),
                            Task.Factory.StartNew(CheckAvailableSiteAddress, "https://www.mirror-one.example"),
                            Task.Factory.StartNew(CheckAvailableSiteAddress, "https://www.mirror-two.example"),
                            Task.Factory.StartNew(CheckAvailableSiteAddress, "https://www.mirror-three.example")
                        };

            var task = tasks.WaitAnyWithResult(x => !string.IsNullOrWhiteSpace(x));
            
            return task?.Result;
        }

        public string GetUpdateUrl()
        {
            var mirror = SearchActiveMirrorForRegion();

            if (mirror == null)
                return null;

            return UrlBuilder.BuildUpdateAppUrl(mirror);
        }

        private string CheckAvailableSiteAddress(object url)
        {
            string baseDomain = url.ToString();
            
            if (baseDomain.IsProxyHostAvaliableWithSheme().IsAvaliable)
            {
                return baseDomain;
            }

            return null;
        }
    }
}

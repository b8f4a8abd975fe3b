using System.Threading.Tasks;

namespace GarmeRia.Classes.AntibanSystem
{
    /// <summary>
    /// Интерфейс провайдера поиска доступного сервера
    /// </summary>
    interface IFindServerProvider
    {
        /// <summary>
        /// Поиск доступного сервера
        /// </summary>
        Task<string> FindServerAsync();
        /// <summary>
        /// True means the provider's search runs on a background task.
        /// </summary>
        bool IsBackground { get; }
    }
}

namespace GarmeRia.Classes.AntibanSystem
{
    /// <summary>
    /// Интерфейс стратегии поиска зеркала
    /// </summary>
    public interface IFindMirrorStrategy
    {
        /// <summary>
        /// Поиск активного зеркала для региона
        /// </summary>
        string SearchActiveMirrorForRegion();
        /// <summary>
        /// Returns the address used for updates.
        /// </summary>
        string GetUpdateUrl();
    }
}

namespace GarmeRia.Classes.Enums
{
    /// <summary>
    /// Статус VPN
    /// </summary>
    public enum VpnStatus
    {
        /// <summary>
        /// Undefined is the value before the status has been determined.
        /// </summary>
        Undefined,
        Disabled,
        Enabled,
    }
}

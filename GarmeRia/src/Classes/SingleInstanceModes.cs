namespace GarmeRia.Classes
{
    public enum SingleInstanceModes
    {
        /// <summary>
        /// Zero is the default, the value before a mode is set.
        /// </summary>
        NotInited = 0,

        // Require application for every user
        ForEveryUser = 1
    }
}

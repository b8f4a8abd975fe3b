/*
 * Four languages, each pinned to an explicit integer value from 0 to 3.
 */
namespace GarmeRia.Classes.Enums
{
    public enum Languages
    {
        Russian = 0,
        English = 1,
        ChineseTraditional = 2,
        ChineseSimple = 3
    }
}

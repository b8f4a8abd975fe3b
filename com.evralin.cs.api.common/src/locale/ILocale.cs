/*
 * Minimal locale abstraction that exposes only a culture-style code string.
 */
namespace com.evralin.cs.api.common.locale
{
    public interface ILocale 
    {
        string Code { get; }
    }
}

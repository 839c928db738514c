/*
 * Log severity levels from Debug up to Error, with Mute last.
 */
namespace FenleNix
{
    public enum LogLevel
    {
        Debug,
        Info,
        Warn,
        Error,
        Mute
    }
}

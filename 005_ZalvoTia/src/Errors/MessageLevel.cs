/*
 * Severity levels in rising order: Trace 0, Warning 1, Error 2.
 */
namespace ZalvoTia.Errors;

public enum MessageLevel
{
    Trace,
    Warning,
    Error
}

/*
 * Error identifier and message that a job result carries.
 */
namespace ZalvoTia.Utilities;

public class ErrorDescription
{
    public string ErrorId { get; set; } = string.Empty;

    public string Message { get; set; } = string.Empty;
}

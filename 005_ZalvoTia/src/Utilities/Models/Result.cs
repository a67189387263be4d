/*
 * Carries a success flag and an optional message. The generic form adds an optional Data payload
 * that its constructor leaves at its default.
 */
namespace ZalvoTia.Utilities.Models;

public class Result
{
    public Result(bool success, string? message = null)
    {
        Success = success;
        Message = message;
    }

    public bool Success { get; set; }
    public string? Message { get; set; }
}

public class Result<T> : Result
{
    public Result(bool success, string? message = null) : base(success, message)
    {
    }

    public T? Data { get; set; }
}

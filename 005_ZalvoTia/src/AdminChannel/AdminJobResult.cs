namespace ZalvoTia.AdminChannel;

/// <summary>
/// Represents the result of a diskless management job execution.
/// </summary>
/// <param name="JobId">The identifier of the completed job.</param>
/// <param name="Result">The result code (1 = success).</param>
/// <param name="Details">Additional details about the result.</param>
/// <param name="Payload">The data returned by the job handler.</param>
public record AdminJobResult(
    string JobId,
    int Result,
    string Details,
    object Payload)
{
    /// <summary>
    /// Gets whether the job completed successfully (Result = 1).
    /// </summary>
    public bool Success => Result == 1;
}

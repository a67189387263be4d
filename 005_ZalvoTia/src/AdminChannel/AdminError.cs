using ZalvoTia.Errors;

namespace ZalvoTia.AdminChannel {
    /// <summary>
    /// Represents an error sent from Admin to Client.
    /// </summary>
    /// <param name="ErrorId">The identifier of the error condition.</param>
    /// <param name="MessageLevel">How severe the error is.</param>
    public record AdminError(string ErrorId, MessageLevel MessageLevel) { }
}

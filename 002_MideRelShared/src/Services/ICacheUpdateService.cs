namespace MideRel.Shared.Services;

/// <summary>
/// Включение/выключение обновления выбранных серверов на кэше.
/// </summary>
public interface ICacheUpdateService
{
    /// <summary>
    /// Обновление включено в выбранных серверах.
    /// </summary>
    bool IsEnabled { get; }

    /// <summary>
    /// Выполняется обновление.
    /// </summary>
    bool IsUpdateRunning { get; }

    /// <summary>
    /// Возникает при изменении состояния обновления.
    /// </summary>
    event EventHandler<CacheUpdateStateChangedEventArgs> StateChanged;

    /// <summary>
    /// Включает обновление выбранных серверов на кэше.
    /// </summary>
    /// <param name="request">Запрос с параметрами обновления.</param>
    /// <param name="cancellationToken">Маркер отмены операции.</param>
    /// <returns>Результат начала обновления.</returns>
    Task<CacheUpdateStartResult> EnableAsync(CacheUpdateStartRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// Выключает обновление выбранных серверов на кэше.
    /// </summary>
    /// <param name="cancellationToken">Маркер отмены операции.</param>
    Task DisableAsync(CancellationToken cancellationToken = default);
}

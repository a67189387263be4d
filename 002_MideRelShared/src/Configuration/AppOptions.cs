/*
 * Settings whose sync helper path defaults to a bare executable name.
 */
namespace MideRel.Shared.Configuration;

public class AppOptions
{
    public const string SectionName = "App";

    /// <summary>
    /// Путь к senetsync.exe.
    /// </summary>
    public string DorronorSyncPath { get; set; } = "senetsync.exe";
}

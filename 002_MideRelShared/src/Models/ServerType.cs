/*
 * Lists server kinds with explicit numeric values, Other covering the rest.
 */
namespace MideRel.Shared.Models;

/// <summary>
/// Тип сервера.
/// </summary>
public enum ServerType
{
    DorronorBoot = 0,
    CCBoot = 1,
    CCU = 2,
    Other = 3,     // Другое
    DDC = 4,
    S3 = 5
}

/*
 * Pairs an image path with whether a snapshot should be saved.
 */
namespace MideRel.Shared.Models;

public record Image(
    string Path,
    bool SaveSnapshot
);

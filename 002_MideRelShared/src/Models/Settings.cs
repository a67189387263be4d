/*
 * Holds the operator's saved settings, serialized to settings.json as one JSON object.
 */
namespace MideRel.Shared.Models;

using System.Collections.Generic;

public record Settings(
    string ContentDisk,
    string ClientDiskLetter,
    ServerType? ServerType,
    List<Image> Images,
    string? Server,
    string? ApiKey
    );

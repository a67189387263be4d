/*
 * Answers gRPC manifest requests with the raw text of the manifest file whose path SettingsStorage
 * supplies; the request fields are never read. A missing or unreadable file yields an empty
 * ManifestJson instead of a gRPC error, so callers must treat an empty string as no manifest.
 */
using System.IO;
using System.Text.Json;
using Dorronor.Bundle.Workstation;
using Grpc.Core;
using Microsoft.Extensions.Logging;
using MideRel.Shared.Models;
using MideRel.Shared.Services;

namespace MideRel.Services;

class GrpcDisklessUpdaterService : DisklessUpdaterService.DisklessUpdaterServiceBase
{
    private readonly ILogger<GrpcDisklessUpdaterService> _logger;
    private readonly SettingsStorage _settingsStorage;

    public GrpcDisklessUpdaterService(ILogger<GrpcDisklessUpdaterService> logger, SettingsStorage settingsStorage)
    {
        _logger = logger;
        _settingsStorage = settingsStorage;
    }
    
    public override Task<GetManifestResponse> GetManifest(GetManifestRequest request, ServerCallContext context)
    {
        try
        {
            // The existence check and the read are separate, so a file removed between them falls
            // into the catch and gets the same empty reply.
            if (!File.Exists(_settingsStorage.ManifestPath))
            {
                _logger.LogWarning("Manifest file not found at {ManifestPath}", _settingsStorage.ManifestPath);
                return Task.FromResult(new GetManifestResponse { ManifestJson = string.Empty });
            }

            // The content is returned as read, without parsing or checking it as JSON.
            var json = File.ReadAllText(_settingsStorage.ManifestPath);
            return Task.FromResult(new GetManifestResponse { ManifestJson = json });
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Failed to read manifest file at {ManifestPath}", _settingsStorage.ManifestPath);
            return Task.FromResult(new GetManifestResponse { ManifestJson = string.Empty });
        }
    }
}

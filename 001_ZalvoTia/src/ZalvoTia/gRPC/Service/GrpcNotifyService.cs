/*
 * Bridges notification RPCs to an INotifyService handler. Reading settings asks the handler for
 * its current NotificationSettings, writing builds a fresh settings object from the request and
 * passes it on, and text notifications forward only the message string. Every reply except the
 * settings read is an empty message.
 */
using Grpc.Core;
using Dorronor.Bundle.AppNotify;
using ZalvoTia.gRPC.Data;

namespace ZalvoTia.gRPC.Service
{
    public class GrpcNotifyService : NotifyService.NotifyServiceBase
    {
        public const string ServiceName = "NotifyService";

        private readonly INotifyService _handler;

        public GrpcNotifyService(INotifyService handler)
        {
            this._handler = handler;
        }

        public override Task<NotificationParameters> GetNotificationParameters(GetNotificationParametersRequest request, ServerCallContext context)
        {
            NotificationSettings settings = this._handler.OnSettingsRequested();

            // The wire field Volume maps to SoundVolume; the filename and timeout keep their
            // names.
            return Task.FromResult(new NotificationParameters
            {
                Volume = settings.SoundVolume,
                SoundFilename = settings.SoundFilename,
                SoundTimeout = settings.SoundTimeout,
            });
        }

        public override Task<NotificationParametersResponse> SetNotificationParameters(NotificationParameters request, ServerCallContext context)
        {
            // This is a new object rather than the handler's current one, so all three fields come
            // from the request.
            NotificationSettings settings = new NotificationSettings();
            settings.SoundFilename = request.SoundFilename;
            settings.SoundTimeout = request.SoundTimeout;
            settings.SoundVolume = request.Volume;

            this._handler.OnSettingsReceived(settings);

            return Task.FromResult(new NotificationParametersResponse());
        }

        public override Task<TextNotificationResponse> ShowTextNotification(TextNotificationRequest request, ServerCallContext context)
        {
            this._handler.OnNotificationMessage(request.Message);
            return Task.FromResult(new TextNotificationResponse());
        }
    }
}

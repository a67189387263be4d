#pragma warning disable 0414, 1591, 8981
#region Designer generated code

using grpc = global::Grpc.Core;

namespace Dorronor.Boot.Telemetry {
  /// <summary>
  ///The Telemetry service definition
  /// </summary>
  public static partial class TelemetryProvider
  {
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static void __Helper_SerializeMessage(global::Google.Protobuf.IMessage message, grpc::SerializationContext context)
    {
      #if !GRPC_DISABLE_MAX_SINGLE_MESSAGE_SIZE
      if (message is global::Google.Protobuf.IBufferMessage)
      {
        context.SetPayloadLength(message.CalculateSize());
        global::Google.Protobuf.MessageExtensions.WriteTo(message, context.GetBufferWriter());
        context.Complete();
        return;
      }
      #endif
      context.Complete(global::Google.Protobuf.MessageExtensions.ToByteArray(message));
    }

    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static class __Helper_MessageCache<T>
    {
      public static readonly bool IsBufferMessage = global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Google.Protobuf.IBufferMessage)).IsAssignableFrom(typeof(T));
    }

    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static T __Helper_DeserializeMessage<T>(grpc::DeserializationContext context, global::Google.Protobuf.MessageParser<T> parser) where T : global::Google.Protobuf.IMessage<T>
    {
      #if !GRPC_DISABLE_MAX_SINGLE_MESSAGE_SIZE
      if (__Helper_MessageCache<T>.IsBufferMessage)
      {
        return parser.ParseFrom(context.PayloadAsReadOnlySequence());
      }
      #endif
      return parser.ParseFrom(context.PayloadAsNewBuffer());
    }

    private static readonly string __ServiceName = "dorronor.boot.telemetry.TelemetryProvider";

    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Dorronor.Boot.Telemetry.TelemetryServiceStateRequest> __Marshaller_dorronor_boot_telemetry_TelemetryServiceStateRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Dorronor.Boot.Telemetry.TelemetryServiceStateRequest.Parser));
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Dorronor.Boot.Telemetry.DorronorBootStatus> __Marshaller_dorronor_boot_telemetry_DorronorBootStatus = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Dorronor.Boot.Telemetry.DorronorBootStatus.Parser));
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Dorronor.Boot.Telemetry.DisklessHardwareRequest> __Marshaller_dorronor_boot_telemetry_DisklessHardwareRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Dorronor.Boot.Telemetry.DisklessHardwareRequest.Parser));
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Dorronor.Boot.Telemetry.DisklessHardwareInfo> __Marshaller_dorronor_boot_telemetry_DisklessHardwareInfo = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Dorronor.Boot.Telemetry.DisklessHardwareInfo.Parser));

    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Dorronor.Boot.Telemetry.TelemetryServiceStateRequest, global::Dorronor.Boot.Telemetry.DorronorBootStatus> __Method_GetServiceState = new grpc::Method<global::Dorronor.Boot.Telemetry.TelemetryServiceStateRequest, global::Dorronor.Boot.Telemetry.DorronorBootStatus>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetServiceState",
        __Marshaller_dorronor_boot_telemetry_TelemetryServiceStateRequest,
        __Marshaller_dorronor_boot_telemetry_DorronorBootStatus);

    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Dorronor.Boot.Telemetry.DisklessHardwareRequest, global::Dorronor.Boot.Telemetry.DisklessHardwareInfo> __Method_GetDisklessHardwareInfo = new grpc::Method<global::Dorronor.Boot.Telemetry.DisklessHardwareRequest, global::Dorronor.Boot.Telemetry.DisklessHardwareInfo>(
        grpc::MethodType.ServerStreaming,
        __ServiceName,
        "GetDisklessHardwareInfo",
        __Marshaller_dorronor_boot_telemetry_DisklessHardwareRequest,
        __Marshaller_dorronor_boot_telemetry_DisklessHardwareInfo);

    /// <summary>Service descriptor</summary>
    public static global::Google.Protobuf.Reflection.ServiceDescriptor Descriptor
    {
      get { return global::Dorronor.Boot.Telemetry.TelemetryProviderReflection.Descriptor.Services[0]; }
    }

    /// <summary>Base class for server-side implementations of TelemetryProvider</summary>
    [grpc::BindServiceMethod(typeof(TelemetryProvider), "BindService")]
    public abstract partial class TelemetryProviderBase
    {
      [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      public virtual global::System.Threading.Tasks.Task<global::Dorronor.Boot.Telemetry.DorronorBootStatus> GetServiceState(global::Dorronor.Boot.Telemetry.TelemetryServiceStateRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      public virtual global::System.Threading.Tasks.Task GetDisklessHardwareInfo(global::Dorronor.Boot.Telemetry.DisklessHardwareRequest request, grpc::IServerStreamWriter<global::Dorronor.Boot.Telemetry.DisklessHardwareInfo> responseStream, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

    }

    /// <summary>Client for TelemetryProvider</summary>
    public partial class TelemetryProviderClient : grpc::ClientBase<TelemetryProviderClient>
    {
      /// <summary>Creates a new client for TelemetryProvider</summary>
      /// <param name="channel">The channel to use to make remote calls.</param>
      [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      public TelemetryProviderClient(grpc::ChannelBase channel) : base(channel)
      {
      }
      /// <summary>Creates a new client for TelemetryProvider that uses a custom <c>CallInvoker</c>.</summary>
      /// <param name="callInvoker">The callInvoker to use to make remote calls.</param>
      [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      public TelemetryProviderClient(grpc::CallInvoker callInvoker) : base(callInvoker)
      {
      }
      /// <summary>Protected parameterless constructor to allow creation of test doubles.</summary>
      [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      protected TelemetryProviderClient() : base()
      {
      }
      /// <summary>Protected constructor to allow creation of configured clients.</summary>
      /// <param name="configuration">The client configuration.</param>
      [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      protected TelemetryProviderClient(ClientBaseConfiguration configuration) : base(configuration)
      {
      }

      [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      public virtual global::Dorronor.Boot.Telemetry.DorronorBootStatus GetServiceState(global::Dorronor.Boot.Telemetry.TelemetryServiceStateRequest request, grpc::Metadata? headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return GetServiceState(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      public virtual global::Dorronor.Boot.Telemetry.DorronorBootStatus GetServiceState(global::Dorronor.Boot.Telemetry.TelemetryServiceStateRequest request, grpc::CallOptions options)
      {
        return CallInvoker.BlockingUnaryCall(__Method_GetServiceState, null, options, request);
      }
      [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      public virtual grpc::AsyncUnaryCall<global::Dorronor.Boot.Telemetry.DorronorBootStatus> GetServiceStateAsync(global::Dorronor.Boot.Telemetry.TelemetryServiceStateRequest request, grpc::Metadata? headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return GetServiceStateAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      public virtual grpc::AsyncUnaryCall<global::Dorronor.Boot.Telemetry.DorronorBootStatus> GetServiceStateAsync(global::Dorronor.Boot.Telemetry.TelemetryServiceStateRequest request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncUnaryCall(__Method_GetServiceState, null, options, request);
      }
      [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      public virtual grpc::AsyncServerStreamingCall<global::Dorronor.Boot.Telemetry.DisklessHardwareInfo> GetDisklessHardwareInfo(global::Dorronor.Boot.Telemetry.DisklessHardwareRequest request, grpc::Metadata? headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return GetDisklessHardwareInfo(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      public virtual grpc::AsyncServerStreamingCall<global::Dorronor.Boot.Telemetry.DisklessHardwareInfo> GetDisklessHardwareInfo(global::Dorronor.Boot.Telemetry.DisklessHardwareRequest request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncServerStreamingCall(__Method_GetDisklessHardwareInfo, null, options, request);
      }
      /// <summary>Creates a new instance of client from given <c>ClientBaseConfiguration</c>.</summary>
      [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      protected override TelemetryProviderClient NewInstance(ClientBaseConfiguration configuration)
      {
        return new TelemetryProviderClient(configuration);
      }
    }

    /// <summary>Creates service definition that can be registered with a server</summary>
    /// <param name="serviceImpl">An object implementing the server-side handling logic.</param>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    public static grpc::ServerServiceDefinition BindService(TelemetryProviderBase serviceImpl)
    {
      return grpc::ServerServiceDefinition.CreateBuilder()
        .AddMethod(__Method_GetServiceState, serviceImpl.GetServiceState)
        .AddMethod(__Method_GetDisklessHardwareInfo, serviceImpl.GetDisklessHardwareInfo).Build();
    }

    /// <summary>Register service method with servicebinder</summary>
    /// <param name="serviceBinder">Service methods will be bound by calling <c>AddMethod</c> on this object.</param>
    /// <param name="serviceImpl">An object implementing the server-side handling logic.</param>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    public static void BindService(grpc::ServiceBinderBase serviceBinder, TelemetryProviderBase serviceImpl)
    {
      serviceBinder.AddMethod(__Method_GetServiceState, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Dorronor.Boot.Telemetry.TelemetryServiceStateRequest, global::Dorronor.Boot.Telemetry.DorronorBootStatus>(serviceImpl.GetServiceState));
      serviceBinder.AddMethod(__Method_GetDisklessHardwareInfo, serviceImpl == null ? null : new grpc::ServerStreamingServerMethod<global::Dorronor.Boot.Telemetry.DisklessHardwareRequest, global::Dorronor.Boot.Telemetry.DisklessHardwareInfo>(serviceImpl.GetDisklessHardwareInfo));
    }

  }
}
#endregion

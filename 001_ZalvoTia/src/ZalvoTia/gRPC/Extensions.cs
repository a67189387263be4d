/*
 * Turns a discovery advertisement into a typed gRPC client endpoint by opening a channel to the
 * advertised address and constructing the client through reflection.
 */
using Grpc.Core;
using Grpc.Net.Client;
using ZalvoTia.Net.Discovery.Model;
using System.Diagnostics.CodeAnalysis;

namespace ZalvoTia.gRPC
{
    public static class Extensions
    {
        public static ClientEndpoint<T> CreateEndpoint<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)]T>(this Advertisement adv) where T : ClientBase<T>
            => new ClientEndpoint<T>(adv, (T)Activator.CreateInstance(typeof(T), GrpcChannel.ForAddress(adv.Endpoint))!);
    }
}

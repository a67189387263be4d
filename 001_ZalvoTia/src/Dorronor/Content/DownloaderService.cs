/*
 * Builds a protobuf file descriptor from an embedded base64 blob and pairs each message entry in
 * it with a CLR type, parser and property names, then defines an empty request message whose whole
 * state is its set of unknown fields. The holder's static constructor runs once, before the first
 * read of its Descriptor, and it first pulls in the install-service descriptor this one depends
 * on. The request message finds its own descriptor by index in that holder, so the type-info order
 * and the message order in the blob must agree. Parsing, merging, equality, hashing, sizing and
 * writing of the message all work on the unknown-field set alone.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Dorronor.Content {

  /// <summary>Holder for reflection information generated from dorronor/content/downloader_service.proto</summary>
  public static class DownloaderServiceReflection {

    #region Descriptor
    /// <summary>File descriptor for dorronor/content/downloader_service.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // The first read runs the static constructor below; if building the descriptor throws there,
      // the type fails to initialize and every later access rethrows a
      // TypeInitializationException.
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned exactly once, in the static constructor, and read only through the Descriptor
    /// property.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The runtime runs this at most once, before any static member of the class is first used, so
    /// callers never observe a half-built descriptor.
    /// </summary>
    static DownloaderServiceReflection() {
      // The pieces are joined into one string before decoding; a malformed character anywhere
      // makes Convert.FromBase64String throw a FormatException during type initialization.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CiZzZW5ldC9jb250ZW50L2Rvd25sb2FkZXJfc2VydmljZS5wcm90bxINU2Vu",
            "ZXQuQ29udGVudBojc2VuZXQvY29udGVudC9pbnN0YWxsX3NlcnZpY2UucHJv",
            "dG8iGgoYRG93bmxvYWROb2RlU3RhdGVSZXF1ZXN0Iu8DChtEb3dubG9hZGVy",
            "Tm9kZVN0YXRlUmVzcG9uc2USDwoHbm9kZV9pZBgBIAEoCRJOCg1jb250ZW50",
            "X3N0YXRlGAIgASgOMjcuU2VuZXQuQ29udGVudC5Eb3dubG9hZGVyTm9kZVN0",
            "YXRlUmVzcG9uc2UuQ29udGVudFN0YXRlEhMKC2Rvd25sb2FkZXJzGAMgASgF",
            "EhQKDGlzX2F2YWlsYWJsZRgEIAEoCBIQCghlbmRwb2ludBgFIAEoCRIcChRp",
            "c19yZW1vdGVfZG93bmxvYWRlchgGIAEoCBIfChd0b3RhbF9jb250ZW50X21l",
            "Z2FieXRlcxgHIAEoBRIyCg1zdGVhbV9jb250ZW50GAggAygLMhsuU2VuZXQu",
            "Q29udGVudC5TdGVhbUNvbnRlbnQSLAoKZWdfY29udGVudBgJIAMoCzIYLlNl",
            "bmV0LkNvbnRlbnQuRWdDb250ZW50EiwKCmJuX2NvbnRlbnQYCiADKAsyGC5T",
            "ZW5ldC5Db250ZW50LkJuQ29udGVudCJjCgxDb250ZW50U3RhdGUSCwoHVU5L",
            "Tk9XThAAEgwKCENIRUNLSU5HEAESEwoPUEFSVElBTF9DT05URU5UEAISEgoO",
            "Rk9SQ0VfRE9XTkxPQUQQAxIPCgtBTExfQ09OVEVOVBAEIn0KDFN0ZWFtQ29u",
            "dGVudBIOCgZhcHBfaWQYASABKAkSKQoGZGVwb3RzGAIgAygLMhkuU2VuZXQu",
            "Q29udGVudC5TdGVhbURlcG90EgwKBHNpemUYAyABKAQSEwoLaXNfY29tcGxl",
            "dGUYBCABKAgSDwoHdmVyc2lvbhgFIAEoCSJPCglFZ0NvbnRlbnQSDgoGYXBw",
            "X2lkGAEgASgJEgwKBHNpemUYAiABKAQSEwoLaXNfY29tcGxldGUYAyABKAgS",
            "DwoHdmVyc2lvbhgEIAEoCSJBCglCbkNvbnRlbnQSDgoGYXBwX2lkGAEgASgJ",
            "Eg8KB3ZlcnNpb24YAiABKAkSEwoLaXNfY29tcGxldGUYAyABKAgiZgoKU3Rl",
            "YW1EZXBvdBIOCgZhcHBfaWQYASABKA0SEAoIZGVwb3RfaWQYAiABKA0SEwoL",
            "bWFuaWZlc3RfaWQYAyABKAQSDAoEc2l6ZRgEIAEoBBITCgtpc19jb21wbGV0",
            "ZRgFIAEoCCKIAgoaSW5zdGFsbFN0ZWFtQ29udGVudFJlcXVlc3QSDgoGam9i",
            "X2lkGAEgASgJEg4KBmFwcF9pZBgCIAEoCRIOCgZicmFuY2gYAyABKAkSEAoI",
            "bGFuZ3VhZ2UYBCABKAkSCgoCb3MYBSABKAkSDAoEYXJjaBgGIAEoCRIUCgxs",
            "b3dfdmlvbGVuY2UYByABKAgSGQoRaW5zdGFsbF9kaXJlY3RvcnkYCCABKAkS",
            "HgoWc3RlYW1fc2hhcmVkX2RpcmVjdG9yeRgJIAEoCRIVCg1tYW5pZmVzdF9w",
            "YXRoGAogASgJEg8KB3ZlcnNpb24YCyABKAkSFQoNZm9yY2VfaW5zdGFsbBgM",
            "IAEoCCKqAQoXSW5zdGFsbEVnQ29udGVudFJlcXVlc3QSDgoGam9iX2lkGAEg",
            "ASgJEg4KBmFwcF9pZBgCIAEoCRIOCgZicmFuY2gYAyABKAkSEAoIbGFuZ3Vh",
            "Z2UYBCABKAkSCgoCb3MYBSABKAkSGQoRaW5zdGFsbF9kaXJlY3RvcnkYBiAB",
            "KAkSDwoHdmVyc2lvbhgHIAEoCRIVCg1mb3JjZV9pbnN0YWxsGAwgASgIImAK",
            "FUluc3RhbGxDb250ZW50UmVxdWVzdBIOCgZqb2JfaWQYASABKAkSDgoGYXBw",
            "X2lkGAIgASgJEhAKCHBsYXRmb3JtGAMgASgJEhUKDWZvcmNlX2luc3RhbGwY",
            "BCABKAgiGwoZR2V0Q29udGVudFZlcnNpb25zUmVxdWVzdCLZAQoTQ29udGVu",
            "dFZlcnNpb25zSW5mbxIVCg1wbGF0Zm9ybV9uYW1lGAEgASgJEhMKC3BsYXRm",
            "b3JtX2lkGAIgASgJEg8KB3ZlcnNpb24YAyABKAkSEwoLdXBkYXRlX2RhdGUY",
            "BCABKAkSFAoMY29udGVudF9uYW1lGAUgASgJEhkKEWluc3RhbGxfZGlyZWN0",
            "b3J5GAYgASgJEhYKDmdhbWVfZGlyZWN0b3J5GAcgASgJEhIKCnNlbmV0X2d1",
            "aWQYCCABKAkSEwoLaXNfY29tcGxldGUYCSABKAgiWgoaR2V0Q29udGVudFZl",
            "cnNpb25zUmVzcG9uc2USPAoQY29udGVudF92ZXJzaW9ucxgBIAMoCzIiLlNl",
            "bmV0LkNvbnRlbnQuQ29udGVudFZlcnNpb25zSW5mbyI6ChVEb3dubG9hZGVy",
            "Tm9kZVJlcXVlc3QSEAoIc2V0X3NlbGYYASABKAgSDwoHYWRkcmVzcxgCIAEo",
            "CTK4BAoRRG93bmxvYWRlclNlcnZpY2USXwoTSW5zdGFsbFN0ZWFtQ29udGVu",
            "dBIpLlNlbmV0LkNvbnRlbnQuSW5zdGFsbFN0ZWFtQ29udGVudFJlcXVlc3Qa",
            "HS5TZW5ldC5Db250ZW50LkFjY2VwdFJlc3BvbnNlElkKEEluc3RhbGxFZ0Nv",
            "bnRlbnQSJi5TZW5ldC5Db250ZW50Lkluc3RhbGxFZ0NvbnRlbnRSZXF1ZXN0",
            "Gh0uU2VuZXQuQ29udGVudC5BY2NlcHRSZXNwb25zZRJVCg5JbnN0YWxsQ29u",
            "dGVudBIkLlNlbmV0LkNvbnRlbnQuSW5zdGFsbENvbnRlbnRSZXF1ZXN0Gh0u",
            "U2VuZXQuQ29udGVudC5BY2NlcHRSZXNwb25zZRJpChJHZXRDb250ZW50VmVy",
            "c2lvbnMSKC5TZW5ldC5Db250ZW50LkdldENvbnRlbnRWZXJzaW9uc1JlcXVl",
            "c3QaKS5TZW5ldC5Db250ZW50LkdldENvbnRlbnRWZXJzaW9uc1Jlc3BvbnNl",
            "EksKCUNhbmNlbEpvYhIfLlNlbmV0LkNvbnRlbnQuQ2FuY2VsSm9iUmVxdWVz",
            "dBodLlNlbmV0LkNvbnRlbnQuQWNjZXB0UmVzcG9uc2USWAoRU2V0RG93bmxv",
            "YWRlck5vZGUSJC5TZW5ldC5Db250ZW50LkRvd25sb2FkZXJOb2RlUmVxdWVz",
            "dBodLlNlbmV0LkNvbnRlbnQuQWNjZXB0UmVzcG9uc2UyiwEKHERvd25sb2Fk",
            "ZXJDbHVzdGVyTm9kZVNlcnZpY2USawoUR2V0RG93bmxvYWROb2RlU3RhdGUS",
            "Jy5TZW5ldC5Db250ZW50LkRvd25sb2FkTm9kZVN0YXRlUmVxdWVzdBoqLlNl",
            "bmV0LkNvbnRlbnQuRG93bmxvYWRlck5vZGVTdGF0ZVJlc3BvbnNlQhCqAg1T",
            "ZW5ldC5Db250ZW50YgZwcm90bzM="));
      // Reading the install-service Descriptor here forces that holder to initialize first,
      // because this file's messages refer to its types. The outer nulls mean no file-level enums
      // or extensions. The nested entries must follow the message order in the blob: the empty
      // request is entry 0, which is why its class reads MessageTypes[0]. Each property-name array
      // lists properties in field-number order, and null stands for a message with no fields.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::Dorronor.Content.InstallServiceReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Content.DownloadNodeStateRequest), global::Dorronor.Content.DownloadNodeStateRequest.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Content.DownloaderNodeStateResponse), global::Dorronor.Content.DownloaderNodeStateResponse.Parser, new[]{ "NodeId", "ContentState", "Downloaders", "IsAvailable", "Endpoint", "IsRemoteDownloader", "TotalContentMegabytes", "SteamContent", "EgContent", "BnContent" }, null, new[]{ typeof(global::Dorronor.Content.DownloaderNodeStateResponse.Types.ContentState) }, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Content.SteamContent), global::Dorronor.Content.SteamContent.Parser, new[]{ "AppId", "Depots", "Size", "IsComplete", "Version" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Content.EgContent), global::Dorronor.Content.EgContent.Parser, new[]{ "AppId", "Size", "IsComplete", "Version" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Content.BnContent), global::Dorronor.Content.BnContent.Parser, new[]{ "AppId", "Version", "IsComplete" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Content.SteamDepot), global::Dorronor.Content.SteamDepot.Parser, new[]{ "AppId", "DepotId", "ManifestId", "Size", "IsComplete" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Content.InstallSteamContentRequest), global::Dorronor.Content.InstallSteamContentRequest.Parser, new[]{ "JobId", "AppId", "Branch", "Language", "Os", "Arch", "LowViolence", "InstallDirectory", "SteamSharedDirectory", "ManifestPath", "Version", "ForceInstall" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Content.InstallEgContentRequest), global::Dorronor.Content.InstallEgContentRequest.Parser, new[]{ "JobId", "AppId", "Branch", "Language", "Os", "InstallDirectory", "Version", "ForceInstall" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Content.InstallContentRequest), global::Dorronor.Content.InstallContentRequest.Parser, new[]{ "JobId", "AppId", "Platform", "ForceInstall" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Content.GetContentVersionsRequest), global::Dorronor.Content.GetContentVersionsRequest.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Content.ContentVersionsInfo), global::Dorronor.Content.ContentVersionsInfo.Parser, new[]{ "PlatformName", "PlatformId", "Version", "UpdateDate", "ContentName", "InstallDirectory", "GameDirectory", "DorronorGuid", "IsComplete" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Content.GetContentVersionsResponse), global::Dorronor.Content.GetContentVersionsResponse.Parser, new[]{ "ContentVersions" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Content.DownloaderNodeRequest), global::Dorronor.Content.DownloaderNodeRequest.Parser, new[]{ "SetSelf", "Address" }, null, null, null, null)
          }));
    }
    #endregion

  }
  #region Messages
  /// <summary>
  /// The debugger shows the ToString result without surrounding quotes ("nq").
  /// </summary>
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed class DownloadNodeStateRequest : pb::IMessage<DownloadNodeStateRequest>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Holds every field read or merged that this message does not declare, which is any field at
    /// all. It stays null until one arrives, and it is written back out, so the fields survive a
    /// round trip.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>
    /// A single shared parser, built by the static field at the end of the class.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<DownloadNodeStateRequest> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Relies on this message being entry 0 in the holder's type-info list; reordering that list
      // without reordering the blob would hand back the wrong descriptor.
      get { return global::Dorronor.Content.DownloaderServiceReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Satisfies the interface by returning the same static descriptor, so reflection through
      // IMessage and direct static access agree.
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public DownloadNodeStateRequest() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public DownloadNodeStateRequest(DownloadNodeStateRequest other) : this() {
      // The unknown-field set is the only state, so cloning it is a full copy. other must not be
      // null, or the field access throws a NullReferenceException.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public DownloadNodeStateRequest Clone() {
      // Delegates to the copy constructor, so Clone and new DownloadNodeStateRequest(x) give the
      // same result.
      return new DownloadNodeStateRequest(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      // The as-cast yields null for any other type, and the typed overload then returns false.
      return Equals(other as DownloadNodeStateRequest);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(DownloadNodeStateRequest other) {
      // Order matters: the null check comes first so the later member access cannot fail.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Static object.Equals treats two nulls as equal, so two freshly built instances with no
      // unknown fields compare equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and mixes in only the unknown fields. Two empty instances both hash to 1,
      // consistent with Equals calling them equal.
      int hash = 1;
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      // Formats the message through the library's JSON diagnostic formatter, which is also what
      // the debugger display shows.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Hands the stream to the buffer-based writer, which ends in InternalWriteTo below.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Only unknown fields exist to write, so an instance with none writes zero bytes.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      // Must count exactly the bytes InternalWriteTo emits; for an instance with no unknown fields
      // both are 0.
      int size = 0;
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(DownloadNodeStateRequest other) {
      // Merging from null leaves this instance unchanged instead of throwing.
      if (other == null) {
        return;
      }
      // Adds the other message's unknown fields to this one's. Because nothing is declared, every
      // incoming field is kept rather than overwritten by field number.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Routes through the buffer-based parser, which ends in InternalMergeFrom below; repeated
      // calls keep adding to the same instance.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      // Each tag packs the field number with the wire type in its low three bits.
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop normally.
      while ((tag = input.ReadTag()) != 0) {
      // Wire type 4 marks the end of a group. For example, tag 12 is field 1 with 12 & 7 = 4.
      // Returning leaves the enclosing parser to match and consume the group end.
      if ((tag & 7) == 4) {
        // Abort on any end group tag.
        return;
      }
      // Any other tag is kept as unknown. For example, tag 8 (field 1, 8 & 7 = 0, a varint) is
      // read in full and stored, so it is written out again later.
      _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
      }
    }

    /// <summary>
    /// The factory returns a new empty instance for each parse, so parsed messages never share
    /// state.
    /// </summary>
    private static readonly pb::MessageParser<DownloadNodeStateRequest> _parser = new pb::MessageParser<DownloadNodeStateRequest>(() => new DownloadNodeStateRequest());
  }
  #endregion
}

#endregion Designer generated code

#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Dorronor.Boot {

  /// <summary>Holder for reflection information generated from sbs_health.proto</summary>
  public static class SbsHealthReflection {

    #region Descriptor
    /// <summary>File descriptor for sbs_health.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // The getter returns the value built by the static constructor, because the runtime runs a
      // type's static constructor before the first access to any of its static members. If that
      // constructor throws, for example on malformed Base64 or on a type table that does not match
      // the bytes, this getter and every other use of the class throw TypeInitializationException
      // for the rest of the process.
      get { return descriptor; }
    }
    /// <summary>
    /// Within this class, the static constructor is the only place that assigns this field, and it
    /// does so once. Every later read through Descriptor sees the same FileDescriptor instance.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The runtime runs this constructor at most once per process and makes other threads wait
    /// while it runs, so Descriptor needs no locking of its own. Work happens in a fixed order: the
    /// bytes are decoded first, then building begins. Reading the three dependency Descriptor
    /// properties inside the argument array triggers those classes' own static constructors before
    /// this descriptor is built.
    /// </summary>
    static SbsHealthReflection() {
      // The text is split into many literals only to keep the lines short; string.Concat joins
      // them back into one Base64 string in order, and FromBase64String turns it into the raw
      // descriptor bytes. Convert.FromBase64String throws FormatException if the joined text
      // contains characters outside the Base64 alphabet or has a length that is not a multiple of
      // four. Dropping, reordering or hand-editing a single chunk therefore either fails here or
      // yields bytes that no longer match the type table below.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChtzZW5ldC9ib290L3Nic19oZWFsdGgucHJvdG8SCnNlbmV0LmJvb3QaH2dv",
            "b2dsZS9wcm90b2J1Zi9UaW1lc3RhbXAucHJvdG8aIHNlbmV0L2Jvb3QvdG9y",
            "cmVudF9tYW5hZ2VyLnByb3RvGhhzZW5ldC9jb21tb24vZXJyb3IucHJvdG8i",
            "GgoYU2VydmVyRXJyb3JTdHJlYW1SZXF1ZXN0Ih8KHVdvcmtzdGF0aW9uRXJy",
            "b3JTdHJlYW1SZXF1ZXN0IhEKD1JhbUNhY2hlUmVxdWVzdCKRAQoQUmFtQ2Fj",
            "aGVSZXNwb25zZRI9CgZyZXN1bHQYASABKA4yLS5zZW5ldC5ib290LlJhbUNh",
            "Y2hlUmVzcG9uc2UuUmFtQ2FjaGVPcFJlc3VsdCI+ChBSYW1DYWNoZU9wUmVz",
            "dWx0EgsKB1NVQ0NFU1MQABIKCgZGQUlMRUQQARIRCg1OT1RfQVZBSUxBQkxF",
            "EAIiwAEKFVJhbUNhY2hlU3RhdHNSZXNwb25zZRI9CgZyZXN1bHQYASABKA4y",
            "LS5zZW5ldC5ib290LlJhbUNhY2hlUmVzcG9uc2UuUmFtQ2FjaGVPcFJlc3Vs",
            "dBIVCg1jYWNoZV9zaXplX21iGAIgASgFEhUKDXVzZWRfY2FjaGVfbWIYAyAB",
            "KAUSEQoJZGlza19yZWFkGAQgASgEEhIKCmNhY2hlX3JlYWQYBSABKAQSEwoL",
            "cmVjZW50X3JlYWQYBiABKAQiPgoVRW5hYmxlUmFtQ2FjaGVSZXF1ZXN0Eg4K",
            "BmxldHRlchgBIAEoCRIVCg1jYWNoZV9zaXplX21iGAIgASgFIigKFkRpc2Fi",
            "bGVSYW1DYWNoZVJlcXVlc3QSDgoGbGV0dGVyGAEgASgJIiYKFFJhbUNhY2hl",
            "U3RhdHNSZXF1ZXN0Eg4KBmxldHRlchgBIAEoCSJwChlSYW1DYWNoZUluc3Rh",
            "bGxhdGlvblN0YXRlEj0KBnJlc3VsdBgBIAEoDjItLnNlbmV0LmJvb3QuUmFt",
            "Q2FjaGVSZXNwb25zZS5SYW1DYWNoZU9wUmVzdWx0EhQKDGlzX2luc3RhbGxl",
            "ZBgCIAEoCCIuChRUb3RhbFJhbVNpemVSZXNwb25zZRIWCg50b3RhbF9yYW1f",
            "c2l6ZRgBIAEoAyIXChVXZWJzb2NrZXRTdGF0ZVJlcXVlc3Qi3QEKFldlYnNv",
            "Y2tldFN0YXRlUmVzcG9uc2USQAoFc3RhdGUYASABKA4yMS5zZW5ldC5ib290",
            "LldlYnNvY2tldFN0YXRlUmVzcG9uc2UuV2Vic29ja2V0U3RhdGUSEAoIZW5k",
            "cG9pbnQYAiABKAkibwoOV2Vic29ja2V0U3RhdGUSCAoETm9uZRAAEg4KCkNv",
            "bm5lY3RpbmcQARIICgRPcGVuEAISDQoJQ2xvc2VTZW50EAMSEQoNQ2xvc2VS",
            "ZWNlaXZlZBAEEgoKBkNsb3NlZBAFEgsKB0Fib3J0ZWQQBiIdChtXZWJzb2Nr",
            "ZXRTdGF0ZUNoYW5nZVJlcXVlc3QiHgocV2Vic29ja2V0U3RhdGVDaGFuZ2VS",
            "ZXNwb25zZSIZChdXZWJzb2NrZXRSZXN0YXJ0UmVxdWVzdCIaChhXZWJzb2Nr",
            "ZXRSZXN0YXJ0UmVzcG9uc2UiGAoWU2hhZG93Q29weVN0YXRlUmVxdWVzdCIt",
            "ChdTaGFkb3dDb3B5U3RhdGVSZXNwb25zZRISCgppc19ydW5uaW5nGAEgASgI",
            "IhkKF1NoYWRvd0NvcHlDcmVhdGVSZXF1ZXN0IhoKGFNoYWRvd0NvcHlDcmVh",
            "dGVSZXNwb25zZSIbChlTaGFkb3dDb3B5UmVjcmVhdGVSZXF1ZXN0IhwKGlNo",
            "YWRvd0NvcHlSZWNyZWF0ZVJlc3BvbnNlIhoKGERoY3BTZXJ2ZXJSZXN0YXJ0",
            "UmVxdWVzdCIrChlEaGNwU2VydmVyUmVzdGFydFJlc3BvbnNlEg4KBnJlc3Vs",
            "dBgBIAEoCCIYChZEaGNwU2VydmVyU3RhcnRSZXF1ZXN0IhkKF0RoY3BTZXJ2",
            "ZXJTdGFydFJlc3BvbnNlIhcKFURoY3BTZXJ2ZXJTdG9wUmVxdWVzdCIYChZE",
            "aGNwU2VydmVyU3RvcFJlc3BvbnNlIhgKFkRoY3BTZXJ2ZXJTdGF0ZVJlcXVl",
            "c3QiRQoXRGhjcFNlcnZlclN0YXRlUmVzcG9uc2USKgoFc3RhdGUYASABKA4y",
            "Gy5zZW5ldC5ib290LkRoY3BTZXJ2ZXJTdGF0ZSIjCiFJbWFnZVNlcnZpY2VT",
            "ZXR0aW5nc1VwZGF0ZVJlcXVlc3QiJAoiSW1hZ2VTZXJ2aWNlU2V0dGluZ3NV",
            "cGRhdGVSZXNwb25zZSI4CgdDcHVJbmZvEgoKAmlkGAEgASgJEhMKC3RlbXBl",
            "cmF0dXJlGAIgASgCEgwKBG5hbWUYAyABKAkiRgoHR3B1SW5mbxIKCgJpZBgB",
            "IAEoCRITCgt0ZW1wZXJhdHVyZRgCIAEoAhIMCgRuYW1lGAMgASgJEgwKBGxv",
            "YWQYBCABKAIikgEKC1N0b3JhZ2VJbmZvEgoKAmlkGAEgASgJEhEKCXJlYWRf",
            "cmF0ZRgCIAEoAhISCgp3cml0ZV9yYXRlGAMgASgCEhwKFGF2YWlsYWJsZV9m",
            "cmVlX3NwYWNlGAQgASgDEhUKDXZvbHVtZV9sYWJlbHMYBSADKAkSDQoFbW9k",
            "ZWwYBiABKAkSDAoEdHlwZRgHIAEoCSIXChVUaGlyZFBhcnR5RGhjcFJlcXVl",
            "c3QiJwoWVGhpcmRQYXJ0eURoY3BSZXNwb25zZRINCgVleGlzdBgBIAEoCCIU",
            "ChJTeW5jQ29udGVudFJlcXVlc3QiFQoTU3luY0NvbnRlbnRSZXNwb25zZSIQ",
            "Cg5Db250ZW50UmVxdWVzdCJ8CgtDb250ZW50SW5mbxIMCgRuYW1lGAEgASgJ",
            "EgwKBGd1aWQYAiABKAkSDwoHdmVyc2lvbhgDIAEoCRIRCglhY3RpdmVfaWQY",
            "BCABKAUSLQoMdG9ycmVudF9pbmZvGAUgASgLMhcuc2VuZXQuYm9vdC5Ub3Jy",
            "ZW50SW5mbyI7Cg9Db250ZW50UmVzcG9uc2USKAoHY29udGVudBgBIAMoCzIX",
            "LnNlbmV0LmJvb3QuQ29udGVudEluZm8iKwoVQ2hhbmdlUG5wU3RhdGVSZXF1",
            "ZXN0EhIKCmlzX2VuYWJsZWQYASABKAgiGAoWQ2hhbmdlUG5wU3RhdGVSZXNw",
            "b25zZSIUChJHZXRQbnBTdGF0ZVJlcXVlc3QiKQoTR2V0UG5wU3RhdGVSZXNw",
            "b25zZRISCgppc19lbmFibGVkGAEgASgIIhgKFkdldFBDTG9nb3V0SW5mb1Jl",
            "cXVlc3QiJgoXR2V0UENMb2dvdXRJbmZvUmVzcG9uc2USCwoDbWFjGAEgASgJ",
            "IokBChBJc2NzaURpc2tNZXRyaWNzEhEKCWRpc2tfbmFtZRgBIAEoCRIVCg1y",
            "ZWFkX3JhdGVfYnBzGAIgASgDEhYKDndyaXRlX3JhdGVfYnBzGAMgASgDEhgK",
            "EHRvdGFsX3JlYWRfYnl0ZXMYBCABKAMSGQoRdG90YWxfd3JpdGVfYnl0ZXMY",
            "BSABKAMihAEKEElzY3NpU2Vzc2lvbkluZm8SCwoDbWFjGAEgASgJEjMKDWRp",
            "c2tzX21ldHJpY3MYAiADKAsyHC5zZW5ldC5ib290LklzY3NpRGlza01ldHJp",
            "Y3MSLgoKc3RhcnRfdGltZRgDIAEoCzIaLmdvb2dsZS5wcm90b2J1Zi5UaW1l",
            "c3RhbXAiPwoNSXNjc2lTZXNzaW9ucxIuCghzZXNzaW9ucxgBIAMoCzIcLnNl",
            "bmV0LmJvb3QuSXNjc2lTZXNzaW9uSW5mbyIfCh1SZWNlaXZlV29ya3N0YXRp",
            "b25EYXRhUmVxdWVzdCJKCg9Xb3Jrc3RhdGlvbkRhdGESLwoKaXNjc2lfaW5m",
            "bxgBIAEoCzIZLnNlbmV0LmJvb3QuSXNjc2lTZXNzaW9uc0gAQgYKBGRhdGEq",
            "SAoPRGhjcFNlcnZlclN0YXRlEhEKDU5PVF9BVkFJTEFCTEUQABIHCgNPRkYQ",
            "ARIMCghTVEFSVElORxACEgsKB1NUQVJURUQQAzK7EgoNSGVhbHRoU2Vydmlj",
            "ZRJcChFHZXRXZWJzb2NrZXRTdGF0ZRIhLnNlbmV0LmJvb3QuV2Vic29ja2V0",
            "U3RhdGVSZXF1ZXN0GiIuc2VuZXQuYm9vdC5XZWJzb2NrZXRTdGF0ZVJlc3Bv",
            "bnNlMAESZgoRU2V0V2Vic29ja2V0U3RhdGUSJy5zZW5ldC5ib290LldlYnNv",
            "Y2tldFN0YXRlQ2hhbmdlUmVxdWVzdBooLnNlbmV0LmJvb3QuV2Vic29ja2V0",
            "U3RhdGVDaGFuZ2VSZXNwb25zZRJdChBSZXN0YXJ0V2Vic29ja2V0EiMuc2Vu",
            "ZXQuYm9vdC5XZWJzb2NrZXRSZXN0YXJ0UmVxdWVzdBokLnNlbmV0LmJvb3Qu",
            "V2Vic29ja2V0UmVzdGFydFJlc3BvbnNlEl8KEkdldFNoYWRvd0NvcHlTdGF0",
            "ZRIiLnNlbmV0LmJvb3QuU2hhZG93Q29weVN0YXRlUmVxdWVzdBojLnNlbmV0",
            "LmJvb3QuU2hhZG93Q29weVN0YXRlUmVzcG9uc2UwARJdChBDcmVhdGVTaGFk",
            "b3dDb3B5EiMuc2VuZXQuYm9vdC5TaGFkb3dDb3B5Q3JlYXRlUmVxdWVzdBok",
            "LnNlbmV0LmJvb3QuU2hhZG93Q29weUNyZWF0ZVJlc3BvbnNlEmMKElJlY3Jl",
            "YXRlU2hhZG93Q29weRIlLnNlbmV0LmJvb3QuU2hhZG93Q29weVJlY3JlYXRl",
            "UmVxdWVzdBomLnNlbmV0LmJvb3QuU2hhZG93Q29weVJlY3JlYXRlUmVzcG9u",
            "c2USYAoRUmVzdGFydERoY3BTZXJ2ZXISJC5zZW5ldC5ib290LkRoY3BTZXJ2",
            "ZXJSZXN0YXJ0UmVxdWVzdBolLnNlbmV0LmJvb3QuRGhjcFNlcnZlclJlc3Rh",
            "cnRSZXNwb25zZRJaCg9TdGFydERoY3BTZXJ2ZXISIi5zZW5ldC5ib290LkRo",
            "Y3BTZXJ2ZXJTdGFydFJlcXVlc3QaIy5zZW5ldC5ib290LkRoY3BTZXJ2ZXJT",
            "dGFydFJlc3BvbnNlElcKDlN0b3BEaGNwU2VydmVyEiEuc2VuZXQuYm9vdC5E",
            "aGNwU2VydmVyU3RvcFJlcXVlc3QaIi5zZW5ldC5ib290LkRoY3BTZXJ2ZXJT",
            "dG9wUmVzcG9uc2USXwoSR2V0RGhjcFNlcnZlclN0YXRlEiIuc2VuZXQuYm9v",
            "dC5EaGNwU2VydmVyU3RhdGVSZXF1ZXN0GiMuc2VuZXQuYm9vdC5EaGNwU2Vy",
            "dmVyU3RhdGVSZXNwb25zZTABEnsKGlVwZGF0ZUltYWdlU2VydmljZVNldHRp",
            "bmdzEi0uc2VuZXQuYm9vdC5JbWFnZVNlcnZpY2VTZXR0aW5nc1VwZGF0ZVJl",
            "cXVlc3QaLi5zZW5ldC5ib290LkltYWdlU2VydmljZVNldHRpbmdzVXBkYXRl",
            "UmVzcG9uc2USZgobTW9uaXRvclRoaXJkUGFydHlEaGNwU3RhdHVzEiEuc2Vu",
            "ZXQuYm9vdC5UaGlyZFBhcnR5RGhjcFJlcXVlc3QaIi5zZW5ldC5ib290LlRo",
            "aXJkUGFydHlEaGNwUmVzcG9uc2UwARJcCg9HZXRQQ0xvZ291dEluZm8SIi5z",
            "ZW5ldC5ib290LkdldFBDTG9nb3V0SW5mb1JlcXVlc3QaIy5zZW5ldC5ib290",
            "LkdldFBDTG9nb3V0SW5mb1Jlc3BvbnNlMAESWQoUR2V0U2VydmVyRXJyb3JT",
            "dHJlYW0SJC5zZW5ldC5ib290LlNlcnZlckVycm9yU3RyZWFtUmVxdWVzdBoZ",
            "LnNlbmV0LmNvbW1vbi5TZXJ2ZXJFcnJvcjABEmgKGUdldFdvcmtzdGF0aW9u",
            "RXJyb3JTdHJlYW0SKS5zZW5ldC5ib290LldvcmtzdGF0aW9uRXJyb3JTdHJl",
            "YW1SZXF1ZXN0Gh4uc2VuZXQuY29tbW9uLldvcmtzdGF0aW9uRXJyb3IwARJR",
            "Cg5FbmFibGVSYW1DYWNoZRIhLnNlbmV0LmJvb3QuRW5hYmxlUmFtQ2FjaGVS",
            "ZXF1ZXN0Ghwuc2VuZXQuYm9vdC5SYW1DYWNoZVJlc3BvbnNlElMKD0Rpc2Fi",
            "bGVSYW1DYWNoZRIiLnNlbmV0LmJvb3QuRGlzYWJsZVJhbUNhY2hlUmVxdWVz",
            "dBocLnNlbmV0LmJvb3QuUmFtQ2FjaGVSZXNwb25zZRJMCg9JbnN0YWxsUmFt",
            "Q2FjaGUSGy5zZW5ldC5ib290LlJhbUNhY2hlUmVxdWVzdBocLnNlbmV0LmJv",
            "b3QuUmFtQ2FjaGVSZXNwb25zZRJOChFVbmluc3RhbGxSYW1DYWNoZRIbLnNl",
            "bmV0LmJvb3QuUmFtQ2FjaGVSZXF1ZXN0Ghwuc2VuZXQuYm9vdC5SYW1DYWNo",
            "ZVJlc3BvbnNlEmIKHEdldFJhbUNhY2hlSW5zdGFsbGF0aW9uU3RhdGUSGy5z",
            "ZW5ldC5ib290LlJhbUNhY2hlUmVxdWVzdBolLnNlbmV0LmJvb3QuUmFtQ2Fj",
            "aGVJbnN0YWxsYXRpb25TdGF0ZRJXChBHZXRSYW1DYWNoZVN0YXRzEiAuc2Vu",
            "ZXQuYm9vdC5SYW1DYWNoZVN0YXRzUmVxdWVzdBohLnNlbmV0LmJvb3QuUmFt",
            "Q2FjaGVTdGF0c1Jlc3BvbnNlElAKD0dldFRvdGFsUmFtU2l6ZRIbLnNlbmV0",
            "LmJvb3QuUmFtQ2FjaGVSZXF1ZXN0GiAuc2VuZXQuYm9vdC5Ub3RhbFJhbVNp",
            "emVSZXNwb25zZRJXCg5DaGFuZ2VQbnBTdGF0ZRIhLnNlbmV0LmJvb3QuQ2hh",
            "bmdlUG5wU3RhdGVSZXF1ZXN0GiIuc2VuZXQuYm9vdC5DaGFuZ2VQbnBTdGF0",
            "ZVJlc3BvbnNlEk4KC0dldFBucFN0YXRlEh4uc2VuZXQuYm9vdC5HZXRQbnBT",
            "dGF0ZVJlcXVlc3QaHy5zZW5ldC5ib290LkdldFBucFN0YXRlUmVzcG9uc2US",
            "YgoWUmVjZWl2ZVdvcmtzdGF0aW9uRGF0YRIpLnNlbmV0LmJvb3QuUmVjZWl2",
            "ZVdvcmtzdGF0aW9uRGF0YVJlcXVlc3QaGy5zZW5ldC5ib290LldvcmtzdGF0",
            "aW9uRGF0YTABYgZwcm90bzM="));
      // FromGeneratedCode parses the bytes and resolves the names they refer to against the given
      // dependency descriptors. That array has to correspond to the dependencies recorded in the
      // bytes, or building throws. The GeneratedClrTypeInfo arguments are, in order: the top-level
      // enums (only DhcpServerState), null for extensions, then one entry per message. Entries are
      // matched to messages by position, so moving an entry would bind a CLR type and parser to
      // the wrong message description. Each message entry gives the CLR type, its static Parser,
      // property names, oneof names, nested enum types and nested message infos.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::Google.Protobuf.WellKnownTypes.TimestampReflection.Descriptor, global::Dorronor.Boot.TorrentManagerReflection.Descriptor, global::Dorronor.Common.ErrorReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::Dorronor.Boot.DhcpServerState), }, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.ServerErrorStreamRequest), global::Dorronor.Boot.ServerErrorStreamRequest.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.WorkstationErrorStreamRequest), global::Dorronor.Boot.WorkstationErrorStreamRequest.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.RamCacheRequest), global::Dorronor.Boot.RamCacheRequest.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.RamCacheResponse), global::Dorronor.Boot.RamCacheResponse.Parser, new[]{ "Result" }, null, new[]{ typeof(global::Dorronor.Boot.RamCacheResponse.Types.RamCacheOpResult) }, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.RamCacheStatsResponse), global::Dorronor.Boot.RamCacheStatsResponse.Parser, new[]{ "Result", "CacheSizeMb", "UsedCacheMb", "DiskRead", "CacheRead", "RecentRead" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.EnableRamCacheRequest), global::Dorronor.Boot.EnableRamCacheRequest.Parser, new[]{ "Letter", "CacheSizeMb" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.DisableRamCacheRequest), global::Dorronor.Boot.DisableRamCacheRequest.Parser, new[]{ "Letter" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.RamCacheStatsRequest), global::Dorronor.Boot.RamCacheStatsRequest.Parser, new[]{ "Letter" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.RamCacheInstallationState), global::Dorronor.Boot.RamCacheInstallationState.Parser, new[]{ "Result", "IsInstalled" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.TotalRamSizeResponse), global::Dorronor.Boot.TotalRamSizeResponse.Parser, new[]{ "TotalRamSize" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.WebsocketStateRequest), global::Dorronor.Boot.WebsocketStateRequest.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.WebsocketStateResponse), global::Dorronor.Boot.WebsocketStateResponse.Parser, new[]{ "State", "Endpoint" }, null, new[]{ typeof(global::Dorronor.Boot.WebsocketStateResponse.Types.WebsocketState) }, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.WebsocketStateChangeRequest), global::Dorronor.Boot.WebsocketStateChangeRequest.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.WebsocketStateChangeResponse), global::Dorronor.Boot.WebsocketStateChangeResponse.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.WebsocketRestartRequest), global::Dorronor.Boot.WebsocketRestartRequest.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.WebsocketRestartResponse), global::Dorronor.Boot.WebsocketRestartResponse.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.ShadowCopyStateRequest), global::Dorronor.Boot.ShadowCopyStateRequest.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.ShadowCopyStateResponse), global::Dorronor.Boot.ShadowCopyStateResponse.Parser, new[]{ "IsRunning" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.ShadowCopyCreateRequest), global::Dorronor.Boot.ShadowCopyCreateRequest.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.ShadowCopyCreateResponse), global::Dorronor.Boot.ShadowCopyCreateResponse.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.ShadowCopyRecreateRequest), global::Dorronor.Boot.ShadowCopyRecreateRequest.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.ShadowCopyRecreateResponse), global::Dorronor.Boot.ShadowCopyRecreateResponse.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.DhcpServerRestartRequest), global::Dorronor.Boot.DhcpServerRestartRequest.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.DhcpServerRestartResponse), global::Dorronor.Boot.DhcpServerRestartResponse.Parser, new[]{ "Result" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.DhcpServerStartRequest), global::Dorronor.Boot.DhcpServerStartRequest.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.DhcpServerStartResponse), global::Dorronor.Boot.DhcpServerStartResponse.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.DhcpServerStopRequest), global::Dorronor.Boot.DhcpServerStopRequest.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.DhcpServerStopResponse), global::Dorronor.Boot.DhcpServerStopResponse.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.DhcpServerStateRequest), global::Dorronor.Boot.DhcpServerStateRequest.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.DhcpServerStateResponse), global::Dorronor.Boot.DhcpServerStateResponse.Parser, new[]{ "State" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.ImageServiceSettingsUpdateRequest), global::Dorronor.Boot.ImageServiceSettingsUpdateRequest.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.ImageServiceSettingsUpdateResponse), global::Dorronor.Boot.ImageServiceSettingsUpdateResponse.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.CpuInfo), global::Dorronor.Boot.CpuInfo.Parser, new[]{ "Id", "Temperature", "Name" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.GpuInfo), global::Dorronor.Boot.GpuInfo.Parser, new[]{ "Id", "Temperature", "Name", "Load" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.StorageInfo), global::Dorronor.Boot.StorageInfo.Parser, new[]{ "Id", "ReadRate", "WriteRate", "AvailableFreeSpace", "VolumeLabels", "Model", "Type" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.ThirdPartyDhcpRequest), global::Dorronor.Boot.ThirdPartyDhcpRequest.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.ThirdPartyDhcpResponse), global::Dorronor.Boot.ThirdPartyDhcpResponse.Parser, new[]{ "Exist" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.SyncContentRequest), global::Dorronor.Boot.SyncContentRequest.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.SyncContentResponse), global::Dorronor.Boot.SyncContentResponse.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.ContentRequest), global::Dorronor.Boot.ContentRequest.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.ContentInfo), global::Dorronor.Boot.ContentInfo.Parser, new[]{ "Name", "Guid", "Version", "ActiveId", "TorrentInfo" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.ContentResponse), global::Dorronor.Boot.ContentResponse.Parser, new[]{ "Content" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.ChangePnpStateRequest), global::Dorronor.Boot.ChangePnpStateRequest.Parser, new[]{ "IsEnabled" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.ChangePnpStateResponse), global::Dorronor.Boot.ChangePnpStateResponse.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.GetPnpStateRequest), global::Dorronor.Boot.GetPnpStateRequest.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.GetPnpStateResponse), global::Dorronor.Boot.GetPnpStateResponse.Parser, new[]{ "IsEnabled" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.GetPCLogoutInfoRequest), global::Dorronor.Boot.GetPCLogoutInfoRequest.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.GetPCLogoutInfoResponse), global::Dorronor.Boot.GetPCLogoutInfoResponse.Parser, new[]{ "Mac" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.IscsiDiskMetrics), global::Dorronor.Boot.IscsiDiskMetrics.Parser, new[]{ "DiskName", "ReadRateBps", "WriteRateBps", "TotalReadBytes", "TotalWriteBytes" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.IscsiSessionInfo), global::Dorronor.Boot.IscsiSessionInfo.Parser, new[]{ "Mac", "DisksMetrics", "StartTime" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.IscsiSessions), global::Dorronor.Boot.IscsiSessions.Parser, new[]{ "Sessions" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.ReceiveWorkstationDataRequest), global::Dorronor.Boot.ReceiveWorkstationDataRequest.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dorronor.Boot.WorkstationData), global::Dorronor.Boot.WorkstationData.Parser, new[]{ "IscsiInfo" }, new[]{ "Data" }, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code

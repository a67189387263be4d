/*
 * Defines two protobuf messages. DownloaderNodeStateResponse reports one node's identity, content
 * state, downloader count, availability, endpoint, remote flag and total megabytes, plus three
 * repeated lists of per-storefront content entries. SteamContent is one such entry, holding an app
 * id, its depots, a size, a completion flag and a version string. In both classes, writing goes
 * from WriteTo through WriteRawMessage to InternalWriteTo, and reading goes from Parser or
 * MergeFrom(CodedInputStream) through ReadRawMessage to InternalMergeFrom. The tags used by the
 * writer, the size calculation and the reader must agree. Scalars holding their default value are
 * skipped throughout, repeated fields append on merge, and unrecognized fields are kept in
 * _unknownFields and written back out.
 */
#pragma warning disable 0414, 1591, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace Dorronor.Content
{
    /// <summary>
    ///     Describes the state of a downloader node and the content it holds.
    /// </summary>
    [global::System.Diagnostics.DebuggerDisplay("{ToString(),nq}")]
    public sealed class DownloaderNodeStateResponse : pb::IMessage<DownloaderNodeStateResponse>
        , pb::IMessage
        , global::System.IEquatable<DownloaderNodeStateResponse>
        , pb::IDeepCloneable<DownloaderNodeStateResponse>
        , pb::IBufferMessage
    {
        /// <summary>
        ///     field number for the "node_id" field.
        /// </summary>
        public const int NodeIdFieldNumber = 1;

        /// <summary>
        ///     field number for the "content_state" field.
        /// </summary>
        public const int ContentStateFieldNumber = 2;

        /// <summary>
        ///     field number for the "downloaders" field.
        /// </summary>
        public const int DownloadersFieldNumber = 3;

        /// <summary>
        ///     field number for the "is_available" field.
        /// </summary>
        public const int IsAvailableFieldNumber = 4;

        /// <summary>
        ///     field number for the "endpoint" field.
        /// </summary>
        public const int EndpointFieldNumber = 5;

        /// <summary>
        ///     field number for the "is_remote_downloader" field.
        /// </summary>
        public const int IsRemoteDownloaderFieldNumber = 6;

        /// <summary>
        ///     field number for the "total_content_megabytes" field.
        /// </summary>
        public const int TotalContentMegabytesFieldNumber = 7;

        /// <summary>
        ///     field number for the "steam_content" field.
        /// </summary>
        public const int SteamContentFieldNumber = 8;

        /// <summary>
        ///     field number for the "eg_content" field.
        /// </summary>
        public const int EgContentFieldNumber = 9;

        /// <summary>
        ///     field number for the "bn_content" field.
        /// </summary>
        public const int BnContentFieldNumber = 10;

        /// <summary>
        /// The factory only builds an empty instance, and the library then merges the input bytes
        /// into it, so every parse starts from all-default fields.
        /// </summary>
        private static readonly pb::MessageParser<DownloaderNodeStateResponse> _parser
            = new(() => new DownloaderNodeStateResponse());

        /// <summary>
        /// Tag 66 is field number 8 shifted left by three (64) plus wire type 2 for
        /// length-delimited data. It must match case 66 in InternalMergeFrom, or parsed entries end
        /// up in the unknown fields.
        /// </summary>
        private static readonly pb::FieldCodec<global::Dorronor.Content.SteamContent> _repeated_steamContent_codec
            = pb::FieldCodec.ForMessage(66, global::Dorronor.Content.SteamContent.Parser);

        /// <summary>
        /// 74 is field 9 shifted left by three (72) plus wire type 2, matching case 74 in the
        /// reader.
        /// </summary>
        private static readonly pb::FieldCodec<global::Dorronor.Content.EgContent> _repeated_egContent_codec
            = pb::FieldCodec.ForMessage(74, global::Dorronor.Content.EgContent.Parser);

        /// <summary>
        /// 82 is field 10 shifted left by three (80) plus wire type 2, matching case 82 in the
        /// reader.
        /// </summary>
        private static readonly pb::FieldCodec<global::Dorronor.Content.BnContent> _repeated_bnContent_codec
            = pb::FieldCodec.ForMessage(82, global::Dorronor.Content.BnContent.Parser);

        /// <summary>
        /// The repeated lists start empty and are never null, and they are exposed only through
        /// getters. Callers therefore add to or clear them rather than replace them, and only the
        /// copy constructor assigns new instances.
        /// </summary>
        private readonly pbc::RepeatedField<global::Dorronor.Content.EgContent> egContent_ = [];

        private readonly pbc::RepeatedField<global::Dorronor.Content.BnContent> bnContent_ = [];

        private readonly pbc::RepeatedField<global::Dorronor.Content.SteamContent> steamContent_ = [];

        /// <summary>
        ///     Describes the primary state of the downloader in regards to their content
        /// </summary>
        private Types.ContentState contentState_ = Types.ContentState.Unknown;

        /// <summary>
        /// Written as field 3 with a varint encoding, and only when it is nonzero.
        /// </summary>
        private int downloaders_;

        /// <summary>
        /// Starts empty rather than null, and the setter rejects null. The Length checks in
        /// writing, sizing, hashing and merging therefore never meet a null string.
        /// </summary>
        private string endpoint_ = "";
        /// <summary>
        /// False is the default, so a false value is never written and reads back as false.
        /// </summary>
        private bool isAvailable_;

        private bool isRemoteDownloader_;

        /// <summary>
        /// Same empty-not-null rule as endpoint_, and it is skipped on the wire while empty.
        /// </summary>
        private string nodeId_ = "";
        /// <summary>
        /// Int32 on the wire, so a negative value is encoded as a ten-byte varint, which
        /// CalculateSize accounts for.
        /// </summary>
        private int totalContentMegabytes_;

        /// <summary>
        /// Stays null until an unrecognized tag is read or merged in, which is why every use of it
        /// is null-checked first.
        /// </summary>
        private pb::UnknownFieldSet _unknownFields;

        /// <summary>
        ///     Constructor for DownloaderNodeStateResponse.
        /// </summary>
        public DownloaderNodeStateResponse()
        {
        }

        /// <summary>
        ///     Copy constructor for DownloaderNodeStateResponse.
        /// </summary>
        public DownloaderNodeStateResponse(DownloaderNodeStateResponse other) : this()
        {
            // Strings are immutable, so they are shared by reference. The lists are cloned, so
            // that adding to the copy's lists leaves the source's lists unchanged.
            nodeId_ = other.nodeId_;
            contentState_ = other.contentState_;
            downloaders_ = other.downloaders_;
            isAvailable_ = other.isAvailable_;
            endpoint_ = other.endpoint_;
            isRemoteDownloader_ = other.isRemoteDownloader_;
            totalContentMegabytes_ = other.totalContentMegabytes_;
            steamContent_ = other.steamContent_.Clone();
            egContent_ = other.egContent_.Clone();
            bnContent_ = other.bnContent_.Clone();
            // Unknown fields are carried into the copy as well, so a cloned message writes out the
            // same undeclared fields that the source read.
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        /// <summary>
        ///     Get the message parser.
        /// </summary>
        public static pb::MessageParser<DownloaderNodeStateResponse> Parser
        {
            get { return _parser; }
        }

        /// <summary>
        ///     Get the message descriptor.
        /// </summary>
        public static pbr::MessageDescriptor Descriptor
        {
            // Index 1 selects this message from the reflection descriptor's message list, and
            // SteamContent takes index 2. Both indexes must follow the order of that list.
            get { return DownloaderServiceReflection.Descriptor.MessageTypes[1]; }
        }

        /// <summary>
        ///     Get the message descriptor for an instance of this message.
        /// </summary>
        pbr::MessageDescriptor pb::IMessage.Descriptor => Descriptor;

        /// <summary>
        ///     Creates a deep-copy of the current message.
        /// </summary>
        public DownloaderNodeStateResponse Clone()
        {
            // Deep copying is delegated entirely to the copy constructor, so any new field must be
            // copied there as well.
            return new DownloaderNodeStateResponse(this);
        }

        /// <summary>
        ///     node id of the downloader
        /// </summary>
        public string NodeId
        {
            get { return nodeId_; }
            // CheckNotNull throws ArgumentNullException on null, which keeps the rule that this
            // string is never null.
            set { nodeId_ = pb::ProtoPreconditions.CheckNotNull(value, nameof(value)); }
        }

        /// <summary>
        ///     Describes the primary state of the downloader in regards to their content
        /// </summary>
        public Types.ContentState ContentState
        {
            get { return contentState_; }
            // Any integer cast to the enum is accepted, because the parser casts raw numbers
            // without checking them against the declared members.
            set => contentState_ = value;
        }

        /// <summary>
        ///     Field downloaders.
        /// </summary>
        public int Downloaders
        {
            get { return downloaders_; }
            set => downloaders_ = value;
        }

        /// <summary>
        ///     Field is_available.
        /// </summary>
        public bool IsAvailable
        {
            get { return isAvailable_; }
            set => isAvailable_ = value;
        }

        /// <summary>
        ///     the endpoint of the downloader, i.e. 127.0.0.1:1337 or https://api.example.com
        /// </summary>
        public string Endpoint
        {
            get { return endpoint_; }
            // Null is rejected here for the same reason as NodeId. An empty string means no
            // endpoint and is never written.
            set { endpoint_ = pb::ProtoPreconditions.CheckNotNull(value, nameof(value)); }
        }

        /// <summary>
        ///     determines if the endpoint is allowed to be made public
        /// </summary>
        public bool IsRemoteDownloader
        {
            get { return isRemoteDownloader_; }
            set => isRemoteDownloader_ = value;
        }

        /// <summary>
        ///     total content size in megabytes
        /// </summary>
        public int TotalContentMegabytes
        {
            get { return totalContentMegabytes_; }
            set => totalContentMegabytes_ = value;
        }

        /// <summary>
        ///     Content that has been downloaded from the LOCAL Steam account. This is used in the event content needs
        ///     accelerated downloading.
        /// </summary>
        public pbc::RepeatedField<global::Dorronor.Content.SteamContent> SteamContent
        {
            // The list has no setter, so MergeFrom and the parser can only append to it, never
            // swap it out.
            get { return steamContent_; }
        }

        /// <summary>
        ///     Content that has been downloaded from the Epic Games account/client. This is downloaded on the fly.
        /// </summary>
        public pbc::RepeatedField<global::Dorronor.Content.EgContent> EgContent
        {
            get { return egContent_; }
        }

        /// <summary>
        ///     Content that has been downloaded from the BattleNet account/client. This is downloaded on the fly.
        /// </summary>
        public pbc::RepeatedField<global::Dorronor.Content.BnContent> BnContent
        {
            get { return bnContent_; }
        }

        /// <inheritdoc />
        public override bool Equals(object other)
        {
            // A value of another type becomes null through the as-cast, so the typed overload
            // returns false for it.
            return Equals(other as DownloaderNodeStateResponse);
        }

        /// <inheritdoc />
        public bool Equals(DownloaderNodeStateResponse other)
        {
            // A null argument is never equal, even when every field of this instance holds its
            // default.
            if (other == null) return false;

            // The same instance is equal to itself without any field comparison.
            if (ReferenceEquals(other, this)) return true;

            // String inequality here is ordinal, so values differing only in letter case count as
            // different.
            if (NodeId != other.NodeId) return false;

            if (ContentState != other.ContentState) return false;

            if (Downloaders != other.Downloaders) return false;

            if (IsAvailable != other.IsAvailable) return false;

            if (Endpoint != other.Endpoint) return false;

            if (IsRemoteDownloader != other.IsRemoteDownloader) return false;

            if (TotalContentMegabytes != other.TotalContentMegabytes) return false;

            // RepeatedField equality compares elements pairwise in order, so the same entries in a
            // different order make the messages unequal.
            if (!steamContent_.Equals(other.steamContent_)) return false;

            if (!egContent_.Equals(other.egContent_)) return false;

            if (!bnContent_.Equals(other.bnContent_)) return false;

            // The static Equals returns true when both sets are null, so two messages that never
            // saw an unknown tag can still be equal.
            return Equals(_unknownFields, other._unknownFields);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // The hash starts at 1, and each non-default field is XORed in. For example, with only
            // IsAvailable true, the result is 1 XOR true.GetHashCode(), which is 1 XOR 1, giving
            // 0.
            var hash = 1;

            if (NodeId.Length != 0) hash ^= NodeId.GetHashCode();

            if (ContentState != Types.ContentState.Unknown) hash ^= ContentState.GetHashCode();

            if (Downloaders != 0) hash ^= Downloaders.GetHashCode();

            if (IsAvailable != false) hash ^= IsAvailable.GetHashCode();

            if (Endpoint.Length != 0) hash ^= Endpoint.GetHashCode();

            if (IsRemoteDownloader != false) hash ^= IsRemoteDownloader.GetHashCode();

            if (TotalContentMegabytes != 0) hash ^= TotalContentMegabytes.GetHashCode();

            // The lists are mixed in even when they are empty, which matches Equals comparing them
            // unconditionally.
            hash ^= steamContent_.GetHashCode();

            hash ^= egContent_.GetHashCode();

            hash ^= bnContent_.GetHashCode();

            if (_unknownFields != null) hash ^= _unknownFields.GetHashCode();

            return hash;
        }

        /// <inheritdoc />
        public override string ToString()
        {
            // Produces diagnostic JSON text, which the DebuggerDisplay attribute shows in the
            // debugger.
            return pb::JsonFormatter.ToDiagnosticString(this);
        }

        /// <inheritdoc />
        public void WriteTo(pb::CodedOutputStream output)
        {
            // Routes to InternalWriteTo through the buffer-based writer rather than writing the
            // fields here.
            output.WriteRawMessage(this);
        }

        /// <inheritdoc />
        void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output)
        {
            // Fields are written in ascending field-number order and only when non-default. Tag 10
            // is field 1 shifted left by three (8) plus wire type 2 for a length-prefixed string.
            if (NodeId.Length != 0)
            {
                output.WriteRawTag(10);
                output.WriteString(NodeId);
            }

            if (ContentState != Types.ContentState.Unknown)
            {
                // 16 is field 2 shifted left by three plus wire type 0, a varint. An Unknown state
                // writes nothing at all.
                output.WriteRawTag(16);
                output.WriteEnum((int) ContentState);
            }

            if (Downloaders != 0)
            {
                // 24 is field 3 with wire type 0.
                output.WriteRawTag(24);
                output.WriteInt32(Downloaders);
            }

            if (IsAvailable != false)
            {
                // 32 is field 4 with wire type 0. A bool is written as a single varint byte.
                output.WriteRawTag(32);
                output.WriteBool(IsAvailable);
            }

            if (Endpoint.Length != 0)
            {
                // 42 is field 5 with wire type 2, the length-delimited encoding for a string.
                output.WriteRawTag(42);
                output.WriteString(Endpoint);
            }

            if (IsRemoteDownloader != false)
            {
                // 48 is field 6 with wire type 0.
                output.WriteRawTag(48);
                output.WriteBool(IsRemoteDownloader);
            }

            if (TotalContentMegabytes != 0)
            {
                // 56 is field 7 with wire type 0.
                output.WriteRawTag(56);
                output.WriteInt32(TotalContentMegabytes);
            }

            // The lists come after the scalars, keeping fields 8, 9 and 10 in order. Each element
            // gets its codec tag and a length prefix, and an empty list writes no bytes.
            steamContent_.WriteTo(ref output, _repeated_steamContent_codec);
            egContent_.WriteTo(ref output, _repeated_egContent_codec);
            bnContent_.WriteTo(ref output, _repeated_bnContent_codec);

            // Fields read without a matching case are re-emitted at the end, so a message passed
            // through this class keeps them.
            if (_unknownFields != null) _unknownFields.WriteTo(ref output);
        }

        /// <inheritdoc />
        public int CalculateSize()
        {
            // The result must equal the bytes InternalWriteTo produces. The leading 1 in each term
            // is the tag byte, since every tag here is below 128. For example, a NodeId of "abc"
            // adds 1 + (1 length byte + 3) = 5.
            var size = 0;
            if (NodeId.Length != 0) size += 1 + pb::CodedOutputStream.ComputeStringSize(NodeId);

            if (ContentState != Types.ContentState.Unknown)
                size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ContentState);

            if (Downloaders != 0) size += 1 + pb::CodedOutputStream.ComputeInt32Size(Downloaders);

            // One tag byte plus one byte for the bool value.
            if (IsAvailable != false) size += 1 + 1;

            if (Endpoint.Length != 0) size += 1 + pb::CodedOutputStream.ComputeStringSize(Endpoint);

            if (IsRemoteDownloader != false) size += 1 + 1;

            // A negative count costs 1 + 10 bytes here, because int32 negatives are sign-extended
            // to a ten-byte varint.
            if (TotalContentMegabytes != 0) size += 1 + pb::CodedOutputStream.ComputeInt32Size(TotalContentMegabytes);

            // The list's size includes each element's tag byte and length prefix, as well as the
            // element's own bytes.
            size += steamContent_.CalculateSize(_repeated_steamContent_codec);

            size += egContent_.CalculateSize(_repeated_egContent_codec);

            size += bnContent_.CalculateSize(_repeated_bnContent_codec);

            if (_unknownFields != null) size += _unknownFields.CalculateSize();

            return size;
        }

        /// <inheritdoc />
        public void MergeFrom(DownloaderNodeStateResponse other)
        {
            // Merging from null leaves this message untouched instead of throwing.
            if (other == null) return;

            // Only non-default scalars overwrite existing values, so a merge can never reset a
            // field. For example, if this message has Downloaders 3 and the other has 0, the
            // result stays 3.
            if (other.NodeId.Length != 0) NodeId = other.NodeId;

            if (other.ContentState != Types.ContentState.Unknown) ContentState = other.ContentState;

            if (other.Downloaders != 0) Downloaders = other.Downloaders;

            if (other.IsAvailable != false) IsAvailable = other.IsAvailable;

            if (other.Endpoint.Length != 0) Endpoint = other.Endpoint;

            if (other.IsRemoteDownloader != false) IsRemoteDownloader = other.IsRemoteDownloader;

            if (other.TotalContentMegabytes != 0) TotalContentMegabytes = other.TotalContentMegabytes;

            // The lists are concatenated rather than replaced, so merging the same message twice
            // duplicates its entries.
            steamContent_.Add(other.steamContent_);
            egContent_.Add(other.egContent_);
            bnContent_.Add(other.bnContent_);
            // Unknown fields from both sides are combined, with this message's own entries kept.
            _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        /// <inheritdoc />
        public void MergeFrom(pb::CodedInputStream input)
        {
            // Parsing from a stream delegates to InternalMergeFrom, so the existing values act as
            // the base that the incoming fields overwrite or append to.
            input.ReadRawMessage(this);
        }

        /// <inheritdoc />
        void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input)
        {
            uint tag;
            // ReadTag returns 0 at the end of input, which ends the loop. The low three bits of a
            // tag are the wire type, and type 4 is an end-group marker, which makes the method
            // stop.
            while ((tag = input.ReadTag()) != 0)
                if ((tag & 7) == 4)
                {
                    // Abort on any end group tag.
                    return;
                }
                else
                {
                    // The switch matches the full tag, so both the field number and the wire type
                    // must match. For example, field 1 sent as a varint (tag 8) falls through to
                    // the default case and is kept as unknown.
                    switch (tag)
                    {
                        case 10:
                            NodeId = input.ReadString();
                            break;
                        case 16:
                            // The raw number is cast without a range check, so a value outside the
                            // declared members is kept as that number.
                            ContentState = (Types.ContentState) input.ReadEnum();
                            break;
                        case 24:
                            Downloaders = input.ReadInt32();
                            break;
                        case 32:
                            IsAvailable = input.ReadBool();
                            break;
                        case 42:
                            Endpoint = input.ReadString();
                            break;
                        case 48:
                            IsRemoteDownloader = input.ReadBool();
                            break;
                        case 56:
                            TotalContentMegabytes = input.ReadInt32();
                            break;
                        case 66:
                            // Each occurrence of tag 66 appends entries, so repeated occurrences
                            // across the input accumulate.
                            steamContent_.AddEntriesFrom(ref input, _repeated_steamContent_codec);
                            break;
                        case 74:
                            egContent_.AddEntriesFrom(ref input, _repeated_egContent_codec);
                            break;
                        case 82:
                            bnContent_.AddEntriesFrom(ref input, _repeated_bnContent_codec);
                            break;
                        default:
                            // The unrecognized field is stored as it was read, so WriteTo can emit
                            // it again later.
                            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                            break;
                    }
                }
        }

        /// <summary>
        ///     DownloaderNodeState
        /// </summary>
        public static class Types
        {
            /// <summary>
            /// Unknown is 0, the wire default, so it is never written, and a missing state reads
            /// back as Unknown.
            /// </summary>
            public enum ContentState
            {
                /// <summary>
                ///     Unknown state, this is the default state until the node has
                ///     it's state updated, it may trigger an update that has
                ///     no new content data
                /// </summary>
                [pbr::OriginalName("UNKNOWN")] Unknown = 0,
                /// <summary>
                ///     The node is checking it's state for content updates, and
                ///     doesn't have a finalized state as of now, data is currently
                ///     incorrect
                /// </summary>
                [pbr::OriginalName("CHECKING")] Checking = 1,
                /// <summary>
                ///     The node has partial content, and will be downloading
                ///     more content, review the downloaders to see if it's
                ///     downloading content
                /// </summary>
                [pbr::OriginalName("PARTIAL_CONTENT")] PartialContent = 2,
                /// <summary>
                ///     The node has no content left to download, but is forcing
                ///     a content download due to a user request, or some other
                ///     influence
                /// </summary>
                [pbr::OriginalName("FORCE_DOWNLOAD")] ForceDownload = 3,
                /// <summary>
                ///     The node has all content available, completion is not
                ///     guaranteed to be true, as the content may be forced to
                ///     download, and the node has not checked for updates
                /// </summary>
                [pbr::OriginalName("ALL_CONTENT")] AllContent = 4
            }
        }
    }

    /// <summary>
    ///     SteamContent
    /// </summary>
    [global::System.Diagnostics.DebuggerDisplay("{ToString(),nq}")]
    public sealed class SteamContent : pb::IMessage<SteamContent>
        , pb::IMessage
        , global::System.IEquatable<SteamContent>
        , pb::IDeepCloneable<SteamContent>
        , pb::IBufferMessage
    {
        /// <summary>
        ///     field number for the "app_id" field.
        /// </summary>
        public const int AppIdFieldNumber = 1;

        /// <summary>
        ///     field number for the "depots" field.
        /// </summary>
        public const int DepotsFieldNumber = 2;

        /// <summary>
        ///     field number for the "size" field.
        /// </summary>
        public const int SizeFieldNumber = 3;

        /// <summary>
        ///     field number for the "is_complete" field.
        /// </summary>
        public const int IsCompleteFieldNumber = 4;

        /// <summary>
        ///     field number for the "version" field.
        /// </summary>
        public const int VersionFieldNumber = 5;

        /// <summary>
        /// As with the node message, parsing always starts from a fresh instance with default
        /// values.
        /// </summary>
        private static readonly pb::MessageParser<SteamContent> _parser = new(() => new SteamContent());

        /// <summary>
        /// Tag 18 is field 2 shifted left by three (16) plus wire type 2, matching case 18 in
        /// InternalMergeFrom.
        /// </summary>
        private static readonly pb::FieldCodec<global::Dorronor.Content.SteamDepot> _repeated_depots_codec
            = pb::FieldCodec.ForMessage(18, global::Dorronor.Content.SteamDepot.Parser);

        /// <summary>
        /// Never null and exposed only through a getter, so depots can only be added to or cleared.
        /// </summary>
        private readonly pbc::RepeatedField<global::Dorronor.Content.SteamDepot> depots_ = [];

        /// <summary>
        /// Empty rather than null, with null rejected by the setter, so the Length checks are
        /// always safe.
        /// </summary>
        private string appId_ = "";
        private bool isComplete_;
        /// <summary>
        /// A uint64 varint on the wire, and zero is never written.
        /// </summary>
        private ulong size_;

        private string version_ = "";

        private pb::UnknownFieldSet _unknownFields;

        /// <summary>
        ///     Constructor for SteamContent.
        /// </summary>
        public SteamContent()
        {
        }

        /// <summary>
        ///     Copy constructor for SteamContent.
        /// </summary>
        public SteamContent(SteamContent other) : this()
        {
            // Depots are cloned, while the strings are shared because they cannot change.
            appId_ = other.appId_;
            depots_ = other.depots_.Clone();
            size_ = other.size_;
            isComplete_ = other.isComplete_;
            version_ = other.version_;
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        /// <summary>
        ///     Get the message parser.
        /// </summary>
        public static pb::MessageParser<SteamContent> Parser
        {
            get { return _parser; }
        }

        /// <summary>
        ///     Get the message descriptor.
        /// </summary>
        public static pbr::MessageDescriptor Descriptor
        {
            // Index 2 in the same reflection descriptor list that gives the node message index 1.
            get { return DownloaderServiceReflection.Descriptor.MessageTypes[2]; }
        }

        /// <summary>
        ///     Get the message descriptor for an instance of this message.
        /// </summary>
        pbr::MessageDescriptor pb::IMessage.Descriptor => Descriptor;

        /// <summary>
        ///     Creates a deep-copy of the current message.
        /// </summary>
        public SteamContent Clone()
        {
            return new SteamContent(this);
        }

        /// <summary>
        ///     Steam App ID
        /// </summary>
        public string AppId
        {
            get { return appId_; }
            // A null app id throws here, so empty is the only "absent" value.
            set { appId_ = pb::ProtoPreconditions.CheckNotNull(value, nameof(value)); }
        }

        /// <summary>
        ///     Field depots.
        /// </summary>
        public pbc::RepeatedField<global::Dorronor.Content.SteamDepot> Depots
        {
            get { return depots_; }
        }

        /// <summary>
        ///     Field size.
        /// </summary>
        public ulong Size
        {
            get { return size_; }
            set => size_ = value;
        }

        /// <summary>
        ///     Describes if the content is complete and assumed ready for use.
        /// </summary>
        public bool IsComplete
        {
            get { return isComplete_; }
            set => isComplete_ = value;
        }

        /// <summary>
        ///     The version of the steam content (from steam)
        /// </summary>
        public string Version
        {
            get { return version_; }
            // Null is rejected for the same reason as AppId, and an empty version is not written.
            set { version_ = pb::ProtoPreconditions.CheckNotNull(value, nameof(value)); }
        }

        /// <inheritdoc />
        public override bool Equals(object other)
        {
            return Equals(other as SteamContent);
        }

        /// <inheritdoc />
        public bool Equals(SteamContent other)
        {
            if (other == null) return false;

            if (ReferenceEquals(other, this)) return true;

            if (AppId != other.AppId) return false;

            // Depots are compared in order, so a reordered list makes the entries unequal.
            if (!depots_.Equals(other.depots_)) return false;

            if (Size != other.Size) return false;

            if (IsComplete != other.IsComplete) return false;

            if (Version != other.Version) return false;

            return Equals(_unknownFields, other._unknownFields);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            var hash = 1;

            if (AppId.Length != 0) hash ^= AppId.GetHashCode();

            hash ^= depots_.GetHashCode();

            // A size of zero is left out of the hash, in the same way it is left off the wire.
            if (Size != 0UL) hash ^= Size.GetHashCode();

            if (IsComplete != false) hash ^= IsComplete.GetHashCode();

            if (Version.Length != 0) hash ^= Version.GetHashCode();

            if (_unknownFields != null) hash ^= _unknownFields.GetHashCode();

            return hash;
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return pb::JsonFormatter.ToDiagnosticString(this);
        }

        /// <inheritdoc />
        public void WriteTo(pb::CodedOutputStream output)
        {
            output.WriteRawMessage(this);
        }

        /// <inheritdoc />
        void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output)
        {
            if (AppId.Length != 0)
            {
                output.WriteRawTag(10);
                output.WriteString(AppId);
            }

            // Depots go between AppId and Size, keeping the field numbers 1, 2 and 3 in ascending
            // order on the wire. An empty list writes nothing.
            depots_.WriteTo(ref output, _repeated_depots_codec);
            if (Size != 0UL)
            {
                output.WriteRawTag(24);
                output.WriteUInt64(Size);
            }

            if (IsComplete != false)
            {
                output.WriteRawTag(32);
                output.WriteBool(IsComplete);
            }

            if (Version.Length != 0)
            {
                output.WriteRawTag(42);
                output.WriteString(Version);
            }

            if (_unknownFields != null) _unknownFields.WriteTo(ref output);
        }

        /// <inheritdoc />
        public int CalculateSize()
        {
            var size = 0;
            if (AppId.Length != 0) size += 1 + pb::CodedOutputStream.ComputeStringSize(AppId);

            size += depots_.CalculateSize(_repeated_depots_codec);
            // A uint64 takes one to ten bytes depending on its magnitude. For example, a size of
            // 300 needs two varint bytes plus one tag byte, so 3 in total.
            if (Size != 0UL) size += 1 + pb::CodedOutputStream.ComputeUInt64Size(Size);

            if (IsComplete != false) size += 1 + 1;

            if (Version.Length != 0) size += 1 + pb::CodedOutputStream.ComputeStringSize(Version);

            if (_unknownFields != null) size += _unknownFields.CalculateSize();

            return size;
        }

        /// <inheritdoc />
        public void MergeFrom(SteamContent other)
        {
            if (other == null) return;

            if (other.AppId.Length != 0) AppId = other.AppId;

            // Depots from the other entry are appended, not merged by identity, so repeated merges
            // duplicate them.
            depots_.Add(other.depots_);
            if (other.Size != 0UL) Size = other.Size;

            if (other.IsComplete != false) IsComplete = other.IsComplete;

            if (other.Version.Length != 0) Version = other.Version;

            _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        /// <inheritdoc />
        public void MergeFrom(pb::CodedInputStream input)
        {
            input.ReadRawMessage(this);
        }

        /// <inheritdoc />
        void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input)
        {
            uint tag;
            // Same loop as in the node message: it ends at tag 0 and stops on an end-group wire
            // type.
            while ((tag = input.ReadTag()) != 0)
                if ((tag & 7) == 4)
                {
                    // Abort on any end group tag.
                    return;
                }
                else
                {
                    // Only the exact tags 10, 18, 24, 32 and 42 are recognized, and everything
                    // else is stored as unknown.
                    switch (tag)
                    {
                        case 10:
                            AppId = input.ReadString();
                            break;
                        case 18:
                            // Each tag 18 adds depot entries, so depots spread across the input
                            // are all kept.
                            depots_.AddEntriesFrom(ref input, _repeated_depots_codec);
                            break;
                        case 24:
                            // A later occurrence of field 3 overwrites an earlier one, so the last
                            // size read wins.
                            Size = input.ReadUInt64();
                            break;
                        case 32:
                            IsComplete = input.ReadBool();
                            break;
                        case 42:
                            Version = input.ReadString();
                            break;
                        default:
                            // The unrecognized field is kept so that it is written back out by
                            // InternalWriteTo.
                            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                            break;
                    }
                }
        }
    }
}

#endregion

/*
 * Records one diskless boot session and converts it to and from the protobuf wire format. The
 * session holds four identifying strings, repeated lists of disk names, image names and
 * WritebackInfo entries, a launch mode, an int duration, and optional start and end Timestamps.
 * Data comes in through Parser or MergeFrom(CodedInputStream) into InternalMergeFrom, and goes out
 * through WriteTo into InternalWriteTo, with CalculateSize counting exactly the bytes the writer
 * produces. Scalar fields at their defaults and null timestamps are left off the wire, while each
 * list writes one tagged entry per element. Writeback entries are parsed, sized and written by
 * WritebackInfo's own logic, and unrecognised tags survive in _unknownFields.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Dorronor.Boot.Telemetry {

  #region Messages
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed class DisklessSession : pb::IMessage<DisklessSession>
      , pb::IBufferMessage
  {
    /// <summary>
    /// This shared parser's factory gives every parse its own empty session, so no lists or
    /// timestamps are shared between parsed results.
    /// </summary>
    private static readonly pb::MessageParser<DisklessSession> _parser = new pb::MessageParser<DisklessSession>(() => new DisklessSession());
    /// <summary>
    /// Null until an unrecognised tag is read or merged; each use checks for null first.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<DisklessSession> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Descriptor lookup by position in the schema's message list; the index must follow the
      // schema's declaration order.
      get { return global::Dorronor.Boot.Telemetry.TelemetryProviderReflection.Descriptor.MessageTypes[11]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public DisklessSession() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public DisklessSession(DisklessSession other) : this() {
      guid_ = other.guid_;
      clientIp_ = other.clientIp_;
      clientMac_ = other.clientMac_;
      initiatorName_ = other.initiatorName_;
      // The lists are cloned rather than shared, so adding to the copy's lists does not change the
      // source's lists.
      disks_ = other.disks_.Clone();
      images_ = other.images_.Clone();
      writebacks_ = other.writebacks_.Clone();
      launchMode_ = other.launchMode_;
      sessionDuration_ = other.sessionDuration_;
      // The null check keeps an absent timestamp absent instead of creating an empty one, which
      // would then be written and would count in equality.
      sessionStart_ = other.sessionStart_ != null ? other.sessionStart_.Clone() : null;
      sessionEnd_ = other.sessionEnd_ != null ? other.sessionEnd_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public DisklessSession Clone() {
      return new DisklessSession(this);
    }

    /// <summary>Field number for the "guid" field.</summary>
    public const int GuidFieldNumber = 1;
    private string guid_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Guid {
      get { return guid_; }
      set {
        // Null is rejected with an exception; "" is the unset value, and it is neither written nor
        // merged over another value.
        guid_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "clientIp" field.</summary>
    public const int ClientIpFieldNumber = 2;
    private string clientIp_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string ClientIp {
      get { return clientIp_; }
      set {
        clientIp_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "clientMac" field.</summary>
    public const int ClientMacFieldNumber = 3;
    private string clientMac_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string ClientMac {
      get { return clientMac_; }
      set {
        clientMac_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "initiatorName" field.</summary>
    public const int InitiatorNameFieldNumber = 4;
    private string initiatorName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string InitiatorName {
      get { return initiatorName_; }
      set {
        initiatorName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "disks" field.</summary>
    public const int DisksFieldNumber = 5;
    /// <summary>
    /// 42 is (5 &lt;&lt; 3) | 2, field 5 length-delimited; the same codec drives writing, sizing
    /// and reading, so each disk string carries its own tag.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_disks_codec
        = pb::FieldCodec.ForString(42);
    /// <summary>
    /// The list is readonly and has no setter, so callers change its contents through the
    /// RepeatedField itself instead of replacing it.
    /// </summary>
    private readonly pbc::RepeatedField<string> disks_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<string> Disks {
      get { return disks_; }
    }

    /// <summary>Field number for the "images" field.</summary>
    public const int ImagesFieldNumber = 6;
    /// <summary>
    /// 50 is field 6 length-delimited; image names are encoded the same way as disk names.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_images_codec
        = pb::FieldCodec.ForString(50);
    private readonly pbc::RepeatedField<string> images_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<string> Images {
      get { return images_; }
    }

    /// <summary>Field number for the "writebacks" field.</summary>
    public const int WritebacksFieldNumber = 7;
    /// <summary>
    /// 58 is field 7 length-delimited; each element is length-prefixed and read back through
    /// WritebackInfo.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::Dorronor.Boot.Telemetry.WritebackInfo> _repeated_writebacks_codec
        = pb::FieldCodec.ForMessage(58, global::Dorronor.Boot.Telemetry.WritebackInfo.Parser);
    private readonly pbc::RepeatedField<global::Dorronor.Boot.Telemetry.WritebackInfo> writebacks_ = new pbc::RepeatedField<global::Dorronor.Boot.Telemetry.WritebackInfo>();
    /// <summary>
    /// Writeback files list
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<global::Dorronor.Boot.Telemetry.WritebackInfo> Writebacks {
      get { return writebacks_; }
    }

    /// <summary>Field number for the "launchMode" field.</summary>
    public const int LaunchModeFieldNumber = 8;
    /// <summary>
    /// BullxNext is the value that means unset here: it is not hashed, not written and does not
    /// overwrite on merge, so explicitly setting it cannot be told apart from never setting it.
    /// </summary>
    private global::Dorronor.Boot.Telemetry.WorkstationInfo.Types.LaunchMode launchMode_ = global::Dorronor.Boot.Telemetry.WorkstationInfo.Types.LaunchMode.BullxNext;
    /// <summary>
    /// Launch mode
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Dorronor.Boot.Telemetry.WorkstationInfo.Types.LaunchMode LaunchMode {
      get { return launchMode_; }
      set {
        launchMode_ = value;
      }
    }

    /// <summary>Field number for the "sessionDuration" field.</summary>
    public const int SessionDurationFieldNumber = 9;
    /// <summary>
    /// Zero counts as unset, so it is neither written nor able to overwrite a non-zero value on
    /// merge.
    /// </summary>
    private int sessionDuration_;
    /// <summary>
    /// How long the session lasted for
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int SessionDuration {
      get { return sessionDuration_; }
      set {
        sessionDuration_ = value;
      }
    }

    /// <summary>Field number for the "sessionStart" field.</summary>
    public const int SessionStartFieldNumber = 10;
    /// <summary>
    /// Null means absent; unlike the string fields, this field accepts null, so readers of
    /// SessionStart must check for it.
    /// </summary>
    private global::Google.Protobuf.WellKnownTypes.Timestamp sessionStart_;
    /// <summary>
    /// Session start time
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Google.Protobuf.WellKnownTypes.Timestamp SessionStart {
      get { return sessionStart_; }
      set {
        // No null check: assigning null clears the start time and removes it from the wire output.
        sessionStart_ = value;
      }
    }

    /// <summary>Field number for the "sessionEnd" field.</summary>
    public const int SessionEndFieldNumber = 11;
    /// <summary>
    /// Same rules as the start time: null means absent, and assigning null clears it.
    /// </summary>
    private global::Google.Protobuf.WellKnownTypes.Timestamp sessionEnd_;
    /// <summary>
    /// Session end time
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Google.Protobuf.WellKnownTypes.Timestamp SessionEnd {
      get { return sessionEnd_; }
      set {
        sessionEnd_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as DisklessSession);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(DisklessSession other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Guid != other.Guid) return false;
      if (ClientIp != other.ClientIp) return false;
      if (ClientMac != other.ClientMac) return false;
      if (InitiatorName != other.InitiatorName) return false;
      // List equality compares element by element in order, so the same disks listed in another
      // order make two sessions unequal.
      if(!disks_.Equals(other.disks_)) return false;
      if(!images_.Equals(other.images_)) return false;
      if(!writebacks_.Equals(other.writebacks_)) return false;
      if (LaunchMode != other.LaunchMode) return false;
      if (SessionDuration != other.SessionDuration) return false;
      // object.Equals treats two nulls as equal and a null against a set timestamp as unequal,
      // without throwing.
      if (!object.Equals(SessionStart, other.SessionStart)) return false;
      if (!object.Equals(SessionEnd, other.SessionEnd)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // Empty strings are skipped so an unset field and a default field hash alike, matching
      // Equals.
      if (Guid.Length != 0) hash ^= Guid.GetHashCode();
      if (ClientIp.Length != 0) hash ^= ClientIp.GetHashCode();
      if (ClientMac.Length != 0) hash ^= ClientMac.GetHashCode();
      if (InitiatorName.Length != 0) hash ^= InitiatorName.GetHashCode();
      // The lists are always mixed in, and their hash depends on both their contents and their
      // order, in line with Equals.
      hash ^= disks_.GetHashCode();
      hash ^= images_.GetHashCode();
      hash ^= writebacks_.GetHashCode();
      // The default launch mode is skipped for the same reason as empty strings.
      if (LaunchMode != global::Dorronor.Boot.Telemetry.WorkstationInfo.Types.LaunchMode.BullxNext) hash ^= LaunchMode.GetHashCode();
      if (SessionDuration != 0) hash ^= SessionDuration.GetHashCode();
      // The backing field is tested so that an absent timestamp adds nothing to the hash.
      if (sessionStart_ != null) hash ^= SessionStart.GetHashCode();
      if (sessionEnd_ != null) hash ^= SessionEnd.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (Guid.Length != 0) {
        // Fields are written in ascending field order: tags 10, 18, 26 and 34 are fields 1 to 4,
        // each length-delimited.
        output.WriteRawTag(10);
        output.WriteString(Guid);
      }
      if (ClientIp.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(ClientIp);
      }
      if (ClientMac.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(ClientMac);
      }
      if (InitiatorName.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(InitiatorName);
      }
      // An empty list writes nothing; otherwise every element goes out under its own tag, since
      // strings and messages are not packed.
      disks_.WriteTo(ref output, _repeated_disks_codec);
      images_.WriteTo(ref output, _repeated_images_codec);
      writebacks_.WriteTo(ref output, _repeated_writebacks_codec);
      if (LaunchMode != global::Dorronor.Boot.Telemetry.WorkstationInfo.Types.LaunchMode.BullxNext) {
        // 64 is field 8 varint; the enum is written as its int value.
        output.WriteRawTag(64);
        output.WriteEnum((int) LaunchMode);
      }
      if (SessionDuration != 0) {
        // 72 is field 9 varint; a negative duration takes 10 bytes as a sign-extended int32.
        output.WriteRawTag(72);
        output.WriteInt32(SessionDuration);
      }
      if (sessionStart_ != null) {
        // 82 and 90 are fields 10 and 11 length-delimited; each timestamp is written as a nested
        // message with its own length prefix.
        output.WriteRawTag(82);
        output.WriteMessage(SessionStart);
      }
      if (sessionEnd_ != null) {
        output.WriteRawTag(90);
        output.WriteMessage(SessionEnd);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (Guid.Length != 0) {
        // For example, a 36-character Guid costs 1 tag byte + 1 length byte + 36 bytes = 38.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Guid);
      }
      if (ClientIp.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ClientIp);
      }
      if (ClientMac.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ClientMac);
      }
      if (InitiatorName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(InitiatorName);
      }
      // Each list size covers one tag byte per element plus that element's length prefix and body;
      // an empty list adds 0.
      size += disks_.CalculateSize(_repeated_disks_codec);
      size += images_.CalculateSize(_repeated_images_codec);
      size += writebacks_.CalculateSize(_repeated_writebacks_codec);
      if (LaunchMode != global::Dorronor.Boot.Telemetry.WorkstationInfo.Types.LaunchMode.BullxNext) {
        // The enum is sized as an int32 varint, matching WriteEnum.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) LaunchMode);
      }
      if (SessionDuration != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(SessionDuration);
      }
      if (sessionStart_ != null) {
        // One tag byte plus the length prefix plus the timestamp's own encoded size.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SessionStart);
      }
      if (sessionEnd_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SessionEnd);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(DisklessSession other) {
      // Merging null is a no-op.
      if (other == null) {
        return;
      }
      // Only non-empty strings overwrite, so a merge cannot blank an identifier.
      if (other.Guid.Length != 0) {
        Guid = other.Guid;
      }
      if (other.ClientIp.Length != 0) {
        ClientIp = other.ClientIp;
      }
      if (other.ClientMac.Length != 0) {
        ClientMac = other.ClientMac;
      }
      if (other.InitiatorName.Length != 0) {
        InitiatorName = other.InitiatorName;
      }
      // Lists are appended, not replaced: merging a session with 2 disks into one with 3 gives 5,
      // duplicates included.
      disks_.Add(other.disks_);
      images_.Add(other.images_);
      writebacks_.Add(other.writebacks_);
      // A default launch mode on the other side leaves the current mode as it is.
      if (other.LaunchMode != global::Dorronor.Boot.Telemetry.WorkstationInfo.Types.LaunchMode.BullxNext) {
        LaunchMode = other.LaunchMode;
      }
      if (other.SessionDuration != 0) {
        SessionDuration = other.SessionDuration;
      }
      // A present timestamp is merged field by field into the existing one, creating an empty one
      // first when this side has none; an absent one leaves this side unchanged.
      if (other.sessionStart_ != null) {
        if (sessionStart_ == null) {
          SessionStart = new global::Google.Protobuf.WellKnownTypes.Timestamp();
        }
        SessionStart.MergeFrom(other.SessionStart);
      }
      if (other.sessionEnd_ != null) {
        if (sessionEnd_ == null) {
          SessionEnd = new global::Google.Protobuf.WellKnownTypes.Timestamp();
        }
        SessionEnd.MergeFrom(other.SessionEnd);
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // The loop runs until ReadTag returns 0 at the end of the buffer or the message limit.
      while ((tag = input.ReadTag()) != 0) {
      // Wire type 4 ends a group, and returning gives control back to whatever read the enclosing
      // group.
      if ((tag & 7) == 4) {
        // Abort on any end group tag.
        return;
      }
      switch(tag) {
          default:
            // Unmatched tags, including known numbers with an unexpected wire type, are kept and
            // later written back out.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // For the scalar and string fields, a repeated tag overwrites, so the last value read
            // wins.
            Guid = input.ReadString();
            break;
          }
          case 18: {
            ClientIp = input.ReadString();
            break;
          }
          case 26: {
            ClientMac = input.ReadString();
            break;
          }
          case 34: {
            InitiatorName = input.ReadString();
            break;
          }
          case 42: {
            // Each occurrence of the tag appends to the list, so entries stay in wire order even
            // when they are interleaved with other fields.
            disks_.AddEntriesFrom(ref input, _repeated_disks_codec);
            break;
          }
          case 50: {
            images_.AddEntriesFrom(ref input, _repeated_images_codec);
            break;
          }
          case 58: {
            // Each element is parsed into a new WritebackInfo through the codec's parser.
            writebacks_.AddEntriesFrom(ref input, _repeated_writebacks_codec);
            break;
          }
          case 64: {
            // The read int is cast without any range check, so a number that LaunchMode does not
            // name is kept as that raw value.
            LaunchMode = (global::Dorronor.Boot.Telemetry.WorkstationInfo.Types.LaunchMode) input.ReadEnum();
            break;
          }
          case 72: {
            SessionDuration = input.ReadInt32();
            break;
          }
          case 82: {
            // A second start-time tag merges into the existing timestamp instead of replacing it,
            // following the protobuf rule for embedded messages.
            if (sessionStart_ == null) {
              SessionStart = new global::Google.Protobuf.WellKnownTypes.Timestamp();
            }
            input.ReadMessage(SessionStart);
            break;
          }
          case 90: {
            // The end time follows the same merge-on-repeat rule as the start time.
            if (sessionEnd_ == null) {
              SessionEnd = new global::Google.Protobuf.WellKnownTypes.Timestamp();
            }
            input.ReadMessage(SessionEnd);
            break;
          }
        }
      }
    }
  }

  #endregion

}

#endregion Designer generated code

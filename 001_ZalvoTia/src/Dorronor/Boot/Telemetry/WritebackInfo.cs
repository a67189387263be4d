/*
 * Holds one writeback record (a string name, an int size and a bool flag) and moves it to and from
 * the protobuf wire format. Reading goes through Parser or MergeFrom(CodedInputStream) into
 * InternalMergeFrom, and writing goes through WriteTo into InternalWriteTo. CalculateSize must
 * count exactly the bytes that InternalWriteTo emits, so any change to one must be mirrored in the
 * other. Fields at their defaults (empty string, zero, false) are never written, so a default
 * record serializes to zero bytes. Tags the reader does not recognise are kept in _unknownFields
 * and written back out, so a parse-and-write round trip keeps them.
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
  public sealed class WritebackInfo : pb::IMessage<WritebackInfo>
      , pb::IBufferMessage
  {
    /// <summary>
    /// One parser is shared by all callers; its factory hands each parse a fresh empty instance, so
    /// parsed records never share field state.
    /// </summary>
    private static readonly pb::MessageParser<WritebackInfo> _parser = new pb::MessageParser<WritebackInfo>(() => new WritebackInfo());
    /// <summary>
    /// Stays null until an unrecognised tag is read or merged in, which is why every user checks
    /// for null before touching it.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<WritebackInfo> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Picks this message's descriptor by its position in the schema's message list, so the index
      // has to follow the order in which the schema declares its messages.
      get { return global::Dorronor.Boot.Telemetry.TelemetryProviderReflection.Descriptor.MessageTypes[10]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public WritebackInfo() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public WritebackInfo(WritebackInfo other) : this() {
      // Strings and value fields are copied by assignment, while unknown fields are cloned so that
      // merging into the copy leaves the source untouched.
      filename_ = other.filename_;
      sizeMb_ = other.sizeMb_;
      isSuper_ = other.isSuper_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public WritebackInfo Clone() {
      return new WritebackInfo(this);
    }

    /// <summary>Field number for the "filename" field.</summary>
    public const int FilenameFieldNumber = 1;
    private string filename_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Filename {
      get { return filename_; }
      set {
        // Null is rejected with an exception; assign "" to clear the name, which also drops it
        // from the wire output.
        filename_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "sizeMb" field.</summary>
    public const int SizeMbFieldNumber = 2;
    private int sizeMb_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int SizeMb {
      get { return sizeMb_; }
      set {
        sizeMb_ = value;
      }
    }

    /// <summary>Field number for the "isSuper" field.</summary>
    public const int IsSuperFieldNumber = 3;
    private bool isSuper_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool IsSuper {
      get { return isSuper_; }
      set {
        isSuper_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      // The as cast turns null or any other type into null, which the typed overload answers with
      // false.
      return Equals(other as WritebackInfo);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(WritebackInfo other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Filename != other.Filename) return false;
      if (SizeMb != other.SizeMb) return false;
      if (IsSuper != other.IsSuper) return false;
      // Unknown fields take part in equality, so two records with the same three values still
      // differ if only one of them carried extra tags.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // Default values are skipped, so an unset field and one holding its default hash the same,
      // which matches Equals treating them as equal.
      int hash = 1;
      if (Filename.Length != 0) hash ^= Filename.GetHashCode();
      if (SizeMb != 0) hash ^= SizeMb.GetHashCode();
      if (IsSuper != false) hash ^= IsSuper.GetHashCode();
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
      if (Filename.Length != 0) {
        // Each tag is (field number << 3) | wire type: 10 is field 1 length-delimited, 16 is field
        // 2 varint, and 24 is field 3 varint.
        output.WriteRawTag(10);
        output.WriteString(Filename);
      }
      if (SizeMb != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(SizeMb);
      }
      if (IsSuper != false) {
        output.WriteRawTag(24);
        output.WriteBool(IsSuper);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (Filename.Length != 0) {
        // One tag byte plus the length prefix plus the UTF-8 bytes; for example "a.img" costs 1 +
        // 1 + 5 = 7 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Filename);
      }
      if (SizeMb != 0) {
        // SizeMb 300 needs a two-byte varint, for 3 bytes in total; a negative value is
        // sign-extended and takes 10 bytes plus the tag.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(SizeMb);
      }
      if (IsSuper != false) {
        // One tag byte and one byte for the true value; false is never written.
        size += 1 + 1;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(WritebackInfo other) {
      // Merging null is a no-op rather than an error.
      if (other == null) {
        return;
      }
      // Only non-default values overwrite, so a merge can never reset a field back to "", 0 or
      // false.
      if (other.Filename.Length != 0) {
        Filename = other.Filename;
      }
      if (other.SizeMb != 0) {
        SizeMb = other.SizeMb;
      }
      if (other.IsSuper != false) {
        IsSuper = other.IsSuper;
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
      // ReadTag returns 0 at the end of the buffer or at the current message's length limit, which
      // ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      // The low three bits are the wire type, and 4 marks the end of a group; returning hands
      // control back to whatever read the enclosing group.
      if ((tag & 7) == 4) {
        // Abort on any end group tag.
        return;
      }
      switch(tag) {
          default:
            // Any unmatched tag, including a known field number sent with another wire type, is
            // stored rather than treated as an error.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // If the same field appears more than once, the last value read wins.
            Filename = input.ReadString();
            break;
          }
          case 16: {
            SizeMb = input.ReadInt32();
            break;
          }
          case 24: {
            IsSuper = input.ReadBool();
            break;
          }
        }
      }
    }
  }

  #endregion

}

#endregion Designer generated code

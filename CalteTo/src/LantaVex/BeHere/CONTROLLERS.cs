/*
 * Defines two Google.Protobuf message classes: ControllerInfo, a record of nine controller fields,
 * and ControllerInfos, which holds an ordered list of ControllerInfo records. Writing goes from
 * WriteTo through WriteRawMessage into InternalWriteTo. Parsing goes from Parser or
 * MergeFrom(CodedInputStream) through ReadRawMessage into InternalMergeFrom, which loops over wire
 * tags. CalculateSize must mirror InternalWriteTo field for field. Tags that neither class
 * recognises are kept in _unknownFields and carried through cloning, equality, hashing, sizing,
 * merging and writing. Each Descriptor is looked up by position in BeHereReflection's message
 * list, so those indexes must follow the schema's message order.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace LantaVex.BeHere {

[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public sealed class ControllerInfo : pb::IMessage<ControllerInfo>, pb::IBufferMessage {
  /// <summary>
  /// Creates empty instances for Parser, and ControllerInfos uses it through its element codec to
  /// parse each list entry.
  /// </summary>
  private static readonly pb::MessageParser<ControllerInfo> _parser = new pb::MessageParser<ControllerInfo>(() => new ControllerInfo());
  /// <summary>
  /// Stays null until a tag outside the switch in InternalMergeFrom is read, and every method
  /// checks for null before using it.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<ControllerInfo> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    // Index 7 picks this message from the file descriptor's list, so it breaks if messages in the
    // schema are reordered.
    get { return global::LantaVex.BeHere.BeHereReflection.Descriptor.MessageTypes[7]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public ControllerInfo() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public ControllerInfo(ControllerInfo other) : this() {
    ip_ = other.ip_;
    port_ = other.port_;
    lastmsg_ = other.lastmsg_;
    // The Timestamp is a mutable nested message, so it is deep-cloned to keep the copy separate;
    // ByteString and string are immutable and can be shared.
    lastmsgtime_ = other.lastmsgtime_ != null ? other.lastmsgtime_.Clone() : null;
    name_ = other.name_;
    serialnr_ = other.serialnr_;
    sdstate_ = other.sdstate_;
    hasdata_ = other.hasdata_;
    Isvis = other.Isvis;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public ControllerInfo Clone() {
    return new ControllerInfo(this);
  }

  /// <summary>Field number for the "ip" field.</summary>
  public const int IpFieldNumber = 1;
  /// <summary>
  /// The field starts as ByteString.Empty rather than null, and the setter rejects null, so Length
  /// checks elsewhere never see null.
  /// </summary>
  private pb::ByteString ip_ = pb::ByteString.Empty;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public pb::ByteString Ip {
    get { return ip_; }
    set {
      ip_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "port" field.</summary>
  public const int PortFieldNumber = 2;
  private int port_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int Port {
    get { return port_; }
    set {
      port_ = value;
    }
  }

  /// <summary>Field number for the "lastmsg" field.</summary>
  public const int LastmsgFieldNumber = 3;
  private uint lastmsg_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public uint Lastmsg {
    get { return lastmsg_; }
    set {
      lastmsg_ = value;
    }
  }

  /// <summary>Field number for the "lastmsgtime" field.</summary>
  public const int LastmsgtimeFieldNumber = 4;
  /// <summary>
  /// Null means the timestamp is absent, which is how this message field tracks presence, unlike
  /// the scalars, where zero or empty means absent.
  /// </summary>
  private global::Google.Protobuf.WellKnownTypes.Timestamp lastmsgtime_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::Google.Protobuf.WellKnownTypes.Timestamp Lastmsgtime {
    get { return lastmsgtime_; }
    set {
      lastmsgtime_ = value;
    }
  }

  /// <summary>Field number for the "name" field.</summary>
  public const int NameFieldNumber = 5;
  private string name_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public string Name {
    get { return name_; }
    set {
      name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "serialnr" field.</summary>
  public const int SerialnrFieldNumber = 6;
  private pb::ByteString serialnr_ = pb::ByteString.Empty;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public pb::ByteString Serialnr {
    get { return serialnr_; }
    set {
      serialnr_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "sdstate" field.</summary>
  public const int SdstateFieldNumber = 7;
  private global::LantaVex.BeHere.ArduinoSdState sdstate_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::LantaVex.BeHere.ArduinoSdState Sdstate {
    get { return sdstate_; }
    set {
      sdstate_ = value;
    }
  }

  /// <summary>Field number for the "hasdata" field.</summary>
  public const int HasdataFieldNumber = 8;
  private bool hasdata_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Hasdata {
    get { return hasdata_; }
    set {
      hasdata_ = value;
    }
  }

  /// <summary>Field number for the "isvis" field.</summary>
  public const int IsvisFieldNumber = 9;
  /// <summary>
  /// Tag 74 is (9 &lt;&lt; 3) | 2, a length-delimited wrapped bool, so null, false and true are
  /// three distinct states on the wire.
  /// </summary>
  private static readonly pb::FieldCodec<bool?> _single_isvis_codec = pb::FieldCodec.ForStructWrapper<bool>(74);
  private bool? isvis_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool? Isvis {
    get { return isvis_; }
    set {
      isvis_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    return Equals(other as ControllerInfo);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(ControllerInfo other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // ByteString's != compares byte content, so two separately read but identical addresses count
    // as equal.
    if (Ip != other.Ip) return false;
    if (Port != other.Port) return false;
    if (Lastmsg != other.Lastmsg) return false;
    // object.Equals returns true when both are null and otherwise defers to Timestamp's value
    // comparison.
    if (!object.Equals(Lastmsgtime, other.Lastmsgtime)) return false;
    if (Name != other.Name) return false;
    if (Serialnr != other.Serialnr) return false;
    if (Sdstate != other.Sdstate) return false;
    if (Hasdata != other.Hasdata) return false;
    // Comparing nullable bools treats null and false as different, so an unset Isvis never equals
    // an explicit false.
    if (Isvis != other.Isvis) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    // Only non-default fields are XORed in, so messages that are equal field by field hash the
    // same whatever order the values were set.
    int hash = 1;
    if (Ip.Length != 0) hash ^= Ip.GetHashCode();
    if (Port != 0) hash ^= Port.GetHashCode();
    if (Lastmsg != 0) hash ^= Lastmsg.GetHashCode();
    if (lastmsgtime_ != null) hash ^= Lastmsgtime.GetHashCode();
    if (Name.Length != 0) hash ^= Name.GetHashCode();
    if (Serialnr.Length != 0) hash ^= Serialnr.GetHashCode();
    if (Sdstate != 0) hash ^= Sdstate.GetHashCode();
    if (Hasdata != false) hash ^= Hasdata.GetHashCode();
    if (isvis_ != null) hash ^= Isvis.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void WriteTo(pb::CodedOutputStream output) {
    // WriteRawMessage calls back into InternalWriteTo below through IBufferMessage.
    output.WriteRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // Each field is written only when it differs from its default, and each tag is (field << 3) |
    // wiretype: 10 is field 1, length-delimited, and 16 is field 2, varint.
    if (Ip.Length != 0) {
      output.WriteRawTag(10);
      output.WriteBytes(Ip);
    }
    if (Port != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(Port);
    }
    if (Lastmsg != 0) {
      output.WriteRawTag(24);
      output.WriteUInt32(Lastmsg);
    }
    if (lastmsgtime_ != null) {
      output.WriteRawTag(34);
      output.WriteMessage(Lastmsgtime);
    }
    if (Name.Length != 0) {
      output.WriteRawTag(42);
      output.WriteString(Name);
    }
    if (Serialnr.Length != 0) {
      output.WriteRawTag(50);
      output.WriteBytes(Serialnr);
    }
    if (Sdstate != 0) {
      output.WriteRawTag(56);
      // The enum goes out as its int value, as a varint.
      output.WriteEnum((int) Sdstate);
    }
    if (Hasdata != false) {
      output.WriteRawTag(64);
      output.WriteBool(Hasdata);
    }
    if (isvis_ != null) {
      // The codec writes tag 74 and then a nested length-prefixed message holding the bool, even
      // when the value is false.
      _single_isvis_codec.WriteTagAndValue(ref output, Isvis);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    // Each "1 +" counts a one-byte tag, which holds because every field number here is at most 15;
    // a negative Port costs 10 bytes as an Int32 varint.
    int size = 0;
    if (Ip.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeBytesSize(Ip);
    }
    if (Port != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Port);
    }
    if (Lastmsg != 0) {
      size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Lastmsg);
    }
    if (lastmsgtime_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Lastmsgtime);
    }
    if (Name.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
    }
    if (Serialnr.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeBytesSize(Serialnr);
    }
    if (Sdstate != 0) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Sdstate);
    }
    if (Hasdata != false) {
      // One byte for tag 64 and one byte for the bool varint.
      size += 1 + 1;
    }
    if (isvis_ != null) {
      size += _single_isvis_codec.CalculateSizeWithTag(Isvis);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(ControllerInfo other) {
    // Merging null leaves this message unchanged.
    if (other == null) {
      return;
    }
    // Only non-default values overwrite, so a merge can never reset a field to zero or empty:
    // merging Port 0 into Port 8080 keeps 8080.
    if (other.Ip.Length != 0) {
      Ip = other.Ip;
    }
    if (other.Port != 0) {
      Port = other.Port;
    }
    if (other.Lastmsg != 0) {
      Lastmsg = other.Lastmsg;
    }
    // The incoming Timestamp is merged into the existing instance rather than replacing it, so its
    // zero fields leave this message's values in place.
    if (other.lastmsgtime_ != null) {
      if (lastmsgtime_ == null) {
        Lastmsgtime = new global::Google.Protobuf.WellKnownTypes.Timestamp();
      }
      Lastmsgtime.MergeFrom(other.Lastmsgtime);
    }
    if (other.Name.Length != 0) {
      Name = other.Name;
    }
    if (other.Serialnr.Length != 0) {
      Serialnr = other.Serialnr;
    }
    if (other.Sdstate != 0) {
      Sdstate = other.Sdstate;
    }
    if (other.Hasdata != false) {
      Hasdata = other.Hasdata;
    }
    if (other.isvis_ != null) {
      // The value is taken when this one is unset or the incoming one is true: this true and other
      // false stays true, while this null and other false becomes false.
      if (isvis_ == null || other.Isvis != false) {
        Isvis = other.Isvis;
      }
    }
    // Unknown fields from both messages are combined rather than replaced.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    input.ReadRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // ReadTag returns 0 at the end of input or of the current nested message's limit, which ends
    // the loop.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Unrecognised tags are stored here, including a known field number sent with an
          // unexpected wire type, such as field 2 as tag 18.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 10: {
          // If a scalar field appears more than once, the last occurrence wins.
          Ip = input.ReadBytes();
          break;
        }
        case 16: {
          Port = input.ReadInt32();
          break;
        }
        case 24: {
          Lastmsg = input.ReadUInt32();
          break;
        }
        case 34: {
          // Repeated occurrences of tag 34 merge into the same Timestamp instead of replacing it.
          if (lastmsgtime_ == null) {
            Lastmsgtime = new global::Google.Protobuf.WellKnownTypes.Timestamp();
          }
          input.ReadMessage(Lastmsgtime);
          break;
        }
        case 42: {
          Name = input.ReadString();
          break;
        }
        case 50: {
          Serialnr = input.ReadBytes();
          break;
        }
        case 56: {
          // The cast keeps numbers that ArduinoSdState does not define as raw enum values instead
          // of rejecting them.
          Sdstate = (global::LantaVex.BeHere.ArduinoSdState) input.ReadEnum();
          break;
        }
        case 64: {
          Hasdata = input.ReadBool();
          break;
        }
        case 74: {
          bool? value = _single_isvis_codec.Read(ref input);
          // Follows the same rule as MergeFrom: an explicit false never overwrites a value that is
          // already set.
          if (isvis_ == null || value != false) {
            Isvis = value;
          }
          break;
        }
      }
    }
  }
}

[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public sealed class ControllerInfos : pb::IMessage<ControllerInfos>, pb::IBufferMessage {
  /// <summary>
  /// Creates empty list messages for Parser.
  /// </summary>
  private static readonly pb::MessageParser<ControllerInfos> _parser = new pb::MessageParser<ControllerInfos>(() => new ControllerInfos());
  private pb::UnknownFieldSet _unknownFields;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<ControllerInfos> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    // Index 8 must match this message's position in the schema, right after ControllerInfo.
    get { return global::LantaVex.BeHere.BeHereReflection.Descriptor.MessageTypes[8]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public ControllerInfos() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public ControllerInfos(ControllerInfos other) : this() {
    // RepeatedField.Clone clones each ControllerInfo element, so the copy shares no mutable
    // records with the source.
    infos_ = other.infos_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public ControllerInfos Clone() {
    return new ControllerInfos(this);
  }

  /// <summary>Field number for the "infos" field.</summary>
  public const int InfosFieldNumber = 1;
  /// <summary>
  /// Tag 10 is field 1, length-delimited, and each element is parsed by ControllerInfo.Parser.
  /// </summary>
  private static readonly pb::FieldCodec<global::LantaVex.BeHere.ControllerInfo> _repeated_infos_codec
      = pb::FieldCodec.ForMessage(10, global::LantaVex.BeHere.ControllerInfo.Parser);
  /// <summary>
  /// The list is readonly and Infos has no setter, so callers change its contents in place rather
  /// than assigning a new list.
  /// </summary>
  private readonly pbc::RepeatedField<global::LantaVex.BeHere.ControllerInfo> infos_ = new pbc::RepeatedField<global::LantaVex.BeHere.ControllerInfo>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public pbc::RepeatedField<global::LantaVex.BeHere.ControllerInfo> Infos {
    get { return infos_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    return Equals(other as ControllerInfos);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(ControllerInfos other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // RepeatedField equality compares the count and each element in order, so the same records in
    // a different order are not equal.
    if(!infos_.Equals(other.infos_)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    int hash = 1;
    // The list hash is always mixed in, even when the list is empty.
    hash ^= infos_.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void WriteTo(pb::CodedOutputStream output) {
    output.WriteRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // Each element is written as its own tag-10 record, and an empty list writes nothing.
    infos_.WriteTo(ref output, _repeated_infos_codec);
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    // Covers each element's tag, length prefix and body, matching the write above.
    size += infos_.CalculateSize(_repeated_infos_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(ControllerInfos other) {
    if (other == null) {
      return;
    }
    // Appends rather than replaces, so merging a 2-entry list into a 3-entry list leaves 5
    // entries.
    infos_.Add(other.infos_);
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    input.ReadRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 10: {
          // Each tag-10 occurrence adds one parsed ControllerInfo, so entries spread across the
          // input accumulate in order.
          infos_.AddEntriesFrom(ref input, _repeated_infos_codec);
          break;
        }
      }
    }
  }
}

}

#endregion Designer generated code

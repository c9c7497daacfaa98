/*
 * Defines three Protocol Buffers message types: a notification holding at most one of six
 * alternative members, a simulation settings record, and a last-operation record. Each can clone,
 * compare, hash, size, serialize and parse itself. Writing goes through WriteTo, which hands the
 * stream back to InternalWriteTo. Parsing goes through MergeFrom(CodedInputStream) into
 * InternalMergeFrom, which loops over wire tags and keeps any tag it doesn't recognize in a
 * per-instance unknown-field set, so that data survives a round trip. CalculateSize must agree
 * byte for byte with what InternalWriteTo emits, because the library uses it to write the length
 * prefix of a nested message.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace LantaVex.BeHere {

    #region Messages
    /// <summary>
    /// General notification containing server desired commands
    /// </summary>
    public sealed class ServerNotification : pb::IMessage<ServerNotification>, pb::IBufferMessage {
        /// <summary>
        /// Shared parser whose factory builds a new empty ServerNotification for each parse; the
        /// static Parser property exposes it to callers.
        /// </summary>
        private static readonly pb::MessageParser<ServerNotification> _parser = new pb::MessageParser<ServerNotification>(() => new ServerNotification());
        /// <summary>
        /// Holds fields read with tags this type doesn't recognize. It stays null until such a
        /// field arrives, and it is cloned, merged, compared, hashed and written back out along
        /// with the known fields.
        /// </summary>
        private pb::UnknownFieldSet _unknownFields;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<ServerNotification> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
            // Index 9 selects this message's descriptor from the file descriptor's message list.
            // It has to match the message's declared position, or reflection and JSON formatting
            // would describe the wrong type.
            get { return global::LantaVex.BeHere.BeHereReflection.Descriptor.MessageTypes[9]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
            get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ServerNotification() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ServerNotification(ServerNotification other) : this() {
            // Copies only the active oneof member. The two Empty cases are deep-copied through
            // Clone, while the ints and the immutable string are assigned directly. When the
            // source case is None, nothing is set and the copy stays empty.
            switch (other.TestOneofCase) {
                case TestOneofOneofCase.Ping:
                    Ping = other.Ping.Clone();
                    break;
                case TestOneofOneofCase.Authenticationid:
                    Authenticationid = other.Authenticationid;
                    break;
                case TestOneofOneofCase.Signalid:
                    Signalid = other.Signalid;
                    break;
                case TestOneofOneofCase.Other:
                    Other = other.Other;
                    break;
                case TestOneofOneofCase.Kill:
                    Kill = other.Kill.Clone();
                    break;
                case TestOneofOneofCase.Dooropeningid:
                    Dooropeningid = other.Dooropeningid;
                    break;
            }

            // The unknown fields are cloned as well, so the copy gets its own set instead of
            // sharing the source's.
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ServerNotification Clone() {
            // Deep copy made through the copy constructor above.
            return new ServerNotification(this);
        }

        /// <summary>Field number for the "ping" field.</summary>
        public const int PingFieldNumber = 1;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::Google.Protobuf.WellKnownTypes.Empty Ping {
            // Returns null unless Ping is the active case, even while testOneof_ holds another
            // member's value.
            get { return testOneofCase_ == TestOneofOneofCase.Ping ? (global::Google.Protobuf.WellKnownTypes.Empty) testOneof_ : null; }
            set {
                testOneof_ = value;
                // Assigning null clears the oneof to None. Any other value makes Ping the active
                // case and drops whatever member was held before.
                testOneofCase_ = value == null ? TestOneofOneofCase.None : TestOneofOneofCase.Ping;
            }
        }

        /// <summary>Field number for the "authenticationid" field.</summary>
        public const int AuthenticationidFieldNumber = 2;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int Authenticationid {
            // An inactive int member reads as 0, so 0 alone can't tell a set zero from an unset
            // field; check TestOneofCase for that.
            get { return testOneofCase_ == TestOneofOneofCase.Authenticationid ? (int) testOneof_ : 0; }
            set {
                testOneof_ = value;
                // Unlike the two Empty members, setting any int value here, including 0, makes
                // this the active case.
                testOneofCase_ = TestOneofOneofCase.Authenticationid;
            }
        }

        /// <summary>Field number for the "signalid" field.</summary>
        public const int SignalidFieldNumber = 3;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int Signalid {
            get { return testOneofCase_ == TestOneofOneofCase.Signalid ? (int) testOneof_ : 0; }
            set {
                testOneof_ = value;
                testOneofCase_ = TestOneofOneofCase.Signalid;
            }
        }

        /// <summary>Field number for the "other" field.</summary>
        public const int OtherFieldNumber = 4;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string Other {
            // When Other is not the active case it reads as an empty string, never null.
            get { return testOneofCase_ == TestOneofOneofCase.Other ? (string) testOneof_ : ""; }
            set {
                // Null is rejected with an exception, so Other can't be used to clear the oneof;
                // ClearTestOneof does that.
                testOneof_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
                testOneofCase_ = TestOneofOneofCase.Other;
            }
        }

        /// <summary>Field number for the "kill" field.</summary>
        public const int KillFieldNumber = 5;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::Google.Protobuf.WellKnownTypes.Empty Kill {
            get { return testOneofCase_ == TestOneofOneofCase.Kill ? (global::Google.Protobuf.WellKnownTypes.Empty) testOneof_ : null; }
            set {
                testOneof_ = value;
                // Same rule as Ping: null clears the oneof to None, and a non-null Empty makes
                // Kill the active member.
                testOneofCase_ = value == null ? TestOneofOneofCase.None : TestOneofOneofCase.Kill;
            }
        }

        /// <summary>Field number for the "dooropeningid" field.</summary>
        public const int DooropeningidFieldNumber = 6;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int Dooropeningid {
            get { return testOneofCase_ == TestOneofOneofCase.Dooropeningid ? (int) testOneof_ : 0; }
            set {
                testOneof_ = value;
                testOneofCase_ = TestOneofOneofCase.Dooropeningid;
            }
        }

        /// <summary>
        /// Single storage slot shared by all six oneof members, boxed as object. testOneofCase_
        /// records which type it currently holds, and every getter casts only after checking that
        /// case.
        /// </summary>
        private object testOneof_;
        /// <summary>Enum of possible cases for the "TestOneof" oneof.</summary>
        public enum TestOneofOneofCase {
            /// <summary>
            /// Each case value equals the field number of its member, and None marks that no member
            /// is set.
            /// </summary>
            None = 0,
            Ping = 1,
            Authenticationid = 2,
            Signalid = 3,
            Other = 4,
            Kill = 5,
            Dooropeningid = 6,
        }
        /// <summary>
        /// Starts at None. Each setter and ClearTestOneof update it together with testOneof_, so
        /// the two never disagree.
        /// </summary>
        private TestOneofOneofCase testOneofCase_ = TestOneofOneofCase.None;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public TestOneofOneofCase TestOneofCase {
            get { return testOneofCase_; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void ClearTestOneof() {
            // Resets both the case and the slot, which releases the reference to any held Empty or
            // string.
            testOneofCase_ = TestOneofOneofCase.None;
            testOneof_ = null;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
            // Any object that is not a ServerNotification becomes null through the as cast, and so
            // compares unequal.
            return Equals(other as ServerNotification);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(ServerNotification other) {
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            // Comparing through the getters works because inactive members read as null, 0 or
            // empty. TestOneofCase is still compared below, so for example Signalid set to 0
            // differs from a notification with nothing set, even though every getter returns the
            // same values.
            if (!object.Equals(Ping, other.Ping)) return false;
            if (Authenticationid != other.Authenticationid) return false;
            if (Signalid != other.Signalid) return false;
            if (Other != other.Other) return false;
            if (!object.Equals(Kill, other.Kill)) return false;
            if (Dooropeningid != other.Dooropeningid) return false;
            if (TestOneofCase != other.TestOneofCase) return false;
            return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
            int hash = 1;
            // Only the active member contributes to the hash, matching the getters, which return
            // defaults for the others.
            if (testOneofCase_ == TestOneofOneofCase.Ping) hash ^= Ping.GetHashCode();
            if (testOneofCase_ == TestOneofOneofCase.Authenticationid) hash ^= Authenticationid.GetHashCode();
            if (testOneofCase_ == TestOneofOneofCase.Signalid) hash ^= Signalid.GetHashCode();
            if (testOneofCase_ == TestOneofOneofCase.Other) hash ^= Other.GetHashCode();
            if (testOneofCase_ == TestOneofOneofCase.Kill) hash ^= Kill.GetHashCode();
            if (testOneofCase_ == TestOneofOneofCase.Dooropeningid) hash ^= Dooropeningid.GetHashCode();
            // Mixing in the case number keeps members with equal values apart. Authenticationid 5
            // gives 1^h(5)^2 and Signalid 5 gives 1^h(5)^3, so they hash differently.
            hash ^= (int) testOneofCase_;
            if (_unknownFields != null) {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
            // Produces the JSON diagnostic form of the message, used for logging and debugging
            // rather than for the wire.
            return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
          // The library wraps the stream in a write context and calls InternalWriteTo below
          // through IBufferMessage.
          output.WriteRawMessage(this);
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
          // Only the active member is written. Each tag is the field number shifted left three
          // bits plus the wire type: 10 is field 1 length-delimited, 16 field 2 varint, 24 field 3
          // varint, 34 field 4 length-delimited, 42 field 5 length-delimited and 48 field 6
          // varint.
          if (testOneofCase_ == TestOneofOneofCase.Ping) {
            output.WriteRawTag(10);
            // WriteMessage puts a length prefix before the body, so an Empty still emits tag 10
            // followed by a zero length. An active Ping is therefore present on the wire even
            // though it carries no data.
            output.WriteMessage(Ping);
          }
          if (testOneofCase_ == TestOneofOneofCase.Authenticationid) {
            output.WriteRawTag(16);
            // A zero id is still written here, because presence comes from the oneof case rather
            // than from the value, unlike the plain scalar fields of the other two messages.
            output.WriteInt32(Authenticationid);
          }
          if (testOneofCase_ == TestOneofOneofCase.Signalid) {
            output.WriteRawTag(24);
            output.WriteInt32(Signalid);
          }
          if (testOneofCase_ == TestOneofOneofCase.Other) {
            output.WriteRawTag(34);
            output.WriteString(Other);
          }
          if (testOneofCase_ == TestOneofOneofCase.Kill) {
            output.WriteRawTag(42);
            output.WriteMessage(Kill);
          }
          if (testOneofCase_ == TestOneofOneofCase.Dooropeningid) {
            output.WriteRawTag(48);
            output.WriteInt32(Dooropeningid);
          }
          if (_unknownFields != null) {
            // Unknown fields are appended after the known member, in the form they were read.
            _unknownFields.WriteTo(ref output);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
            // Each present member costs one tag byte, since all six tags fit one varint byte, plus
            // its payload. For example, an active Ping costs 1 + 1 for its zero length = 2 bytes.
            // A negative Authenticationid such as -1 costs 1 + 10, because negative int32 values
            // are encoded as ten-byte varints.
            int size = 0;
            if (testOneofCase_ == TestOneofOneofCase.Ping) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(Ping);
            }
            if (testOneofCase_ == TestOneofOneofCase.Authenticationid) {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(Authenticationid);
            }
            if (testOneofCase_ == TestOneofOneofCase.Signalid) {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(Signalid);
            }
            if (testOneofCase_ == TestOneofOneofCase.Other) {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(Other);
            }
            if (testOneofCase_ == TestOneofOneofCase.Kill) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(Kill);
            }
            if (testOneofCase_ == TestOneofOneofCase.Dooropeningid) {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(Dooropeningid);
            }
            if (_unknownFields != null) {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(ServerNotification other) {
            // A null source is ignored and leaves this message unchanged.
            if (other == null) {
                return;
            }
            // The source's active member replaces or merges into this one. If the source's case is
            // None, this message keeps whatever member it already holds.
            switch (other.TestOneofCase) {
                case TestOneofOneofCase.Ping:
                    // When this message has a different case or none, the Ping getter reads null,
                    // so a fresh Empty is created first. Setting it switches the case to Ping
                    // before the merge.
                    if (Ping == null) {
                        Ping = new global::Google.Protobuf.WellKnownTypes.Empty();
                    }
                    Ping.MergeFrom(other.Ping);
                    break;
                case TestOneofOneofCase.Authenticationid:
                    // The int and string cases simply overwrite, switching the active member to
                    // the source's.
                    Authenticationid = other.Authenticationid;
                    break;
                case TestOneofOneofCase.Signalid:
                    Signalid = other.Signalid;
                    break;
                case TestOneofOneofCase.Other:
                    Other = other.Other;
                    break;
                case TestOneofOneofCase.Kill:
                    if (Kill == null) {
                        Kill = new global::Google.Protobuf.WellKnownTypes.Empty();
                    }
                    Kill.MergeFrom(other.Kill);
                    break;
                case TestOneofOneofCase.Dooropeningid:
                    Dooropeningid = other.Dooropeningid;
                    break;
            }

            // Unknown fields from the source are added to this message's set, creating the set
            // when it is still null.
            _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
          // Existing values are kept and combined with what is read, so a fresh instance is needed
          // to parse from scratch.
          input.ReadRawMessage(this);
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
          uint tag;
          // ReadTag returns 0 at the end of this message's data, which ends the loop.
          while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
              default:
                // Unrecognized tags are kept in the unknown-field set instead of being dropped.
                // This includes a known field number arriving with an unexpected wire type, such
                // as tag 8 for field 1 as a varint.
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                break;
              case 10: {
                // A Ping read again while Ping is already active merges into the existing one.
                // Otherwise a new Empty starts fresh, so the last oneof member read wins.
                global::Google.Protobuf.WellKnownTypes.Empty subBuilder = new global::Google.Protobuf.WellKnownTypes.Empty();
                if (testOneofCase_ == TestOneofOneofCase.Ping) {
                  subBuilder.MergeFrom(Ping);
                }
                input.ReadMessage(subBuilder);
                Ping = subBuilder;
                break;
              }
              case 16: {
                // A later oneof tag in the same input replaces whatever member was read before it
                // and switches the case.
                Authenticationid = input.ReadInt32();
                break;
              }
              case 24: {
                Signalid = input.ReadInt32();
                break;
              }
              case 34: {
                Other = input.ReadString();
                break;
              }
              case 42: {
                global::Google.Protobuf.WellKnownTypes.Empty subBuilder = new global::Google.Protobuf.WellKnownTypes.Empty();
                if (testOneofCase_ == TestOneofOneofCase.Kill) {
                  subBuilder.MergeFrom(Kill);
                }
                input.ReadMessage(subBuilder);
                Kill = subBuilder;
                break;
              }
              case 48: {
                Dooropeningid = input.ReadInt32();
                break;
              }
            }
          }
        }
    }

    /// <summary>
    /// Carries a SimulationType value and two Duration messages, OnTime and OffTime, each of which
    /// is null until it is set or parsed.
    /// </summary>
    public sealed class SimulationSettings : pb::IMessage<SimulationSettings>, pb::IBufferMessage {
        private static readonly pb::MessageParser<SimulationSettings> _parser = new pb::MessageParser<SimulationSettings>(() => new SimulationSettings());
        private pb::UnknownFieldSet _unknownFields;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<SimulationSettings> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
            // Index 10 selects this message's descriptor from the same file descriptor list used
            // by the other messages.
            get { return global::LantaVex.BeHere.BeHereReflection.Descriptor.MessageTypes[10]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
            get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public SimulationSettings() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public SimulationSettings(SimulationSettings other) : this() {
            // Type is a value and is copied directly. Each Duration is cloned when present, so the
            // copy shares no sub-message with the source.
            type_ = other.type_;
            onTime_ = other.onTime_ != null ? other.onTime_.Clone() : null;
            offTime_ = other.offTime_ != null ? other.offTime_.Clone() : null;
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public SimulationSettings Clone() {
            return new SimulationSettings(this);
        }

        /// <summary>Field number for the "type" field.</summary>
        public const int TypeFieldNumber = 1;
        /// <summary>
        /// The numeric value 0 counts as unset: it is skipped when writing, sizing, hashing and
        /// merging.
        /// </summary>
        private global::LantaVex.BeHere.SimulationType type_ = 0;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::LantaVex.BeHere.SimulationType Type {
            get { return type_; }
            set {
                type_ = value;
            }
        }

        /// <summary>Field number for the "onTime" field.</summary>
        public const int OnTimeFieldNumber = 2;
        /// <summary>
        /// Null means absent. Readers must check for null, because the getter never creates a
        /// Duration.
        /// </summary>
        private global::Google.Protobuf.WellKnownTypes.Duration onTime_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::Google.Protobuf.WellKnownTypes.Duration OnTime {
            get { return onTime_; }
            set {
                onTime_ = value;
            }
        }

        /// <summary>Field number for the "offTime" field.</summary>
        public const int OffTimeFieldNumber = 3;
        private global::Google.Protobuf.WellKnownTypes.Duration offTime_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::Google.Protobuf.WellKnownTypes.Duration OffTime {
            get { return offTime_; }
            set {
                offTime_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
            return Equals(other as SimulationSettings);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(SimulationSettings other) {
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            // Durations are compared by value through object.Equals, so two separately built but
            // equal Durations match, and two nulls match as well.
            if (Type != other.Type) return false;
            if (!object.Equals(OnTime, other.OnTime)) return false;
            if (!object.Equals(OffTime, other.OffTime)) return false;
            return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
            int hash = 1;
            // The hash is an XOR of the present fields seeded with 1, mirroring the same presence
            // rules used when writing.
            if (Type != 0) hash ^= Type.GetHashCode();
            if (onTime_ != null) hash ^= OnTime.GetHashCode();
            if (offTime_ != null) hash ^= OffTime.GetHashCode();
            if (_unknownFields != null) {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
            return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
          output.WriteRawMessage(this);
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
          // Type is written only when it is non-zero, under tag 8 (field 1 varint). Each Duration
          // is written only when non-null, under tags 18 and 26 (fields 2 and 3,
          // length-delimited).
          if (Type != 0) {
            output.WriteRawTag(8);
            output.WriteEnum((int) Type);
          }
          if (onTime_ != null) {
            output.WriteRawTag(18);
            output.WriteMessage(OnTime);
          }
          if (offTime_ != null) {
            output.WriteRawTag(26);
            output.WriteMessage(OffTime);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(ref output);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
            int size = 0;
            if (Type != 0) {
                // ComputeEnumSize uses the int32 varint size, so a negative enum value would cost
                // ten payload bytes.
                size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Type);
            }
            if (onTime_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(OnTime);
            }
            if (offTime_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(OffTime);
            }
            if (_unknownFields != null) {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(SimulationSettings other) {
            if (other == null) {
                return;
            }
            // A zero Type in the source is skipped, so merging can't reset a non-zero Type here
            // back to 0.
            if (other.Type != 0) {
                Type = other.Type;
            }
            // A present Duration merges into the existing one rather than replacing it, after an
            // empty one is created if this side has none.
            if (other.onTime_ != null) {
                if (onTime_ == null) {
                    OnTime = new global::Google.Protobuf.WellKnownTypes.Duration();
                }
                OnTime.MergeFrom(other.OnTime);
            }
            if (other.offTime_ != null) {
                if (offTime_ == null) {
                    OffTime = new global::Google.Protobuf.WellKnownTypes.Duration();
                }
                OffTime.MergeFrom(other.OffTime);
            }
            _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
          input.ReadRawMessage(this);
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
              default:
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                break;
              case 8: {
                // ReadEnum returns the raw int, and the cast keeps numbers outside the declared
                // members as they are.
                Type = (global::LantaVex.BeHere.SimulationType) input.ReadEnum();
                break;
              }
              case 18: {
                // A Duration that appears twice in the input is merged into the same instance, so
                // fields set by the later occurrence overwrite the earlier ones.
                if (onTime_ == null) {
                  OnTime = new global::Google.Protobuf.WellKnownTypes.Duration();
                }
                input.ReadMessage(OnTime);
                break;
              }
              case 26: {
                if (offTime_ == null) {
                  OffTime = new global::Google.Protobuf.WellKnownTypes.Duration();
                }
                input.ReadMessage(OffTime);
                break;
              }
            }
          }
        }
    }

    /// <summary>
    /// Carries an optional Timestamp and three strings, Area, Activity and Svgicon, which start
    /// empty and reject null through their setters.
    /// </summary>
    public sealed class LastOperation : pb::IMessage<LastOperation>, pb::IBufferMessage {
        private static readonly pb::MessageParser<LastOperation> _parser = new pb::MessageParser<LastOperation>(() => new LastOperation());
        private pb::UnknownFieldSet _unknownFields;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<LastOperation> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
            get { return global::LantaVex.BeHere.BeHereReflection.Descriptor.MessageTypes[11]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
            get { return Descriptor; }
        }

        /// <summary>
        /// The string fields start empty rather than null, which the Length checks in hashing,
        /// writing, sizing and merging rely on.
        /// </summary>
        private string area_ = "";

        private string activity_ = "";

        private string svgicon_ = "";

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public LastOperation() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public LastOperation(LastOperation other) : this() {
            // The Timestamp is cloned when present, and the strings are shared as is because
            // strings are immutable.
            datetime_ = other.datetime_ != null ? other.datetime_.Clone() : null;
            area_ = other.area_;
            activity_ = other.activity_;
            svgicon_ = other.svgicon_;
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public LastOperation Clone() {
            return new LastOperation(this);
        }

        /// <summary>Field number for the "datetime" field.</summary>
        public const int DatetimeFieldNumber = 1;
        /// <summary>
        /// Null means no timestamp. It is created only when one is set, merged or read from the
        /// wire.
        /// </summary>
        private global::Google.Protobuf.WellKnownTypes.Timestamp datetime_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::Google.Protobuf.WellKnownTypes.Timestamp Datetime {
            get { return datetime_; }
            set {
                datetime_ = value;
            }
        }

        /// <summary>Field number for the "area" field.</summary>
        public const int AreaFieldNumber = 2;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string Area {
            get { return area_; }
            set {
                // A null value is rejected with an exception, which keeps the non-null rule that
                // the Length checks depend on.
                area_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>Field number for the "activity" field.</summary>
        public const int ActivityFieldNumber = 3;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string Activity {
            get { return activity_; }
            set {
                activity_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>Field number for the "svgicon" field.</summary>
        public const int SvgiconFieldNumber = 4;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string Svgicon {
            get { return svgicon_; }
            set {
                svgicon_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
            return Equals(other as LastOperation);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(LastOperation other) {
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            // Timestamps are compared by value, and strings with ordinal equality through the !=
            // operator.
            if (!object.Equals(Datetime, other.Datetime)) return false;
            if (Area != other.Area) return false;
            if (Activity != other.Activity) return false;
            if (Svgicon != other.Svgicon) return false;
            return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
            int hash = 1;
            if (datetime_ != null) hash ^= Datetime.GetHashCode();
            // Empty strings count as unset and are left out of the hash, exactly as they are left
            // out of writing, sizing and merging.
            if (Area.Length != 0) hash ^= Area.GetHashCode();
            if (Activity.Length != 0) hash ^= Activity.GetHashCode();
            if (Svgicon.Length != 0) hash ^= Svgicon.GetHashCode();
            if (_unknownFields != null) {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
            return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
          output.WriteRawMessage(this);
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
          // Tags 10, 18, 26 and 34 are fields 1 to 4, all length-delimited. Absent or empty fields
          // take no bytes.
          if (datetime_ != null) {
            output.WriteRawTag(10);
            output.WriteMessage(Datetime);
          }
          if (Area.Length != 0) {
            output.WriteRawTag(18);
            output.WriteString(Area);
          }
          if (Activity.Length != 0) {
            output.WriteRawTag(26);
            output.WriteString(Activity);
          }
          if (Svgicon.Length != 0) {
            output.WriteRawTag(34);
            output.WriteString(Svgicon);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(ref output);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
            int size = 0;
            if (datetime_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(Datetime);
            }
            if (Area.Length != 0) {
                // ComputeStringSize counts the length prefix plus the UTF-8 bytes, so Area "ab"
                // costs 1 tag byte + 1 length byte + 2 data bytes = 4 bytes.
                size += 1 + pb::CodedOutputStream.ComputeStringSize(Area);
            }
            if (Activity.Length != 0) {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(Activity);
            }
            if (Svgicon.Length != 0) {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(Svgicon);
            }
            if (_unknownFields != null) {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(LastOperation other) {
            if (other == null) {
                return;
            }
            // A present source Timestamp merges into this one, after creating an empty Timestamp
            // if this side has none.
            if (other.datetime_ != null) {
                if (datetime_ == null) {
                    Datetime = new global::Google.Protobuf.WellKnownTypes.Timestamp();
                }
                Datetime.MergeFrom(other.Datetime);
            }
            // An empty source string doesn't clear this one; only non-empty values overwrite.
            if (other.Area.Length != 0) {
                Area = other.Area;
            }
            if (other.Activity.Length != 0) {
                Activity = other.Activity;
            }
            if (other.Svgicon.Length != 0) {
                Svgicon = other.Svgicon;
            }
            _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
          input.ReadRawMessage(this);
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
              default:
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                break;
              case 10: {
                // A Timestamp repeated in the input merges into the one already read rather than
                // replacing the instance.
                if (datetime_ == null) {
                  Datetime = new global::Google.Protobuf.WellKnownTypes.Timestamp();
                }
                input.ReadMessage(Datetime);
                break;
              }
              case 18: {
                // A string read later replaces any earlier value for the same field, including an
                // empty one read from the wire.
                Area = input.ReadString();
                break;
              }
              case 26: {
                Activity = input.ReadString();
                break;
              }
              case 34: {
                Svgicon = input.ReadString();
                break;
              }
            }
          }
        }
    }

    #endregion

}

#endregion Designer generated code

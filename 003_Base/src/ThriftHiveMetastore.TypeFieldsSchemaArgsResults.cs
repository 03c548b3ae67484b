internal partial class ThriftHiveMetastore {
    internal partial class create_type_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
        /// <summary>
        /// Each flag records whether the matching result member has been assigned. A default Isset
        /// has all four flags false, so Write emits no payload field until something is set. The
        /// Serializable attribute lets the flags travel with their enclosing object under .NET
        /// serialization.
        /// </summary>
        [System.Serializable]
        public struct Isset {
            public bool success;
            public bool o1;
            public bool o2;
            public bool o3;
        }
        /// <summary>
        /// Writes at most one payload field, chosen by the first set flag in the order success, o1,
        /// o2, o3, and always ends with a field stop and a struct end. For example, if both
        /// __isset.success and __isset.o2 are true, only field 0 with the boolean is written. O2 is
        /// not sent, so a reader sees Success set and O2 left null.
        /// </summary>
        public void Write(Thrift.Protocol.TProtocol oprot) {
            Thrift.Protocol.TStruct structure = new Thrift.Protocol.TStruct("create_type_result");
            oprot.WriteStructBegin(structure);
            // One TField value is reused for every field block. Each block overwrites Name, Type
            // and ID before calling WriteFieldBegin, so nothing carries over from an earlier
            // assignment.
            Thrift.Protocol.TField tField = default(Thrift.Protocol.TField);
            // Success is tested by its flag only, with no null check, because there is always a
            // value to write. A Success of false with its flag set is still written as field 0.
            if (this.__isset.success) {
                tField.Name = "Success";
                tField.Type = Thrift.Protocol.TType.Bool;
                tField.ID = 0;
                oprot.WriteFieldBegin(tField);
                oprot.WriteBool(this.Success);
                oprot.WriteFieldEnd();
            }
            else {
                // Reached only when success is not flagged. If o1 is flagged but O1 is null,
                // nothing is written here and the o2 and o3 branches are not tried, so the struct
                // goes out with no payload field at all.
                if (this.__isset.o1) {
                    if (this.O1 != null) {
                        tField.Name = "O1";
                        tField.Type = Thrift.Protocol.TType.Struct;
                        tField.ID = 1;
                        oprot.WriteFieldBegin(tField);
                        this.O1.Write(oprot);
                        oprot.WriteFieldEnd();
                    }
                }
                else {
                    // O2 is considered only when neither success nor o1 is flagged, and it is
                    // written only if it is also non-null.
                    if (this.__isset.o2) {
                        if (this.O2 != null) {
                            tField.Name = "O2";
                            tField.Type = Thrift.Protocol.TType.Struct;
                            tField.ID = 2;
                            oprot.WriteFieldBegin(tField);
                            this.O2.Write(oprot);
                            oprot.WriteFieldEnd();
                        }
                    }
                    else {
                        // O3 is the last choice. It is written only when the success, o1 and o2
                        // flags are all false and O3 itself is non-null.
                        if (this.__isset.o3) {
                            if (this.O3 != null) {
                                tField.Name = "O3";
                                tField.Type = Thrift.Protocol.TType.Struct;
                                tField.ID = 3;
                                oprot.WriteFieldBegin(tField);
                                this.O3.Write(oprot);
                                oprot.WriteFieldEnd();
                            }
                        }
                    }
                }
            }
            // The stop marker is what ends a reader's field loop, which breaks on a field of type
            // 0. Every path through this method reaches it, including the path where no payload
            // field was written.
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
        /// <summary>
        /// Builds one line of debug text that lists every member whatever its isset flag. Any null
        /// exception member is shown as "&lt;null&gt;" rather than calling its ToString.
        /// </summary>
        public override string ToString() {
            var stringBuilder = new System.Text.StringBuilder("create_type_result(");
            stringBuilder.Append("Success: ");
            // Appended unconditionally, so an unset Success shows its default value instead of
            // being left out.
            stringBuilder.Append(this.Success);
            stringBuilder.Append(",O1: ");
            stringBuilder.Append((this.O1 == null) ? "<null>" : this.O1.ToString());
            stringBuilder.Append(",O2: ");
            stringBuilder.Append((this.O2 == null) ? "<null>" : this.O2.ToString());
            stringBuilder.Append(",O3: ");
            stringBuilder.Append((this.O3 == null) ? "<null>" : this.O3.ToString());
            stringBuilder.Append(")");
            return stringBuilder.ToString();
        }
    }

    /// <summary>
    /// Argument struct that carries one string at field 1. Read and Write use the same ID and wire
    /// type, so a round trip restores Type and sets its flag.
    /// </summary>
    [System.Serializable]
    internal class drop_type_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
        /// <summary>
        /// This is the only flag. The Type setter sets it, and Read reaches that setter only when
        /// field 1 arrives with string type.
        /// </summary>
        [System.Serializable]
        public struct Isset {
            public bool type;
        }
        private string _type;
        /// <summary>
        /// The field is public and mutable, so callers can set or clear flags directly without
        /// going through the setter. Write acts on whatever the flag holds.
        /// </summary>
        public ThriftHiveMetastore.drop_type_args.Isset __isset;
        /// <summary>
        /// The getter returns the backing field as it is, which is null until a setter or Read
        /// assigns it.
        /// </summary>
        public string Type {
            get {
                return this._type;
            }
            // The setter marks the member present even when the value is null. Write still omits a
            // null Type because it checks both the value and the flag.
            set {
                this.__isset.type = true;
                this._type = value;
            }
        }
        /// <summary>
        /// A new instance has Type null and __isset.type false, so writing it straight away
        /// produces an empty struct: only the stop marker.
        /// </summary>
        public drop_type_args() {
        }
        /// <summary>
        /// Loops over incoming fields until the stop marker (type 0). Only field 1 with string type
        /// is kept. Any other ID, or ID 1 with another wire type, is passed to TProtocolUtil.Skip,
        /// which consumes that field's whole value so the next ReadFieldBegin starts at a field
        /// header. If field 1 appears twice, the later value wins. If it never appears, Type stays
        /// null and the flag stays false.
        /// </summary>
        public void Read(Thrift.Protocol.TProtocol iprot) {
            iprot.ReadStructBegin();
            while (true) {
                Thrift.Protocol.TField tField = iprot.ReadFieldBegin();
                // Type 0 is the stop marker that Write emits last. It has no ReadFieldEnd partner,
                // so the loop breaks before that call.
                if (tField.Type == 0) {
                    break;
                }
                short iD = tField.ID;
                if (iD != 1) {
                    Thrift.Protocol.TProtocolUtil.Skip(iprot, tField.Type);
                }
                else {
                    if (tField.Type == Thrift.Protocol.TType.String) {
                        this.Type = iprot.ReadString();
                    }
                    else {
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, tField.Type);
                    }
                }
                // Called for every field, whether it was consumed or skipped, so begin and end
                // calls stay paired for protocols that track nesting.
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }
        /// <summary>
        /// Field 1 is written only when Type is non-null and flagged. For example, after setting
        /// Type = null the flag is true but no field is emitted, and the receiver ends up with Type
        /// null and its flag false.
        /// </summary>
        public void Write(Thrift.Protocol.TProtocol oprot) {
            Thrift.Protocol.TStruct structure = new Thrift.Protocol.TStruct("drop_type_args");
            oprot.WriteStructBegin(structure);
            // Starts as a default TField. Name, Type and ID are filled in only inside the branch
            // that actually writes.
            Thrift.Protocol.TField tField = default(Thrift.Protocol.TField);
            if (this.Type != null && this.__isset.type) {
                tField.Name = "type";
                tField.Type = Thrift.Protocol.TType.String;
                tField.ID = 1;
                oprot.WriteFieldBegin(tField);
                oprot.WriteString(this.Type);
                oprot.WriteFieldEnd();
            }
            // The stop marker must follow the last field, or the reader's loop would run past the
            // end of this struct.
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
        /// <summary>
        /// Prints only Type. A null string appends nothing, which gives "drop_type_args(Type: )".
        /// </summary>
        public override string ToString() {
            var stringBuilder = new System.Text.StringBuilder("drop_type_args(");
            stringBuilder.Append("Type: ");
            stringBuilder.Append(this.Type);
            stringBuilder.Append(")");
            return stringBuilder.ToString();
        }
    }

    /// <summary>
    /// Result struct with a boolean at field 0 and two exception slots at fields 1 and 2. Read and
    /// Write use the same IDs and wire types for each member.
    /// </summary>
    [System.Serializable]
    internal class drop_type_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
        /// <summary>
        /// There are three flags, one per member. The setters and Read set them, and only Write
        /// reads them to choose its single output field.
        /// </summary>
        [System.Serializable]
        public struct Isset {
            public bool success;
            public bool o1;
            public bool o2;
        }
        /// <summary>
        /// The backing fields hold their defaults (false and null) until a setter or Read assigns
        /// them. The Isset flags, not these values, decide what Write emits.
        /// </summary>
        private bool _success;
        private MetaException _o1;
        private NoSuchObjectException _o2;
        public ThriftHiveMetastore.drop_type_result.Isset __isset;
        /// <summary>
        /// Setting Success, even to false, marks it present. From then on, Write emits only Success
        /// and no exception, because the success branch is checked first.
        /// </summary>
        public bool Success {
            get {
                return this._success;
            }
            set {
                this.__isset.success = true;
                this._success = value;
            }
        }
        /// <summary>
        /// As with the other setters, assigning null still sets the flag. Write then writes nothing
        /// for O1 and does not fall through to O2.
        /// </summary>
        public MetaException O1 {
            get {
                return this._o1;
            }
            set {
                this.__isset.o1 = true;
                this._o1 = value;
            }
        }
        public NoSuchObjectException O2 {
            get {
                return this._o2;
            }
            set {
                this.__isset.o2 = true;
                this._o2 = value;
            }
        }
        /// <summary>
        /// A new instance has every flag false and both exceptions null. Write on it produces only
        /// the stop marker.
        /// </summary>
        public drop_type_result() {
        }
        /// <summary>
        /// Dispatches on field ID. Field 0 must be Bool, and fields 1 and 2 must be Struct; a field
        /// with any other type is skipped. Each exception is created fresh and fills itself from
        /// the stream with its own Read. Read does not enforce one result: if the stream holds both
        /// field 0 and field 1, both members are set and both flags are true.
        /// </summary>
        public void Read(Thrift.Protocol.TProtocol iprot) {
            iprot.ReadStructBegin();
            while (true) {
                Thrift.Protocol.TField tField = iprot.ReadFieldBegin();
                if (tField.Type == 0) {
                    break;
                }
                // Every case ends with break, and the ReadFieldEnd after the switch runs for all
                // IDs.
                switch (tField.ID) {
                    case 0:
                    // Checking the wire type before reading keeps a mismatched field from being
                    // misparsed. The field is skipped instead, so Success and its flag stay as
                    // they were.
                    if (tField.Type == Thrift.Protocol.TType.Bool) {
                        this.Success = iprot.ReadBool();
                    }
                    else {
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, tField.Type);
                    }
                    break;
                    case 1:
                    if (tField.Type == Thrift.Protocol.TType.Struct) {
                        // Assigning through the property sets __isset.o1 before the nested Read
                        // runs. If that Read throws, O1 is already flagged and non-null.
                        this.O1 = new MetaException();
                        this.O1.Read(iprot);
                    }
                    else {
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, tField.Type);
                    }
                    break;
                    case 2:
                    if (tField.Type == Thrift.Protocol.TType.Struct) {
                        this.O2 = new NoSuchObjectException();
                        this.O2.Read(iprot);
                    }
                    else {
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, tField.Type);
                    }
                    break;
                    // IDs outside 0 to 2 are skipped whole, whatever their type, so a stream
                    // carrying extra fields is still read.
                    default:
                    Thrift.Protocol.TProtocolUtil.Skip(iprot, tField.Type);
                    break;
                }
                // Runs after every switch branch, including the skip paths, so each ReadFieldBegin
                // is matched.
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }
        /// <summary>
        /// Uses the same priority chain as create_type_result, with two exception slots: success
        /// first, then o1, then o2. For example, with Success set to false and O2 set, the output
        /// is field 0 = false, then the stop marker.
        /// </summary>
        public void Write(Thrift.Protocol.TProtocol oprot) {
            Thrift.Protocol.TStruct structure = new Thrift.Protocol.TStruct("drop_type_result");
            oprot.WriteStructBegin(structure);
            Thrift.Protocol.TField tField = default(Thrift.Protocol.TField);
            // Because Success is a bool there is no null test, so the flag alone decides whether
            // field 0 is written.
            if (this.__isset.success) {
                tField.Name = "Success";
                tField.Type = Thrift.Protocol.TType.Bool;
                tField.ID = 0;
                oprot.WriteFieldBegin(tField);
                oprot.WriteBool(this.Success);
                oprot.WriteFieldEnd();
            }
            else {
                if (this.__isset.o1) {
                    // If o1 is flagged but O1 is null, nothing is written and O2 is not tried,
                    // even when O2 is set.
                    if (this.O1 != null) {
                        tField.Name = "O1";
                        tField.Type = Thrift.Protocol.TType.Struct;
                        tField.ID = 1;
                        oprot.WriteFieldBegin(tField);
                        this.O1.Write(oprot);
                        oprot.WriteFieldEnd();
                    }
                }
                else {
                    // O2 is tried only when neither success nor o1 is flagged.
                    if (this.__isset.o2) {
                        if (this.O2 != null) {
                            tField.Name = "O2";
                            tField.Type = Thrift.Protocol.TType.Struct;
                            tField.ID = 2;
                            oprot.WriteFieldBegin(tField);
                            this.O2.Write(oprot);
                            oprot.WriteFieldEnd();
                        }
                    }
                }
            }
            // The stop marker is written on every path, so the output is always a complete struct
            // even when it has no payload field.
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
        /// <summary>
        /// A new instance prints "drop_type_result(Success: False,O1: &lt;null&gt;,O2:
        /// &lt;null&gt;)", because the bool appends as "False" and the null exceptions as
        /// "&lt;null&gt;".
        /// </summary>
        public override string ToString() {
            var stringBuilder = new System.Text.StringBuilder("drop_type_result(");
            stringBuilder.Append("Success: ");
            stringBuilder.Append(this.Success);
            stringBuilder.Append(",O1: ");
            stringBuilder.Append((this.O1 == null) ? "<null>" : this.O1.ToString());
            stringBuilder.Append(",O2: ");
            stringBuilder.Append((this.O2 == null) ? "<null>" : this.O2.ToString());
            stringBuilder.Append(")");
            return stringBuilder.ToString();
        }
    }

    /// <summary>
    /// Same shape as drop_type_args: one string at field 1, written under the field name "name".
    /// </summary>
    [System.Serializable]
    internal class get_type_all_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
        [System.Serializable]
        public struct Isset {
            /// <summary>
            /// This is the only flag, and the Name setter sets it.
            /// </summary>
            public bool name;
        }
        private string _name;
        public ThriftHiveMetastore.get_type_all_args.Isset __isset;
        public string Name {
            get {
                return this._name;
            }
            set {
                this.__isset.name = true;
                this._name = value;
            }
        }
        public get_type_all_args() {
        }
        /// <summary>
        /// Keeps only field 1 with string type in Name and skips everything else. If field 1 is
        /// repeated, the last one wins.
        /// </summary>
        public void Read(Thrift.Protocol.TProtocol iprot) {
            iprot.ReadStructBegin();
            while (true) {
                Thrift.Protocol.TField tField = iprot.ReadFieldBegin();
                if (tField.Type == 0) {
                    break;
                }
                short iD = tField.ID;
                // Any field other than 1 is skipped whole, whatever its wire type.
                if (iD != 1) {
                    Thrift.Protocol.TProtocolUtil.Skip(iprot, tField.Type);
                }
                else {
                    if (tField.Type == Thrift.Protocol.TType.String) {
                        this.Name = iprot.ReadString();
                    }
                    else {
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, tField.Type);
                    }
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }
        public void Write(Thrift.Protocol.TProtocol oprot) {
            Thrift.Protocol.TStruct structure = new Thrift.Protocol.TStruct("get_type_all_args");
            oprot.WriteStructBegin(structure);
            Thrift.Protocol.TField tField = default(Thrift.Protocol.TField);
            // Both conditions must hold. A flagged null Name and an unflagged non-null Name both
            // produce no field.
            if (this.Name != null && this.__isset.name) {
                tField.Name = "name";
                tField.Type = Thrift.Protocol.TType.String;
                tField.ID = 1;
                oprot.WriteFieldBegin(tField);
                oprot.WriteString(this.Name);
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
        /// <summary>
        /// A null Name appends nothing, giving "get_type_all_args(Name: )".
        /// </summary>
        public override string ToString() {
            var stringBuilder = new System.Text.StringBuilder("get_type_all_args(");
            stringBuilder.Append("Name: ");
            stringBuilder.Append(this.Name);
            stringBuilder.Append(")");
            return stringBuilder.ToString();
        }
    }

    /// <summary>
    /// Result struct whose success value is a map from string to Type at field 0. Its one exception
    /// member is named O2 and uses field ID 1 in both Read and Write, which is why Isset has only
    /// success and o2.
    /// </summary>
    [System.Serializable]
    internal class get_type_all_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
        [System.Serializable]
        public struct Isset {
            public bool success;
            public bool o2;
        }
        /// <summary>
        /// Each Type value is a struct read through its own Read and written through its own Write.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, Type> _success;
        private MetaException _o2;
        /// <summary>
        /// Write reads these flags to choose between the map and the exception.
        /// </summary>
        public ThriftHiveMetastore.get_type_all_result.Isset __isset;
        public System.Collections.Generic.Dictionary<string, Type> Success {
            get {
                return this._success;
            }
            set {
                this.__isset.success = true;
                this._success = value;
            }
        }
        /// <summary>
        /// Setting O2 marks it present, but Write sends it only when success is not flagged.
        /// </summary>
        public MetaException O2 {
            get {
                return this._o2;
            }
            set {
                this.__isset.o2 = true;
                this._o2 = value;
            }
        }
        public get_type_all_result() {
        }
        /// <summary>
        /// Field 0 must arrive as a Map and field 1 as a Struct; anything else is skipped. The map
        /// entries are read in wire order.
        /// </summary>
        public void Read(Thrift.Protocol.TProtocol iprot) {
            iprot.ReadStructBegin();
            while (true) {
                Thrift.Protocol.TField tField = iprot.ReadFieldBegin();
                if (tField.Type == 0) {
                    break;
                }
                switch (tField.ID) {
                    case 0:
                    // A new dictionary replaces any earlier one, so a repeated field 0 discards
                    // the first map's entries.
                    if (tField.Type == Thrift.Protocol.TType.Map) {
                        this.Success = new System.Collections.Generic.Dictionary<string, Type>();
                        // The map header gives the entry count. The loop relies on that count and
                        // reads that many string keys, each followed by a Type struct, without
                        // checking the key and value types declared in the header.
                        var tMap = iprot.ReadMapBegin();
                        for (int i = 0; i < tMap.Count; i++) {
                            // The key is read before its value, matching the key-then-value order
                            // that Write uses.
                            var key = iprot.ReadString();
                            var type = new Type();
                            type.Read(iprot);
                            // The indexer assignment means duplicate keys overwrite. For example,
                            // entries ("a", T1) then ("a", T2) with a count of 2 leave only "a"
                            // mapped to T2, so Success.Count is 1 even though the header said 2.
                            this.Success[key] = type;
                        }
                        iprot.ReadMapEnd();
                    }
                    else {
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, tField.Type);
                    }
                    break;
                    // The exception arrives at field 1 and is stored in O2, the same pairing Write
                    // uses.
                    case 1:
                    if (tField.Type == Thrift.Protocol.TType.Struct) {
                        this.O2 = new MetaException();
                        this.O2.Read(iprot);
                    }
                    else {
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, tField.Type);
                    }
                    break;
                    default:
                    Thrift.Protocol.TProtocolUtil.Skip(iprot, tField.Type);
                    break;
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }
        /// <summary>
        /// Writes the map if success is flagged, otherwise O2 if it is flagged. If success is
        /// flagged but Success is null, nothing is written and O2 is not considered.
        /// </summary>
        public void Write(Thrift.Protocol.TProtocol oprot) {
            Thrift.Protocol.TStruct structure = new Thrift.Protocol.TStruct("get_type_all_result");
            oprot.WriteStructBegin(structure);
            Thrift.Protocol.TField tField = default(Thrift.Protocol.TField);
            if (this.__isset.success) {
                // This null check is what lets a flagged but null map produce an empty result
                // struct.
                if (this.Success != null) {
                    tField.Name = "Success";
                    tField.Type = Thrift.Protocol.TType.Map;
                    tField.ID = 0;
                    oprot.WriteFieldBegin(tField);
                    // The header declares string keys, struct values and the current Count. The
                    // loop must then write exactly Count pairs, which holds only while Success is
                    // not changed during enumeration; a Dictionary changed mid-enumeration throws.
                    oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.String, Thrift.Protocol.TType.Struct, this.Success.Count));
                    // Pairs are written in the dictionary's enumeration order. A reader rebuilds
                    // the map by key, so order does not affect the result.
                    foreach (string current in this.Success.Keys) {
                        oprot.WriteString(current);
                        // Each value is looked up by its key and written in place. A null value
                        // would fail at this call, so every value must be non-null.
                        this.Success[current].Write(oprot);
                    }
                    oprot.WriteMapEnd();
                    oprot.WriteFieldEnd();
                }
            }
            else {
                // Reached only when success is not flagged, and O2 must also be non-null to be
                // written.
                if (this.__isset.o2) {
                    if (this.O2 != null) {
                        tField.Name = "O2";
                        tField.Type = Thrift.Protocol.TType.Struct;
                        tField.ID = 1;
                        oprot.WriteFieldBegin(tField);
                        this.O2.Write(oprot);
                        oprot.WriteFieldEnd();
                    }
                }
            }
            // Written on every path, so the reader's loop always finds its terminator.
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
        /// <summary>
        /// Lists both members whatever their flags. A null O2 appears as "&lt;null&gt;".
        /// </summary>
        public override string ToString() {
            var stringBuilder = new System.Text.StringBuilder("get_type_all_result(");
            stringBuilder.Append("Success: ");
            // Success goes through StringBuilder.Append(object), so the text is whatever the
            // dictionary's ToString returns, not a listing of its entries. A null Success appends
            // nothing.
            stringBuilder.Append(this.Success);
            stringBuilder.Append(",O2: ");
            stringBuilder.Append((this.O2 == null) ? "<null>" : this.O2.ToString());
            stringBuilder.Append(")");
            return stringBuilder.ToString();
        }
    }

    /// <summary>
    /// Argument struct with two independent optional strings: db_name at field 1 and table_name at
    /// field 2.
    /// </summary>
    [System.Serializable]
    internal class get_fields_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
        [System.Serializable]
        public struct Isset {
            public bool db_name;
            public bool table_name;
        }
        private string _db_name;
        private string _table_name;
        /// <summary>
        /// Each flag is set by its own setter, so one name can be present without the other.
        /// </summary>
        public ThriftHiveMetastore.get_fields_args.Isset __isset;
        public string Db_name {
            get {
                return this._db_name;
            }
            set {
                this.__isset.db_name = true;
                this._db_name = value;
            }
        }
        public string Table_name {
            get {
                return this._table_name;
            }
            set {
                this.__isset.table_name = true;
                this._table_name = value;
            }
        }
        public get_fields_args() {
        }
        /// <summary>
        /// Field 1 fills Db_name and field 2 fills Table_name, each only when its wire type is
        /// String. The two fields may arrive in either order, and a repeated field overwrites the
        /// earlier value.
        /// </summary>
        public void Read(Thrift.Protocol.TProtocol iprot) {
            iprot.ReadStructBegin();
            while (true) {
                Thrift.Protocol.TField tField = iprot.ReadFieldBegin();
                if (tField.Type == 0) {
                    break;
                }
                // Unknown IDs fall to the default branch and are skipped.
                switch (tField.ID) {
                    case 1:
                    if (tField.Type == Thrift.Protocol.TType.String) {
                        this.Db_name = iprot.ReadString();
                    }
                    else {
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, tField.Type);
                    }
                    break;
                    case 2:
                    if (tField.Type == Thrift.Protocol.TType.String) {
                        this.Table_name = iprot.ReadString();
                    }
                    else {
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, tField.Type);
                    }
                    break;
                    default:
                    Thrift.Protocol.TProtocolUtil.Skip(iprot, tField.Type);
                    break;
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }
        /// <summary>
        /// Each name is written independently, always in ID order 1 then 2. For example, with
        /// Db_name set and Table_name null, only field 1 is written, and the reader leaves
        /// Table_name null and unflagged.
        /// </summary>
        public void Write(Thrift.Protocol.TProtocol oprot) {
            Thrift.Protocol.TStruct structure = new Thrift.Protocol.TStruct("get_fields_args");
            oprot.WriteStructBegin(structure);
            Thrift.Protocol.TField tField = default(Thrift.Protocol.TField);
            // The same non-null-and-flagged rule applies to each string field here.
            if (this.Db_name != null && this.__isset.db_name) {
                tField.Name = "db_name";
                tField.Type = Thrift.Protocol.TType.String;
                tField.ID = 1;
                oprot.WriteFieldBegin(tField);
                oprot.WriteString(this.Db_name);
                oprot.WriteFieldEnd();
            }
            // This check does not depend on the first one, so table_name can be written when
            // db_name is absent.
            if (this.Table_name != null && this.__isset.table_name) {
                tField.Name = "table_name";
                tField.Type = Thrift.Protocol.TType.String;
                tField.ID = 2;
                oprot.WriteFieldBegin(tField);
                oprot.WriteString(this.Table_name);
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
        /// <summary>
        /// Null names append nothing, so an empty instance prints "get_fields_args(Db_name:
        /// ,Table_name: )".
        /// </summary>
        public override string ToString() {
            var stringBuilder = new System.Text.StringBuilder("get_fields_args(");
            stringBuilder.Append("Db_name: ");
            stringBuilder.Append(this.Db_name);
            stringBuilder.Append(",Table_name: ");
            stringBuilder.Append(this.Table_name);
            stringBuilder.Append(")");
            return stringBuilder.ToString();
        }
    }

    /// <summary>
    /// Result struct with a list of FieldSchema at field 0 and three exception slots at fields 1 to
    /// 3, each with a different exception type.
    /// </summary>
    [System.Serializable]
    internal class get_fields_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
        [System.Serializable]
        public struct Isset {
            public bool success;
            public bool o1;
            public bool o2;
            public bool o3;
        }
        /// <summary>
        /// The list keeps the order of elements as they were read or added, and Write sends them in
        /// that order.
        /// </summary>
        private System.Collections.Generic.List<FieldSchema> _success;
        private MetaException _o1;
        private UnknownTableException _o2;
        private UnknownDBException _o3;
        public ThriftHiveMetastore.get_fields_result.Isset __isset;
        /// <summary>
        /// Assigning a list, even an empty one, flags success and makes Write ignore every
        /// exception slot.
        /// </summary>
        public System.Collections.Generic.List<FieldSchema> Success {
            get {
                return this._success;
            }
            set {
                this.__isset.success = true;
                this._success = value;
            }
        }
        public MetaException O1 {
            get {
                return this._o1;
            }
            set {
                this.__isset.o1 = true;
                this._o1 = value;
            }
        }
        public UnknownTableException O2 {
            get {
                return this._o2;
            }
            set {
                this.__isset.o2 = true;
                this._o2 = value;
            }
        }
        public UnknownDBException O3 {
            get {
                return this._o3;
            }
            set {
                this.__isset.o3 = true;
                this._o3 = value;
            }
        }
        public get_fields_result() {
        }
        /// <summary>
        /// Dispatches on field ID 0 to 3, with a wire-type check on each. Field 0 becomes a new
        /// list. Fields 1 to 3 each become a freshly read exception of their own type, and any
        /// other field is skipped.
        /// </summary>
        public void Read(Thrift.Protocol.TProtocol iprot) {
            iprot.ReadStructBegin();
            while (true) {
                Thrift.Protocol.TField tField = iprot.ReadFieldBegin();
                if (tField.Type == 0) {
                    break;
                }
                switch (tField.ID) {
                    case 0:
                    // A new list replaces any earlier one, so a repeated field 0 keeps only the
                    // last list.
                    if (tField.Type == Thrift.Protocol.TType.List) {
                        this.Success = new System.Collections.Generic.List<FieldSchema>();
                        // The list header gives the element count. The loop reads exactly that
                        // many structs and does not check the element type the header declares.
                        var tList = iprot.ReadListBegin();
                        for (int i = 0; i < tList.Count; i++) {
                            // Each element is a new FieldSchema filled by its own Read and then
                            // appended, so Success[i] is the i-th element on the wire. A count of
                            // 0 yields an empty but flagged list.
                            FieldSchema fieldSchema = new FieldSchema();
                            fieldSchema = new FieldSchema();
                            fieldSchema.Read(iprot);
                            this.Success.Add(fieldSchema);
                        }
                        iprot.ReadListEnd();
                    }
                    else {
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, tField.Type);
                    }
                    break;
                    case 1:
                    if (tField.Type == Thrift.Protocol.TType.Struct) {
                        this.O1 = new MetaException();
                        this.O1.Read(iprot);
                    }
                    else {
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, tField.Type);
                    }
                    break;
                    case 2:
                    if (tField.Type == Thrift.Protocol.TType.Struct) {
                        this.O2 = new UnknownTableException();
                        this.O2.Read(iprot);
                    }
                    else {
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, tField.Type);
                    }
                    break;
                    case 3:
                    if (tField.Type == Thrift.Protocol.TType.Struct) {
                        this.O3 = new UnknownDBException();
                        this.O3.Read(iprot);
                    }
                    else {
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, tField.Type);
                    }
                    break;
                    default:
                    Thrift.Protocol.TProtocolUtil.Skip(iprot, tField.Type);
                    break;
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }
        /// <summary>
        /// Writes one payload field by priority: success, then o1, o2, o3. A flagged member that is
        /// null writes nothing and stops the chain, so the lower-priority members are not tried.
        /// </summary>
        public void Write(Thrift.Protocol.TProtocol oprot) {
            Thrift.Protocol.TStruct structure = new Thrift.Protocol.TStruct("get_fields_result");
            oprot.WriteStructBegin(structure);
            Thrift.Protocol.TField tField = default(Thrift.Protocol.TField);
            if (this.__isset.success) {
                // A flagged but null list produces a struct with no payload field.
                if (this.Success != null) {
                    tField.Name = "Success";
                    tField.Type = Thrift.Protocol.TType.List;
                    tField.ID = 0;
                    oprot.WriteFieldBegin(tField);
                    // The header declares struct elements and the current Count. Every element
                    // must be non-null, because Write is called on each one in the loop that
                    // follows.
                    oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, this.Success.Count));
                    foreach (FieldSchema current in this.Success) {
                        current.Write(oprot);
                    }
                    oprot.WriteListEnd();
                    oprot.WriteFieldEnd();
                }
            }
            else {
                // Reached only when success is not flagged. A flagged O1 takes precedence over O2
                // and O3.
                if (this.__isset.o1) {
                    if (this.O1 != null) {
                        tField.Name = "O1";
                        tField.Type = Thrift.Protocol.TType.Struct;
                        tField.ID = 1;
                        oprot.WriteFieldBegin(tField);
                        this.O1.Write(oprot);
                        oprot.WriteFieldEnd();
                    }
                }
                else {
                    // O2 is written only when success and o1 are both unflagged and O2 itself is
                    // non-null.
                    if (this.__isset.o2) {
                        if (this.O2 != null) {
                            tField.Name = "O2";
                            tField.Type = Thrift.Protocol.TType.Struct;
                            tField.ID = 2;
                            oprot.WriteFieldBegin(tField);
                            this.O2.Write(oprot);
                            oprot.WriteFieldEnd();
                        }
                    }
                    else {
                        // O3 is the last choice in the chain, written only when the three earlier
                        // flags are all false.
                        if (this.__isset.o3) {
                            if (this.O3 != null) {
                                tField.Name = "O3";
                                tField.Type = Thrift.Protocol.TType.Struct;
                                tField.ID = 3;
                                oprot.WriteFieldBegin(tField);
                                this.O3.Write(oprot);
                                oprot.WriteFieldEnd();
                            }
                        }
                    }
                }
            }
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
        /// <summary>
        /// Prints all four members whatever their flags, with null exceptions shown as
        /// "&lt;null&gt;". The list is appended through its own ToString, not element by element.
        /// </summary>
        public override string ToString() {
            var stringBuilder = new System.Text.StringBuilder("get_fields_result(");
            stringBuilder.Append("Success: ");
            stringBuilder.Append(this.Success);
            stringBuilder.Append(",O1: ");
            stringBuilder.Append((this.O1 == null) ? "<null>" : this.O1.ToString());
            stringBuilder.Append(",O2: ");
            stringBuilder.Append((this.O2 == null) ? "<null>" : this.O2.ToString());
            stringBuilder.Append(",O3: ");
            stringBuilder.Append((this.O3 == null) ? "<null>" : this.O3.ToString());
            stringBuilder.Append(")");
            return stringBuilder.ToString();
        }
    }

    /// <summary>
    /// Argument struct with the same layout as get_fields_args: db_name at field 1 and table_name
    /// at field 2. It differs only in the struct name used by Write and ToString.
    /// </summary>
    [System.Serializable]
    internal class get_schema_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
        [System.Serializable]
        public struct Isset {
            public bool db_name;
            public bool table_name;
        }
        private string _db_name;
        private string _table_name;
        /// <summary>
        /// Write reads these flags, together with null checks, to decide which names to send.
        /// </summary>
        public ThriftHiveMetastore.get_schema_args.Isset __isset;
        public string Db_name {
            get {
                return this._db_name;
            }
            set {
                this.__isset.db_name = true;
                this._db_name = value;
            }
        }
        public string Table_name {
            get {
                return this._table_name;
            }
            set {
                this.__isset.table_name = true;
                this._table_name = value;
            }
        }
        public get_schema_args() {
        }
        /// <summary>
        /// Field 1 fills Db_name and field 2 fills Table_name, each only when its wire type is
        /// String. Every other field is skipped whole.
        /// </summary>
        public void Read(Thrift.Protocol.TProtocol iprot) {
            iprot.ReadStructBegin();
            while (true) {
                Thrift.Protocol.TField tField = iprot.ReadFieldBegin();
                if (tField.Type == 0) {
                    break;
                }
                switch (tField.ID) {
                    case 1:
                    if (tField.Type == Thrift.Protocol.TType.String) {
                        this.Db_name = iprot.ReadString();
                    }
                    else {
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, tField.Type);
                    }
                    break;
                    case 2:
                    if (tField.Type == Thrift.Protocol.TType.String) {
                        this.Table_name = iprot.ReadString();
                    }
                    else {
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, tField.Type);
                    }
                    break;
                    default:
                    Thrift.Protocol.TProtocolUtil.Skip(iprot, tField.Type);
                    break;
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }
        /// <summary>
        /// Each name is sent independently, in ID order, only when it is non-null and flagged.
        /// </summary>
        public void Write(Thrift.Protocol.TProtocol oprot) {
            Thrift.Protocol.TStruct structure = new Thrift.Protocol.TStruct("get_schema_args");
            oprot.WriteStructBegin(structure);
            Thrift.Protocol.TField tField = default(Thrift.Protocol.TField);
            // A flagged null Db_name is left out, so the reader sees that name as unset.
            if (this.Db_name != null && this.__isset.db_name) {
                tField.Name = "db_name";
                tField.Type = Thrift.Protocol.TType.String;
                tField.ID = 1;
                oprot.WriteFieldBegin(tField);
                oprot.WriteString(this.Db_name);
                oprot.WriteFieldEnd();
            }
            if (this.Table_name != null && this.__isset.table_name) {
                tField.Name = "table_name";
                tField.Type = Thrift.Protocol.TType.String;
                tField.ID = 2;
                oprot.WriteFieldBegin(tField);
                oprot.WriteString(this.Table_name);
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
        /// <summary>
        /// Null names append nothing to the text.
        /// </summary>
        public override string ToString() {
            var stringBuilder = new System.Text.StringBuilder("get_schema_args(");
            stringBuilder.Append("Db_name: ");
            stringBuilder.Append(this.Db_name);
            stringBuilder.Append(",Table_name: ");
            stringBuilder.Append(this.Table_name);
            stringBuilder.Append(")");
            return stringBuilder.ToString();
        }
    }

    /// <summary>
    /// Same members, field IDs, exception types and write priority as get_fields_result, under the
    /// struct name get_schema_result.
    /// </summary>
    [System.Serializable]
    internal class get_schema_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
        [System.Serializable]
        public struct Isset {
            public bool success;
            public bool o1;
            public bool o2;
            public bool o3;
        }
        /// <summary>
        /// The list order is preserved through Read and Write.
        /// </summary>
        private System.Collections.Generic.List<FieldSchema> _success;
        private MetaException _o1;
        private UnknownTableException _o2;
        private UnknownDBException _o3;
        public ThriftHiveMetastore.get_schema_result.Isset __isset;
        public System.Collections.Generic.List<FieldSchema> Success {
            get {
                return this._success;
            }
            set {
                this.__isset.success = true;
                this._success = value;
            }
        }
        public MetaException O1 {
            get {
                return this._o1;
            }
            set {
                this.__isset.o1 = true;
                this._o1 = value;
            }
        }
        public UnknownTableException O2 {
            get {
                return this._o2;
            }
            set {
                this.__isset.o2 = true;
                this._o2 = value;
            }
        }
        public UnknownDBException O3 {
            get {
                return this._o3;
            }
            set {
                this.__isset.o3 = true;
                this._o3 = value;
            }
        }
        public get_schema_result() {
        }
        /// <summary>
        /// Dispatches on field ID 0 to 3 with a wire-type check on each, and skips everything else.
        /// Each exception is created fresh and reads its own nested struct.
        /// </summary>
        public void Read(Thrift.Protocol.TProtocol iprot) {
            iprot.ReadStructBegin();
            while (true) {
                Thrift.Protocol.TField tField = iprot.ReadFieldBegin();
                if (tField.Type == 0) {
                    break;
                }
                switch (tField.ID) {
                    case 0:
                    // A new list replaces any earlier one. The list header's count decides how
                    // many FieldSchema structs are read.
                    if (tField.Type == Thrift.Protocol.TType.List) {
                        this.Success = new System.Collections.Generic.List<FieldSchema>();
                        var tList = iprot.ReadListBegin();
                        for (int i = 0; i < tList.Count; i++) {
                            // Each element is a new FieldSchema, read and then appended, so the
                            // list keeps the order elements had on the wire.
                            FieldSchema fieldSchema = new FieldSchema();
                            fieldSchema = new FieldSchema();
                            fieldSchema.Read(iprot);
                            this.Success.Add(fieldSchema);
                        }
                        iprot.ReadListEnd();
                    }
                    else {
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, tField.Type);
                    }
                    break;
                    case 1:
                    if (tField.Type == Thrift.Protocol.TType.Struct) {
                        this.O1 = new MetaException();
                        this.O1.Read(iprot);
                    }
                    else {
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, tField.Type);
                    }
                    break;
                    case 2:
                    if (tField.Type == Thrift.Protocol.TType.Struct) {
                        this.O2 = new UnknownTableException();
                        this.O2.Read(iprot);
                    }
                    else {
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, tField.Type);
                    }
                    break;
                    case 3:
                    if (tField.Type == Thrift.Protocol.TType.Struct) {
                        this.O3 = new UnknownDBException();
                        this.O3.Read(iprot);
                    }
                    else {
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, tField.Type);
                    }
                    break;
                    default:
                    Thrift.Protocol.TProtocolUtil.Skip(iprot, tField.Type);
                    break;
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }
        /// <summary>
        /// Sends one payload field by priority: success, then o1, o2, o3. A flagged but null member
        /// ends the chain without writing anything.
        /// </summary>
        public void Write(Thrift.Protocol.TProtocol oprot) {
            Thrift.Protocol.TStruct structure = new Thrift.Protocol.TStruct("get_schema_result");
            oprot.WriteStructBegin(structure);
            Thrift.Protocol.TField tField = default(Thrift.Protocol.TField);
            // Success takes precedence over every exception once its flag is set, even if
            // exceptions are also set.
            if (this.__isset.success) {
                if (this.Success != null) {
                    tField.Name = "Success";
                    tField.Type = Thrift.Protocol.TType.List;
                    tField.ID = 0;
                    oprot.WriteFieldBegin(tField);
                    // The header count is the list's current Count, and every element must be
                    // non-null to be written.
                    oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, this.Success.Count));
                    foreach (FieldSchema current in this.Success) {
                        current.Write(oprot);
                    }
                    oprot.WriteListEnd();
                    oprot.WriteFieldEnd();
                }
            }
            else {
                if (this.__isset.o1) {
                    if (this.O1 != null) {
                        tField.Name = "O1";
                        tField.Type = Thrift.Protocol.TType.Struct;
                        tField.ID = 1;
                        oprot.WriteFieldBegin(tField);
                        this.O1.Write(oprot);
                        oprot.WriteFieldEnd();
                    }
                }
                else {
                    if (this.__isset.o2) {
                        if (this.O2 != null) {
                            tField.Name = "O2";
                            tField.Type = Thrift.Protocol.TType.Struct;
                            tField.ID = 2;
                            oprot.WriteFieldBegin(tField);
                            this.O2.Write(oprot);
                            oprot.WriteFieldEnd();
                        }
                    }
                    else {
                        if (this.__isset.o3) {
                            if (this.O3 != null) {
                                tField.Name = "O3";
                                tField.Type = Thrift.Protocol.TType.Struct;
                                tField.ID = 3;
                                oprot.WriteFieldBegin(tField);
                                this.O3.Write(oprot);
                                oprot.WriteFieldEnd();
                            }
                        }
                    }
                }
            }
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
        /// <summary>
        /// Lists all four members regardless of flags, with null exceptions shown as
        /// "&lt;null&gt;".
        /// </summary>
        public override string ToString() {
            var stringBuilder = new System.Text.StringBuilder("get_schema_result(");
            stringBuilder.Append("Success: ");
            stringBuilder.Append(this.Success);
            stringBuilder.Append(",O1: ");
            stringBuilder.Append((this.O1 == null) ? "<null>" : this.O1.ToString());
            stringBuilder.Append(",O2: ");
            stringBuilder.Append((this.O2 == null) ? "<null>" : this.O2.ToString());
            stringBuilder.Append(",O3: ");
            stringBuilder.Append((this.O3 == null) ? "<null>" : this.O3.ToString());
            stringBuilder.Append(")");
            return stringBuilder.ToString();
        }
    }

    [System.Serializable]
    internal partial class create_table_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
        /// <summary>
        /// The backing field for the table struct. It stays null until the setter or Read assigns
        /// it.
        /// </summary>
        private Table _tbl;
        /// <summary>
        /// Only the tbl flag is used here: the setter sets it and Write checks it.
        /// </summary>
        public ThriftHiveMetastore.create_table_args.Isset __isset;
        public Table Tbl {
            get {
                return this._tbl;
            }
            // Assigning null still flags tbl, but Write then omits field 1 because it also
            // requires a non-null Tbl.
            set {
                this.__isset.tbl = true;
                this._tbl = value;
            }
        }
        /// <summary>
        /// A new instance has Tbl null and the flag false, so Write sends only the stop marker.
        /// </summary>
        public create_table_args() {
        }
        /// <summary>
        /// Keeps only field 1 with Struct type and skips every other field. Field 1 is read into a
        /// newly created Table, whose own Read consumes the nested struct up to its stop marker.
        /// </summary>
        public void Read(Thrift.Protocol.TProtocol iprot) {
            iprot.ReadStructBegin();
            while (true) {
                Thrift.Protocol.TField tField = iprot.ReadFieldBegin();
                if (tField.Type == 0) {
                    break;
                }
                short iD = tField.ID;
                if (iD != 1) {
                    Thrift.Protocol.TProtocolUtil.Skip(iprot, tField.Type);
                }
                else {
                    if (tField.Type == Thrift.Protocol.TType.Struct) {
                        // The property is assigned before the nested Read, so tbl is flagged even
                        // if that Read then fails. A repeated field 1 replaces the earlier Table.
                        this.Tbl = new Table();
                        this.Tbl.Read(iprot);
                    }
                    else {
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, tField.Type);
                    }
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }
        /// <summary>
        /// Writes field 1 as a nested struct only when Tbl is non-null and flagged, then writes the
        /// stop marker.
        /// </summary>
        public void Write(Thrift.Protocol.TProtocol oprot) {
            Thrift.Protocol.TStruct structure = new Thrift.Protocol.TStruct("create_table_args");
            oprot.WriteStructBegin(structure);
            Thrift.Protocol.TField tField = default(Thrift.Protocol.TField);
            // Both conditions must hold. A flagged null Tbl produces a struct with no fields
            // besides the stop marker.
            if (this.Tbl != null && this.__isset.tbl) {
                tField.Name = "tbl";
                tField.Type = Thrift.Protocol.TType.Struct;
                tField.ID = 1;
                oprot.WriteFieldBegin(tField);
                this.Tbl.Write(oprot);
                oprot.WriteFieldEnd();
            }
            // The stop marker ends the receiver's field loop after the optional table field.
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
        public override string ToString() {
            var stringBuilder = new System.Text.StringBuilder("create_table_args(");
            stringBuilder.Append("Tbl: ");
            // A null Tbl is shown as "<null>"; otherwise the text comes from the Table's own
            // ToString.
            stringBuilder.Append((this.Tbl == null) ? "<null>" : this.Tbl.ToString());
            stringBuilder.Append(")");
            return stringBuilder.ToString();
        }
    }
}

namespace Bentley.MicroStation.XmlObjectModels.CommandTables {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    public class XmlSerializationReaderKeyinTree : System.Xml.Serialization.XmlSerializationReader {
        private string id22_CmdString;

        private string id17_Required;

        private string id1_KeyinTree;

        private string id5_KeyinTable;

        private string id14_CommandClass;

        private string id13_SubtableRef;

        private string id3_RootKeyinTable;

        private string id21_Immediate;

        private string id16_Options;

        private string id10_Function;

        private string id12_Keyword;

        private string id4_SubKeyinTables;

        private string id15_CommandWord;

        private string id19_TryParse;

        private string id2_Item;

        private string id9_Item;

        private string id6_KeyinHandlers;

        private string id20_Hidden;

        private string id11_ID;

        private string id8_Keyin;

        private string id7_KeyinHandler;

        private string id18_Default;

        
        public object Read8_KeyinTree() {
            object o = null;
            this.Reader.MoveToContent();
            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if ((Reader.LocalName == (object)(this.id1_KeyinTree) && Reader.NamespaceURI == (object)(this.id2_Item))) {
                    o = this.Read7_KeyinTree(false, true);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                this.UnknownNode(null, @"http://www.bentley.com/schemas/1.0/MicroStation/AddIn/KeyinTree.xsd:KeyinTree");
            }
            return o;
        }
        
        private KeyinTree Read7_KeyinTree(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && !(xsiType == null))) {
                if ((xsiType.Name != (object)(this.id1_KeyinTree) 
                            || xsiType.Namespace != (object)(this.id2_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) return null;
            KeyinTree o = new KeyinTree();
            bool[] paramsRead = new bool[3];
            while (this.Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(this.Reader.Name)) {
                    UnknownNode(o);
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = base.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && (Reader.LocalName == (object)(this.id3_RootKeyinTable)) 
                                && (Reader.NamespaceURI == (object)(this.id2_Item)))) {
                        o.RootKeyinTable = this.Read5_KeyinTable(false, true);
                        paramsRead[0] = true;
                    }
                    else if ((Reader.LocalName == (object)(this.id4_SubKeyinTables) 
                                && Reader.NamespaceURI == (object)(this.id2_Item))) {
                        if (!this.ReadNull()) {
                            KeyinTable[] a_2 = null;
                            int ca_2 = 0;
                            if (this.Reader.IsEmptyElement) { this.Reader.Skip(); } 
                            else {
                                this.Reader.ReadStartElement();
                                this.Reader.MoveToContent();
                                int whileIterations1 = 0;
                                int readerCount1 = base.ReaderCount;
                                while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                            && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                                    if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                                        if ((Reader.LocalName == (object)(this.id5_KeyinTable) 
                                                    && Reader.NamespaceURI == (object)(this.id2_Item))) {
                                            a_2 = ((KeyinTable[])(base.EnsureArrayIndex(a_2, ca_2, typeof(KeyinTable))));
                                            a_2[ca_2++] = this.Read5_KeyinTable(false, true);
                                        }
                                        else {
                                            this.UnknownNode(null, @"http://www.bentley.com/schemas/1.0/MicroStation/AddIn/KeyinTree.xsd:KeyinTable");
                                        }
                                    }
                                    else {
                                        this.UnknownNode(null, @"http://www.bentley.com/schemas/1.0/MicroStation/AddIn/KeyinTree.xsd:KeyinTable");
                                    }
                                    this.Reader.MoveToContent();
                                    base.CheckReaderCount(ref whileIterations1, ref readerCount1);
                                }
                                ReadEndElement();
                            }
                            o.SubKeyinTables = ((KeyinTable[])(this.ShrinkArray(a_2, ca_2, typeof(KeyinTable), false)));
                        }
                    }
                    else if ((Reader.LocalName == (object)(this.id6_KeyinHandlers) 
                                && Reader.NamespaceURI == (object)(this.id2_Item))) {
                        if (!this.ReadNull()) {
                            KeyinHandler[] a_5 = null;
                            int ca_5 = 0;
                            if (this.Reader.IsEmptyElement) { this.Reader.Skip(); } 
                            else {
                                this.Reader.ReadStartElement();
                                this.Reader.MoveToContent();
                                int whileIterations2 = 0;
                                int readerCount2 = base.ReaderCount;
                                while (((this.Reader.NodeType 
                                                != System.Xml.XmlNodeType.EndElement) 
                                                && (this.Reader.NodeType 
                                                != System.Xml.XmlNodeType.None))) {
                                    if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                                        if ((Reader.LocalName == (object)(this.id7_KeyinHandler) 
                                                    && Reader.NamespaceURI == (object)(this.id2_Item))) {
                                            a_5 = ((KeyinHandler[])(base.EnsureArrayIndex(a_5, ca_5, typeof(KeyinHandler))));
                                            a_5[ca_5++] = this.Read6_KeyinHandler(false, true);
                                        }
                                        else {
                                            this.UnknownNode(null, @"http://www.bentley.com/schemas/1.0/MicroStation/AddIn/KeyinTree.xsd:KeyinHandler");
                                        }
                                    }
                                    else {
                                        this.UnknownNode(null, @"http://www.bentley.com/schemas/1.0/MicroStation/AddIn/KeyinTree.xsd:KeyinHandler");
                                    }
                                    this.Reader.MoveToContent();
                                    base.CheckReaderCount(ref whileIterations2, ref readerCount2);
                                }
                                ReadEndElement();
                            }
                            o.KeyinHandlers = ((KeyinHandler[])(this.ShrinkArray(a_5, ca_5, typeof(KeyinHandler), false)));
                        }
                    }
                    else {
                        this.UnknownNode(o, @"http://www.bentley.com/schemas/1.0/MicroStation/AddIn/KeyinTree.xsd:RootKeyinTable, http://www.bentley.com/schemas/1.0/MicroStation/AddIn/KeyinTree.xsd:SubKeyinTables, http://www.bentley.com/schemas/1.0/MicroStation/AddIn/KeyinTree.xsd:KeyinHandlers");
                    }
                }
                else {
                    UnknownNode(o, @"http://www.bentley.com/schemas/1.0/MicroStation/AddIn/KeyinTree.xsd:RootKeyinTable, http://www.bentley.com/schemas/1.0/MicroStation/AddIn/KeyinTree.xsd:SubKeyinTables, http://www.bentley.com/schemas/1.0/MicroStation/AddIn/KeyinTree.xsd:KeyinHandlers");
                }
                this.Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            ReadEndElement();
            return o;
        }
        
        private KeyinHandler Read6_KeyinHandler(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && !(xsiType == null))) {
                if ((xsiType.Name != (object)(this.id7_KeyinHandler) 
                            || xsiType.Namespace != (object)(this.id2_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) return null;
            KeyinHandler o = new KeyinHandler();
            bool[] paramsRead = new bool[2];
            while (this.Reader.MoveToNextAttribute()) {
                if (((paramsRead[0] == false) && (Reader.LocalName == (object)(this.id8_Keyin)) 
                            && Reader.NamespaceURI == (object)(this.id9_Item))) {
                    o.Keyin = this.Reader.Value;
                    paramsRead[0] = true;
                }
                else if (((paramsRead[1] == false) && (Reader.LocalName == (object)(this.id10_Function)) 
                            && Reader.NamespaceURI == (object)(this.id9_Item))) {
                    o.Function = this.Reader.Value;
                    paramsRead[1] = true;
                }
                else if (!IsXmlnsAttribute(this.Reader.Name)) {
                    UnknownNode(o, ":Keyin, :Function");
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = base.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    UnknownNode(o, "");
                }
                else {
                    UnknownNode(o, "");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            this.ReadEndElement();
            return o;
        }
        
        private KeyinTable Read5_KeyinTable(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && !(xsiType == null))) {
                if ((xsiType.Name != (object)(this.id5_KeyinTable) 
                            || xsiType.Namespace != (object)(this.id2_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) return null;
            KeyinTable o = new KeyinTable();
            Keyword[] a_1 = null;
            int ca_1 = 0;
            bool[] paramsRead = new bool[2];
            while (this.Reader.MoveToNextAttribute()) {
                if (((paramsRead[1] == false) && (Reader.LocalName == (object)(this.id11_ID)) 
                            && Reader.NamespaceURI == (object)(this.id9_Item))) {
                    o.ID = this.CollapseWhitespace(this.Reader.Value);
                    paramsRead[1] = true;
                }
                else if (!IsXmlnsAttribute(this.Reader.Name)) {
                    UnknownNode(o, ":ID");
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.Keyword = ((Keyword[])(this.ShrinkArray(a_1, ca_1, typeof(Keyword), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((Reader.LocalName == (object)(this.id12_Keyword)) 
                                && Reader.NamespaceURI == (object)(this.id2_Item))) {
                        a_1 = ((Keyword[])(this.EnsureArrayIndex(a_1, ca_1, typeof(Keyword))));
                        a_1[ca_1++] = this.Read4_Keyword(false, true);
                    }
                    else {
                        this.UnknownNode(o, "http://www.bentley.com/schemas/1.0/MicroStation/AddIn/KeyinTree.xsd:Keyword");
                    }
                }
                else {
                    this.UnknownNode(o, "http://www.bentley.com/schemas/1.0/MicroStation/AddIn/KeyinTree.xsd:Keyword");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            o.Keyword = ((Keyword[])(this.ShrinkArray(a_1, ca_1, typeof(Keyword), true)));
            ReadEndElement();
            return o;
        }
        
        private Keyword Read4_Keyword(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && !(xsiType == null))) {
                if ((xsiType.Name != (object)(this.id12_Keyword) 
                            || xsiType.Namespace != (object)(this.id2_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) return null;
            Keyword o = new Keyword();
            bool[] paramsRead = new bool[4];
            while (this.Reader.MoveToNextAttribute()) {
                if (((paramsRead[1] == false) && (Reader.LocalName == (object)(this.id13_SubtableRef)) 
                            && Reader.NamespaceURI == (object)(this.id9_Item))) {
                    o.SubtableRef = this.CollapseWhitespace(this.Reader.Value);
                    paramsRead[1] = true;
                }
                else if (((paramsRead[2] == false) && (Reader.LocalName == (object)(this.id14_CommandClass)) 
                            && Reader.NamespaceURI == (object)(this.id9_Item))) {
                    o.CommandClass = this.Read3_KeywordCommandClass(this.Reader.Value);
                    paramsRead[2] = true;
                }
                else if (((paramsRead[3] == false) && (Reader.LocalName == (object)(this.id15_CommandWord)) 
                            && Reader.NamespaceURI == (object)(this.id9_Item))) {
                    o.CommandWord = this.Reader.Value;
                    paramsRead[3] = true;
                }
                else if (!IsXmlnsAttribute(this.Reader.Name)) {
                    UnknownNode(o, ":SubtableRef, :CommandClass, :CommandWord");
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && (Reader.LocalName == (object)(this.id16_Options)) 
                                && Reader.NamespaceURI == (object)(this.id2_Item))) {
                        o.Options = this.Read2_KeywordOptions(false, true);
                        paramsRead[0] = true;
                    }
                    else {
                        this.UnknownNode(o, "http://www.bentley.com/schemas/1.0/MicroStation/AddIn/KeyinTree.xsd:Options");
                    }
                }
                else {
                    this.UnknownNode(o, "http://www.bentley.com/schemas/1.0/MicroStation/AddIn/KeyinTree.xsd:Options");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            ReadEndElement();
            return o;
        }
        
        private KeywordOptions Read2_KeywordOptions(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && !(xsiType == null))) {
                if ((xsiType.Name != (object)(this.id9_Item) 
                            || xsiType.Namespace != (object)(this.id2_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) return null;
            KeywordOptions o = new KeywordOptions();
            bool[] paramsRead = new bool[6];
            while (this.Reader.MoveToNextAttribute()) {
                if (((paramsRead[0] == false) && (Reader.LocalName == (object)(this.id17_Required)) 
                            && Reader.NamespaceURI == (object)(this.id9_Item))) {
                    o.Required = System.Xml.XmlConvert.ToBoolean(this.Reader.Value);
                    paramsRead[0] = true;
                }
                else if (((paramsRead[1] == false) && (Reader.LocalName == (object)(this.id18_Default)) 
                            && Reader.NamespaceURI == (object)(this.id9_Item))) {
                    o.Default = System.Xml.XmlConvert.ToBoolean(this.Reader.Value);
                    paramsRead[1] = true;
                }
                else if (((paramsRead[2] == false) && (Reader.LocalName == (object)(this.id19_TryParse)) 
                            && Reader.NamespaceURI == (object)(this.id9_Item))) {
                    o.TryParse = System.Xml.XmlConvert.ToBoolean(this.Reader.Value);
                    paramsRead[2] = true;
                }
                else if (((paramsRead[3] == false) && (Reader.LocalName == (object)(this.id20_Hidden)) 
                            && Reader.NamespaceURI == (object)(this.id9_Item))) {
                    o.Hidden = System.Xml.XmlConvert.ToBoolean(this.Reader.Value);
                    paramsRead[3] = true;
                }
                else if (((paramsRead[4] == false) && (Reader.LocalName == (object)(this.id21_Immediate)) 
                            && Reader.NamespaceURI == (object)(this.id9_Item))) {
                    o.Immediate = System.Xml.XmlConvert.ToBoolean(this.Reader.Value);
                    paramsRead[4] = true;
                }
                else if (((paramsRead[5] == false) && (Reader.LocalName == (object)(this.id22_CmdString)) 
                            && Reader.NamespaceURI == (object)(this.id9_Item))) {
                    o.CmdString = System.Xml.XmlConvert.ToInt32(this.Reader.Value);
                    paramsRead[5] = true;
                }
                else if (!IsXmlnsAttribute(this.Reader.Name)) {
                    UnknownNode(o, ":Required, :Default, :TryParse, :Hidden, :Immediate, :CmdString");
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    UnknownNode(o, "");
                }
                else {
                    UnknownNode(o, "");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            this.ReadEndElement();
            return o;
        }
        
        private KeywordCommandClass Read3_KeywordCommandClass(string s) {
            string bstrArg0_4 = s;
            switch (bstrArg0_4) {
                case "Inherit": { 
                    return KeywordCommandClass.Inherit;
                }
                case "Placement": { 
                    return KeywordCommandClass.Placement;
                }
                case "Viewing": { 
                    return KeywordCommandClass.Viewing;
                }
                case "Fence": { 
                    return KeywordCommandClass.Fence;
                }
                case "Parameters": { 
                    return KeywordCommandClass.Parameters;
                }
                case "Locks": { 
                    return KeywordCommandClass.Locks;
                }
                case "MacroCommand": { 
                    return KeywordCommandClass.MacroCommand;
                }
                case "Manipulation": { 
                    return KeywordCommandClass.Manipulation;
                }
                case "Show": { 
                    return KeywordCommandClass.Show;
                }
                case "Plot": { 
                    return KeywordCommandClass.Plot;
                }
                case "Newfile": { 
                    return KeywordCommandClass.Newfile;
                }
                case "Measure": { 
                    return KeywordCommandClass.Measure;
                }
                case "Input": { 
                    return KeywordCommandClass.Input;
                }
                case "Celllib": { 
                    return KeywordCommandClass.Celllib;
                }
                case "Filedesign": { 
                    return KeywordCommandClass.Filedesign;
                }
                case "Compress": { 
                    return KeywordCommandClass.Compress;
                }
                case "Reference": { 
                    return KeywordCommandClass.Reference;
                }
                case "Database": { 
                    return KeywordCommandClass.Database;
                }
                case "Dimension": { 
                    return KeywordCommandClass.Dimension;
                }
                case "Locate": { 
                    return KeywordCommandClass.Locate;
                }
                case "Tutorial": { 
                    return KeywordCommandClass.Tutorial;
                }
                case "WorkingSet": { 
                    return KeywordCommandClass.WorkingSet;
                }
                case "List": { 
                    return KeywordCommandClass.List;
                }
                case "Undo": { 
                    return KeywordCommandClass.Undo;
                }
                case "SubProcess": { 
                    return KeywordCommandClass.SubProcess;
                }
                case "ViewParam": { 
                    return KeywordCommandClass.ViewParam;
                }
                case "ViewImmediate": { 
                    return KeywordCommandClass.ViewImmediate;
                }
                case "WindowManager": { 
                    return KeywordCommandClass.WindowManager;
                }
                case "DialogManager": { 
                    return KeywordCommandClass.DialogManager;
                }
                default: {
                    throw this.CreateUnknownConstantException(s, typeof(KeywordCommandClass));
                }
            }
        }
        
        protected override void InitCallbacks() {
        }
        
        protected override void InitIDs() {
            this.id22_CmdString = base.Reader.NameTable.Add("CmdString");
            this.id17_Required = base.Reader.NameTable.Add("Required");
            this.id1_KeyinTree = base.Reader.NameTable.Add("KeyinTree");
            this.id5_KeyinTable = base.Reader.NameTable.Add("KeyinTable");
            this.id14_CommandClass = base.Reader.NameTable.Add("CommandClass");
            this.id13_SubtableRef = base.Reader.NameTable.Add("SubtableRef");
            this.id3_RootKeyinTable = base.Reader.NameTable.Add("RootKeyinTable");
            this.id21_Immediate = base.Reader.NameTable.Add("Immediate");
            this.id16_Options = base.Reader.NameTable.Add("Options");
            this.id10_Function = base.Reader.NameTable.Add("Function");
            this.id12_Keyword = base.Reader.NameTable.Add("Keyword");
            this.id4_SubKeyinTables = base.Reader.NameTable.Add("SubKeyinTables");
            this.id15_CommandWord = base.Reader.NameTable.Add("CommandWord");
            this.id19_TryParse = base.Reader.NameTable.Add("TryParse");
            this.id2_Item = base.Reader.NameTable.Add("http://www.bentley.com/schemas/1.0/MicroStation/AddIn/KeyinTree.xsd");
            this.id9_Item = base.Reader.NameTable.Add("");
            this.id6_KeyinHandlers = base.Reader.NameTable.Add("KeyinHandlers");
            this.id20_Hidden = base.Reader.NameTable.Add("Hidden");
            this.id11_ID = base.Reader.NameTable.Add("ID");
            this.id8_Keyin = base.Reader.NameTable.Add("Keyin");
            this.id7_KeyinHandler = base.Reader.NameTable.Add("KeyinHandler");
            this.id18_Default = base.Reader.NameTable.Add("Default");
        }
    }
    
    /// <remarks/>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        /// <remarks/>
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderKeyinTree();
        }
        
        /// <remarks/>
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterKeyinTree();
        }
    }
    
    /// <remarks/>
    public sealed class KeyinTreeSerializer : XmlSerializer1 {
        
        /// <remarks/>
        public override bool CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("KeyinTree", "http://www.bentley.com/schemas/1.0/MicroStation/AddIn/KeyinTree.xsd");
        }
        
        /// <remarks/>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterKeyinTree)(writer)).Write8_KeyinTree(objectToSerialize);
        }
        
        /// <remarks/>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderKeyinTree)(reader)).Read8_KeyinTree();
        }
    }
    
    /// <remarks/>
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods;
        
        private System.Collections.Hashtable writeMethods;
        
        private System.Collections.Hashtable typedSerializers;
        
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderKeyinTree();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterKeyinTree();
            }
        }
        
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Bentley.MicroStation.XmlObjectModels.CommandTables.KeyinTree:http://www.bentley.com/schemas/1.0/MicroStation/AddIn/KeyinTree.xsd::False:"] = "Read8_KeyinTree";
                    if ((this.readMethods == null)) {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Bentley.MicroStation.XmlObjectModels.CommandTables.KeyinTree:http://www.bentley.com/schemas/1.0/MicroStation/AddIn/KeyinTree.xsd::False:"] = "Write8_KeyinTree";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp.Add("Bentley.MicroStation.XmlObjectModels.CommandTables.KeyinTree:http://www.bentley.com/schemas/1.0/MicroStation/AddIn/KeyinTree.xsd::False:", new KeyinTreeSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <remarks/>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(KeyinTree))) {
                return true;
            }
            return false;
        }
        
        /// <remarks/>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(KeyinTree))) {
                return new KeyinTreeSerializer();
            }
            return null;
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.bentley.com/schemas/1.0/MicroStation/AddIn/KeyinTree.xsd")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public enum KeywordCommandClass {
        
        /// <remarks/>
        Inherit,
        
        /// <remarks/>
        Placement,
        
        /// <remarks/>
        Viewing,
        
        /// <remarks/>
        Fence,
        
        /// <remarks/>
        Parameters,
        
        /// <remarks/>
        Locks,
        
        /// <remarks/>
        MacroCommand,
        
        /// <remarks/>
        Manipulation,
        
        /// <remarks/>
        Show,
        
        /// <remarks/>
        Plot,
        
        /// <remarks/>
        Newfile,
        
        /// <remarks/>
        Measure,
        
        /// <remarks/>
        Input,
        
        /// <remarks/>
        Celllib,
        
        /// <remarks/>
        Filedesign,
        
        /// <remarks/>
        Compress,
        
        /// <remarks/>
        Reference,
        
        /// <remarks/>
        Database,
        
        /// <remarks/>
        Dimension,
        
        /// <remarks/>
        Locate,
        
        /// <remarks/>
        Tutorial,
        
        /// <remarks/>
        WorkingSet,
        
        /// <remarks/>
        List,
        
        /// <remarks/>
        Undo,
        
        /// <remarks/>
        SubProcess,
        
        /// <remarks/>
        ViewParam,
        
        /// <remarks/>
        ViewImmediate,
        
        /// <remarks/>
        WindowManager,
        
        /// <remarks/>
        DialogManager,
    }
}

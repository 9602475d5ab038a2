/*
 * Turns a KeyinTree object graph into XML in the KeyinTree.xsd namespace by walking it top-down,
 * one private writer method per type. The public entry opens the document and either writes an
 * empty root tag for a null tree or hands off to the KeyinTree writer. That writer emits the root
 * table, then the wrapped SubKeyinTables and KeyinHandlers lists; each table writes its ID and
 * bare Keyword elements, and each keyword writes its attributes and a nested Options element. The
 * class keeps no fields of its own, so all output state lives in the XmlSerializationWriter base.
 */
using System;
using System.Xml.Serialization;

namespace Bentley.MicroStation.XmlObjectModels.CommandTables {
public class XmlSerializationWriterKeyinTree : System.Xml.Serialization.XmlSerializationWriter {

    /// <summary>
    /// Entry point; the argument is typed object and is cast to KeyinTree, so passing any other
    /// type throws an InvalidCastException.
    /// </summary>
    public void Write8_KeyinTree(object o) {
        WriteStartDocument();
        // A null tree still yields a well-formed document holding a single empty KeyinTree
        // element, rather than an empty output.
        if (o == null) {
            WriteEmptyTag("KeyinTree", @"http://www.bentley.com/schemas/1.0/MicroStation/AddIn/KeyinTree.xsd");
            return;
        }
        TopLevelElement();
        Write7_KeyinTree("KeyinTree", @"http://www.bentley.com/schemas/1.0/MicroStation/AddIn/KeyinTree.xsd", ((KeyinTree)o), false, false);
    }

    /// <summary>
    /// Every per-type writer here follows the same contract: n and ns name the element, isNullable
    /// decides whether a null value becomes an xsi:nil element or is dropped, and needType adds an
    /// xsi:type attribute.
    /// </summary>
    void Write7_KeyinTree(string n, string ns, KeyinTree o, bool isNullable, bool needType) {
        if (o == null) {
            // All callers in this class pass isNullable false, so a null object or array item
            // produces no element at all.
            if (isNullable) WriteNullTagLiteral(n, ns);
            return;
        }
        // Without needType only the exact declared type is accepted; an instance of a derived
        // class throws, because its extra members would otherwise be lost silently.
        if (!needType) {
            System.Type t = o.GetType();
            if (!(t == typeof(Bentley.MicroStation.XmlObjectModels.CommandTables.KeyinTree))) {
                throw CreateUnknownTypeException(o);
            }
        }
        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType("KeyinTree", @"http://www.bentley.com/schemas/1.0/MicroStation/AddIn/KeyinTree.xsd");
        // A null RootKeyinTable is omitted entirely, since it is written with isNullable false.
        Write5_KeyinTable("RootKeyinTable", @"http://www.bentley.com/schemas/1.0/MicroStation/AddIn/KeyinTree.xsd", o.RootKeyinTable, false, false);
        {
            KeyinTable[] a = o.SubKeyinTables;
            // A null array writes no wrapper, while an empty array writes an empty SubKeyinTables
            // element, so the two cases stay distinguishable in the output.
            if (a != null) {
                WriteStartElement("SubKeyinTables", @"http://www.bentley.com/schemas/1.0/MicroStation/AddIn/KeyinTree.xsd", null, false);
                for (int ia = 0; ia < a.Length; ia++) {
                    // Items are written under the element name KeyinTable inside the wrapper; null
                    // entries are skipped and leave no trace.
                    Write5_KeyinTable("KeyinTable", @"http://www.bentley.com/schemas/1.0/MicroStation/AddIn/KeyinTree.xsd", a[ia], false, false);
                }
                WriteEndElement();
            }
        }
        {
            KeyinHandler[] a = o.KeyinHandlers;
            if (a != null) {
                // Same wrapper rule as the tables: null array means no element, an empty array
                // means an empty KeyinHandlers element.
                WriteStartElement("KeyinHandlers", @"http://www.bentley.com/schemas/1.0/MicroStation/AddIn/KeyinTree.xsd", null, false);
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        Write6_KeyinHandler("KeyinHandler", @"http://www.bentley.com/schemas/1.0/MicroStation/AddIn/KeyinTree.xsd", a[ia], false, false);
                    }
                }
                WriteEndElement();
            }
        }
        WriteEndElement(o);
    }

    /// <summary>
    /// Writes one handler as an element with Keyin and Function attributes and no child content.
    /// </summary>
    void Write6_KeyinHandler(string n, string ns, KeyinHandler o, bool isNullable, bool needType) {
        if (o == null) {
            if (isNullable) WriteNullTagLiteral(n, ns);
            return;
        }
        if (!needType) {
            System.Type t = o.GetType();
            if (!(t == typeof(Bentley.MicroStation.XmlObjectModels.CommandTables.KeyinHandler))) {
                throw CreateUnknownTypeException(o);
            }
        }
        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType("KeyinHandler", @"http://www.bentley.com/schemas/1.0/MicroStation/AddIn/KeyinTree.xsd");
        WriteAttribute("Keyin", @"", o.Keyin);
        WriteAttribute("Function", @"", o.Function);
        WriteEndElement(o);
    }

    /// <summary>
    /// Writes one table: its ID attribute first, then its keywords, because XML attributes must
    /// come before any child element.
    /// </summary>
    void Write5_KeyinTable(string n, string ns, KeyinTable o, bool isNullable, bool needType) {
        if (o == null) {
            if (isNullable) WriteNullTagLiteral(n, ns);
            return;
        }
        if (!needType) {
            System.Type t = o.GetType();
            if (!(t == typeof(Bentley.MicroStation.XmlObjectModels.CommandTables.KeyinTable))) {
                throw CreateUnknownTypeException(o);
            }
        }
        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType("KeyinTable", @"http://www.bentley.com/schemas/1.0/MicroStation/AddIn/KeyinTree.xsd");
        WriteAttribute("ID", @"", o.ID);
        {
            // Keyword is mapped with XmlElement, so items sit directly inside the table element
            // with no wrapper; null or empty arrays both produce no keyword elements.
            Keyword[] a = o.Keyword;
            if (a != null) {
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        Write4_Keyword("Keyword", @"http://www.bentley.com/schemas/1.0/MicroStation/AddIn/KeyinTree.xsd", a[ia], false, false);
                    }
                }
            }
        }
        WriteEndElement(o);
    }

    void Write4_Keyword(string n, string ns, Keyword o, bool isNullable, bool needType) {
        if (o == null) {
            if (isNullable) WriteNullTagLiteral(n, ns);
            return;
        }
        if (!needType) {
            System.Type t = o.GetType();
            if (!(t == typeof(Bentley.MicroStation.XmlObjectModels.CommandTables.Keyword))) {
                throw CreateUnknownTypeException(o);
            }
        }
        // Attributes are written before the Options child element so that the start tag is still
        // open when they are added.
        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType("Keyword", @"http://www.bentley.com/schemas/1.0/MicroStation/AddIn/KeyinTree.xsd");
        WriteAttribute("SubtableRef", @"", o.SubtableRef);
        // Inherit is the constructor default and the DefaultValue of CommandClass, so it is
        // omitted; a reader that starts from a new Keyword gets Inherit back.
        if (o.CommandClass != Bentley.MicroStation.XmlObjectModels.CommandTables.KeywordCommandClass.Inherit) {
            WriteAttribute("CommandClass", @"", Write3_KeywordCommandClass(o.CommandClass));
        }
        WriteAttribute("CommandWord", @"", o.CommandWord);
        // Options is written with isNullable false, so a keyword whose Options is null has no
        // Options element.
        Write2_KeywordOptions("Options", @"http://www.bentley.com/schemas/1.0/MicroStation/AddIn/KeyinTree.xsd", o.Options, false, false);
        WriteEndElement(o);
    }

    /// <summary>
    /// Writes the options element, emitting only the flags that differ from their defaults.
    /// </summary>
    void Write2_KeywordOptions(string n, string ns, KeywordOptions o, bool isNullable, bool needType) {
        if (o == null) {
            if (isNullable) WriteNullTagLiteral(n, ns);
            return;
        }
        if (!needType) {
            System.Type t = o.GetType();
            if (!(t == typeof(Bentley.MicroStation.XmlObjectModels.CommandTables.KeywordOptions))) {
                throw CreateUnknownTypeException(o);
            }
        }
        WriteStartElement(n, ns, o, false, null);
        // KeywordOptions is an anonymous schema type, so any xsi:type written here carries only
        // the namespace and no type name.
        if (needType) WriteXsiType(null, @"http://www.bentley.com/schemas/1.0/MicroStation/AddIn/KeyinTree.xsd");
        // Each flag appears only when true, matching the false defaults set in the KeywordOptions
        // constructor; for example Required true and Hidden true give Required="true"
        // Hidden="true" and nothing else.
        if (o.Required != false) {
            WriteAttribute("Required", @"", System.Xml.XmlConvert.ToString(o.Required));
        }
        if (o.Default != false) {
            WriteAttribute("Default", @"", System.Xml.XmlConvert.ToString(o.Default));
        }
        if (o.TryParse != false) {
            WriteAttribute("TryParse", @"", System.Xml.XmlConvert.ToString(o.TryParse));
        }
        if (o.Hidden != false) {
            WriteAttribute("Hidden", @"", System.Xml.XmlConvert.ToString(o.Hidden));
        }
        if (o.Immediate != false) {
            WriteAttribute("Immediate", @"", System.Xml.XmlConvert.ToString(o.Immediate));
        }
        // CmdString is omitted at its default of 0; a value such as 42 is written as "42" through
        // XmlConvert, which uses invariant formatting.
        if (o.CmdString != 0) {
            WriteAttribute("CmdString", @"", System.Xml.XmlConvert.ToString(o.CmdString));
        }
        WriteEndElement(o);
    }

    /// <summary>
    /// Maps each named KeywordCommandClass member to the identical text used in the schema.
    /// </summary>
    string Write3_KeywordCommandClass(KeywordCommandClass v) {
        string s = null;
        switch (v) {
            case Bentley.MicroStation.XmlObjectModels.CommandTables.KeywordCommandClass.Inherit: s = @"Inherit"; break;
            case Bentley.MicroStation.XmlObjectModels.CommandTables.KeywordCommandClass.Placement: s = @"Placement"; break;
            case Bentley.MicroStation.XmlObjectModels.CommandTables.KeywordCommandClass.Viewing: s = @"Viewing"; break;
            case Bentley.MicroStation.XmlObjectModels.CommandTables.KeywordCommandClass.Fence: s = @"Fence"; break;
            case Bentley.MicroStation.XmlObjectModels.CommandTables.KeywordCommandClass.Parameters: s = @"Parameters"; break;
            case Bentley.MicroStation.XmlObjectModels.CommandTables.KeywordCommandClass.Locks: s = @"Locks"; break;
            case Bentley.MicroStation.XmlObjectModels.CommandTables.KeywordCommandClass.MacroCommand: s = @"MacroCommand"; break;
            case Bentley.MicroStation.XmlObjectModels.CommandTables.KeywordCommandClass.Manipulation: s = @"Manipulation"; break;
            case Bentley.MicroStation.XmlObjectModels.CommandTables.KeywordCommandClass.Show: s = @"Show"; break;
            case Bentley.MicroStation.XmlObjectModels.CommandTables.KeywordCommandClass.Plot: s = @"Plot"; break;
            case Bentley.MicroStation.XmlObjectModels.CommandTables.KeywordCommandClass.Newfile: s = @"Newfile"; break;
            case Bentley.MicroStation.XmlObjectModels.CommandTables.KeywordCommandClass.Measure: s = @"Measure"; break;
            case Bentley.MicroStation.XmlObjectModels.CommandTables.KeywordCommandClass.Input: s = @"Input"; break;
            case Bentley.MicroStation.XmlObjectModels.CommandTables.KeywordCommandClass.Celllib: s = @"Celllib"; break;
            case Bentley.MicroStation.XmlObjectModels.CommandTables.KeywordCommandClass.Filedesign: s = @"Filedesign"; break;
            case Bentley.MicroStation.XmlObjectModels.CommandTables.KeywordCommandClass.Compress: s = @"Compress"; break;
            case Bentley.MicroStation.XmlObjectModels.CommandTables.KeywordCommandClass.Reference: s = @"Reference"; break;
            case Bentley.MicroStation.XmlObjectModels.CommandTables.KeywordCommandClass.Database: s = @"Database"; break;
            case Bentley.MicroStation.XmlObjectModels.CommandTables.KeywordCommandClass.Dimension: s = @"Dimension"; break;
            case Bentley.MicroStation.XmlObjectModels.CommandTables.KeywordCommandClass.Locate: s = @"Locate"; break;
            case Bentley.MicroStation.XmlObjectModels.CommandTables.KeywordCommandClass.Tutorial: s = @"Tutorial"; break;
            case Bentley.MicroStation.XmlObjectModels.CommandTables.KeywordCommandClass.WorkingSet: s = @"WorkingSet"; break;
            case Bentley.MicroStation.XmlObjectModels.CommandTables.KeywordCommandClass.List: s = @"List"; break;
            case Bentley.MicroStation.XmlObjectModels.CommandTables.KeywordCommandClass.Undo: s = @"Undo"; break;
            case Bentley.MicroStation.XmlObjectModels.CommandTables.KeywordCommandClass.SubProcess: s = @"SubProcess"; break;
            case Bentley.MicroStation.XmlObjectModels.CommandTables.KeywordCommandClass.ViewParam: s = @"ViewParam"; break;
            case Bentley.MicroStation.XmlObjectModels.CommandTables.KeywordCommandClass.ViewImmediate: s = @"ViewImmediate"; break;
            case Bentley.MicroStation.XmlObjectModels.CommandTables.KeywordCommandClass.WindowManager: s = @"WindowManager"; break;
            case Bentley.MicroStation.XmlObjectModels.CommandTables.KeywordCommandClass.DialogManager: s = @"DialogManager"; break;
            // A value with no named member, such as an integer cast to the enum, reaches this
            // branch and throws with its numeric value written in invariant culture.
            default: throw CreateInvalidEnumValueException(((System.Int64)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Bentley.MicroStation.XmlObjectModels.CommandTables.KeywordCommandClass");
        }
        return s;
    }

    /// <summary>
    /// The base class requires this override; no callbacks are registered because every type in the
    /// tree is written by the methods above.
    /// </summary>
    protected override void InitCallbacks() {
    }
}
}

/*
 * Connects ECXAttributes to MicroStation in two ways. A property enabler registers itself with the
 * PropertyManager when it is constructed and collects ECXAttribute instances through a callback. A
 * sealed add-in exposes static keyin handlers that list, export and delete EC schemas stored with
 * the active model. The callback accepts either a GetPropertiesDelegateArg or a bare
 * ECInstanceList as its user object, adds each instance to the list, hooks its change event, and
 * tags it with the owning named group when one is given. The command handlers report outcomes
 * through MessageInfo and MessageWarn; exceptions they catch are passed to HandlingPolicy.Apply
 * and then shown as warnings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Bentley.Exceptions;
using Bentley.MicroStation;
using Bentley.Properties;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.XML;
using Bentley.ECXAttributes;
using Bentley.Internal.MicroStation.Elements;

namespace Bentley.ECXAttributes
    {
    /// <summary>
    /// ECXAttributesPropertyEnabler
    /// </summary>
    [InstanceOnLoadAttribute]
    public partial class ECXAttributesPropertyEnabler : Bentley.Properties.BaseElementPropertyEnabler
        {
        /// <summary>
        /// GetPropertiesDelegateArg
        /// </summary>
        ///
        public class GetPropertiesDelegateArg
            {
            /// <summary>
            /// Make the GetPropertiesDelegateArg
            /// </summary>
            ///
            public unsafe GetPropertiesDelegateArg(ECInstanceList instanceList, IElementRef* namedGroupElemRef)
                {
                // Stores both values as given; a null namedGroupElemRef tells
                // GetPropertiesDelegate that the instances belong to no named group.
                m_instanceList = instanceList;
                m_namedGroupElemRef = namedGroupElemRef;
                }
            /// <summary>
            /// instanceList
            /// </summary>
            /// <exclude/>
            public Bentley.ECObjects.Instance.ECInstanceList m_instanceList;
            /// <summary>
            /// namedGroupElemRef
            /// </summary>
            /// <exclude/>
            public unsafe IElementRef* m_namedGroupElemRef;
            }

        ///<summary>
        /// Keep track of the owning Named Group
        ///</summary>
        static string s_fromNamedGroupKey = "ECXAttributes.FromNamedGroupKey";

        /// <summary>
        /// Cached schema, created lazily by the Schema getter below.
        /// </summary>
        Bentley.ECObjects.Schema.IECSchema m_schema;

        /// <summary>
        /// Initialize a new instance of the <see cref="ECXAttributesPropertyEnabler"/> class.
        /// </summary>
        /// <exclude/>
        public ECXAttributesPropertyEnabler()
            :
            base("ECXAttributesEnabler", "ECXAttributes")
            {
            // ECXAttributes.Initialize is also called by the add-in's constructor and by its Run,
            // so it can run more than once per session.
            ECXAttributes.Initialize();
            // Registers this enabler with the shared PropertyManager, after the base constructor
            // has received the enabler and schema names.
            Bentley.Properties.PropertyManager.Instance.AddElementPropertyEnabler(this);
            }

        /// <summary>
        /// Schema
        /// </summary>
        /// <exclude/>
        public override Bentley.ECObjects.Schema.IECSchema Schema
            {
            get
                {
                // On the first request this creates an empty schema named ECXASchema, version 1.0,
                // with prefix ecxa; every later call returns that same object.
                if (null == m_schema)
                    {
                    m_schema = new ECSchema("ECXASchema", 1, 0, "ecxa");
                    }
                return m_schema;
                }
            }

        /// <summary>
        /// GetPropertiesDelegate
        /// </summary>
        [return: MarshalAs (UnmanagedType.U1)]
        protected unsafe bool GetPropertiesDelegate (IECInstance ecXmlInstance, IntPtr xAttrPtr, object userObj)
            {
            // The user object is either the wrapper or a plain list; `as` yields null for any
            // other type, so this branch picks whichever shape was passed.
            GetPropertiesDelegateArg arg = userObj as GetPropertiesDelegateArg;
            ECInstanceList instanceList;
            IElementRef* namedGroupElemRef = null;
            if (null != arg)
                {
                instanceList = arg.m_instanceList;
                namedGroupElemRef = arg.m_namedGroupElemRef;
                }
            else
                {
                // A bare list carries no named group, so namedGroupElemRef stays null and no group
                // key is set below.
                instanceList = userObj as ECInstanceList;
                }

            //Cause Changed event to be invoked when property has changed
            ecXmlInstance.ECPropertyValueChanged += new ECPropertyValueChangedHandler (ECInstanceChanged);
            // The handler attached above routes later property edits on this instance to
            // ECInstanceChanged, and the instance is then collected into the caller's list.
            instanceList.Add (ecXmlInstance);

            // Only when a named group element was supplied is its pointer stored, as an IntPtr, in
            // the instance's extended data under s_fromNamedGroupKey, so code holding just the
            // instance can find the owning group.
            if (namedGroupElemRef != (IElementRef*) 0)
                {
                IntPtr intPtr = new System.IntPtr (namedGroupElemRef);
                ecXmlInstance.ExtendedDataValueSetter[s_fromNamedGroupKey] = intPtr;
                }

            // Returns false for every instance, whatever was collected.
            return false;
            }

        /// <summary>
        /// Reports that no element property value is available.
        /// </summary>
        /// <param name="value">The EvaluateProperty method's property value out param.</param>
        /// <param name="className">Case sensitive ECClass name, like "Building", "BimPhysicalElement".  This is equal to IECClass.Name.</param>
        /// <param name="accessString">The ECProperty name for which this method will evaluate its property value. This string uniquely identifies an ECProperty within an ECClass.</param>
        /// <param name="mstnElement">A MicroStation Element</param>
        /// <returns>A Bentley.Properties.PropertyStatus enum value.</returns>
        public Bentley.Properties.PropertyStatus EvaluateProperty (ref object value, string className, string accessString, Bentley.Internal.MicroStation.Elements.Element mstnElement)
            {
            // Clears the out value and reports NoProperty for any class, access string or element.
            value = null;
            return Bentley.Properties.PropertyStatus.NoProperty;
            }
        }

    /// <summary>
    /// ECXAttributes Addin
    /// </summary>
    [AddInAttribute (MdlTaskID = "ECXAttributesAddin", KeyinTree = "ECXAttributes.commands.xml.Deflate")]
    public sealed partial class ECXAttributesApp : Bentley.MicroStation.AddIn
        {
        /// <summary>
        /// Set by Run to the add-in instance that is running.
        /// </summary>
        static ECXAttributesApp s_ecXAttributesApp;

        /// <summary>
        /// Initialize a new instance of the <see cref="ECXAttributesApp"/> class.
        /// </summary>
        /// <param name="mdlDescIn"></param>
        /// <exclude/>
        public ECXAttributesApp (System.IntPtr mdlDescIn)
            :
            base (mdlDescIn)
            {
            // Initialization happens both here and in Run.
            ECXAttributes.Initialize();
            }

        /// <summary>
        /// Run
        /// </summary>
        protected sealed override int Run (string[] commandLine)
            {
            s_ecXAttributesApp = this;
            ECXAttributes.Initialize();
            // Run reports 0 once it has recorded the instance and initialized.
            return 0;
            }

        /// <summary>
        /// Split an unparsed string into its components (delimited by spaces)
        /// </summary>
        /// <param name="unparsed">The string to be split</param>
        /// <param name="nArgsExpected">Expected number of string components</param>
        /// <param name="usageLocalizationKey">The localization key to look up to produce a usage string.  If null, no usage string is displayed.</param>
        /// <returns>Returns the list of parsed arguments if the expected number of arguments is found. If not found, returns null.</returns>
        public static IList<string> GetParsedArg (string unparsed, int nArgsExpected, string usageLocalizationKey)
            {
            IList<string> argList = new List<string>();
            // Splits on single spaces only, so runs of spaces give empty entries, which the loop
            // skips: "a  b" splits to "a", "", "b" and yields the list a, b.
            string[] parsedStrings = unparsed.Split (' ');
            for (int i = 0;  i < parsedStrings.Length;  ++i)
                {
                string arg = parsedStrings[i];
                if (String.IsNullOrEmpty (arg))
                    continue;
                argList.Add (arg);
                }

            // The count must match exactly. With nArgsExpected of 2, the input "x y z" yields
            // three arguments, so the method returns null.
            if (argList.Count != nArgsExpected)
                {
                // A null key suppresses the usage warning, which lets SchemaExport probe for
                // different argument counts without printing anything.
                if (usageLocalizationKey == null)
                    return null;

                MessageWarn (ECXAttributes.GetLocalizedString (usageLocalizationKey));
                return null;
                }

            return argList;
            }

        /// <summary>Does a DirectoryState exist for the input path?</summary>
        ///
        /// <param name="directoryName">The directory name. Can contain relative directory symbols.</param>
        ///
        /// <returns>The input path if the directory exists and is valid otherwise null.</returns>
        public static string GetValidDirectoryName (string directoryName)
            {
            // DirectoryInfo resolves a relative path against the process's current directory;
            // FullName then gives the absolute form.
            DirectoryInfo dir = new DirectoryInfo (directoryName);
            if (!dir.Exists)
                {
                MessageWarn (string.Format ("The directory '{0}' does not exist.", directoryName));
                return null;
                }
            // Normalize possible relative directory path.
            return dir.FullName;
            }

        /// <summary>Does a file exist at the input path?</summary>
        ///
        /// <param name="fileName">The file name. Can contain relative directory symbols.</param>
        ///
        /// <returns>The input path if the file exists and is valid otherwise null.</returns>
        public static string GetValidFileName (string fileName)
            {
            // Same check as GetValidDirectoryName, but for a file; a missing file is reported as a
            // warning and yields null.
            FileInfo file = new FileInfo (fileName);
            if (!file.Exists)
                {
                MessageWarn (string.Format ("The file '{0}' does not exist.", fileName));
                return null;
                }
            // Normalize possible relative directory path.
            return file.FullName;
            }

        /// <summary>Exports the input schema.</summary>
        ///
        /// <param name="unparsed">The unparsed.</param>
        public static unsafe void SchemaExport (string unparsed)
            {
            string schemaName = null;
            IList<string> parsedArgList = null;
            try
                {
                // Tries the two-argument form (schema full name and directory) first, silently.
                IList<string> argList = GetParsedArg (unparsed, 2, null);
                string directoryName = "";
                if (null == argList)
                    {
                    // Falls back to the one-argument form (directory only). Any other count, such
                    // as an empty string or three words, opens the selection dialog instead.
                    argList = GetParsedArg (unparsed, 1, null);
                    if (null == argList)
                        {
                        ExportSelectedSchemas();
                        return;
                        }

                    directoryName = GetValidDirectoryName (argList[0]);
                    if (null == directoryName)
                        {
                        return;
                        }

                    ExportAllSchemas (directoryName);
                    return;
                    }

                string schemaFullName = argList[0];
                directoryName = GetValidDirectoryName (argList[1]);
                if (null == directoryName)
                    {
                    return;
                    }

                int nVersionMajor;
                int nVersionMinor;
                // Splits the full name into a name and major and minor versions, which the
                // stored-schema lookup and the delete command use.
                Bentley.ECObjects.ECObjects.ParseFullSchemaName (out schemaName, out nVersionMajor, out nVersionMinor, schemaFullName);

                // Takes the cache of the active model, which FindStoredSchema searches.
                DgnCache* dgnCache = Module1.mdlModelRef_getCache (Module1.mdlModelRef_getActive());
                IntPtr pDgnCache = new IntPtr (dgnCache);

                // Looks up the stored schema by name and version first; null means no match was
                // found there.
                IECSchema firstMatch = ECXAttributes.FindStoredSchema (pDgnCache, schemaName, nVersionMajor, nVersionMinor);
                if (null == firstMatch)
                    {
                    IntPtr dgnFile = new IntPtr(Module1.mdlModelRef_getActive());
                    // Fallback: discovers schemas through the active model reference and takes the
                    // first one whose FullName equals the typed string exactly.
                    foreach (IECSchema schema in ECXAttributes.DiscoverStoredSchemas(dgnFile, 7, 100, out parsedArgList))
                        {
                        if (schema.FullName == schemaFullName)
                            {
                            firstMatch = schema;
                            break;
                            }
                        }
                    // Discovery errors are shown as warnings even when a match was found.
                    foreach (string error in parsedArgList)
                        {
                        MessageWarn(error);
                        }

                    if (null == firstMatch)
                        {
                        MessageWarn(string.Format(ECXAttributes.GetLocalizedString("FailedToLoadSchema_"), schemaFullName));
                        return;
                        }
                    }

                // Writes the match to the validated absolute directory.
                WriteSchema (directoryName, firstMatch);
                }
            catch (System.Exception ex)
                {
                // The policy sees the exception first; the user then gets only its message.
                HandlingPolicy.Apply(ex);
                MessageWarn(ex.Message);
                }
            }

        static unsafe void ExportAllSchemas (string directoryName)
            {
            IList<string> errorList = null;
            // Discovery takes the active model reference itself, not its cache as FindStoredSchema
            // does.
            IntPtr dgnFile = new IntPtr (Module1.mdlModelRef_getActive());
            foreach (IECSchema schema in ECXAttributes.DiscoverStoredSchemas(dgnFile, 7, 100, out errorList))
                {
                WriteSchema (directoryName, schema);
                }

            // Errors are reported after every discovered schema has been written.
            foreach (string error in errorList)
                {
                MessageWarn (error);
                }
            }

        static unsafe void ExportSelectedSchemas()
            {
            IList<string> errorList = null;
            // Discovers the schemas once; the same list feeds both the dialog's names and the
            // later lookup of the selected schemas.
            IList<Bentley.ECObjects.Schema.IECSchema> schemaList = ECXAttributes.DiscoverStoredSchemas(new IntPtr(Module1.mdlModelRef_getActive()), 7, 100, out errorList);
            IList<string> schemaNameList = new List<string>();
            foreach (Bentley.ECObjects.Schema.IECSchema knowIECSchema in schemaList)
                {
                schemaNameList.Add(knowIECSchema.FullName);
                }

            SchemaSelectionForm schemaSelectionForm = new SchemaSelectionForm(schemaNameList);
            // Writes only if the dialog returns OK and the form reports a selection; otherwise
            // nothing is exported, but the errors below are still shown.
            if (schemaSelectionForm.ShowDialog() == DialogResult.OK && schemaSelectionForm.IsSelected)
                {
                // The form's Location is validated like a typed directory; an invalid one aborts
                // the export before any file is written and also skips the error report below.
                string directoryName = GetValidDirectoryName(schemaSelectionForm.Location);
                if (null == directoryName)
                    {
                    return;
                    }

                // For each selected name, the first schema with an equal FullName is written; a
                // name with no match is skipped without a message.
                foreach (string selectedName in schemaSelectionForm.SelectedSchemas)
                    {
                    foreach (Bentley.ECObjects.Schema.IECSchema knowIECSchema in schemaList)
                        {
                        if (selectedName != knowIECSchema.FullName)
                            continue;

                        WriteSchema(directoryName, knowIECSchema);
                        break;
                        }
                    }
                }

            // Discovery errors are shown whether or not anything was exported.
            foreach (string error in errorList)
                {
                MessageWarn(error);
                }
            }

        static void WriteSchema (string directoryName, IECSchema schema)
            {
            // The file is named after the schema's FullName: a schema whose FullName is S becomes
            // S.ecschema.xml in the directory. FileMode.Create overwrites any existing file.
            string schemaPath = System.IO.Path.Combine (directoryName, string.Concat(schema.FullName, ".ecschema.xml"));
            using (FileStream stream = new FileStream (schemaPath, FileMode.Create))
                {
                using (ECSchemaXmlStreamWriter writer = new ECSchemaXmlStreamWriter (stream))
                    {
                    writer.Serialize (schema);
                    // The confirmation is shown inside the using blocks, after Serialize returns
                    // and before the writer and stream are disposed.
                    MessageInfo (string.Format (ECXAttributes.GetLocalizedString ("ECSchemaFile_WasWritten"), schemaPath));
                    }
                }
            }

        /// <summary>Lists the schema.</summary>
        ///
        /// <param name="unparsed">The unparsed.</param>
        public static unsafe void SchemaList(string unparsed)
            {
            string schemaName = null;
            IList<string> errorList = null;
            try
                {
                // Lists schemas from the active model reference; errors are collected rather than
                // thrown.
                IList<IECSchema> schemas = ECXAttributes.DiscoverStoredSchemas (new IntPtr (Module1.mdlModelRef_getActive()), 7, 100, out errorList);
                foreach (IECSchema schema in schemas)
                    {
                    MessageInfo (string.Format (ECXAttributes.GetLocalizedString ("Found_"), schema.FullName));
                    }

                // An empty result gets its own localized message, shown in addition to the empty
                // loop above.
                if (schemas.Count == 0)
                    {
                    MessageInfo (string.Format (ECXAttributes.GetLocalizedString ("FoundNoSchemas"), new object [] { }));
                    }

                // Errors are printed after the found schemas.
                foreach (string error in errorList)
                    {
                    MessageWarn (error);
                    }
                }
            catch (System.Exception ex)
                {
                HandlingPolicy.Apply(ex);
                schemaName = ex.Message;
                // Appends the inner exception messages to the text, so the warning shows the whole
                // chain.
                Exceptions.ExceptionPolicyConfiguration.AppendInnerExceptionMessage (ref schemaName, ex);
                MessageWarn (schemaName);
                }
            catch
                {
                // Catches thrown objects that are not System.Exception, which the clause above
                // cannot catch.
                MessageWarn ("Unknown error occurred.");
                }
            }

        /// <summary>Deletes the schema.</summary>
        ///
        /// <param name="unparsed">The unparsed.</param>
        public static unsafe void SchemaDelete(string unparsed)
            {
            string schemaName = null;
            try
                {
                // Needs exactly one argument, the schema full name; any other count shows the
                // localized usage text and stops.
                IList<string> argList = GetParsedArg (unparsed, 1, "SchemaDeleteUsage");
                if (null == argList)
                    return;
                string schemaFullName = argList[0];
                int nVersionMajor;
                int nVersionMinor;
                Bentley.ECObjects.ECObjects.ParseFullSchemaName (out schemaName, out nVersionMajor, out nVersionMinor, schemaFullName);

                string warnMessage = ECXAttributes.GetLocalizedString("Warning-DeletingECSchema");
                string warnCaption = string.Format(ECXAttributes.GetLocalizedString("Warning-DeletingECSchema-Caption"), schemaFullName);
                // The warning dialog defaults to Cancel, so only an explicit OK goes on to delete.
                if (DialogResult.Cancel == MessageBox.Show(warnMessage, warnCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2)) 
                    { 
                    return; 
                    }

                // Deletion works on the active model's cache, as the stored-schema lookup in
                // SchemaExport does.
                DgnCache* thisDgnCache = Module1.mdlModelRef_getCache (Module1.mdlModelRef_getActive ());
                IntPtr dgnCache = new IntPtr (thisDgnCache);

                // Deletes by name and version; a throw here skips the confirmation and lands in
                // the catch below.
                ECXAttributes.DeleteSchema (dgnCache, schemaName, nVersionMajor, nVersionMinor);
                // Reached only if DeleteSchema returned without throwing.
                MessageInfo("Deleted " + schemaFullName);
                }
            catch (System.Exception ex)
                {
                HandlingPolicy.Apply(ex);
                MessageWarn(ex.Message);
                }
            }
        }

    /// <summary>Values that represent SchemaLocation.</summary>
    internal enum SchemaLocation
        {
        /// <summary>An enum constant representing the stored option.</summary>
        Stored = 0,
        /// <summary>An enum constant representing the external option.</summary>
        External,
        /// <summary>An enum constant representing the any option.</summary>
        Any
        }
    }

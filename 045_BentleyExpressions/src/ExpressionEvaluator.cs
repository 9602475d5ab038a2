#pragma warning disable 1591     // Missing XML comment for publicly visible type or member

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Resources;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using Bentley.General;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Interop;
using Bentley.Internal.MicroStation.Elements;
using Bentley.ECObjects.Expressions;
using Bentley.MicroStation;
using Bentley.MicroStation.Application;
using Bentley.PowerPlatform;
using MessageCenter = Bentley.MicroStation.Application.MessageCenter;

namespace Bentley.Expressions
    {
    /// <summary>
    /// Base class for all .NET attributes used by Expresson Evaluator app.
    /// </summary>
    [AttributeUsage (AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public class InstanceOnLoadAttribute : Attribute
        {
        /// <summary>
        /// Base class for all .NET attributes used by Expresson Evaluator app.
        /// </summary>
        public InstanceOnLoadAttribute ()
            {
            }
        }

    /// <summary>
    /// Exposes et of MDL entry commands that provide access to the Expression Evaluator features.
    /// </summary>
    public sealed class ExpressionEvaluator : LongLivedMarshalByRefObject, IExpressionEvaluator
        {
        #region Public Members

        /// <summary>
        /// only created when first needed when EvaluateAndTestExpression MDL command is issued or the NamedExpressionDialog is created.
        /// </summary>
        public static ExpressionEvaluator Instance
            {
            get
                {
                // Lazily created, with no locking, so the first caller from any thread builds the
                // instance. After this runs, NamedExpressionManager.ExpressionEvaluator always
                // points to the same object, and the static helpers below rely on that.
                if (null == s_expressionEvaluator)
                    {
                    // The constructor registers symbol providers on the global manager. It must
                    // finish before the instance is handed to NamedExpressionManager, which is why
                    // that assignment happens here and not inside the constructor.
                    s_expressionEvaluator = new ExpressionEvaluator ();
                     // We can't make this assignment in the property unless the s_expressionEvaluator class has properly initialized after return
                    NamedExpressionManager.ExpressionEvaluator = s_expressionEvaluator;
                    }
                return s_expressionEvaluator;
                }
            }

        internal NamedExpressionDialog EditDialog
            {
            get
                {
                return m_editDialog;
                }
            set
                {
                // Clearing the dialog also turns off the app's refresh processing. OpenDialog
                // turns it back on every time the dialog is shown.
                if (null == value)
                    ExpressionEvaluatorApp.Instance.EnableNamedExpressionDialogRefreshProcessing (false);
                m_editDialog = value;
                }
            }

        internal static string GetLocalizedString (string key)
            {
            // The resource manager is created on the first lookup and reused for every later key.
            if (null == s_stringResourceManager)
                {
                Assembly assem = Assembly.GetExecutingAssembly ();
                s_stringResourceManager = new ResourceManager ("Bentley.Expressions.ExpressionEvaluator.LocalizableStrings", assem);
                }

            string value = s_stringResourceManager.GetString (key);
            // When a key is missing, the marked key text is returned, e.g.
            // "XX-ERROR_CantEvaluate-XX", so a gap in the resources shows up in the UI rather than
            // as a null.
            if (null == value)
                {
                return string.Format ("XX-{0}-XX", key);
                }

            return value;
            }

        /// <summary>
        /// Adds the specified symbol provider.
        /// </summary>
        /// <param name="provider">The provider.</param>
        public static void AddSymbolsProvider (IECSymbolProvider provider)
            {
            // This goes through NamedExpressionManager.ExpressionEvaluator, which is only set once
            // Instance has been read. If that hasn't happened yet, whatever NamedExpressionManager
            // holds for it is used.
            NamedExpressionManager.ExpressionEvaluator.SymbolManager.AddSymbolsProvider(provider);
            }

        /// <summary>
        /// Removes the symbol provider with the specified name.
        /// </summary>
        /// <param name="providerName">Name of the provider.</param>
        public static void RemoveSymbolsProvider (string providerName)
            {
            // This has the same dependency on Instance having been created as AddSymbolsProvider.
            NamedExpressionManager.ExpressionEvaluator.SymbolManager.RemoveSymbolsProvider(providerName);
            }

        /// <summary>
        /// Ensures the symbol providers are loaded.
        /// </summary>
        public void EnsureSymbolProvidersAreLoaded ()
            {
            // The flag is set before loading, so it guards against running twice and against
            // re-entry if a loaded add-in calls back into this method. If a load throws, the loads
            // are not tried again.
            if (m_SymbolProvidersLoaded)
                return;

            m_SymbolProvidersLoaded = true;

            // Ensure Property manager is loaded.
            if (!AddIn.IsAddInLoaded ("PropertyManager"))
                AddIn.LoadLibraryAddIn ("Bentley.PropertyManager", "PropertyManager", "DefaultDomain", "");

            // Now try to load assemblies named by an MDL configuration variable.
            AddIn.LoadAssemblyListByConfigVar ("MS_SYMBOLPROVIDER_APPS", "EVALUATOR", typeof (InstanceOnLoadAttribute), false, null);
            }

        /// <summary>
        /// Provides access to the IECSymbolProviderManager
        /// </summary>
        public ECSymbolProviderManager SymbolManager
            {
            // The instance is the global provider manager shared across the session, so providers
            // added here are seen by every other user of it.
            get { return m_symbolManager; }
            }

        /// <summary>
        /// Evaluates expression using symbols provided by the IECSymbolProviderManager and those listed in the ReauiredSymboSets parameter.
        /// </summary>
        /// <param name="expression">Expression to be evaluated</param>
        /// <param name="contextObject">Context object for evaluation</param>
        /// <param name="requiredSymbolSets">Symbols required beyond those provided by the IECSymbolProviderManager</param>
        /// <returns>object representing result of evaluation</returns>
        public object EvaluateExpression (string expression, object contextObject, StringCollection requiredSymbolSets)
            {
            // Providers are loaded before evaluating, so symbols from add-ins listed in
            // MS_SYMBOLPROVIDER_APPS can be resolved.
            EnsureSymbolProvidersAreLoaded ();

            return NamedExpressionManager.ExpressionEvaluator.SymbolManager.EvaluateExpression (expression, contextObject, requiredSymbolSets);
            }

        /// <summary>
        /// Processes an assignment expression using symbols provided by the IECSymbolProviderManager.  Called by plug-ins such as Property Manager that manage multiple objects.
        /// </summary>
        /// <param name="expression">Assignment expression</param>
        /// <param name="contextObject">Context object to used for symbol lookup</param>
        /// <param name="requiredSymbolSets">Symbols required beyond those provided by the IECSymbolProviderManager</param>
        /// <returns>object representing result of evaluation</returns>
        public object ProcessAssignmentExpression (string expression, object contextObject, StringCollection requiredSymbolSets)
            {
            // Providers are loaded before the assignment for the same reason as in
            // EvaluateExpression.
            EnsureSymbolProvidersAreLoaded ();

            return NamedExpressionManager.ExpressionEvaluator.SymbolManager.ProcessAssignmentExpression (expression, contextObject, requiredSymbolSets);
            }

        /// <summary>
        /// Evaluates an expression for each selected element, or without context when nothing is selected, and shows the result.
        /// </summary>
        /// <param name="expression">The expression to evaluate</param>
        /// <param name="requiredSymboSets">String collection of additional symbol pools to use to resolve symbols</param>
        static void ProcessEvaluateExpression (string expression, StringCollection requiredSymboSets)
            {
            Instance.EnsureSymbolProvidersAreLoaded ();

            // A null list means there is no selection set. In that case the expression is
            // evaluated once below with a null context.
            List elements = List.FromSelectionSet ();

            if (elements != null)
                {
                IIterator iterator = elements.GetIterator ();
                while (iterator.MoveNextElement ())
                    {
                    Element element = iterator.CurrentElement;
                    object result = null;

                    // Give some slack for exception processing that prevents evaluation of some expressions.
                    try
                        {
                        // All exceptions are swallowed here. A failure leaves result null, which
                        // is then reported as ERROR_CantEvaluate for this element, and the loop
                        // goes on to the next element.
                        result = NamedExpressionManager.EvaluateExpression (expression, element, requiredSymboSets);
                        }
                    catch
                        {
                        }

                    string messageString;
                    string resultString;
                    if (null != result)
                        {
                        messageString = result.ToString ();
                        resultString = string.Format ("{0} = {1}", expression, result.ToString ());
                        }
                    else
                        {
                        string errMsg = GetLocalizedString ("ERROR_CantEvaluate");
                        messageString = errMsg;
                        resultString = string.Format ("{0} = {1}", expression, errMsg);
                        }
                    // One info message is shown per selected element. The short text is the value,
                    // and the detail is "expr = value", e.g. "(2+2)/4 = 1".
                    MessageCenter.ShowInfoMessage (messageString, resultString, false);
                    }
                // Returning here keeps the selection and no-selection paths separate, so an
                // expression is never also evaluated without context.
                return;
                }

                {
                object result = null;

                // Give some slack for exception processing that prevents evaluation of some expressions.
                try
                    {
                    // With no selection, the evaluation is context-free, so only symbols that need
                    // no element can resolve.
                    result = NamedExpressionManager.EvaluateExpression (expression, null, requiredSymboSets);
                    }
                catch
                    {
                    }

                string messageString;
                string resultString;
                if (null != result)
                    {
                    messageString = result.ToString ();
                    resultString = string.Format ("{0} = {1}", expression, result.ToString ());
                    }
                else
                    {
                    string errMsg = GetLocalizedString ("ERROR_CantEvaluate");
                    messageString = errMsg;
                    resultString = string.Format ("{0} = {1}", expression, errMsg);
                    }
                MessageCenter.ShowInfoMessage (messageString, resultString, false);
                }
            }

        public void UpdateAvailableSymbols ()
            {
            // A dialog that was closed may still be referenced but already disposed, so a disposed
            // dialog is skipped instead of being called.
            if ((null != m_editDialog) && (!m_editDialog.IsDisposed))
                {
                m_editDialog.UpdateAvailableSymbols ();
                }
            }

        private void OpenDialog ()
            {
            // When the NamedExpressionDialog feature aspect is not licensed or allowed, nothing
            // happens at all.
            if (!FeatureAspects.IsAllowed (AspectID.UICustomization_NamedExpressions_Edit))
                return;

            // The dialog is created once and reused. Providers must be loaded first so the
            // dialog's symbol lists are filled in.
            if (null == m_editDialog)
                {
                EnsureSymbolProvidersAreLoaded ();

                m_editDialog = new NamedExpressionDialog ();
                }

            if (null != m_editDialog)
                {
                // A minimized dialog is restored instead of shown, so it comes back at its
                // previous size and position.
                if (FormWindowState.Minimized == m_editDialog.WindowState)
                    {
                    m_editDialog.Restore ();
                    }
                else
                    {
                    m_editDialog.Show ();
                    }

                ExpressionEvaluatorApp.Instance.EnableNamedExpressionDialogRefreshProcessing (true);

                // We want to ensure the dialog window is on the screen
                // Collect all of the monitors in the desktop
                Screen[] sa = Screen.AllScreens;
                // GetUpperBound(0) gives the last index, so the loop below runs inclusively to
                // len. For example, with 2 monitors len is 1 and the loop visits sa[1].
                int len = sa.GetUpperBound (0);
                // The union of all monitor bounds serves as the visible desktop area. Gaps between
                // monitors of different sizes still count as inside.
                System.Drawing.Rectangle rect = sa[0].Bounds;
                for (int i = 1; i <= len; i++)
                    rect = System.Drawing.Rectangle.Union (rect, sa[i].Bounds);
                // Only the top-left corner is checked. If it falls off every monitor, for example
                // after a monitor was removed, the dialog is moved to (10,10).
                if (!rect.Contains (m_editDialog.Bounds.Location))
                    m_editDialog.Location = new System.Drawing.Point (10, 10);

                m_editDialog.BringToFront ();
                }
            }

        /// <summary>
        /// Expose OpenDialog function through an MDL entry command to be used to show the Named Expression dialog.
        /// </summary>
        /// <param name="unparsed">Unparsed command arguments.</param>
        /// <remarks>
        /// <para>
        /// To get the prototype command put the cursor in front of the first 'E' in "EditNamedExpressions" and type CTRL+SHIFT+.
        /// </para>
        /// <para>
        /// Example testint DOUBLE_ Variable
        /// <code>
        /// $EditNamedExpressions
        /// </code>
        /// </para>
        /// </remarks>
        public static void Edit (string unparsed)
            {
            // This command does nothing when there is no graphics session, since a dialog can't be
            // shown there.
            if (!Session.Instance.IsGraphicsInitialized)
                return;

            Instance.OpenDialog ();
            }

        /// <summary>
        /// Expose ProcessEvaluateExpression function through an MDL entry command
        /// </summary>
        /// <param name="unparsed">Unparsed command arguments.</param>
        /// <remarks>
        /// <para>
        /// To get the prototype command put the cursor in front of the first 'E' in "Evaluate" and type CTRL+SHIFT+.
        /// </para>
        /// <para>
        /// Example testint DOUBLE_ Variable
        /// <code>
        /// $Evaluate {(2+2)/4}
        /// </code>
        /// </para>
        /// </remarks>
        public static void Evaluate (string unparsed)
            {
            // An empty argument means there is nothing to evaluate, so it is silently ignored.
            if (string.IsNullOrEmpty (unparsed))
                {
                return;
                }

            // The raw command text is the whole expression. Passing null for the symbol sets means
            // only the providers' symbols are used.
            ProcessEvaluateExpression (unparsed, null);
            }

        /// <summary>
        /// Expose the expression evaulator through an MDL entry command to be used to test assignment expressions
        /// </summary>
        /// <param name="expression">Required - the expression to evaluate</param>
        /// <param name="requiredSymboSets">Optional - string collection of additional symbol pools to use to resolve symbols</param>
        /// <remarks>
        /// <para>
        /// To get the prototype command put the cursor in front of the first 'Y' in "Assign" and type CTRL+SHIFT+.
        /// </para>
        /// <para>
        /// Example testint DOUBLE_ Variable
        /// <code>
        /// $Assign {MyPressure = 50}
        /// </code>
        /// </para>
        /// </remarks>
        public static void ProcessAssignment (string expression, StringCollection requiredSymbolSets)
            {
            Instance.EnsureSymbolProvidersAreLoaded ();

            // As in ProcessEvaluateExpression, a null list means no selection, and the assignment
            // is applied once without context.
            List elements = List.FromSelectionSet ();
            object result = null;
            if (elements != null)
                {
                    {
                    // One undo mark spans every selected element, so a single undo reverses the
                    // whole batch.
                    UndoMark undomark = new UndoMark (GetLocalizedString ("UNDO_ApplyExpressionAssignment"), false);
                    IIterator iterator = elements.GetIterator ();
                    while (iterator.MoveNextElement ())
                        {
                        Element element = iterator.CurrentElement;

                        // Unlike evaluation, exceptions here are not caught. A failure on one
                        // element stops the loop and propagates to the caller, and undomark.Clear
                        // is then skipped.
                        result = NamedExpressionManager.ProcessAssignmentExpression (expression, element, requiredSymbolSets);
                        if (null != result)
                            {
                            string resultString = string.Format ("{0} = {1}", expression, result.ToString ());
                            MessageCenter.ShowInfoMessage (result.ToString (), resultString, false);
                            // The mark is flagged modified only when at least one element returned
                            // a result, so an all-failed run leaves no undo step.
                            undomark.Modified = true;
                            }
                        }
                    // Clear closes the undo mark. Because of the return that follows, the
                    // no-selection path below never runs when there is a selection.
                    undomark.Clear ();
                    return;
                    }
                }
            // The no-selection path creates no undo mark.
            result = NamedExpressionManager.ProcessAssignmentExpression (expression, null, requiredSymbolSets);
            if (null != result)
                {
                string resultString = string.Format ("{0} = {1}", expression, result.ToString ());
                MessageCenter.ShowInfoMessage (result.ToString (), resultString, false);
                }
            }

        /// <summary>
        /// Expose ProcessAssignment function through an MDL entry command to be used to call this fucntion from MDL
        /// </summary>
        /// <param name="unparsed">Unparsed command arguments consitin of an assignment expression.</param>
        /// <remarks>
        /// <para>
        /// To get the prototype command put the cursor in front of the first 'Y' in "Assign" and type CTRL+SHIFT+.
        /// </para>
        /// <para>
        /// Example testint DOUBLE_ Variable
        /// <code>
        /// $Assign {MyPressure = 50}
        /// </code>
        /// </para>
        /// </remarks>
        public static void Assign (string unparsed)
            {
            // An empty argument is ignored. Otherwise the whole text is taken as the assignment,
            // e.g. "MyPressure = 50".
            if (string.IsNullOrEmpty (unparsed))
                {
                return;
                }

            ProcessAssignment (unparsed, null);
            }

        /// <summary>
        /// Expose AssignExpression function through an MDL entry command to be used call this fucntion from MDL
        /// </summary>
        /// <param name="unparsed">Unparsed command arguments consisting of a single token - the Named Expression Name.</param>
        /// <remarks>
        /// <para>
        /// To get the prototype command put the cursor in front of the first 'A' in "AssignNamedExpression" and type CTRL+SHIFT+.
        /// </para>
        /// <para>
        /// Example testint DOUBLE_ Variable
        /// <code>
        /// $AssignNamedExpression MyPressure
        /// </code>
        /// </para>
        /// </remarks>
        public static void AssignNamedExpression (string unparsed)
            {
            if (string.IsNullOrEmpty (unparsed))
                {
                return;
                }

            // The lookup is by the exact command text, so surrounding spaces in the argument
            // become part of the name.
            NamedExpression expression = NamedExpressionManager.GetExpressionByName (unparsed);
            if (expression == null)
                {
                // Issue resource error to command alert box and status bar.
                string errMsg = GetLocalizedString ("ERROR_NoExpressionFound");
                // The detail text shows the name in brackets, e.g. "[MyPressure] <message>".
                string message = string.Format ("[{0}] {1}", unparsed, errMsg);
                MessageCenter.ShowInfoMessage (errMsg, message, false);
                return;
                }

            // The named expression's own symbol sets are used, not null.
            ProcessAssignment (expression.Expression, expression.RequiredSymbolSets);
            }

        /// <summary>
        /// Expose ProcessEvaluateExpression function through an MDL entry command to be used to call this fucntion from MDL
        /// </summary>
        /// <param name="unparsed">Unparsed command arguments consisting of a single token - the Named Expression Name.</param>
        /// <remarks>
        /// <para>
        /// To get the prototype command put the cursor in front of the first 'E' in "EvaluateNamedExpression" and type CTRL+SHIFT+.
        /// </para>
        /// <para>
        /// Example testint DOUBLE_ Variable
        /// <code>
        /// $EvaluateNamedExpression SquareInchesOfPaintNeeded
        /// </code>
        /// </para>
        /// </remarks>
        public static void EvaluateNamedExpression (string unparsed)
            {
            if (string.IsNullOrEmpty (unparsed))
                {
                return;
                }

            // This has the same lookup rules and not-found message as AssignNamedExpression.
            NamedExpression expression = NamedExpressionManager.GetExpressionByName (unparsed);
            if (expression == null)
                {
                // Issue resource error to command alert box and status bar.
                string errMsg = GetLocalizedString ("ERROR_NoExpressionFound");
                string message = string.Format ("[{0}] {1}", unparsed, errMsg);
                MessageCenter.ShowInfoMessage (errMsg, message, false);
                return;
                }
            // With a selection, the named expression is evaluated once per selected element.
            ProcessEvaluateExpression (expression.Expression, expression.RequiredSymbolSets);
            }

        /// <summary>
        /// Expose DeleteExpression function through an MDL entry command to be used call this fucntion from MDL
        /// </summary>
        /// <param name="unparsed">Unparsed command arguments consisting of a single token - the Named Expression Name.</param>
        /// <remarks>
        /// <para>
        /// To get the prototype command put the cursor in front of the first 'D' in "DeleteExpressions" and type CTRL+SHIFT+.
        /// </para>
        /// <para>
        /// Example testint DOUBLE_ Variable
        /// <code>
        /// $DeleteExpressions SquareInchesOfPaintNeeded
        /// </code>
        /// </para>
        /// </remarks>
        public static void DeleteExpressions (string unparsed)
            {
            // Expects single expression name to be passed in argument string.
            if (string.IsNullOrEmpty (unparsed))
                {
                return;
                }
            // Delete any named expressions
                {
                // The undo mark is created before deleting so that the deletion can be undone.
                UndoMark undomark = new UndoMark (GetLocalizedString ("UNDO_DeleteExpression"), false);
                int result;

                // A return of 0 means the expression was deleted. Any other value is reported as
                // not found.
                result = NamedExpressionManager.DeleteExpressionByName (unparsed);
                if (result == 0)
                    {
                    // Named Expression was deleted
                    undomark.Modified = true;
                    // Issue resource string to status window and command debug window.
                    string errMsg = GetLocalizedString ("ERROR_NamedExpressionDeleted");
                    string message = string.Format ("[{0}] {1}", unparsed, errMsg);
                    // Clear is called before the message in both branches, so the undo step is
                    // closed even if showing the message fails.
                    undomark.Clear ();
                    MessageCenter.ShowInfoMessage (errMsg, message, false);
                    }
                else
                    {
                    // Issue resource error to command alert box and status bar.
                    string errMsg = GetLocalizedString ("ERROR_NoExpressionFound");
                    string message = string.Format ("[{0}] {1}", unparsed, errMsg);
                    undomark.Clear ();
                    MessageCenter.ShowInfoMessage (errMsg, message, false);
                    }
                // An open dialog reloads its list from file so it doesn't keep showing a deleted
                // expression. This check does not create the instance, because EditDialog is read
                // through Instance, which creates one if needed.
                if (null != Instance.EditDialog)
                    {
                    Instance.EditDialog.ReloadExpressionsFromFile ();
                    }
                }
            }

        /// <summary>
        /// Expose ProcessAssignment function through an MDL entry command to be used to call this fucntion from MDL
        /// </summary>
        /// <param name="unparsed">Unparsed command arguments - no arguments expected.</param>
        /// <remarks>
        /// <para>
        /// To get the prototype command put the cursor in front of the first 'D' in "DeleteAllExpressionData" and type CTRL+SHIFT+.
        /// </para>
        /// <para>
        /// Example testint DOUBLE_ Variable
        /// <code>
        /// $DeleteAllExpressionData
        /// </code>
        /// </para>
        /// </remarks>
        public static void DeleteAllExpressionData (string unparsed)
            {
                {
                // A single undo mark covers deleting every expression and every keyword.
                UndoMark undomark = new UndoMark (GetLocalizedString ("UNDO_DeleteAllExpressionData"), false);
                // Delete any expressions
                StringCollection expressionsList = NamedExpressionManager.LoadNamedExpressions (false);
                foreach (string expression in expressionsList)
                    {
                    // Each name comes from the list loaded above, so return values are ignored.
                    // Modified is set even if a delete fails.
                    NamedExpressionManager.DeleteExpressionByName (expression);
                    undomark.Modified = true;
                    }
                // Delete any keywords
                StringCollection keywordList = NamedExpressionManager.LoadKeywords (false);
                foreach (string keyword in keywordList)
                    {
                    // Keywords are deleted after expressions, under the same undo mark.
                    NamedExpressionManager.DeleteKeywordByName (keyword);
                    undomark.Modified = true;
                    }
                // If there were neither expressions nor keywords, Modified stays false and no undo
                // step is recorded.
                undomark.Clear ();
                if (null != Instance.EditDialog)
                    {
                    Instance.EditDialog.ReloadExpressionsFromFile ();
                    }
                }
            }

        /// <summary>
        /// Expose ExportAsXML function through an MDL entry command to be used to call this fucntion from MDL
        /// </summary>
        /// <param name="unparsed">Unparsed command arguments consisting of string specifying the filename to export expressions to.</param>
        /// <remarks>
        /// <para>
        /// To get the prototype command put the cursor in front of the first 'E' in "ExportXmlFile" and type CTRL+SHIFT+.
        /// </para>
        /// <para>
        /// Example testint DOUBLE_ Variable
        /// <code>
        /// $ExportXmlFile Export1.xml
        /// </code>
        /// </para>
        /// </remarks>
        public static void ExportXmlFile (string unparsed)
            {
            // If the filename is not, specified use the DGN filename with a .xml extension.
            string filename = unparsed;
            // With no argument, the export file is the active design file's path with its
            // extension changed, e.g. C:\p\a.dgn becomes C:\p\a.xml.
            if (string.IsNullOrEmpty (unparsed))
                {
                filename = Path.ChangeExtension (Session.Instance.GetActiveFileName (), ".xml");
                }

            Encoding encoding = Encoding.UTF8;
            // The MS_DGNLIB_EXPORT_ENCODING setting chooses the file encoding. Unrecognized values
            // quietly fall back to UTF-8.
            string configEncoding = MdlConfigVar.GetExpandedConfigVar ("MS_DGNLIB_EXPORT_ENCODING");
            if (!string.IsNullOrEmpty (configEncoding))
                {
                if (configEncoding.Equals ("UTF8", StringComparison.CurrentCultureIgnoreCase))
                    encoding = Encoding.UTF8;
                else if (configEncoding.Equals ("Unicode", StringComparison.CurrentCultureIgnoreCase))
                    encoding = Encoding.Unicode;
                else if (configEncoding.Equals ("UTF16", StringComparison.CurrentCultureIgnoreCase))
                    encoding = Encoding.Unicode;
                else if (configEncoding.Equals ("UTF32", StringComparison.CurrentCultureIgnoreCase))
                    encoding = Encoding.UTF32;
                }
            // An existing file is overwritten. If writing throws, the writer is not closed,
            // because there is no try/finally.
            XmlTextWriter xmlWriter = new XmlTextWriter (filename, encoding);
            xmlWriter.Formatting = Formatting.Indented;
            xmlWriter.Indentation = 4;
            xmlWriter.WriteStartDocument ();
            xmlWriter.WriteComment (string.Format ("Named Expressions from dgn file {0}", Session.Instance.GetActiveFileName ()));
            // The layout written here, NamedExpressions/Expressions and NamedExpressions/Keywords,
            // matches the XPaths that LoadXmlFile reads, so exported files can be imported again.
            xmlWriter.WriteStartElement ("NamedExpressions");
            xmlWriter.WriteStartElement ("Expressions");
            NamedExpressionManager.SaveExpressionsToXML (xmlWriter);
            xmlWriter.WriteEndElement ();
            xmlWriter.WriteStartElement ("Keywords");
            NamedExpressionManager.SaveKeywordsToXML (xmlWriter);
            xmlWriter.WriteEndElement ();
            xmlWriter.WriteEndElement ();
            xmlWriter.WriteEndDocument ();
            xmlWriter.Close ();
            }

        /// <summary>
        /// Expose LoadOrQueueXml function through an MDL entry command to be used 
        /// to call this fucntion from MDL.
        /// </summary>
        /// <param name="xmlFileName">Filename of the xmlFileName to be loaded.</param>
        /// <remarks>
        /// <para>
        /// Example:
        /// <code>
        /// $HandleExpressionXmlFile xmlFileName
        /// </code>
        /// </para>
        /// </remarks>
        public static void LoadXmlFile (string xmlFileName)
            {
            FileStream input = null;
            if (string.IsNullOrEmpty (xmlFileName))
                {
                return;
                }

            // The undo mark is created before the try, so it is cleared on both success and
            // handled failure.
            UndoMark undomark = new UndoMark (GetLocalizedString ("UNDO_ImportExpressions"), false);
            try
                {
                // Only XmlException and FileNotFoundException are caught. Other IO errors, such as
                // a missing directory or a denied access, propagate and skip Clear and Close.
                input = new FileStream (xmlFileName, FileMode.Open, FileAccess.Read);
                XmlDocument eventDoc = new XmlDocument ();
                // A null resolver stops external DTDs and entities in the imported file from being
                // fetched.
                eventDoc.XmlResolver = null;
                eventDoc.Load (input);
                // Expressions are loaded before keywords. If keyword loading fails, the
                // expressions already loaded stay in place.
                NamedExpressionManager.LoadExpressionFromXML (eventDoc, "/NamedExpressions/Expressions");
                NamedExpressionManager.LoadKeywordsFromXML (eventDoc, "/NamedExpressions/Keywords");
                // Modified is set only after both loads succeed.
                undomark.Modified = true;
                }
            catch (XmlException ex)
                {
                MessageCenter.ShowInfoMessage (ex.Message, ex.Message, false);
                }
            catch (System.IO.FileNotFoundException ex)
                {
                MessageCenter.ShowInfoMessage (ex.Message, ex.Message, false);
                }
            undomark.Clear ();

            // The stream is closed even after a caught XML error, because the catches do not
            // return.
            if (null != input)
                {
                input.Close ();
                }
            if (null != Instance.EditDialog)
                {
                Instance.EditDialog.ReloadExpressionsFromFile ();
                }
            }

        /// <summary>
        /// Expose DumpExpressions function through an MDL entry command to be used to call this fucntion from MDL
        /// </summary>
        /// <param name="unparsed">Unparsed command arguments - no arguments expected.</param>
        /// <remarks>
        /// <para>
        /// Example
        /// <code>
        /// $DumpExpressions
        /// </code>
        /// </para>
        /// </remarks>
        public static void DumpExpressions (string unparsed)
            {
            // Method to dump the expression list to the command window
            Console.WriteLine ("Begin Expression List");
            // Passing false to LoadNamedExpressions is the same argument used when deleting
            // everything.
            StringCollection keyList = NamedExpressionManager.LoadNamedExpressions (false);
            foreach (string key in keyList)
                {
                Console.WriteLine (key);
                }
            Console.WriteLine ("End Expression List");
            }

        /// <summary>
        /// Saves the symbol provider manager's symbol information into an Xml document.
        /// </summary>
        /// <returns>XmlDocument containg symbol information.</returns>
        public static XmlDocument GetSymbolsXml ()
            {
            // The symbol XML is built in memory with UTF-16. The stream is then rewound so
            // XmlDocument can read it back.
            MemoryStream stream = new MemoryStream ();
            XmlTextWriter xmlWriter = new XmlTextWriter (stream, Encoding.Unicode);
            xmlWriter.WriteStartDocument ();
            xmlWriter.WriteStartElement ("DocumentedSymbols");
            NamedExpressionManager.ExpressionEvaluator.SymbolManager.GetDocumentedSymbols (xmlWriter);
            xmlWriter.WriteEndElement ();
            xmlWriter.WriteEndDocument ();
            // Flush is needed before seeking. Without it, buffered output is missing from the
            // stream and Load fails.
            xmlWriter.Flush ();
            stream.Seek (0, SeekOrigin.Begin);
            try
                {
                XmlDocument document = new XmlDocument ();
                document.Load (stream);
                return document;
                }
            catch (Exception ex)
                {
                // Parse failures are reported and then yield null, so callers must handle a null
                // document.
                MessageCenter.ShowInfoMessage (GetLocalizedString ("ERROR_CantDocumentSymbols"), ex.Message, false);
                }
            return null;
            }

        public static void ReportExpressions (string htmlFilename)
            {

            MemoryStream stream = new MemoryStream ();
            XmlTextWriter xmlWriter = new XmlTextWriter (stream, Encoding.Unicode);

            // The MS_NAMEDEXPRESSION_REPORT_STYLESHEET setting is used first. If it is empty,
            // NamedExpressions.xsl under MS_DATA is used. If both are empty, no report is made.
            string expressionReportStyleSheetFile = MdlConfigVar.GetExpandedConfigVar ("MS_NAMEDEXPRESSION_REPORT_STYLESHEET");
            if (string.IsNullOrEmpty (expressionReportStyleSheetFile))
                {
                expressionReportStyleSheetFile = MdlConfigVar.ExpandConfigVar ("$(MS_DATA)NamedExpressions.xsl");
                if (string.IsNullOrEmpty (expressionReportStyleSheetFile))
                    return;
                }

            xmlWriter.WriteStartDocument ();
            xmlWriter.WriteStartElement ("NamedExpressions");
            NamedExpressionManager.SaveExpressionsToXML (xmlWriter);
            xmlWriter.WriteEndElement ();
            xmlWriter.WriteEndDocument ();
            // Flush before rewinding for the same reason as in GetSymbolsXml.
            xmlWriter.Flush ();

            stream.Seek (0, SeekOrigin.Begin);
            XmlDocument document = new XmlDocument ();
            document.Load (stream);

            // When MS_NAMEDEXPRESSION_REPORT_XMLFILE is set, the intermediate XML is also saved
            // there, which lets the stylesheet input be inspected.
            string namedExpressionSymbolReportFile = MdlConfigVar.GetExpandedConfigVar ("MS_NAMEDEXPRESSION_REPORT_XMLFILE");
            if (namedExpressionSymbolReportFile != null && namedExpressionSymbolReportFile.Length > 0)
                {
                document.Save (namedExpressionSymbolReportFile);
                }

            xmlWriter.Close ();

            XPathNavigator documentNav = document.CreateNavigator ();

            XslCompiledTransform transform = new XslCompiledTransform ();

            // A missing or invalid stylesheet throws here, because there is no handling.
            transform.Load (expressionReportStyleSheetFile);
            XsltArgumentList argList = new XsltArgumentList ();
            // Add parameter table to pass to stylesheet.
            argList.AddParam ("XSL_ReportTitle", "", GetLocalizedString ("XSL_ExpressionReportTitle"));
            argList.AddParam ("XSL_FileName", "", Path.GetFileName (Session.Instance.GetActiveFileName ()));
            // Get current date and time.
            DateTime currentDate = DateTime.Now;
            // Add current date and time to param table.
            argList.AddParam ("XSL_Date", "", currentDate.ToString ());

            // With no file name given, the report is written next to the active design file with a
            // .html extension.
            if (string.IsNullOrEmpty (htmlFilename))
                htmlFilename = Path.ChangeExtension (Session.Instance.GetActiveFileName (), ".html");

            XmlTextWriter htmlWriter = new XmlTextWriter (htmlFilename, Encoding.Unicode);
            transform.Transform (documentNav, argList, htmlWriter);
            htmlWriter.Flush ();
            htmlWriter.Close ();

            // Without graphics the report is still written, but the browser is not opened.
            if (!Session.Instance.IsGraphicsInitialized)
                return;

            ProcessStartInfo info = new ProcessStartInfo (htmlFilename);
            // With shell execute, the .html file opens in whichever program is associated with
            // that type.
            info.UseShellExecute = true;

            Process process = new Process ();
            process.StartInfo = info;
            process.Start ();
            }

        public static void ReportSymbols (string htmlFilename)
            {

            MemoryStream stream = new MemoryStream ();
            XmlTextWriter xmlWriter = new XmlTextWriter (stream, Encoding.Unicode);

            // make sure symbol providers are loaded so report contains named expression symbols
            Instance.EnsureSymbolProvidersAreLoaded ();

            xmlWriter.WriteStartDocument ();
            xmlWriter.WriteStartElement ("DocumentedSymbols");
            NamedExpressionManager.ExpressionEvaluator.SymbolManager.GetDocumentedSymbols (xmlWriter);
            xmlWriter.WriteEndElement ();
            xmlWriter.WriteEndDocument ();
            xmlWriter.Flush ();

            stream.Seek (0, SeekOrigin.Begin);
            XmlDocument document = new XmlDocument ();
            document.Load (stream);

            // When MS_EXPRESSION_REPORT_XMLFILE is set, a copy of the symbol XML is saved there.
            string symbolProviderSymbolReportFile = MdlConfigVar.GetExpandedConfigVar ("MS_EXPRESSION_REPORT_XMLFILE");
            if (symbolProviderSymbolReportFile != null && symbolProviderSymbolReportFile.Length > 0)
                {
                document.Save (symbolProviderSymbolReportFile);
                }

            xmlWriter.Close ();

            XPathNavigator documentNav = document.CreateNavigator ();

            // Use new ReportSymbols method that has one parameter to control whether named expressions should be formatted different than symbols.
            ECSymbolProviderManager.ReportSymbols (null, documentNav, true);
            }

        /// <summary>
        /// Displays all available toolboxes.
        /// </summary>
        /// <param name="unparsed">Unparsed command arguments - no arguments expected.</param>
        /// <remarks>
        /// <para>
        /// To get the prototype command put the cursor in front of the first 'S' in "ShowToolboxes" and type CTRL+SHIFT+.
        /// </para>
        /// <para>
        /// Example testint DOUBLE_ Variable
        /// <code>
        /// $ShowToolboxes
        /// </code>
        /// </para>
        /// </remarks>
        public static void ShowToolboxes (string unparsed)
            {
            if (!Session.Instance.IsGraphicsInitialized)
                return;

            SessionSymbols.ShowAvailableToolBoxes (GetLocalizedString ("LABEL_AvailableToolboxes"),
                                            GetLocalizedString ("MSG_NoToolboxes"),
                                            GetLocalizedString ("MSG_NamedToolBoxFormat"),
                                            GetLocalizedString ("MSG_MdlToolBoxFormat"),
                                            GetLocalizedString ("MSG_MdlToolFrameFormat"));
            }

        /// <summary>
        /// Displays all available MDL dialogs.
        /// </summary>
        /// <param name="unparsed">Unparsed command arguments - no arguments expected.</param>
        /// <remarks>
        /// <para>
        /// To get the prototype command put the cursor in front of the first 'S' in "ShowMdlDialogs" and type CTRL+SHIFT+.
        /// </para>
        /// <para>
        /// Example testint DOUBLE_ Variable
        /// <code>
        /// $ShowMdlDialogs
        /// </code>
        /// </para>
        /// </remarks>
        public static void ShowMdlDialogs (string unparsed)
            {
            if (!Session.Instance.IsGraphicsInitialized)
                return;

            SessionSymbols.ShowAvailableMdlDialogs (GetLocalizedString ("LABEL_AvailableMdlDialogs"),
                                           GetLocalizedString ("MSG_NoDialogs"));
            }

        /// <summary>
        /// Displays all available .NET modeless dialogs.
        /// </summary>
        /// <param name="unparsed">Unparsed command arguments - no arguments expected.</param>
        /// <remarks>
        /// <para>
        /// To get the prototype command put the cursor in front of the first 'S' in "ShowDotNetDlogs" and type CTRL+SHIFT+.
        /// </para>
        /// <para>
        /// Example testint DOUBLE_ Variable
        /// <code>
        /// $ShowDotNetDialogs
        /// </code>
        /// </para>
        /// </remarks>
        public static void ShowDotNetDialogs (string unparsed)
            {
            if (!Session.Instance.IsGraphicsInitialized)
                return;

            SessionSymbols.ShowAvailableDotNetDialogs (GetLocalizedString ("LABEL_AvailableDotNetDialogs"),
                                           GetLocalizedString ("MSG_NoDotNetDialogs"));
            }

        /// <summary>
        /// Displays all feature aspect names.
        /// </summary>
        /// <param name="unparsed">Unparsed command arguments - no arguments expected.</param>
        /// <remarks>
        /// <para>
        /// To get the prototype command put the cursor in front of the first 'S' in "ShowFeatureClassAspectNames" and type CTRL+SHIFT+.
        /// </para>
        /// <para>
        /// Example testint DOUBLE_ Variable
        /// <code>
        /// $ShowFeatureAspectNames
        /// </code>
        /// </para>
        /// </remarks>
        public static void ShowFeatureAspectNames (string unparsed)
            {
            if (!Session.Instance.IsGraphicsInitialized)
                return;

            string aspectNames = String.Empty;
            // The names are sorted alphabetically and shown one per line with CRLF separators.
            string[] aspectNamesArray = Enum.GetNames (typeof (AspectID));
            Array.Sort (aspectNamesArray);
            foreach (string aspectName in aspectNamesArray)
                aspectNames += String.Format ("{0}\r\n", aspectName);
                {
                using (ScrollableMessageBox msgBox = new ScrollableMessageBox ())
                    {
                    msgBox.Text = GetLocalizedString ("TITLE_AvailableFeatureAspectNames");
                    // The message box is attached to the host as a top-level form under a fixed
                    // name while it is shown, and detached after the modal call returns.
                    msgBox.AttachAsTopLevelForm (ExpressionEvaluatorApp.Instance, true, "NamedExpression_FeatureAspectsDialog");
                    msgBox.MessageText = aspectNames;
                    msgBox.ShowDialog ();
                    msgBox.DetachFromMicroStation ();
                    }
                }
            }

        /// <summary>
        /// Displays all registered element handlers.
        /// </summary>
        /// <param name="unparsed">Unparsed command arguments - no arguments expected.</param>
        /// <remarks>
        /// <para>
        /// To get the prototype command put the cursor in front of the first 'S' in "ShowAllAvailableHandlers" and type CTRL+SHIFT+.
        /// </para>
        /// <para>
        /// Example testint DOUBLE_ Variable
        /// <code>
        /// $ShowAllAvailablers
        /// </code>
        /// </para>
        /// </remarks>
        public static void ShowAllAvailableHandlers (string unparsed)
            {
            if (!Session.Instance.IsGraphicsInitialized)
                return;

            SelectionSetSymbols.ShowAllAvailableHandlers (GetLocalizedString ("LABEL_AvailableElementHandlerClassNames"));
            }

        #endregion

        #region Private Members

        private ExpressionEvaluator ()
            {
            // The instance wraps the process-wide global manager rather than its own copy.
            m_symbolManager = ECSymbolProviderManager.GlobalSymbolProviderManager;
            m_symbolManager.AddSymbolsProvider (new MicroStationSymbolProvider ("MicroStationSymbolProvider", "MicroStation Symbol Provider"));

            // Add the ECObject symbols provider if a custom attribute feature is licensed.
            if (FeatureAspects.IsAllowed (AspectID.UICustomization_NamedExpressions_UseECObjectsSymbols))
                {
                m_symbolManager.AddSymbolsProvider (new ECObjectsSymbolProvider ("ECObjectsSymbolProvider"));
                }
            }
            static private ResourceManager s_stringResourceManager = null;
        static private ExpressionEvaluator s_expressionEvaluator = null;
        private NamedExpressionDialog m_editDialog = null;
        private bool m_SymbolProvidersLoaded = false;
        private ECSymbolProviderManager m_symbolManager;

        #endregion
        }
    }

#pragma warning restore

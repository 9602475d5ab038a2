namespace Bentley.TaskNavigation
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Specialized;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Xml;
    using Bentley.ECObjects.Expressions;

    /// <summary>
    /// Provides task dialog symbols to the expression parser.
    /// </summary>
	public class SymbolProvider : IECSymbolProvider
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="SymbolProvider"/>.
        /// </summary>
        public SymbolProvider()
        {
        }

        private void DocumentTaskDialogSymbols(XmlTextWriter writer)
        {
            // Each Symbol element carries its set name, the name used in expressions, the return
            // type and a localized description. The set name must match the namespace created in
            // PublishTaskDialogSymbols.
            writer.WriteStartElement("Symbol");
            writer.WriteElementString("Set", "TaskDialog");
            writer.WriteElementString("Name", "IsTaskDialogOpen");
            writer.WriteElementString("Returns", "Boolean");
            writer.WriteElementString("Description", TaskToolBoxApp.GetLocalizedString("IsTaskDialogOpen.Description"));
            // Parameters are nested inside their Symbol element, so this end tag closes the
            // Parameter before the Symbol is closed below.
            writer.WriteStartElement("Parameter");
            writer.WriteElementString("Name", "taskDialogTitle");
            writer.WriteElementString("Type", "String");
            writer.WriteElementString("Description", TaskToolBoxApp.GetLocalizedString("IsTaskDialogOpen.Parameter.TaskDialogTitle"));
            writer.WriteEndElement();
            writer.WriteEndElement();

            // Unlike IsTaskDialogOpen, these values take no arguments and so are documented
            // without a Parameter element.
            writer.WriteStartElement("Symbol");
            writer.WriteElementString("Set", "TaskDialog");
            writer.WriteElementString("Name", "ActiveTaskDialog");
            writer.WriteElementString("Returns", "String");
            writer.WriteElementString("Description", TaskToolBoxApp.GetLocalizedString("ActiveTaskDialog.Description"));
            writer.WriteEndElement();

            writer.WriteStartElement("Symbol");
            writer.WriteElementString("Set", "TaskDialog");
            writer.WriteElementString("Name", "ActiveTaskGroup");
            writer.WriteElementString("Returns", "String");
            writer.WriteElementString("Description", TaskToolBoxApp.GetLocalizedString("ActiveTaskGroup.Description"));
            writer.WriteEndElement();
        }
        #region IECSymbolProvider implementation
        /// <summary>
        /// Gets the symbol provider's name.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1303")]
        public virtual String Name
        {
            get { return "NamedExprTest.SymbolProvider"; }
        }

        /// <summary>
        /// Callback for documenting symbols provided by this object.
        /// </summary>
        /// <param name="writer">The XmlTextWriter to use when writing the documentation.</param>
        [SuppressMessage("Microsoft.Security", "CA2122")]
        public virtual void DocumentSymbols(XmlTextWriter writer)
        {
            Assembly thisAssemb = Assembly.GetExecutingAssembly();

            // Document SymbolProvider.
            writer.WriteStartElement("SymbolProvider");
            // The provider is labelled with the file name of the executing assembly, without its
            // directory.
            writer.WriteAttributeString("name", Path.GetFileName(thisAssemb.Location));
           
            // Document SymbolProvider->TaskDialog.
            DocumentTaskDialogSymbols(writer);

            // This closes the SymbolProvider element opened above, so the nested writer calls must
            // leave the element stack balanced.
            writer.WriteEndElement();   // /SymbolProvider
        }

        /// <summary>
        /// Determines whether the task dialog with the given title is open.
        /// </summary>
        /// <param name="taskpath">String composed of tab label and task label delimited by a '\', identifying a task.</param>
        /// <returns>
        /// True if the given task dialog is currently open; false otherwise.
        /// Note that a task dialog need not be visible on screen to be considered open.
        /// </returns>
        public static Boolean IsTaskDialogOpen(String taskpath)
        {
            return TaskNavigationInterface.IsTaskDialogOpen(taskpath);
        }

        /// <summary>
        /// Gets the title of the active task dialog.
        /// </summary>
        /// <returns>
        /// The title of the active task dialog.
        /// </returns>
        public static String ActiveTaskDialog
        {
            get
            {
                TaskToolBox taskDialog = TaskNavigationInterface.GetActiveTaskTaskDialog();
                // With no active task dialog this yields an empty string rather than null, so
                // expressions always receive a string.
                return (taskDialog != null) ? taskDialog.Text : String.Empty;
            }
        }

        /// <summary>
        /// Gets the title of the active task group.
        /// </summary>
        /// <returns>
        /// The title of the active task group.
        /// </returns>
        public static String ActiveTaskGroup
        {
            get
            {
                TaskToolBox taskDialog = TaskNavigationInterface.GetActiveTaskTaskDialog();
                // An empty string is returned both when no task dialog is active and when the
                // active dialog has no active task group.
                return ((taskDialog != null) && (taskDialog.ActiveTaskGroup != null)) ? taskDialog.ActiveTaskGroup.Title : String.Empty;
            }
        }

        /// <summary>
        /// Publishes symbols under the task dialog namespace.
        /// </summary>
        /// <param name="context">The context in which to set namespace symbols.</param>
        private static void PublishTaskDialogSymbols(ref ECContext context)
        {
            // Create TaskDialog namespace.
            ECContext taskDialog = new ECContext();
            // Symbols added to the inner context below become reachable under the TaskDialog
            // prefix once the namespace is added to the caller's context.
            NamespaceSymbol taskDialogNamespace = new NamespaceSymbol("TaskDialog", taskDialog);
            context.AddSymbol(taskDialogNamespace);

            // Publish TaskDialog functions into TaskDialog.
            TypeIdentifier tidIdentifier = new TypeIdentifier(typeof(SymbolProvider));
            // The third argument names the static method on SymbolProvider that is found by name,
            // so renaming IsTaskDialogOpen breaks this binding.
            taskDialog.AddSymbol(new StaticMethodSymbol("IsTaskDialogOpen", tidIdentifier, "IsTaskDialogOpen"));

            // Publish TaskDialog symbols into TaskDialog.
            taskDialog.AddSymbol(new ValueSymbol("ActiveTaskDialog", ActiveTaskDialog));
            // Both values are read once while symbols are published. An expression sees the active
            // dialog and group as they were at that moment, not at evaluation time.
            taskDialog.AddSymbol(new ValueSymbol("ActiveTaskGroup", ActiveTaskGroup));
        }

        /// <summary>
        /// Callback for publishing symbols provided by this object.
        /// </summary>
        /// <param name="context">The ECContext in which to set symbols.</param>
        /// <param name="contextObject">An associated context object, usually the target object for symbol evaluation.</param>
        /// <param name="requiredSymbolSets">
        /// A collection of strings identifying symbol sets that the expression string contains (as delimited by #SymbolSet# strings in the expression).
        /// A null string collection means that all symbol sets are requested to be published.
        /// Symbol set names are relative to your symbol provider's namespace.</param>
        public virtual void PublishSymbols(ref ECContext context, Object contextObject, StringCollection requiredSymbolSets)
        {
            // Publish TaskDialog symbol set.
            if ((requiredSymbolSets == null) || requiredSymbolSets.Contains("TaskDialog"))
                PublishTaskDialogSymbols(ref context);
        }

        /// <summary>
        /// Callback called when a symbol usage analysis is complete, so that symbol provider can perform post-usage cleanup.
        /// </summary>
        /// <param name="contextStrings">The context strings initially passed to the symbol usage analyzer.</param>
        public virtual void SymbolUsageComplete(StringCollection contextStrings)
        {
        }
        #endregion
    }
}

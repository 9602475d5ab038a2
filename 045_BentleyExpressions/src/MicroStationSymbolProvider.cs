/*
 * Publishes MicroStation-related names into an expression context and writes documentation for
 * them as XML. PublishSymbols is the entry point. For each symbol set it either builds a namespace
 * symbol with its own child context and adds it to the caller's context, or hands the context to a
 * separate class's PublishSymbols. A null list of required sets publishes every set; otherwise
 * only sets named in the list are published. The provider holds only the name and display label
 * given at construction, and SymbolUsageComplete does no work after publishing.
 */
using System;
using System.IO;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Interop;
using Bentley.MicroStation;
using Bentley.ECObjects.Expressions;
using Bentley.MicroStation.Internal;
using System.Xml;
using System.Collections.Specialized;
using System.Reflection;
using System.Resources;

namespace Bentley.Expressions
{
	/// <summary>
    /// MicroStation implementation of IECSymbolProvider. Implements an ECSymbolProvider to provide MicroStation symbols.
	/// </summary>
	public class MicroStationSymbolProvider : IECSymbolProvider
	{
        /// <summary>
        /// Create a new MicroStation symbol provider.
        /// </summary>
		public MicroStationSymbolProvider(String name, String displayLabel)
		{
			// The name is later returned by Name and the label by DisplayLabel; neither value is
			// checked for null or empty here.
			m_providerName = name;
			m_displayLabel = displayLabel;
		}

        private String m_providerName;
        private String m_displayLabel;

        /// <summary>
        /// Get the display label for this provider.
        /// </summary>
        public String DisplayLabel
        {
            get { return m_displayLabel; }
        }

        /// <summary>
        /// Write the documentation of the MicroStation symbols.
        /// </summary>
        public virtual void DocumentSymbols(XmlTextWriter writer)
        {
            // Insert MicroStation documentation.
            Assembly thisAssembly = Assembly.GetExecutingAssembly();
            // The documentation is wrapped in a SymbolProvider element whose name attribute is
            // only the file name of the executing assembly, because Path.GetFileName drops the
            // directory part of Location.
            writer.WriteStartElement("SymbolProvider");
            writer.WriteAttributeString("name", Path.GetFileName(thisAssembly.Location));
            // The embedded documentation resource and the localizable string table are read from
            // this same assembly, and their content is written through the writer while the
            // SymbolProvider element is still open.
            ECSymbolProviderManager.AddSymbolDocumentationFromResource
                (writer,
                 "Bentley.Expressions.ExpressionEvaluator.SymbolsDoc.xml",
                 "Bentley.Expressions.ExpressionEvaluator.LocalizableStrings",
                 thisAssembly);
            // This closes SymbolProvider and must come after the resource call, so the
            // documentation is nested inside that element rather than after it.
            writer.WriteEndElement();
        }

        /// <summary>
        /// Get the name of this provider.
        /// </summary>
        public virtual String Name
        {
            get
            {
                return m_providerName;
            }
        }

        /// <summary>
        /// Provide the symbols available within MicroStation.
        /// </summary>
        /// <param name="context">Context for resolving symbols.</param>
        /// <param name="contextObject">An optional object passed in specfied according to the provider.</param>
        /// <param name="requiredSymbolSets">An optional list of required symbol sets. This list is maintained in conjunction with SymbolUsageComplete.</param>
		public virtual void PublishSymbols(ref ECContext context,
            object contextObject,
            StringCollection requiredSymbolSets)
        {
            // Each set is tested on its own. For example, a list holding "Session" and "SnapMode"
            // publishes only those two namespaces. StringCollection.Contains compares exactly and
            // is case-sensitive. The Application namespace is keyed by "Application.ProductID",
            // not by "Application".
            if ((requiredSymbolSets == null) || (requiredSymbolSets.Contains("ConfigVar")))
                PublishConfigVarSymbols(ref context);

            if ((requiredSymbolSets == null) || (requiredSymbolSets.Contains("Application.ProductID")))
                PublishApplicationVarSymbols(ref context);

            // The Selection, Workspace, Session and ActiveView sets are built by their own
            // classes, which receive the same context by reference.
            if ((requiredSymbolSets == null) || (requiredSymbolSets.Contains("Selection")))
                SelectionSetSymbols.PublishSymbols(ref context);

            if ((requiredSymbolSets == null) || (requiredSymbolSets.Contains("Workspace")))
                WorkspaceSymbols.PublishSymbols(ref context);

            if ((requiredSymbolSets == null) || (requiredSymbolSets.Contains("Session")))
                SessionSymbols.PublishSymbols(ref context);

            if ((requiredSymbolSets == null) || (requiredSymbolSets.Contains("ActiveView")))
                ActiveViewSymbols.PublishSymbols(ref context);

            if ((requiredSymbolSets == null) || (requiredSymbolSets.Contains("MenuMark")))
                PublishMenuMarkSymbols(ref context);

            if ((requiredSymbolSets == null) || (requiredSymbolSets.Contains("SnapMode")))
                PublishSnapModeSymbols(ref context);
        }

        /// <summary>
        /// Signal that all expression prep is complete for this context.
        /// </summary>
        public virtual void SymbolUsageComplete(StringCollection contextStrings)
        {
            // No state is kept between PublishSymbols and this call, so there is nothing to
            // release or reset.
            return;
        }

        /// <summary>
        /// This is the target of the GetID symbol. That symbol finds it by the string "ProductID"
        /// on this provider's type, so the method's name and its static form must stay in step with
        /// that string.
        /// </summary>
        static public int ProductID()
        {
            return Session.Instance.Product;
        }

        private void PublishApplicationVarSymbols(ref ECContext context)
        {
            // Builds two levels of namespace: Application contains a ProductID namespace, and that
            // namespace contains the GetID method symbol.
            ECContext mainContext = new ECContext();
            NamespaceSymbol mainSymbol = new NamespaceSymbol("Application", mainContext);
            context.AddSymbol(mainSymbol);

            TypeIdentifier thisType = new TypeIdentifier(GetType());

            // ----------------------------------------------------------------
            // Application symbols.
            // ----------------------------------------------------------------
            ECContext prodIDContext = new ECContext();
            NamespaceSymbol prodIDSymbol = new NamespaceSymbol("ProductID", prodIDContext);
            mainContext.AddSymbol(prodIDSymbol);

            // GetID is the name used in expressions, and ProductID is the static method on this
            // type that it invokes.
            prodIDContext.AddSymbol(new StaticMethodSymbol("GetID", thisType, "ProductID"));
        }

        private void PublishMenuMarkSymbols(ref ECContext context)
        {
            ECContext mainContext = new ECContext();
            NamespaceSymbol mainSymbol = new NamespaceSymbol("MenuMark", mainContext);
            context.AddSymbol(mainSymbol);

            TypeIdentifier thisType = new TypeIdentifier(GetType());

            // Each menu mark is exposed as a plain integer constant cast from the MenuMarkID enum,
            // so expressions work with int values rather than enum values.
            mainContext.AddSymbol(new ValueSymbol("None", (int)MenuMarkID.None));
            mainContext.AddSymbol(new ValueSymbol("Check", (int)MenuMarkID.Check));
            mainContext.AddSymbol(new ValueSymbol("OpenCircle", (int)MenuMarkID.OpenCircle));
            mainContext.AddSymbol(new ValueSymbol("FilledCircle", (int)MenuMarkID.FilledCircle));
            mainContext.AddSymbol(new ValueSymbol("RightArrow", (int)MenuMarkID.RightArrow));
        }

        private void PublishSnapModeSymbols(ref ECContext context)
        {
            ECContext mainContext = new ECContext();
            NamespaceSymbol mainSymbol = new NamespaceSymbol("SnapMode", mainContext);
            context.AddSymbol(mainSymbol);

            TypeIdentifier thisType = new TypeIdentifier(GetType());

            // The seventeen snap options are exposed as integer constants from SnapModeOptions in
            // the same way as the menu marks, each under its own fixed name in the SnapMode
            // namespace.
            mainContext.AddSymbol(new ValueSymbol("Nearest", (int)SnapModeOptions.Nearest));
            mainContext.AddSymbol(new ValueSymbol("Keypoint", (int)SnapModeOptions.Keypoint));
            mainContext.AddSymbol(new ValueSymbol("Midpoint", (int)SnapModeOptions.Midpoint));
            mainContext.AddSymbol(new ValueSymbol("Center", (int)SnapModeOptions.Center));
            mainContext.AddSymbol(new ValueSymbol("Origin", (int)SnapModeOptions.Origin));
            mainContext.AddSymbol(new ValueSymbol("Bisector", (int)SnapModeOptions.Bisector));
            mainContext.AddSymbol(new ValueSymbol("Intersection", (int)SnapModeOptions.Intersection));
            mainContext.AddSymbol(new ValueSymbol("Tangency", (int)SnapModeOptions.Tangency));
            mainContext.AddSymbol(new ValueSymbol("TangentPoint", (int)SnapModeOptions.TangentPoint));
            mainContext.AddSymbol(new ValueSymbol("Perpendicular", (int)SnapModeOptions.Perpendicular));
            mainContext.AddSymbol(new ValueSymbol("PerpendicularPoint", (int)SnapModeOptions.PerpendicularPoint));
            mainContext.AddSymbol(new ValueSymbol("Parallel", (int)SnapModeOptions.Parallel));
            mainContext.AddSymbol(new ValueSymbol("PointThrough", (int)SnapModeOptions.PointThrough));
            mainContext.AddSymbol(new ValueSymbol("PointOn", (int)SnapModeOptions.PointOn));
            mainContext.AddSymbol(new ValueSymbol("Multi1", (int)SnapModeOptions.Multi1));
            mainContext.AddSymbol(new ValueSymbol("Multi2", (int)SnapModeOptions.Multi2));
            mainContext.AddSymbol(new ValueSymbol("Multi3", (int)SnapModeOptions.Multi3));
        }

        private void PublishConfigVarSymbols(ref ECContext context)
        {
            ECContext mainContext = new ECContext();
            NamespaceSymbol mainSymbol = new NamespaceSymbol("ConfigVar", mainContext);
            context.AddSymbol(mainSymbol);

            // Unlike the other namespaces, these four static-method symbols are bound to
            // MdlConfigVar rather than to this provider. Each expression name is the same as the
            // method it calls.
            TypeIdentifier thisType = new TypeIdentifier(typeof(MdlConfigVar));
            mainContext.AddSymbol(new StaticMethodSymbol("GetExpandedConfigVar", thisType, "GetExpandedConfigVar"));
            mainContext.AddSymbol(new StaticMethodSymbol("GetUnexpandedConfigVar", thisType, "GetUnexpandedConfigVar"));
            mainContext.AddSymbol(new StaticMethodSymbol("ExpandConfigVar", thisType, "ExpandConfigVar"));
            mainContext.AddSymbol(new StaticMethodSymbol("IsConfigVarDefined", thisType, "IsConfigVarDefined"));
        }
    }
}

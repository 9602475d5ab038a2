/*
 * Exposes print set and print definition properties as named symbol sets for expression
 * evaluation, and writes an XML description of those symbols. The shared Instance registers itself
 * once with the evaluator's symbol manager. The evaluator then calls PublishSymbols with a context
 * object and the set names it needs. PublishSymbols picks the print set item or items out of that
 * object and passes each one to PublishSymbolsForPrintSetItem, which turns it into an instance
 * list symbol. DocumentSymbols writes a fixed catalogue of symbol names and types and reads no
 * print set data.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Reflection;
using System.Xml;
using System.IO;
using Bentley.DesignLinks.PropertyManager;
using Bentley.MicroStation.PrintFoundation;
using Bentley.ECObjects.Expressions;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Utility;
using Bentley.ECObjects.Xml;

namespace Bentley.MicroStation.Print
    {
    /*------------------------------------------------------------------------------**//**
    * PrintSetSymbolProvider
    * @bsiclass                                                     10/2010
    +---------------+---------------+---------------+---------------+---------------+------*/
    internal sealed class PrintSetSymbolProvider : IECSymbolProvider
        {
        /// <summary>
        /// Set once the singleton has been handed to the symbol manager, so repeated reads of
        /// Instance never register it a second time.
        /// </summary>
        private bool                    m_isAddedToSymbolManager;
        private const string            s_ProviderName                = "PrintSetSymbolProvider";
        /// <summary>
        /// Symbol set names that PublishSymbols matches against the requested sets; they also name
        /// the published symbols and fill the Set values written by DocumentPrintSetSymbol.
        /// </summary>
        private const string            s_PrintSetSet                 = "PrintSet";
        private const string            s_PrintDefinitionSet          = "PrintDefinition";
        /// <summary>
        /// .NET type names written verbatim into the Returns element of each documented symbol.
        /// </summary>
        private const string            s_SystemInt32Type             = "System.Int32";
        private const string            s_SystemBooleanType           = "System.Boolean";
        private const string            s_SystemDoubleType            = "System.Double";
        private const string            s_SystemStringType            = "System.String";

        private static PrintSetSymbolProvider s_singleton = null;

        private PrintSetSymbolProvider()
            {
            }

        /*------------------------------------------------------------------------------**//**
        * Singleton
        * @bsimethod                                                    10/2010
        +---------------+---------------+---------------+---------------+---------------+------*/
        public static PrintSetSymbolProvider Instance
            {
            get
                {
                // Created lazily on first read; the constructor is private, so this is the only
                // place an instance is made.
                if (null == s_singleton)
                    s_singleton = new PrintSetSymbolProvider();

                // Registration waits until the named expression evaluator exists. While it is
                // null, each read retries; once registration succeeds, the flag stops further
                // attempts.
                if ((false == s_singleton.m_isAddedToSymbolManager) && (null != Bentley.Internal.MicroStation.NamedExpressionManager.ExpressionEvaluator))
                    {
                    Bentley.Internal.MicroStation.NamedExpressionManager.ExpressionEvaluator.SymbolManager.AddSymbolsProvider (s_singleton);
                    s_singleton.m_isAddedToSymbolManager = true;
                    }

                return s_singleton;
                }
            }

        /*------------------------------------------------------------------------------**//**
        * @bsimethod                                                    10/2010
        +---------------+---------------+---------------+---------------+---------------+------*/
        public string Name
            {
            get 
                {
                return s_ProviderName; 
                }
            }

        /*------------------------------------------------------------------------------**//**
        * @bsimethod                                                    10/2010
        +---------------+---------------+---------------+---------------+---------------+------*/
        public void PublishSymbols(ref ECContext context, object contextObject, StringCollection requiredSymbolSets)
            {
            // A null or empty request list means every symbol set is wanted; otherwise only the
            // named sets are published.
            bool noRequiredSets = (null == requiredSymbolSets) || (0 == requiredSymbolSets.Count);

            // The context object is tested against each accepted shape in turn, and the first
            // match returns, so later branches never see it.
            IPrintSet printSet = contextObject as IPrintSet;
            if (null != printSet)
                {
                if (noRequiredSets || requiredSymbolSets.Contains (s_PrintSetSet))
                    PublishSymbolsForPrintSetItem (ref context, s_PrintSetSet, printSet);
                // A print set context publishes only the PrintSet set, even when PrintDefinition
                // is also requested.
                return;
                }

            // A print definition also publishes its owning print set, if it has one. Example: when
            // the request list holds only "PrintDefinition", the PrintSet branch is skipped and
            // only the definition's symbols are added.
            IPrintDefinition printDef = contextObject as IPrintDefinition;
            if (null != printDef)
                {
                printSet = printDef.PrintSet;
                if (null != printSet)
                    {
                    if (noRequiredSets || requiredSymbolSets.Contains (s_PrintSetSet))
                        PublishSymbolsForPrintSetItem (ref context, s_PrintSetSet, printSet);
                    }
                if (noRequiredSets || requiredSymbolSets.Contains (s_PrintDefinitionSet))
                    PublishSymbolsForPrintSetItem (ref context, s_PrintDefinitionSet, printDef);
                return;
                }

            // Index 0 holds the print set surrogate and index 1 the print definition surrogate; a
            // null entry is skipped.
            PrintSetItemSurrogate[] surrogate = contextObject as PrintSetItemSurrogate[];
            if (null != surrogate)
                {
                PrintSetItemSurrogate printSetSurrogate = surrogate[0];
                PrintSetItemSurrogate printDefSurrogate = surrogate[1];
                if (null != printSetSurrogate)
                    {
                    if (noRequiredSets || requiredSymbolSets.Contains (s_PrintSetSet))
                        PublishSymbolsForPrintSetItem (ref context, s_PrintSetSet, printSetSurrogate);
                    }
                if (null != printDefSurrogate)
                    {
                    if (noRequiredSets || requiredSymbolSets.Contains (s_PrintDefinitionSet))
                        PublishSymbolsForPrintSetItem (ref context, s_PrintDefinitionSet, printDefSurrogate);
                    }
                return;
                }

            // For any other context object, including null, surrogates from PrintManager's
            // CreateEmpty methods stand in, so the requested symbol sets are still published.
            if (noRequiredSets || requiredSymbolSets.Contains (s_PrintSetSet))
                {
                PrintSetItemSurrogate printSetSurrogate = PrintManager.CreateEmptyPrintSetSurrogate();
                PublishSymbolsForPrintSetItem (ref context, s_PrintSetSet, printSetSurrogate);
                }

            if (noRequiredSets || requiredSymbolSets.Contains (s_PrintDefinitionSet))
                {
                PrintSetItemSurrogate printDefSurrogate = PrintManager.CreateEmptyPrintDefinitionSurrogate();
                PublishSymbolsForPrintSetItem (ref context, s_PrintDefinitionSet, printDefSurrogate);
                }
            }

        /*------------------------------------------------------------------------------**//**
        * @bsimethod                                                    10/2010
        +---------------+---------------+---------------+---------------+---------------+------*/
        private void PublishSymbolsForPrintSetItem(ref ECContext context, string symbolSetName, IPrintSetItem printSetItem)
            {
            // The enabler fills the list from the item. If it reports failure, no symbol is added
            // and the set is absent from the context.
            ECInstanceList instanceList = new ECInstanceList();
            if (false == PrintSetPropertyEnabler.Instance.AddPrintSetItemToECInstanceList (instanceList, printSetItem))
                return;

            // The whole list becomes one symbol named after the set, so expressions reach the
            // item's properties through that set name.
            InstanceListSymbol symbolList = new InstanceListSymbol (symbolSetName, instanceList);
            context.AddSymbol (symbolList);
            }

        /*------------------------------------------------------------------------------**//**
        * @bsimethod                                                    10/2010
        +---------------+---------------+---------------+---------------+---------------+------*/
        public void SymbolUsageComplete(StringCollection requiredSymbolSets)
            {
            }

        /*------------------------------------------------------------------------------**//**
        * @bsimethod                                                    10/2010
        +---------------+---------------+---------------+---------------+---------------+------*/
        public void DocumentSymbols(XmlTextWriter writer)
            {
            // All documented symbols are wrapped in one SymbolProvider element whose name
            // attribute is the file name of the assembly containing this code.
            writer.WriteStartElement ("SymbolProvider");
            writer.WriteAttributeString ("name", Path.GetFileName(Assembly.GetExecutingAssembly().Location));

            // Print set symbols are written before print definition symbols.
            DocumentPrintSetSymbols (writer);
            DocumentPrintDefinitionSymbols (writer);

            writer.WriteEndElement();
            }

        private void DocumentPrintSetSymbols(XmlTextWriter writer)
            {
            // These names and types are fixed here and are not read from the instances that
            // PublishSymbols builds.
            DocumentPrintSetSymbol (writer, s_PrintSetSet, "Name", s_SystemStringType);
            DocumentPrintSetSymbol (writer, s_PrintSetSet, "PrinterConfigurationFile", s_SystemStringType);
            DocumentPrintSetSymbol (writer, s_PrintSetSet, "PrintFileExtension", s_SystemStringType);
            DocumentPrintSetSymbol (writer, s_PrintSetSet, "SystemPrinterName", s_SystemStringType);
            DocumentPrintSetSymbol (writer, s_PrintSetSet, "PrintDefCount", s_SystemInt32Type);
            DocumentPrintSetSymbol (writer, s_PrintSetSet, "PrintDefCountR", s_SystemInt32Type);
            }

        private void DocumentPrintDefinitionSymbols(XmlTextWriter writer)
            {
            // Both sets document a Name symbol; the two entries differ only by their Set element.
            DocumentPrintSetSymbol (writer, s_PrintDefinitionSet, "Name", s_SystemStringType);
            DocumentPrintSetSymbol (writer, s_PrintDefinitionSet, "FolderPrintDefNumber", s_SystemInt32Type);
            DocumentPrintSetSymbol (writer, s_PrintDefinitionSet, "FolderPrintDefCount", s_SystemInt32Type);
            DocumentPrintSetSymbol (writer, s_PrintDefinitionSet, "FolderPrintDefCountR", s_SystemInt32Type);
            DocumentPrintSetSymbol (writer, s_PrintDefinitionSet, "ParentFolderName", s_SystemStringType);
            DocumentPrintSetSymbol (writer, s_PrintDefinitionSet, "Sequence", s_SystemInt32Type);
            DocumentPrintSetSymbol (writer, s_PrintDefinitionSet, "SetPrintDefNumber", s_SystemInt32Type);
            DocumentPrintSetSymbol (writer, s_PrintDefinitionSet, "UserWorkspace", s_SystemStringType);
            DocumentPrintSetSymbol (writer, s_PrintDefinitionSet, "ProjectWorkspace", s_SystemStringType);
            DocumentPrintSetSymbol (writer, s_PrintDefinitionSet, "SourceFile", s_SystemStringType);
            DocumentPrintSetSymbol (writer, s_PrintDefinitionSet, "MasterModelName", s_SystemStringType);
            DocumentPrintSetSymbol (writer, s_PrintDefinitionSet, "SheetName", s_SystemStringType);
            DocumentPrintSetSymbol (writer, s_PrintDefinitionSet, "SheetNumber", s_SystemInt32Type);
            DocumentPrintSetSymbol (writer, s_PrintDefinitionSet, "DesignAreaMode", s_SystemStringType);
            DocumentPrintSetSymbol (writer, s_PrintDefinitionSet, "Units", s_SystemStringType);
            DocumentPrintSetSymbol (writer, s_PrintDefinitionSet, "FormName", s_SystemStringType);
            DocumentPrintSetSymbol (writer, s_PrintDefinitionSet, "ScaleMU", s_SystemDoubleType);
            DocumentPrintSetSymbol (writer, s_PrintDefinitionSet, "ScalePU", s_SystemDoubleType);
            DocumentPrintSetSymbol (writer, s_PrintDefinitionSet, "SizeX", s_SystemDoubleType);
            DocumentPrintSetSymbol (writer, s_PrintDefinitionSet, "SizeY", s_SystemDoubleType);
            DocumentPrintSetSymbol (writer, s_PrintDefinitionSet, "OriginX", s_SystemDoubleType);
            DocumentPrintSetSymbol (writer, s_PrintDefinitionSet, "OriginY", s_SystemDoubleType);
            DocumentPrintSetSymbol (writer, s_PrintDefinitionSet, "RotationDeg", s_SystemDoubleType);
            DocumentPrintSetSymbol (writer, s_PrintDefinitionSet, "IsMirrorAboutX", s_SystemBooleanType);
            DocumentPrintSetSymbol (writer, s_PrintDefinitionSet, "IsMirrorAboutY", s_SystemBooleanType);
            DocumentPrintSetSymbol (writer, s_PrintDefinitionSet, "IsRasterized", s_SystemBooleanType);
            DocumentPrintSetSymbol (writer, s_PrintDefinitionSet, "PenTableFile", s_SystemStringType);
            DocumentPrintSetSymbol (writer, s_PrintDefinitionSet, "DesignScriptFile", s_SystemStringType);
            DocumentPrintSetSymbol (writer, s_PrintDefinitionSet, "DgnRevision", s_SystemStringType);
            }

        private void DocumentPrintSetSymbol(XmlTextWriter writer, string set, string symbolName, string returnType)
            {
            // Writes one entry as a Symbol element with Set, Name, Returns and Description
            // children, and serves both symbol sets. Example: (writer, "PrintSet",
            // "PrintDefCount", "System.Int32") yields Set PrintSet, Name PrintDefCount and Returns
            // System.Int32.
            writer.WriteStartElement ("Symbol");

            writer.WriteStartElement ("Set");
            writer.WriteString (set);
            writer.WriteEndElement();

            writer.WriteStartElement ("Name");
            writer.WriteString (symbolName);
            writer.WriteEndElement();

            writer.WriteStartElement ("Returns");
            writer.WriteString (returnType);
            writer.WriteEndElement();

            writer.WriteStartElement ("Description");
            // The description text comes from PrintFoundationResources, looked up by set and
            // symbol name together.
            writer.WriteString (PrintFoundationResources.GetSymbolDescription (set, symbolName));
            writer.WriteEndElement();

            writer.WriteEndElement();
            }
        }
    }

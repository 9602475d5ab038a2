/*
 * Publishes topoGRAPH boolean symbols to the ECObjects expression evaluator. Register stores one
 * provider in the static field and adds it to the symbol manager. UnRegister removes that provider
 * by Name, so it must run after Register. When the evaluator requests symbols, PublishSymbols adds
 * a topoGRAPH namespace that maps symbol names to the static methods at the end of the class.
 * DocumentSymbols writes an XML description of the same seven names.
 */
using System;
using System.Collections.Specialized;
using System.Xml;
using System.Reflection;
using System.IO;

using Bentley.ECObjects.Expressions;
using Bentley.MicroStation.InteropServices;

namespace Bentley.topoGRAPH.Core
{
    // SymbolProvider is responsible for the return of expression values.
    // SymbolProvider will also SetupExpressionSymbol for publishing new symbols to ExpressionEvaluator.
    // This will affect whether a menu item is active/inactive.
    class TGSymbolProvider : IECSymbolProvider
    {
        /// <summary>
        /// Set once in the constructor, this is the key that UnRegister uses to remove the
        /// provider.
        /// </summary>
        string _name;
        /// <summary>
        /// Holds the instance added by Register so that UnRegister can read its Name; it is null
        /// before Register runs and after UnRegister runs.
        /// </summary>
        public static TGSymbolProvider _SymbolProvider;

        #region Constructor, methods needed to be implemented for Symbol Provider interface.

        public TGSymbolProvider()
        {
            _name = "topoGRAPH.SymbolProvider";
        }

        public virtual string Name
        {
            get { return _name; }
        }

        public virtual void DocumentSymbols(XmlTextWriter writer)
        {
            System.Reflection.Assembly thisExe;
            // Only the file-name part of the assembly location is written, not the full path.
            thisExe = System.Reflection.Assembly.GetExecutingAssembly();

            writer.WriteStartElement("SymbolProvider");
            writer.WriteAttributeString("name", System.IO.Path.GetFileName(thisExe.Location));

            // The Symbol entries must be written inside the SymbolProvider element, so this call
            // has to come before WriteEndElement.
            DocumenttopoGRAPHSymbols(writer);

            writer.WriteEndElement();
        }

        public virtual void PublishSymbols(ref ECContext context, object asset_in, StringCollection contextStrings)
        {
            // If there are no contexts, or the context is ours, return our stuff.
            if (contextStrings == null || contextStrings.Contains("topoGRAPH"))
            {
                // Only a null collection counts as having no contexts; an empty, non-null
                // collection fails the Contains check, so it publishes nothing.
                PublishtopoGRAPHGlobals(ref context);
            }
        }


        /// <summary>
        /// There is nothing to release after the symbols are used.
        /// </summary>
        public virtual void SymbolUsageComplete(StringCollection contextStrings)
        {
        }
        #endregion
        #region Helper methods.
        // These methods publish a list of all symbols provided by symbol provider.
        public virtual void DocumenttopoGRAPHSymbols(XmlTextWriter writer)
        {
            // Each Symbol element records its set, name, return type and description. The seven
            // names here match those added in PublishtopoGRAPHGlobals, so a new symbol needs an
            // entry in both methods.
            writer.WriteStartElement("Symbol");
            writer.WriteElementString("Set", "topoGRAPH");
            writer.WriteElementString("Name", "HasValidTwoLineSelection");
            writer.WriteElementString("Returns", "Boolean");
            writer.WriteElementString("Description", "Returns whether or not topoGRAPH has the appropriate seletion to run some commands.");
            writer.WriteEndElement(); // Symbol.
            writer.WriteStartElement("Symbol");
            writer.WriteElementString("Set", "topoGRAPH");
            writer.WriteElementString("Name", "ToggleFreeElement");
            writer.WriteElementString("Returns", "Boolean");
            writer.WriteElementString("Description", "Returns whether or not to show the check mark next to the free element command.");
            writer.WriteEndElement();
            writer.WriteStartElement("Symbol");
            writer.WriteElementString("Set", "topoGRAPH");
            writer.WriteElementString("Name", "HasProjectLicense");
            writer.WriteElementString("Returns", "Boolean");
            writer.WriteElementString("Description", "Returns whether or not the current license is for topoGRAPH Project.");
            writer.WriteEndElement();
            writer.WriteStartElement("Symbol");
            writer.WriteElementString("Set", "topoGRAPH");
            writer.WriteElementString("Name", "ToggleJoinPoints");
            writer.WriteElementString("Returns", "Boolean");
            writer.WriteElementString("Description", "Returns whether or not to show the check mark next to the join points command.");
            writer.WriteEndElement();
            writer.WriteStartElement("Symbol");
            writer.WriteElementString("Set", "topoGRAPH");
            writer.WriteElementString("Name", "LiteralFalse");
            writer.WriteElementString("Returns", "Boolean");
            writer.WriteElementString("Description", "Returns false");
            writer.WriteEndElement();
            writer.WriteStartElement("Symbol");
            writer.WriteElementString("Set", "topoGRAPH");
            writer.WriteElementString("Name", "IsTgLicenseOK");
            writer.WriteElementString("Returns", "Boolean");
            writer.WriteElementString("Description", "Returns if the trial period has expired");
            writer.WriteEndElement();
            writer.WriteStartElement("Symbol");
            writer.WriteElementString("Set", "topoGRAPH");
            writer.WriteElementString("Name", "IsDesignModel");
            writer.WriteElementString("Returns", "Boolean");
            writer.WriteElementString("Description", "Returns if model is design");
            writer.WriteEndElement();
        }

        public virtual void PublishtopoGRAPHGlobals(ref ECContext context)
        {
            // The symbols go into a child context wrapped in a NamespaceSymbol, so they sit under
            // topoGRAPH in the caller's context instead of among its top-level entries.
            ECContext topoGRAPHContext = new ECContext();

            NamespaceSymbol newNamespace = new NamespaceSymbol("topoGRAPH", topoGRAPHContext);
            context.AddSymbol(newNamespace);

            // Each StaticMethodSymbol binds a symbol name to a static method name on this type,
            // and the two names can differ: HasValidTwoLineSelection maps to
            // ValidTwoLineSelection.
            TypeIdentifier selfType = new TypeIdentifier(this.GetType());
		    
            topoGRAPHContext.AddSymbol(new StaticMethodSymbol("HasValidTwoLineSelection", selfType, "ValidTwoLineSelection"));
            topoGRAPHContext.AddSymbol(new StaticMethodSymbol("ToggleFreeElement", selfType, "ToggleFreeElement"));
            topoGRAPHContext.AddSymbol(new StaticMethodSymbol("HasProjectLicense", selfType, "HasProjectLicense"));
            topoGRAPHContext.AddSymbol(new StaticMethodSymbol("ToggleJoinPoints", selfType, "ToggleJoinPoints"));
            topoGRAPHContext.AddSymbol(new StaticMethodSymbol("LiteralFalse", selfType, "LiteralFalse"));
            topoGRAPHContext.AddSymbol(new StaticMethodSymbol("IsTgLicenseOK", selfType, "IsTgLicenseOK"));
            topoGRAPHContext.AddSymbol(new StaticMethodSymbol("IsDesignModel", selfType, "IsDesignModel"));
        }
		#endregion

		#region Register/UnRegister content.
		public static void Register()
		{
			// Each call creates a new provider and overwrites the field.
			_SymbolProvider = new TGSymbolProvider();
			ExpressionEvaluator.SymbolManager.AddSymbolsProvider(_SymbolProvider);
		}

		public static void UnRegister()
		{
			// The provider is removed by name, so _SymbolProvider must be non-null here.
			ExpressionEvaluator.SymbolManager.RemoveSymbolsProvider(_SymbolProvider.Name);
			_SymbolProvider = null;
		}
		#endregion

		#region Symbols

		public static bool ValidTwoLineSelection()
        {
            // This always returns false, so any expression that uses HasValidTwoLineSelection gets
            // false.
            return false;            
        }

        public static bool ToggleFreeElement()
        {
            // The toggle state is read from the application instance on each call, so the value
            // reflects the current state, not a value cached at publish time.
            return (TGApplicationBase.GetInstanceAs<TGApplicationBase>()).MenuItemToggleManager.FreeElement;
        }

        public static bool HasProjectLicense()
        {
            // Reads the licensing proxy's Project-license flag.
            return TGLicensingProxy.IsProjectLicense;
        }

        public static bool ToggleJoinPoints()
        {
            return (TGApplicationBase.GetInstanceAs<TGApplicationBase>()).MenuItemToggleManager.JoinPoints;
        }

        public static bool LiteralFalse()
        {
            return false;
        }

        public static bool IsTgLicenseOK()
        {
            // This inverts the proxy flag, so it is true while the trial has not expired.
            return !TGLicensingProxy.IsTgTrialExpired;
        }

        public static bool IsDesignModel()
        {
            // This is true only when the active model is a normal model; any other model type
            // gives false.
            return Utilities.ComApp.ActiveModelReference.Type == Bentley.Interop.MicroStationDGN.MsdModelType.msdModelTypeNormal;
        }
        #endregion
    }
}

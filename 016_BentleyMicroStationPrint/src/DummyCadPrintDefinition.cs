namespace Bentley.MicroStation.Print
    {
    using System;
    using Bentley.Print;
    using Bentley.ECObjects.Lightweight;
    using Bentley.ECObjects.Schema; 
    using Bentley.ECObjects.UI;

/// <summary>
/// Specialized CAD PrintDefinition instance used as a place holder in a print in the response
/// in order to mimic a CAD PrintDefinition. The DCD is responsible for
/// filling in the actual values for Sheet and ModelName. The DCD needs all
/// PrintDefinitions to respond with just about any property to configure the
/// UI the way the user is expecting.
/// </summary>
public sealed class DummyCadPrintDefinition : PrintDefinition
{
    private string m_masterModelName;
    private string m_sheetName;

    /// <summary>
    /// Initializes a new instance of the DummyCadPrintDefinition class.
    /// </summary>
    /// <param name="printSet">Owner print set.</param>
    public DummyCadPrintDefinition(IPrintSet printSet)
        : base(printSet)
        {
        // The bracketed text is placeholder text shown until real values are filled in.
        m_name = "[PrintDefinitionName]";
        m_masterModelName = "[ModelName]";
        m_sheetName = "[SheetName]";
        }

    /// <summary>
    ///  Initializes a new PrintDefinition from the specified source file.
    /// </summary>
    /// <remarks>
    ///  Defers to the base PrintDefinition initialization.
    /// </remarks>
    /// <param name="sourceFspec">The source file spec.</param>
    /// <param name="settings">The import settings.</param>
    /// <returns>true if the PrintDefinition is successfully initialized.</returns>
    public override bool InitializePrintDefinition(FileSpec sourceFspec, IPrintStyle settings)
        {
        if (!base.InitializePrintDefinition(sourceFspec, settings))
            {
            return false;
            }
        return true;
        }

    /// <summary>
    /// Retrieves the value of the property with the specified AccessString.
    /// </summary>
    /// <param name="accessString">Property AccessString.</param>
    /// <returns>Property value.</returns>
    public override object GetPropertyValue(string accessString)
        {
        // Base properties take priority. These two fields are returned only when the base has no
        // non-null value for the access string.
        object propertyValue = base.GetPropertyValue(accessString);
        if (propertyValue != null)
            return propertyValue;

        // The access strings match the property names declared in DummyCadPrintDefinitionLwClass.
        if ("MasterModelName" == accessString)
            return this.m_masterModelName;
        else if ("SheetName" == accessString)
            return this.m_sheetName;

        return null;
        }

    /// <summary>
    /// Sets the value of the property with the specified AccessString.
    /// </summary>
    /// <remarks>
    /// This is dummy implementation that does not actually change values.
    /// </remarks>
    /// <param name="accessString">Property AccessString.</param>
    /// <param name="propertyValue">New property value.</param>
    /// <returns>True if success.</returns>
    public override bool SetPropertyValue(string accessString, object propertyValue)
        {
        // Only base properties can be changed through this method. MasterModelName and SheetName
        // change only through their C# setters.
        if (base.SetPropertyValue (accessString, propertyValue))
            return true;

        return false;
        }

    /// <summary>
    /// Gets the type of this PrintDefinition.
    /// </summary>
    public override PrintDefinitionType PrintDefinitionType
        {
            // This reports CadPlaceHolder, while the lightweight class is named
            // CadPrintDefinition, so the type is told apart by this value, not by the class name.
            get { return PrintDefinitionType.CadPlaceHolder; }
        }

    /// <summary>
    /// Gets or sets the Master Model Name source data member. This place holder class has no concept
    /// of model name so the value is just stored.
    /// </summary>
    public string MasterModelName
        {
        get
            {
            return this.m_masterModelName;
            }

        set
            {
            this.m_masterModelName = value;
            }
        }

    /// <summary>
    /// Gets or sets the Sheet Name source data member. This place holder class has no concept
    /// of model name so the value is just stored.
    /// </summary>
    public string SheetName
        {
        get
            {
            return this.m_sheetName;
            }

        set
            {
            this.m_sheetName = value;
            }
        }

    /// <summary>
    /// Create a copy of this PrintDefinition.
    /// </summary>
    /// <param name="generateUniqueKey">Do you want a new Unique key? </param>
    /// <returns>New PrintDefinition. </returns>
    public new IPrintSetItem Copy(bool generateUniqueKey)
        {
        // The cast assumes base.Copy creates an instance of the runtime type. Because this method
        // is declared with new, calls through a base-typed reference skip it.
        DummyCadPrintDefinition printDefinition = (DummyCadPrintDefinition)base.Copy(generateUniqueKey);

        if (printDefinition == null)
            return null;

        return printDefinition;
        }

    #region Close Method

    /// <summary>
    /// A PrintDefinition releases non-DGN host items it is using rather than waiting
    /// for it's destruction.
    /// </summary>
    public override void Close()
        {
        // Nothing to do.
        }
    #endregion

    #region BeginDeserialize
    /// <summary>
    /// Setup DataDescriptors
    /// </summary>
    public override void BeginDeserialize()
    {
        base.BeginDeserialize();
    }
    #endregion

    #region EndDeserialize
    /// <summary>
    /// Post-deserialization.
    /// </summary>
    /// <returns>true if successful.</returns>
    public override bool EndDeserialize()
    {
        return base.EndDeserialize();
    }
    #endregion

    #region GetSourceFileSearchPath

    /// <summary>
    /// Used when a missing Referenced File needs to be found.
    /// </summary>
    /// <returns>string containing CAD related file search paths.</returns>
    public override string GetSourceFileSearchPath()
        {
        return CadPrintDefinition.GetCadFileSearchPath();
        }
    #endregion

    #region IsValidSourceFile

    /// <summary>
    /// Checks if the the passed-in source file is useable by a CAD PrintDefinition of this type.
    ///
    /// Note: This does not preclude a CAD PrintDefinition of some other type from claiming the Spec.
    /// </summary>
    /// <param name="sourceFspec">FileSpec of desired source file.</param>
    /// <returns>True if the source file is valid for a CAD PrintDefinition.</returns>
    public override bool IsValidSourceFile(FileSpec sourceFspec)
        {
        // The check goes through the Query factory, which forwards to the CAD check. It does not
        // depend on variable definition mode.
        return QueryPrintDefinitionFactory.IsValidSourceFile(this.PrintSet, sourceFspec);
        }
    #endregion

    #region FindSourceHfs

    /// <summary>
    /// Checks to see if the caller passed in a FileSpec and this PrintDefinition has WildCard Logic.
    /// If so, then find that file in the PrintSet search path and return the converted Host FileSpec.
    /// </summary>
    /// <param name="sourceFspec">FileSpec of the source file to find in PrintDefinition search path.</param>
    /// <returns>true if found, sourceFspec contains HostFileSpec.</returns>
    public override bool FindSourceHfs(FileSpec sourceFspec)
        {
        return CadPrintDefinition.FindSourceHfs(sourceFspec, this.InternalPrintSet);
        }
    #endregion

    #region SourceFileExists
    /// <summary>
    /// Simply resolves to HostFileSpec and returns.
    /// </summary>
    /// <param name="ufs">Path to resolve.</param>
    /// <returns>True if the file exists, otherwise false.</returns>
    public override bool SourceFileExists(string ufs)
        {
        // The FileSpec is built from the string and passed to FindSourceHfs, so existence here
        // means the file can be resolved on the search path.
        FileSpec hostFileSpec = new FileSpec(ufs);
        return CadPrintDefinition.FindSourceHfs(hostFileSpec, this.InternalPrintSet);
        }
    #endregion

    #region ApplyPrintStyle

    /// <summary>
    /// Updates the appropriate settings.
    /// </summary>
    /// <param name="printStyle">Print style to apply.</param>
    /// <returns>True if successful.</returns>
    public override bool ApplyPrintStyle(IPrintStyle printStyle)
    {
        // Always returns false. Applying a print style never succeeds on this placeholder.
        return false;
    }
    #endregion

    #region UpdateFromSource

    /// <summary>
    /// Imports overridden settings from associated source file and
    /// initializes print components from scratch.
    /// </summary>
    /// <param name="updateParams">UpdateFromSourceParams</param>
    public override void UpdateFromSource(UpdateFromSourceParams updateParams)
        {
        return;
        }

    #endregion

    #region UpdatePostPrinterChange
    /// <summary>
    /// Update after changing printers.
    /// </summary>
    /// <param name="propertyName">Old PrintDevice's Attribute name.</param>
    /// <param name="preserveLayout">Preserve layout between printers or not.</param>
    public override void UpdatePostPrinterChange(string propertyName, bool preserveLayout)
    {
    }
    #endregion

    #region ReassignPrintSet

    /// <summary>
    /// Reassign this PrintDefinition to a new PrintSet.
    /// </summary>
    /// <param name="printSet">Reassignment PrintSet.</param>
    /// <returns>true</returns>
    public override bool ReassignPrintSet(IPrintSet printSet)
    {
        // Only the field is reassigned, and the cast throws if printSet is not an
        // IInternalPrintSet.
        m_printSet = (IInternalPrintSet)printSet;
        return true;
    }
    #endregion

    #region ResolveHostFileSpecs

    /// <summary>
    /// Resolves Referenced File + Source FileSpec to HostFileSpec, and Printer File name to HostFileSpec.
    /// </summary>
    /// <returns>True if successful</returns>
    public override bool ResolveHostFileSpecs()
    {
        // There is no source file spec on this type of print def
        return false;
    }
    #endregion
    }//end of DummyCadPrintDefinition class
}//end of Bentley.MicroStation.Print namespace

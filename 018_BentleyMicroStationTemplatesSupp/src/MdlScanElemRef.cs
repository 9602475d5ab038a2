namespace Bentley.MicroStation.Templates.Support
    {
    /// <summary>
    /// The unmanaged code callback delegate for element reference scanning
    /// </summary>
    internal unsafe delegate int MdlScanElemRefDelegateUnsafe(IElementRef* elementRefIn, void* callbackArg, global::scanCriteria* scP);
    }

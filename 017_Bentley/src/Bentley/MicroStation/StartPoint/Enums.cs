namespace Bentley.MicroStation.StartPoint
{
    //Enum identifying the in memory history of user selections
    public enum eSavedHistory
    {
        Filename = 0,
        Filter = 1,
        Directory = 2
    };
    
    //Enum identifying a scope of a file such as project wise/..     
    public enum eFileScope
    {
        Local = 0,
        SharePoint = 1,
        ProjectWise = 2
    };

    public enum eDocStatus   //Enum identifying state of a document
    {
        DOCSTATUS_Unknown = 0,
        DOCSTATUS_LocalFileModified = 1,
        DOCSTATUS_LocalFileNotModified = 2,
        DOCSTATUS_LocalFileAppliedAlready = 3,
        DOCSTATUS_LocalFileOutDate = 4,
        DOCSTATUS_ServerFileMissing = 5,
        DOCSTATUS_LocalFileMissing = 6,
        DOCSTATUS_LocalServerFileMissing = 7
    };

    public enum eOrganizerEventTrigger
    {
        SessionFileManager = 0,
        FileClose = 1,
        RasterDetachMultiple = 2,
        SingleFileCheckIn = 3,
        MultipleFilesCheckIn = 4,
        ReferenceFileCheckIn = 5,
        NewFile = 6,
        OpenFile = 7,
        SaveAs = 8,
        SaveCopyAs = 9
    };
    
    public enum eRedLineInterfaceInfo
    {
        REDLINE = 0,
        VIEWONLY = 1
    };
    
    public enum eSPDefaultFileInfo // Enum identifying historical values in the registry at the user level
    {
        Signature = 0,
        Version = 1,
        Filename = 2,
        Filter = 3,
        Directory = 4,
        MRU = 5
    };
    
    public enum eCheckinOpt
    {
        UNKNOWN = 0,
        SHOWN_SFM = 1,
        NOSFM_CHECKIN = 2,
        NOSFM_DONTCHECKIN = 3,
        NOSFM_DONTCHECKIN_FREE = 4
    };

    public enum eFileOpenPreprocess // value returned from FileManager::FileOpenPreprocessReturn
    {
        Ignored = 0,
        Handled = 1,
        Canceled = 2,
        Created = 3
    };
    
    public enum eFileOpenPostProcess // value returned from FileManager::FileOpenPostprocessReturn
    {
        Abort = 3,
        Continue = 1,
        Replace = 2
    };

    public enum eRasterCheckOutMode
    {
        CopyOutReferences = 0,
        CheckOutReferences = 1
    }; 

    public enum eIntegratedMode
    {
        LocalFileSystem = 0,
        SharePoint = 1
    };

    public enum FilePutMode
    {
        Free = 1,
        UpdateServerCopy = 2,
        Put = 3
    };

    public enum FileGetMode
    {
        CopyOut = 1,
        MarkCheckOut = 2,
        CheckOut = 3
    };

    public enum eDialogType // Enum identifying  various types of dialogs used
    {
        Create = 0,
        CreateFromSeed = 1,
        Open = 2,
        SaveAs = 3
    };

    public enum AcadVersion
    {
        AutoCAD02 = 0,
        AutoCAD04 = 1,
        AutoCAD07 = 2
    };

    public enum eSpecialDefaultIds 
    {
        defId_DEFDGNFILE_ID = -101,   //DEFAULT DGNFILE ID 
        defId_SP_SPECIALID = -991
    };
}

public enum eCheckInOption
{
    Default = 0,
    CheckIn = 1,
    LeaveCheckedOut = 2,
    UndoCheckOut = 3,
    UpdateServerCopy = 4
};

public enum eCheckInType
{
    Default = 0,
    MinorCheckIn = 1,
    MajorCheckIn = 2,
    Overwrite = 3
};

//Enum identifying the sp managed document server version
public enum eServerVersionType
{
    SHAREPOINT2003 = 2,
    SHAREPOINT2007 = 3,
    SHAREPOINT2010 = 4
};

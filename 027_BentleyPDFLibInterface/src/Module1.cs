using System;
using System.Runtime.InteropServices;
using System.Text;
using Bentley.PDFLibInterface;

/// <summary>
/// Native glue of the readers: the reader program from the settings, and the DDE commands that
/// open a document or go to a bookmark in it.
/// </summary>
internal class Module1
{
    const string DdeService = "AcroviewR";
    const string DdeTopic = "control";
    const uint APPCMD_CLIENTONLY = 0x10;
    const uint CF_TEXT = 1;
    const uint XTYP_EXECUTE = 0x4050;
    const uint DdeTimeout = 10000;

    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    static extern uint DdeInitializeW(ref uint pidInst, IntPtr pfnCallback, uint afCmd, uint ulRes);

    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    static extern IntPtr DdeCreateStringHandleW(uint idInst, string psz, int iCodePage);

    [DllImport("user32.dll")]
    static extern bool DdeFreeStringHandle(uint idInst, IntPtr hsz);

    [DllImport("user32.dll")]
    static extern IntPtr DdeConnect(uint idInst, IntPtr hszService, IntPtr hszTopic, IntPtr pCC);

    [DllImport("user32.dll")]
    static extern IntPtr DdeClientTransaction(byte[] pData, uint cbData, IntPtr hConv, IntPtr hszItem, uint wFmt, uint wType, uint dwTimeout, out uint pdwResult);

    [DllImport("user32.dll")]
    static extern bool DdeDisconnect(IntPtr hConv);

    [DllImport("user32.dll")]
    static extern bool DdeUninitialize(uint idInst);

    /// <summary>
    /// Reads the reader program from MS_PDFREADER; without it the path stays null and false
    /// comes back.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AcroReader_Initialize(ref string readerPath)
    {
        string path = Environment.GetEnvironmentVariable("MS_PDFREADER");
        if (string.IsNullOrEmpty(path))
            return false;
        readerPath = path;
        return true;
    }

    internal static void AcroReaderWithDde_ShowDoc(IDocument pDocument)
    {
        SendCommand("[FileOpen(\"" + pDocument.FileName + "\")]");
    }

    /// <summary>
    /// Goes to the bookmark's named destination, else to its page (DDE pages count from 0, a
    /// page number of 0 gives the first page).
    /// </summary>
    internal static void AcroReaderWithDde_showBookMark(IBookmark pBookmark)
    {
        IAction pAction = pBookmark.Action;
        if (null == pAction)
            return;
        string fileName = pBookmark.Document.FileName;
        string strDest = pAction.NamedDestination;
        if (null != strDest)
        {
            SendCommand("[DocGoToNameDest(\"" + fileName + "\", \"" + strDest.Replace("\"", "") + "\")]");
        }
        else
        {
            SendCommand("[DocGoTo(\"" + fileName + "\", " + Math.Max(pAction.PageNumber - 1, 0) + ")]");
        }
    }

    static bool SendCommand(string command)
    {
        uint instance = 0;
        if (0 != DdeInitializeW(ref instance, IntPtr.Zero, APPCMD_CLIENTONLY, 0))
            return false;
        IntPtr service = DdeCreateStringHandleW(instance, DdeService, 0);
        IntPtr topic = DdeCreateStringHandleW(instance, DdeTopic, 0);
        IntPtr conversation = DdeConnect(instance, service, topic, IntPtr.Zero);
        bool sent = false;
        if (IntPtr.Zero != conversation)
        {
            byte[] data = Encoding.Default.GetBytes(command + "\0");
            uint result;
            sent = IntPtr.Zero != DdeClientTransaction(data, (uint)data.Length, conversation, IntPtr.Zero, CF_TEXT, XTYP_EXECUTE, DdeTimeout, out result);
            DdeDisconnect(conversation);
        }
        DdeFreeStringHandle(instance, service);
        DdeFreeStringHandle(instance, topic);
        DdeUninitialize(instance);
        return sent;
    }
}

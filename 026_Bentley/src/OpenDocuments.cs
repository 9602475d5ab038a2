/*
 * Receives document requests through COM, then starts a desktop application chosen for each
 * document on a web server. Each public entry method stores the request in instance fields and
 * decodes the location. Most of them also start the keyboard hook, and all of them hand the work
 * to a new thread running ThreadFunc, which calls OptOnDoc. OptOnDoc blocks duplicate requests
 * through a static table, logs in again while the server answers 401, and calls SelectApplication.
 * SelectApplication reads the document's properties, picks or asks for an application, builds its
 * command line and starts the process. Static registration functions write and remove the class's
 * registry keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Services;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Net;

using Microsoft.Win32;

using Bentley.FrontPageRPC;
using Bentley.Logging;

namespace Bentley
{
    /// <summary>
    /// Exposed to COM under the ProgID and class GUID in these attributes. CustomRegister reads the
    /// ProgID attribute at registration time and points a second CLSID at this GUID, so changing
    /// either attribute changes what those registry keys refer to.
    /// </summary>
    [ProgId("Bentley.OpenDocuments.3")]
    [ComVisible(true)]
    [Guid("C70D8BB8-EACE-470d-AD59-28FBEA97E43F")]
    public class OpenDocuments : IObjectSafety
    {
        /// <summary>
        /// Static lock object guarding the check-and-insert on m_selectFormTable, so two threads in
        /// the process cannot both claim the same action and location, even from different
        /// instances.
        /// </summary>
        static object mutex = new object();
        /// <summary>
        /// Maps strAction plus the decoded location to an ApplicationSelectForm once one exists, or
        /// to a bare object placeholder while OptOnDoc is still contacting the server. For example,
        /// an edit request uses the key "Edit" followed by the location. OptOnDoc removes the entry
        /// when it finishes.
        /// </summary>
        static Hashtable m_selectFormTable = new Hashtable();
        static StringDictionary parameters = new StringDictionary();

        /// <summary>
        /// Flag values reported by GetInterfaceSafetyOptions; they are combined with bitwise OR,
        /// giving 3.
        /// </summary>
        private const int INTERFACESAFE_FOR_UNTRUSTED_CALLER = 0x00000001;
        private const int INTERFACESAFE_FOR_UNTRUSTED_DATA = 0x00000002;
        /// <summary>
        /// Upper bound on the URL-decoded length of a document location; OptOnDoc rejects longer
        /// locations with a localized error before any server access.
        /// </summary>
        private const int MAXFILELENGTH = 256;
        private const int S_OK = 0;
        /// <summary>
        /// Name of the document property whose trimmed value is passed to ApplicationSelectForm as
        /// the default application.
        /// </summary>
        const string DEFAPPLICATION = "DefaultApplication";
        /// <summary>
        /// Keys into Resources.LocalizedStrings, not display text; the internal ones are also
        /// reachable from other classes in the assembly.
        /// </summary>
        internal const string LSID_ERRORTITLE = "ErrorTitle";
        internal const string LSID_ERROR_EXCEEDMAXLENGTH = "Error_OpenFile_ExceedMaxLength";
        private const string LSID_CHECKOUTFILEPROMPT = "CheckOutFilePrompt";
        private const string LSID_NAME = "Name";
        private const string LSID_FROM = "From";
        // Logger
        ILogger logger;
        /// <summary>
        /// Created once in the constructor and reused by every request on this instance. sfsvr
        /// supplies the settings path, saved choices and debugger settings. ext provides the
        /// extension hooks that run before the dialog appears and while the command line is built.
        /// </summary>
        SettingFileService sfsvr;
        ExtensionService ext;
        /// <summary>
        /// Application chosen for the current request. SelectApplication fills it from saved
        /// settings or from the selection form, and ThreadFunc clears it at the end so the next
        /// request does not inherit it.
        /// </summary>
        ApplicationStartInfo applStartInfo;
        /// <summary>
        /// Keyboard hook whose KeyPress event feeds MyKeyPress; most entry methods start it, and
        /// ThreadFunc stops it only when bPress is true.
        /// </summary>
        UserActivityHook actHook;

        /// <summary>
        /// Per-request state: the public entry methods write it on the caller's thread and
        /// ThreadFunc reads it on the worker thread. Each new call overwrites the values left by
        /// the previous one.
        /// </summary>
        private string bstrDocumentLocation;
        private string bstrEncodedLocation;
        private string bstrSeedLocation;
        private string bstrDefaultSaveLocation;
        private object pdisp;
        private string varProgID;
        /// <summary>
        /// When true, saved application settings are ignored and the selection form is always used.
        /// CreateNewDocument2, EditDocument2With or a 'q' key press set it, and ThreadFunc resets
        /// it to false.
        /// </summary>
        private bool bPress;

        /// <summary>
        /// Reports both safety flags as supported and enabled for every interface ID, ignoring
        /// riid, and always returns S_OK.
        /// </summary>
        int IObjectSafety.GetInterfaceSafetyOptions(ref Guid riid, out int pdwSupportedOptions, out int pdwEnabledOptions)
        {
            pdwSupportedOptions = INTERFACESAFE_FOR_UNTRUSTED_CALLER | INTERFACESAFE_FOR_UNTRUSTED_DATA;
            pdwEnabledOptions = INTERFACESAFE_FOR_UNTRUSTED_CALLER | INTERFACESAFE_FOR_UNTRUSTED_DATA;
            return S_OK;
        }

        /// <summary>
        /// Accepts any mask and options and returns S_OK, so a later GetInterfaceSafetyOptions call
        /// still reports both flags.
        /// </summary>
        int IObjectSafety.SetInterfaceSafetyOptions(ref Guid riid, int dwOptionSetMask, int dwEnabledOptions)
        {
            // Nothing is intended to be done here
            return S_OK;
        }

        /// <summary>
        /// Action of the current request; it defaults to View and, through strAction, is also the
        /// prefix of the duplicate-request key.
        /// </summary>
        private Action action = Action.View;

        /// <summary>
        /// Default constructor
        /// </summary>
        public OpenDocuments()
        {
            // Sets up logging, the two services and the keyboard hook handler. The hook is not
            // started here but by the entry methods. A failure is shown in a message box and
            // logged rather than thrown to the COM caller.
            try
            {
                // Setup logger
                LoggerConfig.registerLogInterface(new Bentley.Logging.Provider.Log4netProvider(SettingFileService.LogFilePath));
                this.logger = LoggerFactory.createLogger("Bentley.OpenDocuments");
                this.logger.trace("OpenDocuments control launched...");

                this.sfsvr = new SettingFileService();
                this.ext = new ExtensionService();

                // bPress starts false, so a request uses saved settings unless its entry method or
                // a 'q' press sets the flag.
                bPress = false;
                this.actHook = new UserActivityHook();
                // Subscribing does not start the hook; actHook.Start in the entry methods is what
                // begins delivering key presses to MyKeyPress.
                actHook.KeyPress += new KeyPressEventHandler(MyKeyPress);                
            }

            catch (Exception e)
            {
                MessageBox.Show(e.Message, Resources.LocalizedStrings.GetString(LSID_ERRORTITLE),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Report the error to the log
                this.logger.error(e.ToString());
            }
        }

        /// <summary>
        /// Thread function for OnBeforeOpenDocument
        /// </summary>
        void ThreadFunc()
        {
            Thread.Sleep(10); // It will not go into a wrong State.

            // Runs one request: stops the hook if bPress is already true, then calls OptOnDoc.
            // Exceptions that escape OptOnDoc land here as a message box and a log entry, such as
            // SelectApplication failures that are not web errors.
            try
            {
                // MyKeyPress can only set bPress to true, so once it is true the hook has nothing
                // more to change and is stopped; when bPress is false the hook keeps running.
                if (bPress == true)
                {
                    actHook.Stop();
                }

                // The fields are passed as arguments, so OptOnDoc logs and checks their values as
                // of this moment. SelectApplication still reads action, bPress, bstrSeedLocation
                // and applStartInfo directly from the fields.
                if (this.OptOnDoc(this.action, this.pdisp, this.bstrDocumentLocation, this.bstrSeedLocation, this.bstrDefaultSaveLocation, varProgID, bPress) == true)
                {
                    this.logger.debug(this.action.ToString() + " " + bstrDocumentLocation + " ended at " + DateTime.Now);
                }
            }

            catch (Exception e)
            {
                MessageBox.Show(e.Message, Resources.LocalizedStrings.GetString(LSID_ERRORTITLE),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Report the error to the log
                this.logger.error(e.ToString());
            }

            // Reset after every request, whether it succeeded or failed, so the next entry method
            // starts with bPress false unless it sets the flag again.
            bPress = false;

            applStartInfo = null;
        }

        public bool CreateNewDocument(string bstrTemplateLocation, string bstrDefaultSaveLocation)
        {
            this.logger.trace(" === CreateNewDocument ===");
            this.logger.trace(string.Format("  bstrTemplateLocation   :{0}", bstrTemplateLocation));
            this.logger.trace(string.Format("  bstrDefaultSaveLocation:{0}", bstrDefaultSaveLocation));

            return true;
        }
        /// <summary>
        /// Starts a New action, using the template location as the document location and recording
        /// the decoded default save location, which DefaultSaveLocation exposes. The result is
        /// always true because the work runs on the worker thread. A failure here is shown in a
        /// message box instead, including a null pdisp whose ToString throws.
        /// </summary>
        public bool CreateNewDocument2(object pdisp, string bstrTemplateLocation, string bstrDefaultSaveLocation)
        {
            try
            {
                this.logger.trace(" === CreateNewDocument2 ===");
                this.logger.trace(string.Format("  pdisp                  :{0}", pdisp.ToString()));
                this.logger.trace(string.Format("  bstrTemplateLocation   :{0}", bstrTemplateLocation));
                this.logger.trace(string.Format("  bstrDefaultSaveLocation   :{0}", bstrDefaultSaveLocation));

                this.actHook.Start();

                this.action = Action.New;
                this.pdisp = pdisp;
                this.bstrEncodedLocation = bstrTemplateLocation;
                this.bstrDocumentLocation = Decode(bstrTemplateLocation);
                // The seed location is empty in every entry method shown, and it is still passed
                // to the extension hooks in SelectApplication.
                this.bstrSeedLocation = "";
                this.bstrDefaultSaveLocation = Decode(bstrDefaultSaveLocation);
                this.varProgID = "";

                // Forces the selection form for new documents: saved settings are skipped and the
                // single-entry shortcut in SelectApplication is disabled.
                this.bPress = true;
                
                // The worker thread lets this COM call return at once. Every field above must be
                // set before Start because ThreadFunc reads them.
                Thread test = new Thread(new ThreadStart(ThreadFunc));
                test.Start();
            }

            catch (Exception e)
            {
                MessageBox.Show(e.Message, Resources.LocalizedStrings.GetString(LSID_ERRORTITLE),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Report the error to the log
                this.logger.error(e.ToString());
            }

            return true;
        }

        /// <summary>
        /// Edit request without a dispatch object or ProgID. Unlike EditDocument2With it leaves
        /// bPress unchanged, so saved settings apply unless 'q' was pressed.
        /// </summary>
        public bool EditDocument(string bstrDocumentLocation)
        {
            try
            {
                this.logger.trace(" === EditDocument ===");
                this.logger.trace(string.Format("  bstrDocumentLocation   :{0}", bstrDocumentLocation));

                this.actHook.Start();

                this.action = Action.Edit;
                this.pdisp = null;
                this.bstrEncodedLocation = bstrDocumentLocation;
                this.bstrDocumentLocation = Decode(bstrDocumentLocation);
                this.bstrSeedLocation = "";
                this.bstrDefaultSaveLocation = "";
                this.varProgID = "";

                Thread test = new Thread(new ThreadStart(ThreadFunc));
                test.Start();
            }

            catch (Exception e)
            {
                MessageBox.Show(e.Message, Resources.LocalizedStrings.GetString(LSID_ERRORTITLE),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Report the error to the log
                this.logger.error(e.ToString());
            }

            return true;
        }

        /// <summary>
        /// Edit request that also records the ProgID; EditDocument3 and ViewDocument3 route their
        /// edits here. A null pdisp or varProgID makes a trace line throw, and the catch below then
        /// stops the request before the thread starts.
        /// </summary>
        public bool EditDocument2(object pdisp, string bstrDocumentLocation, string varProgID)
        {
            try
            {
                this.logger.trace(" === EditDocument2 ===");
                this.logger.trace(string.Format("  pdisp                  :{0}", pdisp.ToString()));
                this.logger.trace(string.Format("  bstrDocumentLocation   :{0}", bstrDocumentLocation));
                this.logger.trace(string.Format("  varProgID              :{0}", varProgID.ToString()));

                this.actHook.Start();

                this.action = Action.Edit;
                this.pdisp = pdisp;
                this.bstrEncodedLocation = bstrDocumentLocation;
                this.bstrDocumentLocation = Decode(bstrDocumentLocation);
                this.bstrSeedLocation = "";
                this.bstrDefaultSaveLocation = "";
                this.varProgID = varProgID;

                Thread test = new Thread(new ThreadStart(ThreadFunc));
                test.Start();
            }

            catch (Exception e)
            {
                MessageBox.Show(e.Message, Resources.LocalizedStrings.GetString(LSID_ERRORTITLE),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Report the error to the log
                this.logger.error(e.ToString());
            }

            return true;
        }

        /// <summary>
        /// Edit request that always shows the selection form by setting bPress. It accepts a null
        /// ProgID by storing an empty string, and it does not start the keyboard hook.
        /// </summary>
        public bool EditDocument2With(object pdisp, string bstrDocumentLocation, string varProgID)
        {
            try
            {
                this.logger.trace(" === EditDocument2With ===");
                this.logger.trace(string.Format("  pdisp                  :{0}", pdisp.ToString()));
                this.logger.trace(string.Format("  bstrDocumentLocation   :{0}", bstrDocumentLocation));

                if(varProgID != null)
                {
                    this.logger.trace(string.Format("  varProgID              :{0}", varProgID.ToString()));
                    this.varProgID = varProgID;
                }
                else
                {
                    this.varProgID = "";
                }

                this.action = Action.Edit;
                this.pdisp = pdisp;
                this.bstrEncodedLocation = bstrDocumentLocation;
                this.bstrDocumentLocation = Decode(bstrDocumentLocation);
                this.bstrSeedLocation = "";
                this.bstrDefaultSaveLocation = "";

                this.bPress = true;

                Thread test = new Thread(new ThreadStart(ThreadFunc));
                test.Start();
            }

            catch (Exception e)
            {
                MessageBox.Show(e.Message, Resources.LocalizedStrings.GetString(LSID_ERRORTITLE),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Report the error to the log
                this.logger.error(e.ToString());

            }

            return true;
        }

        public bool PromptedOnLastOpen()
        {
            this.logger.trace(" === PromptedOnLastOpen ===");

            return true;
        }

        public bool ViewDocument(string bstrDocumentLocation, string varProgID)
        {
            this.logger.trace(" === ViewDocument ===");
            this.logger.trace(string.Format("  bstrDocumentLocation   :{0}", bstrDocumentLocation));
            this.logger.trace(string.Format("  varProgID              :{0}", varProgID.ToString()));



            return true;
        }

        /// <summary>
        /// View request, and the target of ViewDocument3's read-only and default choices; it leaves
        /// bPress as it is.
        /// </summary>
        public bool ViewDocument2(object pdisp, string bstrDocumentLocation)
        {
            try
            {
                this.logger.trace(" === ViewDocument2 ===");
                this.logger.trace(string.Format("  pdisp                 {0}", pdisp.ToString()));
                this.logger.trace(string.Format("  bstrDocumentLocation :{0}", bstrDocumentLocation));

                this.actHook.Start();

                this.action = Action.View;
                this.pdisp = pdisp;
                this.bstrEncodedLocation = bstrDocumentLocation;
                this.bstrDocumentLocation = Decode(bstrDocumentLocation);
                this.bstrSeedLocation = "";
                this.bstrDefaultSaveLocation = "";
                this.varProgID = "";

                Thread test = new Thread(new ThreadStart(ThreadFunc));
                test.Start();
            }

            catch (Exception e)
            {
                MessageBox.Show(e.Message, Resources.LocalizedStrings.GetString(LSID_ERRORTITLE),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Report the error to the log
                this.logger.error(e.ToString());
            }

            return true;
        }

        /// <summary>
        /// Traces its arguments and forwards to EditDocument2 with the ProgID converted to text;
        /// fUseLocalCopy is only logged. A null pdisp or varProgID throws here, and this method has
        /// no catch, so the exception reaches the caller.
        /// </summary>
        public bool EditDocument3(object pdisp, string bstrDocumentLocation, bool fUseLocalCopy, object varProgID)
        {
            this.logger.trace(" === EditDocument3 ===");
            this.logger.trace(string.Format("  pdisp                 :{0}", pdisp.ToString()));
            this.logger.trace(string.Format("  bstrDocumentLocation  :{0}", bstrDocumentLocation));
            this.logger.trace(string.Format("  fUseLocalCopy         :{0}", fUseLocalCopy.ToString()));
            this.logger.trace(string.Format("  varProgID             :{0}", varProgID.ToString()));

            return EditDocument2(pdisp, bstrDocumentLocation, varProgID.ToString());
        }

        /// <summary>
        /// Chooses between viewing and editing from OpenType, asking the user for values 0 and 3.
        /// For example, OpenType 2 or 4 edits at once, 1 views, and an unlisted value such as 7
        /// falls to default and views.
        /// </summary>
        public bool ViewDocument3(object pdisp, string bstrDocumentLocation, int OpenType, object varProgID)
        {
            this.logger.trace(" === ViewDocument3 ===");
            this.logger.trace(string.Format("  pdisp                 :{0}", pdisp.ToString()));
            this.logger.trace(string.Format("  bstrDocumentLocation  :{0}", bstrDocumentLocation));
            this.logger.trace(string.Format("  OpenType              :{0}", OpenType.ToString()));
            this.logger.trace(string.Format("  varProgID             :{0}", varProgID.ToString()));

            // new Uri throws for a relative or malformed location, and this method has no catch,
            // so that exception reaches the caller. Only the host is shown in the dialog.
            Uri uri = new Uri(bstrDocumentLocation);
            string strFrom = uri.Host;
            // Only the file name is decoded, for display; the full location is passed on undecoded
            // because the called methods decode it themselves.
            string strFile = Path.GetFileName(bstrDocumentLocation);
            strFile = Decode(strFile);
            ViewForm vForm;
            DialogResult dgResult;

            switch (OpenType)
            {
                case 0: //xlc_AlwaysShowDialogAndOpenInReadOnlyMChoice
                case 3://xlc_AlwaysShowDialogAndOpenInBrowser
                    vForm = new ViewForm(strFile, strFrom);
                    dgResult = vForm.ShowDialog();

                    // If the dialog closes with anything other than OK, the request ends with true
                    // and nothing is opened.
                    if (dgResult == DialogResult.OK)
                    {
                        // The form's Action decides; any value other than Edit opens the document
                        // for viewing.
                        if (Action.Edit == vForm.Action)
                        {
                            return EditDocument2(pdisp, bstrDocumentLocation, "");
                        }
                        else
                        {
                            return ViewDocument2(pdisp, bstrDocumentLocation);
                        }
                    }
                    else
                    {
                        return true;
                    }
                    

                case 1: //xlc_AlwaysOpenInReadOnlyMChoice
                    return ViewDocument2(pdisp, bstrDocumentLocation);

                case 2://xlc_AlwaysOpenInEditModeChoice
                case 4://xlc_AppAlwaysOpenInEditModeChoice
                    return EditDocument2(pdisp, bstrDocumentLocation, "");

                default:
                    return ViewDocument2(pdisp, bstrDocumentLocation);
            }
        }

        public bool CheckinDocument(string bstrDocumentLocation, int CheckinType, string CheckInComment, bool bKeepCheckOut)
        {
            this.logger.trace(" === CheckinDocument ===");
            this.logger.trace(string.Format("  bstrDocumentLocation  :{0}", bstrDocumentLocation));
            this.logger.trace(string.Format("  CheckinType           :{0}", CheckinType.ToString()));
            this.logger.trace(string.Format("  CheckInComment        :{0}", CheckInComment));
            this.logger.trace(string.Format("  bKeepCheckOut         :{0}", bKeepCheckOut.ToString()));
            this.logger.error("=== CheckinDocument === Method not implemented yet");



            return true;
        }

        public bool DiscardLocalCheckout(string bstrDocumentLocationRaw)
        {
            this.logger.trace(" === DiscardLocalCheckout ===");
            this.logger.trace(string.Format("  bstrDocumentLocationRaw  :{0}", bstrDocumentLocationRaw));
            this.logger.error("=== DiscardLocalCheckout === Method not implemented yet");



            return true;
        }

        public void ViewInExcel(string SiteUrl, string FileName, string SessionId, string cmd, string Sheet, int Row, int Column, object varProgID)
        {
            this.logger.trace(" === ViewInExcel ===");
            this.logger.trace(string.Format("  SiteUrl        :{0}", SiteUrl));
            this.logger.trace(string.Format("  FileName       :{0}", FileName));
            this.logger.trace(string.Format("  SessionId      :{0}", SessionId));
            this.logger.trace(string.Format("  cmd            :{0}", cmd));
            this.logger.trace(string.Format("  Sheet          :{0}", Sheet));
            this.logger.trace(string.Format("  Row            :{0}", Row.ToString()));
            this.logger.trace(string.Format("  Column         :{0}", Column.ToString()));
            this.logger.trace(string.Format("  varProgID      :{0}", varProgID.ToString()));
            this.logger.trace("test");

            this.logger.error("=== ViewInExcel === Method not implemented yet");
        }

        /// <summary>
        /// Asks the user to confirm, showing the file name and the server host. Cancel returns true
        /// and does nothing more. OK forwards to EditDocument3 with an empty string as pdisp and
        /// fUseLocalCopy set to true. A malformed location throws from new Uri.
        /// </summary>
        public bool CheckoutDocumentPrompt(string bstrDocumentLocationRaw, bool fEditAfterCheckout, object varProgID)
        {
            this.logger.trace(" === CheckoutDocumentPrompt ===");
            this.logger.trace(string.Format("  bstrDocumentLocationRaw    :{0}", bstrDocumentLocationRaw));
            this.logger.trace(string.Format("  fEditAfterCheckout         :{0}", fEditAfterCheckout.ToString()));
            this.logger.trace(string.Format("  varProgID      :{0}", varProgID.ToString()));


            Uri uri = new Uri(bstrDocumentLocationRaw);
            string strFrom = uri.Host;
            string strFile = Path.GetFileName(bstrDocumentLocationRaw);

            string strMessage = Resources.LocalizedStrings.GetString(LSID_CHECKOUTFILEPROMPT);
            DialogResult dgResult;

            // Each added line is a newline, a tab, the localized label, another tab and the value,
            // so name and host line up under the prompt text.
            strMessage = strMessage + "\n\t" + Resources.LocalizedStrings.GetString(LSID_NAME) + "\t" + strFile;
            strMessage = strMessage + "\n\t" + Resources.LocalizedStrings.GetString(LSID_FROM) + "\t" + strFrom;
            dgResult = System.Windows.Forms.MessageBox.Show(strMessage, "ProjectWise StartPoint", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

            // Short-circuit: when the result is not OK the left side is already true, so
            // EditDocument3 is never called.
            return !(DialogResult.OK == dgResult) || EditDocument3("", bstrDocumentLocationRaw, true, varProgID);
        }

        public void NewBlogPost(string bstrProviderId, string bstrBlogUrl, string bstrBlogName)
        {
            this.logger.trace(" === NewBlogPost ===");
            this.logger.trace(string.Format("  bstrProviderId     :{0}", bstrProviderId));
            this.logger.trace(string.Format("  bstrBlogUrl        :{0}", bstrBlogUrl));
            this.logger.trace(string.Format("  bstrBlogName       :{0}", bstrBlogName));
            this.logger.error("=== NewBlogPost === Method not implemented yet");
        }

        /// <summary>
        /// Guards and runs one request. It rejects over-long locations and refuses a second
        /// concurrent request for the same action and location. It then calls SelectApplication,
        /// retrying with user-supplied credentials while the server answers 401. It returns true on
        /// every path.
        /// </summary>
        private bool OptOnDoc(Action action, object pdisp, string bstrDocumentLocation, string bstrSeedLocation, string bstrDefaultSaveLocation, string varProgID, bool bPress)
        {
            this.logger.trace(" === OptOnDoc ===");
            this.logger.trace(string.Format("  action                     :{0}", action.ToString()));
            this.logger.trace(string.Format("  pdisp                      :{0}", pdisp));
            this.logger.trace(string.Format("  bstrDocumentLocation       :{0}", bstrDocumentLocation));
            this.logger.trace(string.Format("  bstrSeedLocation           :{0}", bstrSeedLocation));
            this.logger.trace(string.Format("  bstrDefaultSaveLocation    :{0}", bstrDefaultSaveLocation));
            this.logger.trace(string.Format("  varProgID                  :{0}", varProgID.ToString()));
            this.logger.trace(string.Format("  bPress                     :{0}", bPress.ToString()));

            // Example: a location whose decoded form has 300 characters fails this test and shows
            // the localized length error, while exactly 256 characters is allowed.
            if (MAXFILELENGTH < GetMaxLength(bstrDocumentLocation))
            {
                MessageBox.Show(Resources.LocalizedStrings.GetString(LSID_ERROR_EXCEEDMAXLENGTH), Resources.LocalizedStrings.GetString(LSID_ERRORTITLE),
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return true;
            }

            ApplicationSelectForm applSelectForm = null;

            // The check and the insert happen inside one lock, so two threads with the same key
            // cannot both pass. The placeholder object holds the key until SelectApplication
            // replaces it with the form.
            lock (mutex)
            {
                if (m_selectFormTable.Contains(strAction + bstrDocumentLocation))
                {
                    // While the key still holds the placeholder, the as cast yields null and the
                    // request just ends. Once the key holds a form, that window is brought forward
                    // instead of a second one being opened.
                    applSelectForm = m_selectFormTable[strAction + bstrDocumentLocation] as ApplicationSelectForm;
                    if (applSelectForm != null)
                    {
                        applSelectForm.BringToFront();
                    }
                    return true;
                }
                else
                {
                    m_selectFormTable[strAction + bstrDocumentLocation] = new object();
                }
            }

            // The finally below removes the key on every exit from this block, including breaks
            // and exceptions, so a later request for the same document is not blocked.
            try
            {
                this.logger.debug(action.ToString() + " " + bstrDocumentLocation + " started at " + DateTime.Now);

                string settingPath = sfsvr.XMLFilepath;

                //URL to retrieve the document
                var frpc = new Bentley.FrontPageRPC.FrontPageRPC();
                // The first attempt uses the current Windows user's credentials; they are replaced
                // only after a 401 and a completed login dialog.
                frpc.Credentials = CredentialCache.DefaultCredentials;

                bool applSelected = false;
                // SelectApplication returns true on every path, so the loop repeats only after a
                // web error that ends in a new login. Every other outcome leaves it through break
                // or an exception.
                while (!applSelected)
                {
                    WebException wex = null;
                    try
                    {
                        applSelected = SelectApplication(settingPath, bstrDocumentLocation, frpc, applSelectForm);
                    }
                    catch (FrontPageRPCException serverException)
                    {
                        // An RPC exception counts as a web error only when it wraps a
                        // WebException; otherwise it is logged and the loop stops.
                        wex = serverException.InnerException as WebException;
                        if (wex == null)
                        {
                            this.logger.error("An error occurred access the SharePoint site from the open documents control: " + serverException.ToString());
                            break;
                        }
                    }
                    catch (WebException sharepointExceptionArgs)
                    {
                        wex = sharepointExceptionArgs;
                    }

                    if (wex != null)
                    {
                        bool requireAuthentication = false;

                        //if credentials weren't provided or they were incorrect, show login dialog.
                        var httpResponse = wex.Response as System.Net.HttpWebResponse;
                        // Only HTTP 401 leads to the login dialog; any other status, or a web
                        // error with no HTTP response, is logged and ends the loop.
                        if (httpResponse != null && httpResponse.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                        {
                            //show a different message when we have non-default credentials
                            if (frpc.Credentials != CredentialCache.DefaultCredentials)
                            {
                                // Reached when an earlier retry already replaced the default
                                // credentials, meaning the typed credentials were rejected; the
                                // server's message is shown before the login dialog reopens.
                                MessageBox.Show(wex.Message, Resources.LocalizedStrings.GetString(LSID_ERRORTITLE),
                                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }

                            requireAuthentication = true;
                        }

                        //if this wasn't an authorization problem, then return failure.
                        if (!requireAuthentication)
                        {
                            this.logger.error("An error occurred access the SharePoint site from the open documents control: " + wex.ToString());
                            break;
                        }

                        //Show the login dialog
                        SPLoginDialog loginDialog = new SPLoginDialog(bstrDocumentLocation);
                        // Cancel ends the loop without launching anything, and the finally still
                        // removes the key.
                        loginDialog.ShowDialog();
                        if (loginDialog.DialogResult == System.Windows.Forms.DialogResult.Cancel)
                        {
                            break;
                        }

                        string userName = loginDialog.UserName;
                        string password = loginDialog.Password;
                        string domain = loginDialog.Domain;

                        CredentialCache cc = new CredentialCache();
                        NetworkCredential nc;
                        // A null domain gives the two-argument credential; any other value,
                        // including an empty string, is passed as the domain.
                        if (domain == null)
                        {
                            nc = new NetworkCredential(userName, password);
                        }
                        else
                        {
                            nc = new NetworkCredential(userName, password, domain);
                        }
                        // Credentials are registered only for the scheme, host and port of the
                        // document location, taken by GetLeftPart(UriPartial.Authority). Each of
                        // the five listed schemes gets the same credential, so whichever one the
                        // server requests can use it.
                        Uri serverTarget = new Uri((new Uri(bstrDocumentLocation)).GetLeftPart(UriPartial.Authority));
                        foreach(string authType in new []{"NTLM", "Digest", "Basic", "Negotiate", "Kerberos"} )
                        {
                            cc.Add(serverTarget, authType, nc);
                        }

                        frpc.Credentials = cc;
                    }
                }
            }
            finally
            {
                m_selectFormTable.Remove(strAction + bstrDocumentLocation);
            }
            return true;
        }

        /// <summary>
        /// Returns the length of the location after URL decoding. The Unicode encode-and-decode
        /// round trip gives back the same text, so only UrlDecode changes the length. For example,
        /// a segment "a%20b" counts as 3 characters ("a b"), not 5.
        /// </summary>
        private int GetMaxLength(string bstrDocumentLocation)
        {
            Encoding unicode = Encoding.Unicode;

            byte[] unicodeBytes = unicode.GetBytes(bstrDocumentLocation);
            string encodedString = unicode.GetString(unicodeBytes);
            string decodedString = HttpUtility.UrlDecode(encodedString);

            return decodedString.Length;
        }

        /// <summary>
        /// Returns the trimmed text of a property, or null when the key is missing, the entry or
        /// its value is null, or the trimmed text is empty. For example, "  App  " gives "App" and
        /// "   " gives null.
        /// </summary>
        internal static string GetPropertyValue(Dictionary<string, DocumentProperty> docMetaInfo, string propertyName)
        {
            if (docMetaInfo.ContainsKey(propertyName))
            {
                var property = docMetaInfo[propertyName];

                string propertyValue = property == null ? null : (property.PropertyValue == null ? null : property.PropertyValue.ToString());
                propertyValue = propertyValue == null ? null : propertyValue.Trim();

                if (!string.IsNullOrEmpty(propertyValue))
                {
                    return propertyValue;
                }
            }
            return null;
        }

        /// <summary>
        /// ApplicationSelectForm initialization
        /// </summary>
        private bool SelectApplication(string settingPath, string bstrDocumentLocation, Bentley.FrontPageRPC.FrontPageRPC fprpc, ApplicationSelectForm applSelectForm)
        {
            // Resolves the site and file parts of the location and fetches the document's
            // properties. A server failure here throws back to OptOnDoc, whose loop turns a 401
            // into a login.
            var urls = fprpc.UrlToWebUrl(bstrDocumentLocation);
            Dictionary<string, DocumentProperty> docMetaInfo = fprpc.GetDocumentMetaInfo(urls.SiteUrl, urls.FileUrl);

            string defaultApplication = GetPropertyValue(docMetaInfo, DEFAPPLICATION);

            // The new form replaces the placeholder that OptOnDoc stored under the same key, so a
            // duplicate request can now bring this form to the front.
            applSelectForm = new ApplicationSelectForm(this, bstrDocumentLocation, settingPath, action, defaultApplication, bPress);
            m_selectFormTable[strAction + bstrDocumentLocation] = applSelectForm;
            // Saved settings are read only when bPress is false. When it is true, applStartInfo
            // keeps the null left by the previous ThreadFunc and the form path below runs.
            if (bPress == false)
            {
                applStartInfo = sfsvr.RetrieveSettings(bstrDocumentLocation, settingPath);
                if (applStartInfo != null)
                {
                    applSelectForm.ApplStartInfo = applStartInfo;
                }
            }


            // With no saved choice, an extension may take over before the dialog. If it sets
            // bHandled, the form is skipped and applStartInfo stays null, so no process is started
            // below.
            if (applStartInfo == null)
            {
                bool bHandled = false;

                ext.OnBeforeDialogDisplay(bstrDocumentLocation, bstrSeedLocation, action, out bHandled);

                if (bHandled == false)
                {
                    ext.Subscribe(applSelectForm);

                    // Shortcut: when the sorted list holds exactly one group containing exactly
                    // one application and bPress is false, that application is chosen without
                    // showing the dialog.
                    if (applSelectForm.m_recSortList.Count == 1 && applSelectForm.m_recSortList.Values[0].Count == 1 && bPress == false)
                    {
                        applSelectForm.DisplayDialog = false;
                        applSelectForm.ApplStartInfo = applSelectForm.m_recSortList.Values[0][0];
                    }

                    if (applSelectForm.DisplayDialog == true)
                    {
                        applSelectForm.ShowDialog();
                    }
                        
                    applStartInfo = applSelectForm.ApplStartInfo;
                    // No choice, for example a closed dialog with nothing selected, ends the
                    // request without saving or launching.
                    if (applStartInfo == null)
                    {
                        return true;
                    }
                    // Stores the choice for this location, passing the form's SaveSetting along
                    // with it.
                    sfsvr.SaveSettings(bstrDocumentLocation, applStartInfo, applSelectForm.SaveSetting);
                }
            }

            StringBuilder cmdParam = new StringBuilder();
            Hashtable envList = new Hashtable();

            // The extension fills cmdParam and envList. The command line is then expanded in
            // order: parameter names are extracted, filled from the document's properties, and
            // substituted. System macros are then replaced using this control and unused switches
            // are removed. Substitution needs the property values, so the steps depend on this
            // order.
            cmdParam = ext.OnBuildCommandLine(applSelectForm, bstrDocumentLocation, bstrSeedLocation, this.action, cmdParam, envList);

            NameValueCollection paramList = RegistryService.GetParamList(cmdParam.ToString());
            paramList = RegistryService.GetSPColumnValues(paramList, docMetaInfo);
            string paramString = RegistryService.ReplaceSPExpression(paramList, cmdParam.ToString());
            paramString = RegistryService.ReplaceSystemMacro(paramString, this);
            paramString = RegistryService.RemoveUnusedSwitch(paramString);

            // A process is started only when an application was chosen, whether from saved
            // settings, the single-entry shortcut or the dialog.
            if (applStartInfo != null)
            {
                Process pro = new Process();

                if ("" != applStartInfo.ExecutablePath)
                {
                    pro.StartInfo.FileName = applStartInfo.ExecutablePath;

                    pro.StartInfo.Arguments = paramString;

                    // ProcessStartInfo environment variables take effect only with UseShellExecute
                    // false, so it is turned off only when the extension supplied variables.
                    // Existing names are overwritten and new ones are added.
                    if (envList.Count != 0)
                    {
                        pro.StartInfo.UseShellExecute = false;
                        IDictionaryEnumerator enumerator = envList.GetEnumerator();
                        while (enumerator.MoveNext())
                        {
                            string key = enumerator.Key.ToString();
                            string value = enumerator.Value.ToString();
                            if (pro.StartInfo.EnvironmentVariables.ContainsKey(key))
                            {
                                pro.StartInfo.EnvironmentVariables[key] = value;
                            }
                            else
                            {
                                pro.StartInfo.EnvironmentVariables.Add(key, value);
                            }
                        }
                    }
                }

                DebuggerInfo debugInfo = sfsvr.GetDebuggerInfo();
                // With debugger settings on, the original executable and arguments become trailing
                // arguments of the debugger command. For example, executable E, arguments A and
                // debugger argument D give the debugger the command line "D E A". This start is
                // not inside the try below.
                if (debugInfo != null && debugInfo.Run == true)
                {
                    string tmpFilename = pro.StartInfo.FileName + " " + pro.StartInfo.Arguments;

                    pro.StartInfo.FileName = sfsvr.GetDebuggerInfo().StartDebugger;

                    pro.StartInfo.Arguments = sfsvr.GetDebuggerInfo().Argument + " " + tmpFilename;
                    pro.Start();

                    return true;
                }

                // A launch failure is logged but not shown, and the method still returns true.
                try
                {
                    if (pro.Start())
                    {
                        return true;
                    }
                }
                catch (Exception exp)
                {
                    this.logger.error("Error in launching the application: " + exp.Message);
                }

            }

            return true;
            
        }

        /// <summary>
        /// Hook callback: only a lowercase q sets bPress. Nothing here clears it; ThreadFunc does
        /// that after the request.
        /// </summary>
        public void MyKeyPress(object sender, KeyPressEventArgs e)
        {
            if ("q" == e.KeyChar.ToString())
            {
                bPress = true;
            }
        }

        /// <summary>
        /// Decoded default save location of the current request; it is non-empty only after
        /// CreateNewDocument2 and empty for edit and view requests.
        /// </summary>
        public string DefaultSaveLocation
        {
            get
            {
                return this.bstrDefaultSaveLocation;
            }
        }

        /// <summary>
        /// Text name of the current action, used as the prefix of m_selectFormTable keys. It reads
        /// the field, so its value follows whichever request last set action.
        /// </summary>
        public string strAction
        {
            get
            {
                return action.ToString();
            }
        }

        /// <summary>
        /// Decode a string into plain text
        /// </summary>
        /// <returns>decoded string</returns>
        protected string Decode(string data)
        {
            // UrlDecode turns '+' into a space, so literal plus signs are escaped first to survive
            // decoding. For example, "a+b%20c" becomes "a%2Bb%20c" and then decodes to "a+b c". A
            // null data throws here.
            data = data.Replace("+", "%2B");

            //Decode the URL
            return HttpUtility.UrlDecode(data);
        }


        /// <summary>
        /// Debug routine
        /// </summary>
        private void DisplayMessage(string methodName, StringDictionary parameters)
        {
            // Joins each key and value with a newline, separates entries with a blank line, and
            // shows the result in one message box titled methodName. The parameter hides the
            // static field of the same name.
            string paramString = "";
            foreach (DictionaryEntry param in parameters)
            {
                paramString = paramString + param.Key + "\n" + param.Value + "\n\n";
            }
            MessageBox.Show(paramString, methodName);
        }
        #region COM registration functions

        /// <summary>
        /// COM registration function
        /// </summary>
        [ComRegisterFunction()]
        public static void CustomRegister(Type t)
        {
            // Writes three entries under HKEY_CLASSES_ROOT. The first is a version-independent
            // ProgID whose CurVer names this class's ProgID. The second is an older ProgID mapped
            // to a second CLSID. The third is that CLSID, whose TreatAs equals this class's Guid
            // attribute, so COM activation of it creates this class. Errors are shown, not thrown.
            try
            {
                AttributeCollection attributeCol = TypeDescriptor.GetAttributes(typeof(OpenDocuments));
                ProgIdAttribute attribute = (ProgIdAttribute)attributeCol[typeof(ProgIdAttribute)];
                // Read from the ProgId attribute, so CurVer always follows the attribute rather
                // than a repeated literal.
                string progID = attribute.Value;

                RegistryKey subProgIdKey = Registry.ClassesRoot.OpenSubKey("Bentley.OpenDocuments", true);
                if (subProgIdKey == null)
                    subProgIdKey = Registry.ClassesRoot.CreateSubKey("Bentley.OpenDocuments");

                if (subProgIdKey != null)
                {
                    subProgIdKey.SetValue(null, "Bentley OpenDocuments Class");

                    // From here subProgIdKey is the CurVer subkey, so the SetValue below writes
                    // the current ProgID there and not on the parent key.
                    subProgIdKey = subProgIdKey.CreateSubKey("CurVer");
                }
                subProgIdKey.SetValue(null, progID);
                subProgIdKey.Close();

                subProgIdKey = Registry.ClassesRoot.OpenSubKey("Bentley.OpenDocuments.2", true);
                if (subProgIdKey == null)
                    subProgIdKey = Registry.ClassesRoot.CreateSubKey("Bentley.OpenDocuments.2");

                if (subProgIdKey != null)
                {
                    subProgIdKey.SetValue(null, "Bentley OpenDocuments Class");

                    RegistryKey subKey = subProgIdKey.CreateSubKey("CLSID");
                    subKey.SetValue(null, "{5F324162-6CF1-4FBA-8FC0-3C0305F5B53F}");
                    subKey.Close();
                }
                subProgIdKey.Close();

                subProgIdKey = Registry.ClassesRoot.OpenSubKey(@"CLSID\{5F324162-6CF1-4FBA-8FC0-3C0305F5B53F}", true);
                if (subProgIdKey == null)
                    subProgIdKey = Registry.ClassesRoot.CreateSubKey(@"CLSID\{5F324162-6CF1-4FBA-8FC0-3C0305F5B53F}");

                subProgIdKey.SetValue(null, "Bentley OpenDocuments Class");
                subProgIdKey.SetValue("AppID", "{5F324162-6CF1-4FBA-8FC0-3C0305F5B53F}");

                // Opened or created writable, so registering again overwrites an existing TreatAs
                // value instead of failing.
                RegistryKey tmpKey = subProgIdKey.OpenSubKey(@"TreatAs", true);
                if (tmpKey == null)
                {
                    tmpKey = subProgIdKey.CreateSubKey(@"TreatAs");
                }

                tmpKey.SetValue(null, "{C70D8BB8-EACE-470D-AD59-28FBEA97E43F}");
                tmpKey.Close();

                subProgIdKey.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, Resources.LocalizedStrings.GetString(LSID_ERRORTITLE),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }// Fuction CustomRegister end

        /// <summary>
        /// COM unregistration function
        /// </summary>
        [ComUnregisterFunction()]
        public static void CustomUnregister(Type t)
        {
            // Deletes the three key trees CustomRegister created, each only if it exists; CurVer
            // and TreatAs are removed with their parents. Errors are shown in a message box and
            // not thrown.
            try
            {
                RegistryKey subProgIdKey = Registry.ClassesRoot.OpenSubKey(@"Bentley.OpenDocuments", true);
                if (subProgIdKey != null)
                {
                    Registry.ClassesRoot.DeleteSubKeyTree(@"Bentley.OpenDocuments");
                }

                subProgIdKey = Registry.ClassesRoot.OpenSubKey(@"Bentley.OpenDocuments.2", true);
                if (subProgIdKey != null)
                {
                    Registry.ClassesRoot.DeleteSubKeyTree(@"Bentley.OpenDocuments.2");
                }

                subProgIdKey = Registry.ClassesRoot.OpenSubKey(@"CLSID\{5F324162-6CF1-4FBA-8FC0-3C0305F5B53F}", true);
                if (subProgIdKey != null)
                {
                    Registry.ClassesRoot.DeleteSubKeyTree(@"CLSID\{5F324162-6CF1-4FBA-8FC0-3C0305F5B53F}");
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, Resources.LocalizedStrings.GetString(LSID_ERRORTITLE),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }// Function CustomUnregister end



        #endregion
    }
}

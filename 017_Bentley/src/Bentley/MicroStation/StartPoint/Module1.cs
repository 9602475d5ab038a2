/*
 * Connects the MicroStation raster manager to documents kept in a managed document library.
 * RasterManagerCallbackFunction reads each raw event's request code at offset 0 and, for most
 * codes, a phase value at offset 4. It then routes the event to helpers that fetch, check out, put
 * or create the raster's document and its .hgr or world sister file, and it writes an outcome code
 * back at offset 12. Attached rasters are tracked in a static map from raster handle to document:
 * attach fills it and detach empties it, and later events look documents up there. Static flags
 * carry state between the consecutive events of multi-select and multi-detach. ManagedTrapOptions
 * reads exception-reporting switches from an environment variable, Mdl.Main turns native arguments
 * into a call to load the add-in, and the enums fix the codes exchanged with the raster manager.
 */
using System;
using System.Runtime.InteropServices;
using Bentley.Ustn;
using Bentley.Internal.MicroStation;

namespace Bentley.MicroStation.StartPoint
{
    public partial class RasterHooks
    {
        /// <summary>
        /// Status codes returned by the int helpers, not written into the event; callers treat 0 as
        /// success and anything else as failure.
        /// </summary>
        private const int StatusSuccess = 0;
        private const int StatusError = 32768;

        // Set while a multiple select/attach has just run, so the single attach event that follows does not open
        // the single-file dialog again.
        private static bool s_FromMultiSelect = false;

        // Set between the two phases of a multiple detach, so the single detach events in between leave the work
        // to DetachMulti.
        private static bool s_DetachMulti = false;

        // The library documents of the attached rasters, by raster handle (event offset 20).
        private static System.Collections.Generic.Dictionary<int, SPManagedDocument> s_rasterDocuments = new System.Collections.Generic.Dictionary<int, SPManagedDocument>();

        // The raster a "save as" started from, between its two phases.
        private static SPManagedDocument s_saveAsSource = null;

        // Event layout: offset 12 the return code, offset 20 the raster handle, offset 24 the file name.
        private static unsafe string EventFilename(eventAppInfo* pio_pEvent)
        {
            // Decodes a null-terminated byte string starting at offset 24 with new string(sbyte*),
            // so the name must be terminated within the event buffer.
            return new string((sbyte*)((System.IntPtr)pio_pEvent + 24));
        }

        private static unsafe int EventHandle(eventAppInfo* pio_pEvent)
        {
            // The int at offset 20 is also the key used for s_rasterDocuments.
            return *(int*)((System.IntPtr)pio_pEvent + 20);
        }

        /// <summary>
        /// The raster manager reads this code after the callback returns; the multi-attach branch
        /// also reads it back to set s_FromMultiSelect.
        /// </summary>
        private static unsafe void SetEventResult(eventAppInfo* pio_pEvent, RasterManagerReturnType result)
        {
            *(int*)((System.IntPtr)pio_pEvent + 12) = (int)result;
        }

        /// <summary>
        /// The library document of the event's raster: by handle, else by file name.
        /// </summary>
        private static unsafe SPManagedDocument EventDocument(eventAppInfo* pio_pEvent)
        {
            SPManagedDocument rasterDoc;
            // The handle map is tried first. The session list is searched by file name only for
            // untracked handles, and that search may also return null, so every caller checks for
            // null.
            if (s_rasterDocuments.TryGetValue(EventHandle(pio_pEvent), out rasterDoc))
                return rasterDoc;
            return MSSession.GetSPManagedDocumentFromList(EventFilename(pio_pEvent));
        }

        /// <summary>
        /// A detached raster goes back to the library with its sister and related files.
        /// </summary>
        private static unsafe int PutRasterFile(Bentley.Ustn.Raster.HIERaster* rasterP)
        {
            // A null raster and a handle that was never recorded at attach both return 0, the same
            // value as a successful put, so Detached cannot tell them apart.
            if (null == rasterP)
                return 0;
            SPManagedDocument rasterDoc;
            if (!s_rasterDocuments.TryGetValue(rasterP->handle, out rasterDoc))
                return 0;
            // The entry is removed before Put, so the raster is forgotten even when Put fails, and
            // a second detach of the same handle returns 0.
            s_rasterDocuments.Remove(rasterP->handle);
            int status = rasterDoc.Put(Bentley.Internal.MicroStation.MSDocumentPutMode.Commit);
            // Sister and related files are sent only after the raster put returned 0, and their
            // own statuses do not change the returned value.
            if (0 == status)
            {
                PutSisterFile(rasterDoc, false);
                PutRelatedFiles(rasterDoc, false);
            }
            return status;
        }

        /// <summary>
        /// Attach: the raster named in the event is fetched from the library with its sister file
        /// and kept by its handle.
        /// </summary>
        private static unsafe void SelectSingleFile(eventAppInfo* pio_pEvent)
        {
            SPManagedDocument rasterDoc = MSSession.GetSPManagedDocumentFromList(EventFilename(pio_pEvent));
            // A name missing from the session list reports MDLRASTER_FAIL and records no handle,
            // so later events for that raster fall back to the name lookup in EventDocument.
            if (null == rasterDoc)
            {
                SetEventResult(pio_pEvent, RasterManagerReturnType.MDLRASTER_FAIL);
                return;
            }
            // Indexer assignment replaces a document already stored under the same handle instead
            // of throwing.
            s_rasterDocuments[EventHandle(pio_pEvent)] = rasterDoc;
            // The sister fetch status is ignored, so attach reports success even when the server
            // has neither an .hgr nor a world file.
            FetchSisterFile(rasterDoc, Bentley.Internal.MicroStation.MSDocumentFetchMode.Auto);
            SetEventResult(pio_pEvent, RasterManagerReturnType.MDLRASTER_SUCCESS);
        }

        private static unsafe void SelectFiles(eventAppInfo* pio_pEvent)
        {
            // Forwards to SelectSingleFile, so a multi-select event processes only the file named
            // in this event, and the return code written there decides s_FromMultiSelect in the
            // callback.
            SelectSingleFile(pio_pEvent);
        }

        /// <summary>
        /// Detach: a checked-out raster is offered for check-in in the organizer, then forgotten.
        /// </summary>
        private static unsafe void DetachMulti(eventAppInfo* pio_pEvent)
        {
            SPManagedDocument rasterDoc = EventDocument(pio_pEvent);
            // Only a document checked out to the current user is offered to the organizer; any
            // other document, or none, is dropped without a prompt.
            if (null != rasterDoc && rasterDoc.IsCheckedOutToCurrentUser())
            {
                System.Collections.Generic.Dictionary<string, SPManagedDocument> detached = new System.Collections.Generic.Dictionary<string, SPManagedDocument>();
                // The organizer gets a map with exactly one entry, keyed by the lower-cased local
                // file name.
                detached[rasterDoc.LocalFilename.ToLower()] = rasterDoc;
                StartPointUstationHooks.ShowOrganizer(detached, eOrganizerEventTrigger.RasterDetachMultiple);
            }
            // The handle is removed whether or not the organizer was shown, so a later
            // PutRasterFile for the same handle returns 0 without putting anything; clearing the
            // flag ends the detach that the phase-1 event started.
            s_rasterDocuments.Remove(EventHandle(pio_pEvent));
            m_RasterDetachInProgress = false;
        }

        private static unsafe void Reload(eventAppInfo* pio_pEvent)
        {
            // The status is ignored: an untracked handle gives StatusError silently, and no event
            // result is written.
            FetchRasterFile(EventHandle(pio_pEvent), Bentley.Internal.MicroStation.MSDocumentFetchMode.Auto, false);
        }

        private static unsafe void PreSaveAs(eventAppInfo* pio_pEvent)
        {
            // The captured document is null when neither the handle nor the name is known.
            s_saveAsSource = EventDocument(pio_pEvent);
        }

        /// <summary>
        /// Fetches the raster of the handle again (checked out when asked), with its sister file.
        /// </summary>
        private static int FetchRasterFile(int rasterHandle, Bentley.Internal.MicroStation.MSDocumentFetchMode fetchMode, bool bCheckOut)
        {
            SPManagedDocument rasterDoc;
            // Only handles recorded at attach can be fetched; any other handle returns StatusError
            // without contacting the server.
            if (!s_rasterDocuments.TryGetValue(rasterHandle, out rasterDoc))
                return StatusError;
            // With bCheckOut the raster is checked out through FetchByOptions and fetchMode
            // applies only to the sister file; otherwise both use fetchMode.
            int status = bCheckOut ? rasterDoc.FetchByOptions(Bentley.Internal.MicroStation.MSDocumentFetchOptions.CheckOut) : rasterDoc.Fetch(fetchMode, 0);
            if (0 == status)
                FetchSisterFile(rasterDoc, fetchMode);
            return status;
        }

        private static unsafe void MakeWritable(eventAppInfo* pio_pEvent)
        {
            SPManagedDocument rasterDoc = EventDocument(pio_pEvent);
            // Writable only when a document was found and its check-out returned 0; a null
            // document counts as failure.
            bool writable = null != rasterDoc && 0 == rasterDoc.FetchByOptions(Bentley.Internal.MicroStation.MSDocumentFetchOptions.CheckOut);
            SetEventResult(pio_pEvent, writable ? RasterManagerReturnType.MDLRASTER_SUCCESS : RasterManagerReturnType.MDLRASTER_FAIL);
        }

        private static unsafe void MakeReadable(eventAppInfo* pio_pEvent)
        {
            SPManagedDocument rasterDoc = EventDocument(pio_pEvent);
            // The Put status is ignored and no result is written, so the raster manager sees
            // whatever offset 12 already held.
            if (null != rasterDoc)
                rasterDoc.Put(Bentley.Internal.MicroStation.MSDocumentPutMode.Commit);
        }

        private static unsafe void CreateSisterFile(eventAppInfo* pio_pEvent)
        {
            SPManagedDocument rasterDoc = EventDocument(pio_pEvent);
            // Sends the sister file with check-in off, so CreateChildDocument creates or updates
            // it on the server and copies it back out.
            if (null != rasterDoc)
                PutSisterFile(rasterDoc, false);
        }

        private static unsafe void BatchProcess(eventAppInfo* pio_pEvent)
        {
            SPManagedDocument rasterDoc = EventDocument(pio_pEvent);
            // Adds the document to the same session list that EventDocument and PostSaveAs search
            // by file name.
            if (null != rasterDoc)
                MSSession.AddSPManagedDocumentToList(rasterDoc);
        }

        /// <summary>
        /// The raster's child documents go to the library too; the first failure is returned.
        /// </summary>
        private static int PutRelatedFiles(SPManagedDocument rasterDoc, bool bCheckIn)
        {
            int status = 0;
            // A raster with no child map returns 0, the same as all children succeeding.
            if (null == rasterDoc.ChildDocs)
                return status;
            foreach (SPManagedDocument childDoc in rasterDoc.ChildDocs.Values)
            {
                int childStatus = bCheckIn ? childDoc.CheckInSingleFile() : childDoc.Put(Bentley.Internal.MicroStation.MSDocumentPutMode.Commit);
                // Only the first nonzero status is kept, yet every child is still sent: children
                // returning 0, 5, 7 in enumeration order give 5.
                if (0 == status)
                    status = childStatus;
            }
            return status;
        }

        public RasterHooks()
        {
        }
        //Called when a raster reference is detached in MicroStation 05 by the user.
        public static unsafe int Detached(Bentley.Ustn.Raster.HIERaster* rasterP)
        {
            Log.BeginFunction("Detached");
            // Entry point for a single raster's detach, separate from the event callback; it
            // returns PutRasterFile's status unchanged.
            int ret = PutRasterFile(rasterP);
            Log.EndFunction("Detached");
            return ret;
        }

        public static unsafe void RasterManagerCallbackFunction(eventAppInfo* pio_pEvent, int eventMode)
        {
            Log.BeginFunction($"RasterManagerCallbackFunction : {DebugUtils.RasterManagerDebugMessageType(pio_pEvent)}");

            if (null != pio_pEvent)
            {
                Log.Trace($"  handle   : {*(int*)((IntPtr)pio_pEvent +20 )}");
                Log.Trace($"  mode     : {eventMode}");
                Log.Trace($"  file     : {new string((sbyte*)((IntPtr)pio_pEvent +24 ))}");
            }

            // The first int of the event is the request code. Most cases also read the int at
            // offset 4, which splits one request into two calls; the branches treat 1 as the
            // preparing call and 0 as the call that does the work.
            switch ((RasterManagerRequestTypes)(*(int*)pio_pEvent))
            {
                case RasterManagerRequestTypes.MDLRASTER_APPATTACH:
                case RasterManagerRequestTypes.MDLRASTER_APPATTACHEX:
                    // The single-file select runs only on the phase-1 call and only when the event
                    // before it was not a successful multi-attach. The flag is cleared either way,
                    // so exactly one attach is skipped: APPATTACHMULTI succeeds, sets the flag,
                    // and the next APPATTACH skips SelectSingleFile and clears it.
                    if (!s_FromMultiSelect && *(int*)((IntPtr)pio_pEvent +4 ) == 1)
                    {
                        Log.Trace("Not in a multiple select/attach workflow. Bringing up single raster reference select dialog ... ");
                        SelectSingleFile(pio_pEvent);
                    }
                    s_FromMultiSelect = false;
                    break;

                case RasterManagerRequestTypes.MDLRASTER_APPDETACH:
                    // The phase-1 call only marks a detach in progress. The phase-0 call runs
                    // DetachMulti unless a multi-detach is open, in which case the closing
                    // APPDETACHMULTI call does that work; any other offset-4 value does neither.
                    if( 1 == *(int *)((IntPtr)pio_pEvent +4 ) )
                        m_RasterDetachInProgress = true;
                    s_FromMultiSelect = false;

                    if (s_DetachMulti || 0 != *(int *)((IntPtr)pio_pEvent +4 ))
                        break;
                    Log.Trace("Not in a multiple detach workflow. Detaching raster reference ... ");

                    DetachMulti(pio_pEvent);

                    break;

                case RasterManagerRequestTypes.MDLRASTER_APPSELECT:
                    // Runs on every APPSELECT call whatever the offset-4 value.
                    Reload(pio_pEvent);
                    s_FromMultiSelect = false;
                    break;

                case RasterManagerRequestTypes.MDLRASTER_APPSAVEAS:
                    // Phase 1 records the source document; any other value runs PostSaveAs with
                    // check-in off.
                    if (*(int *)((IntPtr)pio_pEvent +4 ) == 1)
                    {
                        Log.Trace("Preparing for \"Save As\" the raster reference ... ");

                        PreSaveAs(pio_pEvent);
                    }
                    else
                    {
                        Log.Trace("Attempting to \"Save As\" the raster reference ... ");

                        PostSaveAs(pio_pEvent, false);
                    }
                    s_FromMultiSelect = false;
                    break;
                case RasterManagerRequestTypes.MDLRASTER_APPREMAP:
                    // Only the phase-0 call re-fetches, and FetchRasterFile's status is ignored,
                    // so an untracked handle is skipped silently.
                    if (0 == *(int *)((IntPtr)pio_pEvent +4 ))
                    {
                        Log.Trace($"Remapping raster with handle: {*(int*)((IntPtr)pio_pEvent+20)}");
                        FetchRasterFile(*(int *)((IntPtr)pio_pEvent +20), MSDocumentFetchMode.Auto, false);
                    }
                    s_FromMultiSelect = false;
                    break;
                case RasterManagerRequestTypes.MDLRASTER_APPATTACHMULTI:
                case RasterManagerRequestTypes.MDLRASTER_APPSELECTMULTI:
                    if (RasterManagerRequestTypes.MDLRASTER_APPATTACHMULTI == (RasterManagerRequestTypes)(*(int*)pio_pEvent))
                        Log.Trace("type: MDLRASTER_APPATTACHMULTI");
                    Log.Trace("type: MDLRASTER_APPSELECTMULTI");
                    if (*(int *)((IntPtr)pio_pEvent +4 ) == 1)
                    {
                        SelectFiles(pio_pEvent);
                        // SelectSingleFile always writes offset 12, so this reads the outcome of
                        // this event: the flag is set only for APPATTACHMULTI that found its file,
                        // and it is cleared for APPSELECTMULTI or a failed lookup.
                        if (RasterManagerRequestTypes.MDLRASTER_APPATTACHMULTI == (RasterManagerRequestTypes)(*(int*)pio_pEvent) && (int)RasterManagerReturnType.MDLRASTER_SUCCESS == *(int*)((IntPtr)pio_pEvent +12 ))
                            s_FromMultiSelect = true;
                        else
                            s_FromMultiSelect = false;
                    }
                    else
                    {
                        s_FromMultiSelect = false;
                    }
                    break;
                case RasterManagerRequestTypes.MDLRASTER_APPEXISTS:
                    s_FromMultiSelect = false;
                    break;
                case RasterManagerRequestTypes.MDLRASTER_APPCREATE:
                    // Create checks the name and writes an initial code; PostSaveAs runs next and
                    // overwrites offset 12 with the final outcome, and neither return value is
                    // used here.
                    if (*(int *)((IntPtr)pio_pEvent +4 ) == 0)
                    {
                        Log.Trace("Attempting to create new raster on DMS ... ");

                        Create(pio_pEvent);
                        PostSaveAs(pio_pEvent, false);
                    }
                    s_FromMultiSelect = false;

                    break;
                case RasterManagerRequestTypes.MDLRASTER_APPCOPY:
                    // Only the phase-1 call checks the raster out. Like the detach-multi,
                    // side-file, batch and make-readable cases, this case leaves s_FromMultiSelect
                    // unchanged.
                    if (1 == *(int *)((IntPtr)pio_pEvent +4 ))
                    {
                        Log.Trace("Making raster reference writable ... ");
                        MakeWritable(pio_pEvent);
                    }
                    break;
                case RasterManagerRequestTypes.MDLRASTER_APPDETACHMULTI:
                    // Phase 1 opens a multi-detach window in which APPDETACH calls skip
                    // DetachMulti; any other value runs DetachMulti for this event's raster and
                    // closes the window.
                    if (1 == *(int *)((IntPtr)pio_pEvent +4 ))
                    {
                        m_RasterDetachInProgress = true;
                        Log.Trace("Preparing for multiple raster reference detach operation ...");
                        s_DetachMulti = true;
                    }
                    else
                    {
                        Log.Trace("Detaching raster as part of multiple raster reference detach operation ... ");

                        DetachMulti(pio_pEvent);

                        s_DetachMulti = false;
                    }
                    break;
                case RasterManagerRequestTypes.MDLRASTER_APPGETSIDEFILES:
                    // Only the phase-0 call sends the sister file.
                    if (0 == *(int *)((IntPtr)pio_pEvent +4 ))
                    {
                        Log.Trace("Creating sister file for raster reference ... ");

                        CreateSisterFile(pio_pEvent);
                    }
                    break;

                case RasterManagerRequestTypes.MDLRASTER_APPSAVEAS_MULTI:
                    // Same path as APPCREATE, except that PostSaveAs is called with true.
                    if (*(int *)((IntPtr)pio_pEvent +4 ) == 0)
                    {
                        Log.Trace("Attempting to create new raster on DMS ...");
                        Create(pio_pEvent);

                        PostSaveAs(pio_pEvent, true);
                    }
                    s_FromMultiSelect = false;
                    break;

                case RasterManagerRequestTypes.MDLRASTER_APPBATCHPROCESS:
                    Log.Trace("Adding raster reference to batch processing ... ");

                    // Runs on every call whatever the offset-4 value.
                    BatchProcess(pio_pEvent);

                    break;

                case RasterManagerRequestTypes.MDLRASTER_APPMAKEREADABLE:
                    // Only the phase-0 call commits the raster; every other value leaves the event
                    // untouched.
                    if (0 != *(int *)((IntPtr)pio_pEvent +4 ))
                        break;
                    Log.Trace("Changing raster reference mode from RW to RO ... ");

                    MakeReadable(pio_pEvent);

                    break;
                default:
                    // Unlisted request codes only clear the multi-select flag.
                    s_FromMultiSelect = false;
                    break;
            }
            
            Log.EndFunction("RasterManagerCallbackFunction");
        }

        public static string ConvertToWorldFileExt(string extension)
        {
            Log.BeginFunction("ConvertToWorldFileExt");
            // Returned for a null or empty extension; Path.GetExtension gives an empty string for
            // a name with no extension.
            string newExt = ".w";
            if (null != extension && extension.Length >= 1)
            {
                System.Text.StringBuilder newExtint = new System.Text.StringBuilder(extension);
                // Longer extensions keep the dot and first letter, then the last letter, then 'w':
                // ".tif" becomes ".tfw" and ".jpeg" becomes ".jgw". Shorter ones just append 'w':
                // ".jp" becomes ".jpw" and "." becomes ".w".
                if (extension.Length > 3)
                {
                    newExtint[2] = extension[extension.Length - 1];
                    newExtint[3] = newExt[1];
                    // Cutting the length to 4 drops the middle characters of extensions longer
                    // than four characters.
                    newExtint.Length = 4;
                }
                else
                {
                    newExtint.Append("w");
                }

                Log.EndFunction("ConvertToWorldFileExt");

                return newExtint.ToString();
            }

            return newExt;
        }

        public static unsafe int Create(eventAppInfo* pio_pEvent)
        {
            Log.BeginFunction("Create");

            if (null == pio_pEvent)
            {
                Log.Error("The raster event information is invalid!, Skipped processing!");
                return StatusError;
            }

            *(int *)((IntPtr)pio_pEvent +12 ) = 1;//initialize return code

            var _filenameStart = (eventAppInfo *)((IntPtr)pio_pEvent +24 );
            eventAppInfo *_filenameEnd;
            eventAppInfo *_filenameBegin;
            _filenameBegin = _filenameStart;
            _filenameEnd = _filenameBegin;
            // Scans from offset 24 for the terminating zero. The pointer is advanced one byte at a
            // time through IntPtr, so the pointer difference below is the name length in bytes:
            // "a.tif" gives 5, and an empty name gives 0.
            if (0 != *(sbyte *)_filenameBegin)
            {
                do
                {
                    _filenameEnd = (eventAppInfo *)((IntPtr)_filenameEnd +1);
                } while (0 != *(sbyte *)_filenameEnd);
            }

            uint _nAllocated = (uint)(int)((byte*)_filenameEnd - (byte*)_filenameBegin);
            // An empty name returns StatusError, with offset 12 left at 1, the value of
            // MDLRASTER_FAIL.
            if (0 >= _nAllocated)
            {
                Log.Error("The raster filename for which the document should be created is invalid! Skipped processing!");
                return StatusError;
            }

            // The name is only logged; the server work for the new raster happens in PostSaveAs,
            // which the callback calls next and which branches on DocumentCreateState.
            var filename = new System.String((System.SByte*)_filenameStart);
            Log.Debug($"Attempting to create a new document on server for the file: {filename}");

            Log.EndFunction("Create");
            return StatusSuccess;
        }

        //Utility function to create the document record for child documents and also uploads the local files to the server depending
        //on the check-in status.
        public static int CreateChildDocument(SPManagedDocument RasterDoc, string childFileName, [MarshalAs(UnmanagedType.U1)]bool bCheckIn)
        {
            Log.BeginFunction("CreateChildDocument");
            SPManagedDocument pSPChildDoc;
            int retValue = StatusError;
            // Only the base name is kept; the child's folder comes from the raster's directory
            // node and key.
            var childBaseFileName = System.IO.Path.GetFileName(childFileName);

            // Created before the try block so the general handler can pass it to HandleExceptions.
            pSPChildDoc = new SPManagedDocument();

            try
            {
                // The directory node and key must be copied before the Construct calls, which
                // build the local and server names from them.
                pSPChildDoc.ECDirNode = RasterDoc.ECDirNode;
                pSPChildDoc.ECDirKey = RasterDoc.ECDirKey;

                pSPChildDoc.ECBaseFileName = childBaseFileName;
                pSPChildDoc.ConstructNewLocalFileName();
                pSPChildDoc.ConstructNewServerFileName();
                pSPChildDoc.EnsureLocalDirectoryExists();

                // A null result from GetInstance for the server name selects PutMode, which
                // uploads the child as new; any other result selects FetchMode, which updates it
                // from the local file.
                if (null == ECOMProvider.GetInstance(pSPChildDoc.ServerFilename))
                    pSPChildDoc.DocumentCreateState = MSDocumentState.PutMode;
                else
                    pSPChildDoc.DocumentCreateState = MSDocumentState.FetchMode;
                
                switch (pSPChildDoc.DocumentCreateState)
                {
                    case MSDocumentState.PutMode:
                        pSPChildDoc.UploadNewDocument();
                        // The extra check-in runs only when the server version is at or above the
                        // SHAREPOINT2007 enum value and the document requires check-out; the
                        // comparison uses the enum's integer order.
                        if ((int)eServerVersionType.SHAREPOINT2007 <= (int)MSSession.ServerVersion && pSPChildDoc.RequireCheckOut)
                        {
                            pSPChildDoc.CheckInType = eCheckInType.MinorCheckIn;
                            pSPChildDoc.PutEx(MSDocumentPutMode.Put);//check it in
                        }
                        // With check-in off the child is fetched back so a local copy stays; with
                        // check-in on it is left on the server.
                        if (!bCheckIn)
                            pSPChildDoc.FetchEx(MSDocumentFetchMode.Auto, 0);//copy it out
                        break;
                    case MSDocumentState.FetchMode:
                        pSPChildDoc.PutEx(MSDocumentPutMode.UpdateServerCopy);//update the server with the details of the files that exist locally
                        if (!bCheckIn)
                            pSPChildDoc.FetchEx(MSDocumentFetchMode.Auto, 0);//copy the child file out in case it does not exists locally at the time of the save as operation
                        else
                            pSPChildDoc.PutEx(MSDocumentPutMode.Free);
                        break;
                }

                // we've been asked to add the sister doc, but the final results will be checked out
                // by someone else. Do not add this locally to the MS_MessageCenter as a result.
                if (MSDocumentAccess.Denied != pSPChildDoc.GetCurrentUserAccess())
                    RasterDoc.AddChildDoc(pSPChildDoc);
                
                // Reached only when no exception was thrown; every catch below returns
                // StatusError.
                retValue = StatusSuccess;
            }
            catch (Bentley.EC.Persistence.Operations.LockRequiredException gEx)
            {
                // A lock exception is shown as an information box, while a cancelled transfer
                // returns without any message.
                StartPointMessageBox.Show(gEx.Message, Utilities.GetLocalizedString("Caption_Information"),
                                  System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                retValue = StatusError;
            }
            catch (Bentley.EC.Persistence.Operations.FileTransferCancelException)
            {
                retValue = StatusError;
            }
            catch (System.Exception Ex)
            {
                // Any other exception is displayed and also passed to HandleExceptions with the
                // child document and a resource key.
                Log.DisplayMessage(Ex.ToString());
                StartPointUstationHooks.HandleExceptions(pSPChildDoc, "Error_Raster_CreatingChildDocument", Ex);
                retValue = StatusError;
            }
            Log.EndFunction("CreateChildDocument");
            return retValue;
        }

        public static unsafe int PostSaveAs(eventAppInfo* pio_pEvent, [MarshalAs(UnmanagedType.U1)]bool bCheckIn)
        {
            Log.BeginFunction("PostSaveAs");
            SPManagedDocument SPManagedDoc;
            string RasterFilename;

            try
            {
                // A null event cannot carry a result. Apart from this check, the empty-name check
                // and the access-denied check, every exit returns StatusSuccess and leaves the
                // real outcome at offset 12.
                if (null == pio_pEvent)
                {
                    Log.Error("The raster event information is invalid! Skipped processing! ");
                    return StatusError;
                }

                *(int*)((IntPtr)pio_pEvent +12 ) = (int)RasterManagerReturnType.MDLRASTER_FAIL;
                // Offset 12 already holds MDLRASTER_FAIL here, so the early returns below leave a
                // failure in the event.
                RasterFilename = new string((SByte*)((IntPtr)pio_pEvent +24 ));
                if (RasterFilename.Length <= 0)
                {
                    Log.Error("The raster filename for which the StartPoint document should be saved is invalid! Skipped processing! ");
                    return StatusError;
                }
                Log.Debug($"Attempting to save the file: {RasterFilename} to SharePoint ... ");

                // A name missing from the session list skips all server steps, yet
                // MDLRASTER_SUCCESS is still written below.
                SPManagedDoc = MSSession.GetSPManagedDocumentFromList(RasterFilename);
                if (null != SPManagedDoc)
                {
                    // PutMode uploads and fetches back only when the upload returned 0; FetchMode
                    // pushes the local state and then fetches. Any other state does neither.
                    switch (SPManagedDoc.DocumentCreateState)
                    {
                        case MSDocumentState.PutMode:
                            if (0 == SPManagedDoc.UploadNewDocument())
                                SPManagedDoc.FetchEx(MSDocumentFetchMode.Auto, 0);
                            break;
                        case MSDocumentState.FetchMode:
                            SPManagedDoc.PutEx(MSDocumentPutMode.UpdateServerCopy);
                            SPManagedDoc.FetchEx(MSDocumentFetchMode.Auto, 0);
                            break;
                    }

                    // Denied access writes MDLRASTER_FAIL, returns StatusError and skips the
                    // sister and related files.
                    if (MSDocumentAccess.Denied == SPManagedDoc.GetCurrentUserAccess())
                    {
                        *(int *)((IntPtr)pio_pEvent +12 ) = (int)RasterManagerReturnType.MDLRASTER_FAIL;
                        return StatusError;
                    }

                    // Both are sent with check-in false, and their statuses do not change the
                    // event result.
                    PutSisterFile(SPManagedDoc, false);
                    PutRelatedFiles(SPManagedDoc, false);
                }
                *(int *)((IntPtr)pio_pEvent +12 ) = (int)RasterManagerReturnType.MDLRASTER_SUCCESS;
            }
            catch (Bentley.EC.Persistence.Operations.FileTransferCancelException)
            {
                *(int *)((IntPtr)pio_pEvent +12 ) = (int)RasterManagerReturnType.MDLRASTER_ERROR;
            }
            catch (System.Exception retValue)
            {
                // Any other exception is shown and handled, then reported as MDLRASTER_FAIL; a
                // cancelled transfer above gives MDLRASTER_ERROR instead.
                Log.DisplayMessage(retValue.ToString());
                Utilities.HandleAllExceptions(retValue);
                *(int *)((IntPtr)pio_pEvent +12 ) = (int)RasterManagerReturnType.MDLRASTER_FAIL;
            }

            Log.EndFunction("PostSaveAs");
            // Returns StatusSuccess even after a caught exception, so callers must read offset 12
            // for the outcome.
            return StatusSuccess;
        }

        public static int FetchSisterFile(SPManagedDocument rasterDoc, MSDocumentFetchMode rasterFetchMode)
        {
            Log.BeginFunction("FetchSisterFile");
            SPManagedDocument pChildDoc, pChildDoc2;
            string filename;
            int retValue = 0;

            // The server lookups below use the file name only, without its directory.
            filename = System.IO.Path.GetFileName(rasterDoc.LocalFilename);
            var rasterExtension = System.IO.Path.GetExtension(rasterDoc.LocalFilename); //the extension of the raster file without the base file name

            // The .hgr file is tried first and the world file only if no .hgr exists: "site.tif"
            // tries "site.hgr", then "site.tfw". If neither is found the result is StatusError and
            // the raster itself is unaffected.
            var worldHgrFileName = System.IO.Path.ChangeExtension(filename, ".hgr");
            pChildDoc2 = rasterDoc.GetReferenceFromServer(worldHgrFileName, rasterFetchMode, false, false);
            if (null != pChildDoc2)
            {
                rasterDoc.AddChildDoc(pChildDoc2);
            }
            else
            {
                var worldExtension = ConvertToWorldFileExt(rasterExtension);
                var worldFileName = System.IO.Path.ChangeExtension(filename, worldExtension);
                pChildDoc = rasterDoc.GetReferenceFromServer(worldFileName, rasterFetchMode, false, false);
                if (null != pChildDoc)
                    rasterDoc.AddChildDoc(pChildDoc);
                else
                    retValue = StatusError;
            }

            Log.EndFunction("FetchSisterFile");
            return retValue;
        }

        public static int PutSisterFile(SPManagedDocument rasterDoc, [MarshalAs(UnmanagedType.U1)]bool bCheckIn)
        {
            Log.BeginFunction("PutSisterFile");
            int retValue = 0;
            var LocalRasterExtension = System.IO.Path.GetExtension(rasterDoc.LocalFilename);
            // Unlike FetchSisterFile, this checks the local disk beside the raster's full path.
            // The .hgr file is preferred, and when neither file exists it returns 0, so a raster
            // without a sister counts as success.
            var SisterHgrHybridImageFile = System.IO.Path.ChangeExtension(rasterDoc.LocalFilename, ".hgr");
            string WorldFilename;
          
            if (System.IO.File.Exists(SisterHgrHybridImageFile))
            {
                retValue = CreateChildDocument(rasterDoc, SisterHgrHybridImageFile, bCheckIn);
            }
            else
            {
                var worldExtension = ConvertToWorldFileExt(LocalRasterExtension);
                WorldFilename = System.IO.Path.ChangeExtension(rasterDoc.LocalFilename, worldExtension);
                if (System.IO.File.Exists(WorldFilename))
                    retValue = CreateChildDocument(rasterDoc, WorldFilename, bCheckIn);
            }

            Log.EndFunction("PutSisterFile");
            return retValue;
        }

        //Indicates that a raster detach operation is in progress.
        private static bool m_RasterDetachInProgress = false;
    }
    /// <summary>
    /// Holds the exception-reporting settings: the field defaults below apply first, and the
    /// constructor then overrides them from the environment.
    /// </summary>
    internal class ManagedTrapOptions
    {
        //Can be 0, 1 or 2 where 0 does not dump any extra information, 1, the default, dumps the function calls with arguments and 2 dumps all possible information
        public int DumpExtraInformation = 1;
        public bool DisplayExceptionDialog = true;//!<Indicates whether to display an message box indicating that an exception has occurred
        public bool DumpStackAtCatchPoint = true;//!<Indicates whether to dump the stack at the catch point
        public bool Rethrow = false;//!<Indicates whether to rethrow the current exception and continue execution of the catch handler

        private unsafe void AddInnerExceptionsToStringBuilder(System.Text.StringBuilder msgBuilder, int* innerExceptionOrdinal,
                                                        System.Exception ex)
        {
            // The ordinal pointer is shared across the recursion and incremented before recursing,
            // so outer inner exceptions get smaller numbers but deeper ones are appended first.
            // With ex → A → B and a counter of 0, A gets 1 and B gets 2, B's block is written
            // before A's, and the counter ends at 2.
            System.Exception innerEx = ex.InnerException;
            if (null != innerEx)
            {
                *innerExceptionOrdinal = *innerExceptionOrdinal + 1;
                int currentExIndex = *innerExceptionOrdinal;

                AddInnerExceptionsToStringBuilder(msgBuilder, innerExceptionOrdinal, innerEx);

                System.String ordinalStr = currentExIndex.ToString();

                msgBuilder.AppendFormat("Inner Exception {0} Message : ", ordinalStr);
                msgBuilder.Append(innerEx.Message);
                msgBuilder.AppendFormat("\nInner Exception {0} Type    : ", ordinalStr);
                msgBuilder.Append(innerEx.GetType().ToString());
                msgBuilder.AppendFormat("\nInner Exception {0} Managed call stack:\n", ordinalStr);
                msgBuilder.Append(innerEx.StackTrace);
                msgBuilder.Append("\n\n");
            }
        }
        
        public ManagedTrapOptions()
        {
            // A missing variable keeps every default.
            string defaultcfg = System.Environment.GetEnvironmentVariable("MS_TRAPMANAGED");
            if (null != defaultcfg)
            {
                char[] tokenDelimiters = {','};
                // Split always returns at least one token. Tokens are compared case-insensitively
                // but are not trimmed, so " RETHROW" matches nothing, and unknown tokens are
                // ignored.
                string[] tokens = defaultcfg.Split(tokenDelimiters);
                int tokenIndex = 0;

                if (0 < tokens.Length)
                {
                    do
                    {
                        // Tokens apply left to right, so later ones override earlier ones:
                        // "NOTHING,RETHROW" turns off the dialog and the catch-point stack, sets
                        // Rethrow and sets extra information to 0, while "RETHROW" alone leaves
                        // the dialog on.
                        if (0 == System.String.Compare("NOEXTRAINFO", tokens[tokenIndex], true))
                        {
                            DumpExtraInformation = 0;
                        }
                        else if (0 == System.String.Compare("NOEXCEPTIONDIALOG", tokens[tokenIndex], true))
                        {
                            DisplayExceptionDialog = false;
                        }
                        else if (0 == System.String.Compare("NOCATCHPOINTSTACK", tokens[tokenIndex], true))
                        {
                            DumpStackAtCatchPoint = false;
                        }
                        else if (0 == System.String.Compare("RETHROW", tokens[tokenIndex], true))
                        {
                            Rethrow = true; //The rethrow forces the CLR and MMA to display the unhandled exception dialog
                            DumpExtraInformation = 0;
                        }
                        else if (0 == System.String.Compare("NOTHING", tokens[tokenIndex], true))
                        {
                            DisplayExceptionDialog = false;
                            DumpExtraInformation = 0;
                            DumpStackAtCatchPoint = false;
                        }
                        tokenIndex++;
                    } while (tokenIndex < tokens.Length);
                }
            }
        }
    };
    //  Class used specifically for MDD based PowerPlatform (MicroStation)
    //  Contains native and managed methods. This allows the AddIn app to be shared
    //  in MDD applications.
    public class Mdl
    {
        private static AddIn s_App = null;

        public static unsafe int Main(int argc, sbyte** argv)
        {
            // argc sets the array size, so argv must hold at least argc entries; each entry is
            // read as an ANSI string.
            string[] args = new string[argc];
            for (int argIndex = 0; argIndex < argc; argIndex++)
                args[argIndex] = Marshal.PtrToStringAnsi((IntPtr)argv[argIndex]);

            // The current MDL descriptor is passed to AddIn.Load, whose result becomes Main's
            // return value.
            IntPtr mdlDescriptor = (IntPtr)Module1.mdlSystem_getCurrMdlDesc();
            return AddIn.Load(args, mdlDescriptor);
        }
    }

    //Request types passed by the raster manager to the application callback
    internal enum RasterManagerRequestTypes
    {
        /// <summary>
        /// The callback casts the event's first int to this type, so these values must equal the
        /// raster manager's request codes; any other value goes to the default case.
        /// </summary>
        MDLRASTER_APPATTACH = 2000,
        MDLRASTER_APPDETACH = 2001,
        MDLRASTER_APPEXISTS = 2002,
        MDLRASTER_APPSELECT = 2003,
        MDLRASTER_APPSAVEAS = 2004,
        MDLRASTER_APPREMAP = 2005,
        MDLRASTER_APPATTACHEX = 2006,
        MDLRASTER_APPSELECTMULTI = 2007,
        MDLRASTER_APPCREATE = 2008,
        MDLRASTER_APPATTACHMULTI = 2009,
        MDLRASTER_APPCOPY = 2010,
        MDLRASTER_APPDETACHMULTI = 2011,
        MDLRASTER_APPGETSIDEFILES = 2012,
        MDLRASTER_APPSAVEAS_MULTI = 2013,
        MDLRASTER_APPBATCHPROCESS = 2014,
        MDLRASTER_APPMAKEREADABLE = 2015
    };

    //Return codes written back to the raster manager event
    internal enum RasterManagerReturnType
    {
        /// <summary>
        /// Written at offset 12, where 0 means success; PostSaveAs uses MDLRASTER_ERROR for a
        /// cancelled transfer and MDLRASTER_FAIL for other failures.
        /// </summary>
        MDLRASTER_SUCCESS = 0,
        MDLRASTER_FAIL = 1,
        MDLRASTER_ERROR = 2
    };

    public enum eDialogResult
    {
        Handled = 1,
        Ignored = 0,
        Canceled = 2,
        Created = 3,
        NameTooLong = 4
    };
}


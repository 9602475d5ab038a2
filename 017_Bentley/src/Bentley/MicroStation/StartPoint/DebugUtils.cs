/*
 * Writes the contents of native MicroStation structures to the log for debugging. Each field is
 * read at a raw byte offset from an unmanaged pointer, not through declared members.
 * DumpFeditParams prints its inline strings and ints, then follows an embedded pointer into
 * DumpFopenParams, and both print one line per field through Log.DisplayMessage.
 * DumpRasterFileInfo instead gathers its fields into one block sent through Log.Debug. The two
 * label methods turn a raster event record's leading int code and the int that follows it into
 * text such as a name plus PRE or POST. All methods are static and unsafe, so callers need an
 * unsafe context and a pointer to a live structure with the layout these offsets assume.
 */
using System;
using System.Text;
using Bentley.Interop.MicroStationDGN;

namespace Bentley.MicroStation.StartPoint
{
    /// <summary>
    /// Holds no state; every member is a static helper that takes a pointer to a native record.
    /// </summary>
    public class DebugUtils
    {
        /// <summary>
        /// Prints a file-edit parameter block: four inline text fields at 512-byte strides, two
        /// ints, then the nested open-parameter block. A null pointer yields a single message and
        /// nothing is read.
        /// </summary>
        public static unsafe void DumpFeditParams(fileeditparams* fep)
        {
            if (null == fep)
            {
                Log.DisplayMessage("  fep is null");
            }
            else
            {
                // new string(sbyte*) reads bytes up to the first zero byte, so each 512-byte field
                // must hold a terminator or the read continues past the field.
                Log.DisplayMessage("  dialogTitle:    " + new string((sbyte*)fep));
                Log.DisplayMessage("  listLabel:      " + new string((sbyte*)((byte*)fep + 512)));
                Log.DisplayMessage("  defaultFilter:  " + new string((sbyte*)((byte*)fep + 1024)));
                Log.DisplayMessage("  defaultDir:     " + new string((sbyte*)((byte*)fep + 1536)));
                // The ints at offsets 2048 and 2056 are printed in decimal; the four bytes between
                // them are skipped.
                Log.DisplayMessage("  attributes:     " + Convert.ToString(*(int*)((byte*)fep + 2048)));
                Log.DisplayMessage("  dialogId:    " + Convert.ToString(*(int*)((byte*)fep + 2056)));
                // The value at offset 2060 is read as a native-size pointer and passed on to
                // DumpFopenParams, which handles a null pointer itself.
                DumpFopenParams(*(fileopenparams**)((byte*)fep + 2060));
            }
        }

        /// <summary>
        /// Prints a file-open parameter block, writing the header first so the output is labelled
        /// even when fop is null.
        /// </summary>
        public static unsafe void DumpFopenParams(fileopenparams* fop)
        {
            Log.DisplayMessage("File Open Params:");
            if (null == fop)
            {
                Log.DisplayMessage("fop = NULL");
            }
            else
            {
                UInt32 ptrdialogtitle, ptrInfo, ptrFileName, ptrDefaultFilter, ptrDirCfgVar;
                Int32 dialogid, attributes, fileid;
                UInt32 fileresid;
                UInt32 ptrDefSeedFile, ptrDefSeedDir, ptrDefSeedFilter;
                Int32 defseedfileid;

                // Fields are read at fixed byte offsets; the bytes at offsets 0, 24 and 44 are
                // never printed.
                dialogid = *(Int32*)((byte*)fop + 4);
                Log.DisplayMessage(string.Format("  Dialog id                  : {0}", dialogid.ToString()));

                attributes = *(Int32*)((byte*)fop + 8);
                Log.DisplayMessage(string.Format("  Open/Create is             : {0}", attributes.ToString()));
                // These four constants are only echoed so the raw attributes value above can be
                // compared by eye; only the create-from-seed value is used again, in the branch
                // further down.
                Int32 FILELISTATTR_OPEN = 16;
                Log.DisplayMessage(string.Format("     FILELISTATTR_OPEN           : {0}", FILELISTATTR_OPEN.ToString()));
                Int32 FILELISTATTR_CREATEFROMSEED = 12320;
                Log.DisplayMessage(string.Format("     FILELISTATTR_CREATEFROMSEED : {0}", FILELISTATTR_CREATEFROMSEED.ToString()));
                Int32 FILELISTATTR_OPENCREATE = 4144;
                Log.DisplayMessage(string.Format("     FILELISTATTR_OPENCREATE     : {0}", FILELISTATTR_OPENCREATE.ToString()));
                Int32 FILELISTATTR_DEFAULT = 0x011B;
                Log.DisplayMessage(string.Format("     FILELISTATTR_DEFAULT        : {0} ", FILELISTATTR_DEFAULT.ToString()));

                // Each string field is stored as a 32-bit address. Zero is reported as NULL;
                // otherwise the address is cast back to a pointer and read up to its zero
                // terminator.
                ptrFileName = (UInt32)(*(Int32*)((byte*)fop + 12));
                if (ptrFileName != 0x00000000)
                {
                    Log.DisplayMessage(string.Format("  Suggested file name :{0}", new string((sbyte*)ptrFileName)));
                }
                else 
                {
                    Log.DisplayMessage("  Suggested file name is NULL" );
                }

                ptrDefaultFilter = (UInt32)(*(Int32*)((byte*)fop + 16));
                if (ptrDefaultFilter != 0x00000000)
                {
                    Log.DisplayMessage(string.Format("  Default filter :{0}", new string((sbyte*)ptrDefaultFilter)));
                }
                else
                {
                    Log.DisplayMessage("  Default filter is NULL");
                }

                ptrInfo = (UInt32)(*(Int32*)((byte*)fop + 20));
                if (ptrInfo != 0x00000000)
                {
                    Log.DisplayMessage(string.Format("  Filter Info :{0}", new string((sbyte*)ptrInfo)));
                }
                else
                {
                    Log.DisplayMessage("  Filter Info is NULL");
                }

                ptrDirCfgVar = (UInt32)(*(Int32*)((byte*)fop + 28));
                if (ptrDirCfgVar != 0x00000000)
                {
                    Log.DisplayMessage(string.Format("  Directory cfg variable :{0}", new string((sbyte*)ptrDirCfgVar)));
                }
                else
                {
                    Log.DisplayMessage("  Directory cfg variable is NULL");
                }

                ptrdialogtitle = (UInt32)(*(Int32*)((byte*)fop + 32));
                if (ptrdialogtitle != 0x00000000)
                {
                    Log.DisplayMessage(string.Format("  Dialog title :{0}", new string((sbyte*)ptrdialogtitle)));
                }
                else
                {
                    Log.DisplayMessage("  Dialog title is NULL");
                }

                fileid = *(Int32*)((byte*)fop + 36);
                Log.DisplayMessage(string.Format("Default file id :{0}", fileid.ToString()));

                // The int is reinterpreted as unsigned, so a stored -1 prints as 4294967295.
                fileresid = (UInt32)(*(Int32*)((byte*)fop + 40));
                Log.DisplayMessage(string.Format("Default file resource handle :{0}", fileresid.ToString()));

                // The attributes int is read again and compared for exact equality. The three seed
                // fields are therefore printed only when it equals 12320 with no other bits set; a
                // value of 12320 | 16 skips them.
                if (FILELISTATTR_CREATEFROMSEED == *(int*)(((byte*)fop) + 8))
                {
                    ptrDefSeedFile = (UInt32)(*(Int32*)((byte*)fop + 48));
                    if (ptrDefSeedFile != 0x00000000)
                    {
                        Log.DisplayMessage(string.Format("  Default seed file :{0}", new string((sbyte*)ptrDefSeedFile)));
                    }
                    else
                    {
                        Log.DisplayMessage("  Default seed file is null");
                    }

                    ptrDefSeedDir = (UInt32)(*(Int32*)((byte*)fop + 52));
                    if (ptrDefSeedDir != 0x00000000)
                    {
                        Log.DisplayMessage(string.Format("  Default seed dir :{0}", new string((sbyte*)ptrDefSeedDir)));
                    }
                    else
                    {
                        Log.DisplayMessage("  Default seed dir is null");
                    }

                    ptrDefSeedFilter = (UInt32)(*(Int32*)((byte*)fop + 56));
                    if (ptrDefSeedFilter != 0x00000000)
                    {
                        Log.DisplayMessage(string.Format("  Default seed filter :{0}", new string((sbyte*)ptrDefSeedFilter)));
                    }
                    else
                    {
                        Log.DisplayMessage("  Default seed filter is null");
                    }
                }

                // The seed file id is printed whatever the attributes value, because it sits
                // outside the seed branch.
                defseedfileid = *(Int32*)((byte*)fop + 60);
                Log.DisplayMessage(string.Format("Default seed file id :{0}", defseedfileid.ToString()));
            }
        }

        /// <summary>
        /// Collects the fields of a raster file record into one newline-separated text and sends it
        /// through Log.Debug in a single call. info must be non-null, since it is dereferenced
        /// without a check.
        /// </summary>
        public static unsafe void DumpRasterFileInfo(rasterFileInfo* info)
        {   
            System.Text.StringBuilder builder = new System.Text.StringBuilder();

            // Three inline strings start at offsets 0, 256 and 276, each read up to its first zero
            // byte.
            builder.Append("szFilename:  " + new string((sbyte*)info) + "\n");
            builder.Append("szSchemeType:  " + new string((sbyte*)((byte*)info + 256)) + "\n");
            builder.Append("szFileSpec:  " + new string((sbyte*)((byte*)info + 276)) + "\n");
            UInt32 fileStatus;
            UInt32 rasterStatus;
            UInt32 readOnly;
            ulong fileSize;
            UInt32 SLO;
            UInt32 georeferenced;
            int compressionMode;
            int colorMode;
            int fileFormat;
            int sisterFileType;

            // The remaining fields are ints at fixed offsets; gaps such as 808 to 811 and 820 to
            // 839 are skipped.
            fileFormat = *(Int32*)((byte*)info + 536);
            builder.Append(string.Format("fileFormat:  {0}\n", fileFormat.ToString()));

            sisterFileType = *(Int32*)((byte*)info + 540);
            builder.Append(string.Format("sisterFileType:  {0}\n", sisterFileType.ToString()));
            builder.Append("szSisterFileFileSpec:  " + new string((sbyte*)((byte*)info + 544)) + "\n");

            compressionMode = *(Int32*)((byte*)info + 800);
            builder.Append(string.Format("compressionMode:  {0}\n", compressionMode.ToString()));

            colorMode = *(Int32*)((byte*)info + 804);
            builder.Append(string.Format("colorMode:  {0}\n", colorMode.ToString()));

            SLO = (UInt32)(*(Int32*)((byte*)info + 812));
            builder.Append(string.Format("SLO:  {0}\n", SLO.ToString()));

            georeferenced = (UInt32)(*(Int32*)((byte*)info + 816));
            builder.Append(string.Format("georeferenced:  {0}\n", georeferenced.ToString()));

            // fileSize is the only 8-byte field, read as a signed long and reinterpreted as
            // unsigned.
            fileSize = (UInt64)(*(Int64*)((byte*)info + 840));
            builder.Append(string.Format("fileSize:  {0}\n", fileSize.ToString()));

            readOnly = (UInt32)(*(Int32*)((byte*)info + 848));
            builder.Append(string.Format("readOnly:  {0}\n", readOnly.ToString()));

            fileStatus = (UInt32)(*(Int32*)((byte*)info + 852));
            builder.Append(string.Format("fileStatus:  {0}\n", fileStatus.ToString()));

            rasterStatus = (UInt32)(*(Int32*)((byte*)info + 856));
            builder.Append(string.Format("rasterStatus:  {0}\n", rasterStatus.ToString()));

            Log.Debug(builder.ToString());
        }

        /// <summary>
        /// Gets the description portion of the raster debug message per the event ID code.
        /// </summary>
        /// <param name="eventInfo">eventinfo includes message ID and message type</param>
        public static unsafe string RasterDebugMessageType(eventInfo* eventInfo)
        {
            // action stays null for codes 9, 13 and 15 and for any code outside 0 to 16.
            // Concatenating null yields an empty prefix, so the label is then just " : PRE", " :
            // POST" or " : UNKNOWN".
            string action = null;
            switch (*(Int32*)eventInfo)
            { //from mdlRasterAPI.h
                 case 0:
                action = ("MDLRASTER_CLIPBOUNDARYSET");
                break;
            case 1:
                action = ("MDLRASTER_CLIPMASKADD");
                break;
            case 2:
                action = ("MDLRASTER_CLIPMASKREMOVE");
                break;
            case 3:
                action = ("MDLRASTER_CLOSE");
                break;
            case 4:
                action = ("MDLRASTER_GROUPSTART");
                break;
            case 5:
                action = ("MDLRASTER_GROUPEND");
                break;
            case 6:
               action = ("MDLRASTER_OPEN");
                break;
            case 7:
               action = ("MDLRASTER_RELOAD");
                break;
            case 8:
               action = ("MDLRASTER_REOPEN");
                break;
            case 9:
                break;
            case 10:
               action = ("MDLRASTER_SETCONFIGURATIONINFO");
                break;
            case 11:
               action = ("MDLRASTER_SETEXTENDEDINFO");
                break;
            case 12:
               action = ("MDLRASTER_SETGEOREFERENCEINFO");
                break;
            case 13:
                break;
            case 14:
                action = ("MDLRASTER_SETRENDERINGINFO");
                break;
            case 15:
                break;
            case 16:
               action = ("MDLRASTER_SYNCHRONIZE");
                break;
            }

            string eventLabel;
            // The phase is the second int of the record, right after the code: 1 gives PRE, 0
            // gives POST and anything else UNKNOWN. For example, code 6 with phase 1 gives
            // "MDLRASTER_OPEN : PRE".
            int eventType = *((int*)eventInfo + 1);
            if (1 == eventType)
                { eventLabel = action + " : PRE";}
            else if (0 == eventType)
                { eventLabel = action + " : POST";}
            else {
                eventLabel = action + " : UNKNOWN";}
             return eventLabel;

        }
        
        /// <summary>
        /// Gets the description portion of the raster manager debug message per the event ID code.
        /// </summary>
        /// <param name="pio_pEvent">event info includes message ID and message type</param>
        public static unsafe string RasterManagerDebugMessageType(eventAppInfo* pio_pEvent)
        {
            string action;
            string eventLabel;
            int idNmbr;
             // Reads the leading int code. Unlike RasterDebugMessageType, an unmatched code falls
             // to default and is shown as its decimal number, so 1999 with phase 0 gives "1999 :
             // POST".
             idNmbr = *(Int32*)pio_pEvent;
             switch (idNmbr) 
             { //MDLRASTERMGR_EVENT from mdlRasterAPI.h
            case 2000:        
                action =("MDLRASTER_APPATTACH");
                break;                  
            case 2001:        
                action =("MDLRASTER_APPDETACH");
                break;
            case 2002:        
                action =("MDLRASTER_APPDETACH");
                break;
            case 2003:        
                action =("MDLRASTER_APPRELOAD");
                break;
            case 2004:        
                action =("MDLRASTER_APPSAVEA");
                break;
            case 2005:         
                action =("MDLRASTER_APPELEMENTOPEN");
                break;
            case 2006:           
                action =("MDLRASTER_APPSELECT");
                break;
            case 2007:      
                action =("MDLRASTER_APPSELECTMULTI");
                break;
            case 2008:       
                action =("MDLRASTER_APPCREATE");
                break;
            case 2009:     
                action =("MDLRASTER_APPATTACHMULTI");
                break;
            case 2010:    
                action =("MDLRASTER_APPMAKEWRITABLE");
                break;
            case 2011:     
                action =("MDLRASTER_APPDETACHMULTI");
                break;
            case 2012:   
                action =("MDLRASTER_APPSISTERFILECREATE");
                break;
            case 2013:    
                action =("MDLRASTER_APPBATCHCREATE");
                break;
            case 2014:   
                action =("MDLRASTER_APPBATCHPROCES");
                break;
            case 2015:  
                action =("MDLRASTER_APPMAKEREADABLEONLY");
                break;
            default:
                action =(Convert.ToString(idNmbr));
                break;
              }

            // The phase is decoded as in RasterDebugMessageType, from the int that follows the
            // code.
            int eventType = *((int*)pio_pEvent + 1);
            if (1 == eventType)
                { eventLabel = action + " : PRE";}
            else if (0 == eventType)
                { eventLabel = action + " : POST";}
            else {
                eventLabel = action + " : UNKNOWN";}

             return eventLabel;
        }
    }
}

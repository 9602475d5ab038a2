/*
 * Gives keyed access to the frame data of the current runtime info, which GetFrameRuntimeInfo
 * picks as the active one or else the default. The lookups by name, index, point or area key write
 * their result through an out pointer and return 0. They return 32768 when the runtime info or the
 * area is missing, leaving the out value untouched. The position getters return -1 when there is
 * no runtime info. The file also holds the fixed type ids of the frame item kinds, the arrow and
 * legend item setup, the file display helper and the table that binds command numbers to handlers.
 */
using Bentley.PrintPreparation;

internal partial class Module1
{
    // The virtual displayableFrameItem interface is implemented differently for each of the display controls.
    internal unsafe static ushort GetAreaTypeId(FrameArea* addr)
    {
        // Each frame item kind returns a fixed type id and ignores the address: area 2, arrow 3,
        // text 4, stamp 5, legend 9.
        return 2;
    }

    #region FrameLegend

    // The virtual displayableFrameItem interface is implemented differently for each of the display controls.
    internal unsafe static ushort GetLegendTypeId(FrameLegend* addr)
    {
        return 9;
    }

    #endregion

    #region FrameText

    // The virtual displayableFrameItem interface is implemented differently for each of the display controls.
    internal unsafe static ushort GetTextTypeId(FrameText* addr)
    {
        return 4;
    }

    #endregion



    #region FrameArrow

    internal unsafe static void ApplyArrowItemOverride
        (
        FrameArrow* window,			// (I) arrow
        FrameItem* overrideItem	    // (I) override item
        )
    {
    }

    internal unsafe static ushort GetArrowTypeId(FrameArrow* addr)
    {
        return 3;
    }
    #endregion

    #region FrameStamp

    internal unsafe static ushort GetStampTypeId(FrameStamp* addr)
    {
        return 5;
    }

    internal unsafe static void SetDisplayableFrameStampLocation
        (
        FrameStamp* window,			// (I) stamp
        msElementUnion* pElement,	// (I) element
        Bentley.Ustn.DgnModelRef* modelRef       // (I) model we know about
        )
    {

    }
    #endregion


    #region StampGUI

    // Clear the string in our stampInfo.
    internal unsafe static void ClearStampInfo(StampInfo* stampInfo)
    {
        ClearNativeWString((std.NativeWString*) stampInfo);
    }

    #endregion




    #region FrameLegend

    // Set the displayable item properties for a legend element.
    internal unsafe static void ApplyLegendItemOverride
        (
        FrameLegend* legend,     //  I
        FrameItem* overrideItem	 // (I) item to copy properties from (if not 0)
        )
    {
    // The legend is treated as a FrameItem, so SetDisplayableFrameItem copies the override's
    // displayable properties onto it.
    SetDisplayableFrameItem ((FrameItem*) legend, overrideItem);
    }

    internal unsafe static void SetDisplayableFrameLegendLocation
        (
        FrameLegend* legend,		// (I) legend
        msElementUnion* pElement,	// (I) element
        Bentley.Ustn.DgnModelRef* modelRef       // (I) model we know about
        )
    {

    }
    #endregion

    #region FrameArrow

    internal unsafe static void ApplyArrowItem
        (
        FrameArrow* arrow           // (I) output
        )
    {
        // The arrow is reset as a plain FrameItem; no arrow-specific field is set here.
        InitializeFrameItem ((FrameItem*) arrow);
    }

    internal unsafe static void SetDisplayableFrameArrowLocation
        (
        FrameArrow* arrow,          // (I) arrow
        msElementUnion* pElement,   // (I) element
        Bentley.Ustn.DgnModelRef* modelRef       // (I) model we know about
        )
    {
    }
    #endregion

    // Find the format key of the given name.
    internal static unsafe int GetKeyFromName(int* pKey, char* name)
        {
        FrameRuntimeInfo* e = GetFrameRuntimeInfo();

        // Without runtime info the key is not written, so callers must check the return value
        // before reading *pKey.
        if (e == null)
            {
            return 32768;
            }

        // The result of GetFormatKeyByName is cast to int and stored; the return value reports
        // only whether runtime info was found.
        int format = (int) GetFormatKeyByName(&e->Frame, name);
        *pKey = format;
        return 0;
        }

    // Find the format key at the given index.
    internal static unsafe int GetKeyFromIndex(int* pKey, int index)
        {
        FrameRuntimeInfo* e = GetFrameRuntimeInfo();

        if (e == null)
            {
            return 32768;
            }

        int format = (int) GetFormatKeyByIndex(&e->Frame, index);
        *pKey = format;
        return 0;
        }

    // Return the identifier of the frame area containing a point.
    internal static unsafe int GetAreaKeyAtPoint(uint* pKey, _dPoint3d* pPoint)
        {
        FrameRuntimeInfo* e = GetFrameRuntimeInfo();

        if (e == null)
            {
            return 32768;
            }

        // GetFrameAreaPtr finds the area under the point, and that area's Address becomes the key
        // written to *pKey.
        FrameArea* area = GetFrameAreaPtr(e, pPoint);

        if (area == null)
            {
            return 32768;
            }

        *pKey = area->Address;

        return 0;
        }

    // Test whether the point lies inside the frame area identified by the key.
    internal static unsafe int HitTestPoint(_dPoint3d* pPoint, uint areaKey)
        {
        FrameRuntimeInfo* e = GetFrameRuntimeInfo();
        if (e == null)
            return 32768;

        // HitTestArea also returns 32768 when no area has this key; otherwise it returns the
        // result of IsPointInFrameArea.
        return HitTestArea(e, pPoint, areaKey);
        }

    // Get the shape points of the frame area identified by the key.
    internal static unsafe int SetAreaShapePoints(int* pNumPoints, _dPoint3d* points, int areaKey)
        {
        FrameRuntimeInfo* e = GetFrameRuntimeInfo();
        if (e == null)
            {
            return 32768;
            }

        // The int key is cast to uint, so a negative key such as -1 becomes 4294967295 before the
        // lookup.
        FrameArea* area = GetFrameArea(e, (uint) areaKey);
        if (area == null)
            {
            return 32768;
            }

        // pNumPoints and points go straight to GetFrameShapePoints, so the caller's buffer must
        // hold as many points as that call writes.
        GetFrameShapePoints(&area->Shape, pNumPoints, points);
        return 0;
        }

    internal static unsafe int GetAttachmentIndex()
        {
        FrameRuntimeInfo* e = GetFrameRuntimeInfo();
        uint index;
        if (e != null)
            {
            index = GetIndexMapPosition(&e->Attachments);
            }
        else
            {
            // uint.MaxValue marks missing runtime info. Cast to int at the return, it becomes -1,
            // and the layer, style and level getters below behave the same way.
            index = uint.MaxValue;
            }
        return (int) index;
        }

    internal static unsafe int GetLayerIndex()
        {
        FrameRuntimeInfo* e = GetFrameRuntimeInfo();
        uint index;
        if (e != null)
            {
            index = GetKeyListPosition(&e->Layers);
            }
        else
            {
            index = uint.MaxValue;
            }
        return (int) index;
        }

    internal static unsafe int GetStyleIndex()
        {
        FrameRuntimeInfo* e = GetFrameRuntimeInfo();
        uint index;
        if (e != null)
            {
            index = GetNameListPosition(&e->Styles);
            }
        else
            {
            index = uint.MaxValue;
            }
        return (int) index;
        }

    internal static unsafe int GetLevelIndex()
        {
        FrameRuntimeInfo* e = GetFrameRuntimeInfo();
        uint index;
        if (e != null)
            {
            index = GetSortedListPosition(&e->Levels);
            }
        else
            {
            index = uint.MaxValue;
            }
        return (int) index;
        }

    internal static unsafe int GetElementRuleById(ulong* pElementId, int key)
    {
        return 32768;
    }

    #region Config

    internal static unsafe int SetFrameConfigForKeyedItem(int* pKey, char* pArg)
        {
        return 32768;
        }

    #endregion

    #region Items

    internal static int IsValidFrameTextKey(int textKey)
    {
        return 32768;
    }

    internal static unsafe int GetFrameArrowRotationAndScaleByKey(double* pRotation, double* pScale, int arrowKey)
        {
        return 32768;
        }

    internal static int IsFrameElementReferenced(int stampKey)
    {
        return 32768;
    }

    #endregion

    #region Output

    // Pass the file and its display flag on to the file display.
    internal static unsafe int OpenFileDisplay(char* filename, int display)
        {
        byte value;

        // Any nonzero display value, such as 2 or -1, becomes true, and only 0 becomes false. The
        // status returned by DisplayFile is passed back unchanged.
        if (0 == display)
            {
            value = 0;
            }
        else
            {
            value = 1;
            }
        return DisplayFile(filename, value != 0);
        }

    internal static unsafe int DisplayExtraTilesById(sbyte* pFilename, int flags)
        {
        return 32768;
        }
    #endregion

    internal unsafe static void RegisterCommandHandlers()
    {
        // Numbers 0, 1, 10 to 19, 30, 31, 33, 40, 41, 50, 51, 60 and 61 each get one handler, with
        // 15 and 60 registered after their neighbours. The list is written out by hand, so a new
        // command needs its own line with an unused number.
        RegisterCommandHandler(0, (void*) KEYIN_PLOT);
        RegisterCommandHandler(1, (void*) KEYIN_ABORT);
        RegisterCommandHandler(30, (void*) QUERY);
        RegisterCommandHandler(31, (void*) OPTIONS);
        RegisterCommandHandler(33, (void*) QUEUE);
        RegisterCommandHandler(10, (void*) VERIFY);
        RegisterCommandHandler(11, (void*) DUMP);
        RegisterCommandHandler(12, (void*) PRINTCONFIG);
        RegisterCommandHandler(13, (void*) PRINTFRAMES);
        RegisterCommandHandler(14, (void*) PRINTLEGENDS);
        RegisterCommandHandler(16, (void*) PRINTSTAMPS);
        RegisterCommandHandler(17, (void*) PRINTPARAMS);
        RegisterCommandHandler(18, (void*) PRINTARROWS);
        RegisterCommandHandler(15, (void*) PRINTALL);
        RegisterCommandHandler(19, (void*) PRINTCALL);
        RegisterCommandHandler(40, (void*) DGNSETTINGS);
        RegisterCommandHandler(41, (void*) PLSSETTINGS);
        RegisterCommandHandler(50, (void*) FRMDUMP);
        RegisterCommandHandler(51, (void*) FRMSCAN);
        RegisterCommandHandler(61, (void*) BMPDUMP);
        RegisterCommandHandler(60, (void*) BMPSCAN);
    }
    #region "Commands"

    private static unsafe void StartDefaultCommand(sbyte* pUnparsed)
    {
        // The default command is started before MdlMain runs; pUnparsed is not used.
        mdlState_startDefaultCommand();
        MdlMain();
    }

    #endregion

}

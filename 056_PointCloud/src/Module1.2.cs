using System;
using System.Windows.Forms;
using Bentley;
using Bentley.PointCloud;
using Bentley.Ustn.PointCloud;

internal partial class Module1
    {
    internal static unsafe void AttachPointCloud(sbyte* filepath)
        {
        string path = new string(filepath);
        // An empty path attaches several files; any other path attaches that one file.
        if (path == string.Empty)
            PointCloudApp.AppObject.AttachMultiple();
        else
            PointCloudApp.AppObject.AttachCoincident(path);
        mdlState_restartCurrentCommandNoHome();
        }

    internal static void ImportPointCloud()
        {
        PointCloudApp.AppObject.Import(null);
        }

    internal static unsafe bool EditDocumentMoniker(MSDocumentMonikerPtr* moniker)
        {
        // The moniker is replaced only when the dialog ends with OK, and the return value reports
        // the same.
        FilenameForm form = new FilenameForm(moniker->Pointer);
        DialogResult result = form.ShowDialog();
        if (DialogResult.OK == result)
            AssignMoniker(moniker, form.GetMoniker());
        if (form != null)
            form.Dispose();
        return DialogResult.OK == result;
        }

    internal static void CloseTabForm()
        {
        PointCloudApp.AppObject.CloseTabForm();
        }

    internal static void ReloadTabForm()
        {
        PointCloudApp.AppObject.ReloadTabForm();
        }

    internal static void ShowTabForm()
        {
        PointCloudApp.AppObject.ShowTabForm();
        }

    internal static unsafe bool ShowExportOptions(PointCloudExportOptions* options)
        {
        return ShowExportOptions(NewExportOptionsExt(options));
        }

    internal static unsafe void UpdateExportAttributes(PointCloudExportOptions* options)
        {
        // Cleared first so no earlier value survives into the checks below.
        options->SupportedAttributes = 0;
        int formatIndex = options->FormatIndex;
        // Format indices 0 and 1 take their attributes from an import format type; every other
        // index gets a fixed set.
        if (0 == formatIndex)
            options->SupportedAttributes = GetImportFormatAttributes((IPointCloudImportFormat.Type)112) | 16400;
        else if (1 == formatIndex)
            options->SupportedAttributes = GetImportFormatAttributes((IPointCloudImportFormat.Type)104);
        else
            options->SupportedAttributes = 1792;

        int requested = options->RequestedAttributes;
        options->Attributes = requested;
        int supported = options->SupportedAttributes;

        // Bits 16384 and 16 follow support alone, whatever was requested.
        if ((supported & 16384) != 0)
            options->Attributes = requested | 16384;
        else
            options->Attributes = requested & ~16384;

        if ((supported & 16) != 0)
            options->Attributes |= 16;
        else
            options->Attributes &= ~16;

        // Bits 4, 1 and 2 are kept only when requested and a matching supported bit is set; bit 2
        // accepts either 512 or 8. Example: requested 7 with supported 1792 (1024+512+256) gives
        // 7, with 16384 and 16 cleared.
        if ((requested & 4) != 0 && (supported & 1024) != 0)
            options->Attributes |= 4;
        else
            options->Attributes &= ~4;

        if ((requested & 1) != 0 && (supported & 256) != 0)
            options->Attributes |= 1;
        else
            options->Attributes &= ~1;

        if ((requested & 2) != 0 && ((supported & 512) != 0 || (supported & 8) != 0))
            options->Attributes |= 2;
        else
            options->Attributes &= ~2;
        }

    internal static unsafe PointCloudExportOptionsExt* NewExportOptionsExt()
        {
        // Allocates 152 bytes. If initialisation throws, the finally block frees the block; on
        // success the caller owns it.
        PointCloudExportOptionsExt* memory = (PointCloudExportOptionsExt*)NativeNew(152u);
        if (memory == null)
            return null;
        bool constructed = false;
        try
            {
            PointCloudExportOptionsExt* result = InitExportOptionsExt(memory);
            constructed = true;
            return result;
            }
        finally
            {
            if (!constructed)
                NativeDelete(memory);
            }
        }

    internal static unsafe PointCloudExportOptionsExt* NewExportOptionsExt(PointCloudExportOptions* options)
        {
        // Same ownership rule as the overload above: memory is freed only if initialisation does
        // not complete.
        PointCloudExportOptionsExt* memory = (PointCloudExportOptionsExt*)NativeNew(152u);
        if (memory == null)
            return null;
        bool constructed = false;
        try
            {
            PointCloudExportOptionsExt* result = InitExportOptionsExt(memory, options);
            constructed = true;
            return result;
            }
        finally
            {
            if (!constructed)
                NativeDelete(memory);
            }
        }

    internal static unsafe PointCloudExportOptions* AsExportOptions(PointCloudExportOptionsExt* options)
        {
        // Plain pointer cast, so the extended struct must begin with the base options layout.
        return (PointCloudExportOptions*)options;
        }

    internal static unsafe bool GetExportState(PointCloudExportOptionsExt* options)
        {
        return options->State != 0;
        }

    internal static unsafe void SetExportState(PointCloudExportOptionsExt* options, bool state)
        {
        options->State = (byte)(state ? 1 : 0);
        }

    internal static unsafe bool IsClassificationEnabled(PointCloudExportOptionsExt* options, byte idx)
        {
        // idx >> 3 picks the byte and idx % 8 the bit; for example, idx 13 is byte 1, bit 5. A
        // byte index reaches 31, so the mask must span 32 bytes.
        return 0 != ((1 << idx % 8) & options->ClassificationMask[idx >> 3]);
        }

    internal static unsafe void SetClassificationEnabled(PointCloudExportOptionsExt* options, byte idx, bool state)
        {
        // Same byte and bit split as IsClassificationEnabled; only the chosen bit changes.
        int index = idx >> 3;
        int bit = idx % 8;
        if (state)
            options->ClassificationMask[index] = (byte)((1 << bit) | options->ClassificationMask[index]);
        else
            options->ClassificationMask[index] = (byte)(~(1 << bit) & options->ClassificationMask[index]);
        }

    internal static unsafe TakeGeoCSFrom GetTakeGeoCSFrom(PointCloudExportOptionsExt* options)
        {
        return options->selectionMode;
        }
    }

using Bentley.PrintPreparation;

internal partial class Module1
	{
	#region BatchExecutor

	// Reset our state to an unset state.
	internal unsafe static void ClearBatchOutput(BatchOutput* e)
    {
        // BatchOutput is treated as a FrameOutput, so it must begin with one.
        ClearFrameOutput((FrameOutput*) e);
    }

    // Finish the batch output: reset it, reload its model and display its file.
    internal unsafe static void FinishBatchOutput(BatchOutput* e)
    {
        // Order matters: resources and config are reset before the model is reloaded and the log
        // file is shown.
        ResetOutput((FrameOutput*) e);
        ResetFrameConfig(&((FrameOutput*) e)->Frame);
        ReloadOutputModel((FrameOutput*) e);
        std.NativeWString* logFile = (std.NativeWString*) &e->LogFileName;
        // The log file is displayed only when a name is set.
        if (GetNativeWStringLength(logFile) > 0u)
            {
            DisplayFile(GetNativeWStringBuffer(logFile), false);
            }
        // The output status is set to 5 in every case, including when there is no log file.
        SetOutputStatus(5u);
    }

    // Reload and activate the output model unless it is already the active one.
    internal unsafe static void ReloadOutputModel(FrameOutput* e)
    {
        // Children are freed before the model is reloaded and activated; when it is already
        // active, none of this happens.
        if (mdlModelRef_areSame(mdlModelRef_getActive(), e->OutputModel) == 0)
            {
            mdlModelRef_freeChildren(e->OutputModel);
            mdlRefFile_reload(e->OutputModel, 1, 1);
            mdlModelRef_activateAndDisplay(e->OutputModel);
            }
    }
    #endregion
	}

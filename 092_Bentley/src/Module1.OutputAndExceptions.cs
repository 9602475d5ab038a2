using Bentley.PrintPreparation;

internal partial class Module1
    { 
    #region Output

    // Get the frame output model.
    internal static unsafe Bentley.Ustn.DgnModelRef* GetOutputModelRefSlot(FrameOutput* modelRef)
    {
        return modelRef->OutputModel;
    }
    // Close a frame output by deallocating all associated resources. 
    internal static unsafe void ResetOutput(FrameOutput* e)
        {
        // This releases all resources held by the output; the output should not be used afterwards
        // until it is set up again.
        CloseFrameOutput(e);
        }
    #endregion //Output's end

    #region FrameExceptionInfo Functions

    // Assign one wide string to another.
    internal static unsafe Bentley.WString* AssignWString(Bentley.WString* e, Bentley.WString* s)
        {
        AssignNativeWString((std.NativeWString*) e, (std.NativeWString*) s);
        return e;
        }

    // Given a pointer to a FrameException class, copy the class to the other.
    internal static unsafe FrameException* CopyExceptionInfo(FrameException* e, FrameException* s)
        {
        // Severity is copied by value and the memo string is assigned, so both exceptions end up
        // with separate string storage.
        e->Severity = s->Severity;
        AssignWString(&e->Memo, &s->Memo);
        return e;
        }
    #endregion
}

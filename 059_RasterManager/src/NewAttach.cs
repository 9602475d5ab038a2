/*
 * Carries an attachment's file spec, read-only flag and previous index as public fields.
 * Dispose(bool) does no work, so Dispose only suppresses finalization and gives subclasses a
 * method to override.
 */
using System;

public class NewAttach: IDisposable
    {
    public string m_filespec;   
    public bool m_isReadOnly;
    public uint m_oldIndex;

    public NewAttach (string filespec, bool isReadOnly, uint index)
        {
        m_filespec = filespec;
        m_isReadOnly = isReadOnly;
        m_oldIndex = index;
        }

    protected virtual void Dispose (bool disposing)
        {
        if (!disposing) return ;
        }

    public void Dispose ()
        {
        Dispose (true);
        GC.SuppressFinalize (this);
        }

    }

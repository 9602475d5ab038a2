using System;
using System.Runtime.InteropServices;

namespace Bentley.topoGRAPH.Tg98Converter
{
    // Native memory of the legacy engine as the glue reads it: the array and text types its documents
    // are made of. The engine (stubs/native tgengine) hands out pointers to these layouts.

    /// <summary>
    /// Object array of the legacy engine: the element count sits at byte offset 8 (read so by
    /// ConvertFieldBook.ConvertSessions), after the table of elements.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CObArray
    {
        public void** m_pData;
        public int m_nSize;
        public int m_nMaxSize;

        public int GetSize() { return m_nSize; }
        public int GetCount() { return m_nSize; }
        public void* GetItemXY(int index)
        {
            if (index < 0 || index >= m_nSize)
                throw new IndexOutOfRangeException();
            return m_pData[index];
        }
    }

    /// <summary>Text buffer of the legacy engine: a zero-ended UTF-16 string.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct LegacyCharBuffer
    {
        public char* m_pchData;

        public char* To_string() { return m_pchData != null ? m_pchData : EmptyText; }

        internal static readonly char* EmptyText = (char*)Marshal.AllocHGlobal(2);
        static LegacyCharBuffer() { *EmptyText = '\0'; }
    }

    /// <summary>Matrix of the legacy engine, row-major.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CMatrix
    {
        public int nLines;
        public int nCols;
        public double* pElems;

        public int GetNumLines() { return nLines; }
        public int GetNumCols() { return nCols; }
        public double GetAt(int line, int column) { return pElems[line * nCols + column]; }
    }

    /// <summary>Array of doubles of the legacy engine.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct DoubleArray
    {
        public int nElems;
        public double* pElems;

        public double* Get_element(int index) { return pElems + index; }
    }

    /// <summary>Date of the legacy engine.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct LegacyDate
    {
        public int Year;
        public int Month;
        public int Day;
    }

    /// <summary>Angle value of the legacy engine (radians or degrees as the document keeps them).</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CTgAngulo
    {
        public double Valor;
        public double GetValor() { return Valor; }
    }

    /// <summary>Angle element of the legacy engine.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CTgMetaAngulo
    {
        public double Valor;
        public double GetValor() { return Valor; }
    }

    /// <summary>Point of the legacy engine.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CTgPonto
    {
        public double X, Y, Z;
        public double GetX() { return X; }
        public double GetY() { return Y; }
        public double GetZ() { return Z; }
    }

    /// <summary>Points of a drawing object, already scaled by the glue.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct NativePointBuffer
    {
        public int Count;
        public CTgPonto* Points;
    }
}

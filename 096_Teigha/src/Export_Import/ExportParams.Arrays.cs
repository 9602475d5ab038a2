using System.Runtime.InteropServices;
using Teigha.GraphicsSystem;

namespace Teigha.Export_Import
{
  public sealed unsafe partial class mPDFExportParams
  {
    // The native parameter block's arrays: first and past-the-end elements, and appending a copy of an element.
    [DllImport("TD_Root", EntryPoint = "OdStringArray_begin", CallingConvention = CallingConvention.Cdecl)]
    private static extern OdString* LayoutsBegin(OdStringArray* array);
    [DllImport("TD_Root", EntryPoint = "OdStringArray_end", CallingConvention = CallingConvention.Cdecl)]
    private static extern OdString* LayoutsEnd(OdStringArray* array);
    [DllImport("TD_Root", EntryPoint = "OdGsPageParamsArray_begin", CallingConvention = CallingConvention.Cdecl)]
    private static extern OdGsPageParams* PageParamsBegin(PageParamsArray* array);
    [DllImport("TD_Root", EntryPoint = "OdGsPageParamsArray_end", CallingConvention = CallingConvention.Cdecl)]
    private static extern OdGsPageParams* PageParamsEnd(PageParamsArray* array);
    [DllImport("TD_Root", EntryPoint = "OdGsPageParamsArray_append", CallingConvention = CallingConvention.Cdecl)]
    private static extern void PageParamsAppend(PageParamsArray* array, OdGsPageParams* element);
  }

  public sealed unsafe partial class mDwfExportParams
  {
    [DllImport("TD_Root", EntryPoint = "DwfPageDataArray_begin", CallingConvention = CallingConvention.Cdecl)]
    private static extern DwfPageData* PageDataBegin(DwfPageDataArray* array);
    [DllImport("TD_Root", EntryPoint = "DwfPageDataArray_end", CallingConvention = CallingConvention.Cdecl)]
    private static extern DwfPageData* PageDataEnd(DwfPageDataArray* array);
    [DllImport("TD_Root", EntryPoint = "DwfPageDataArray_append", CallingConvention = CallingConvention.Cdecl)]
    private static extern void PageDataAppend(DwfPageDataArray* array, DwfPageData* element);
  }
}

using System;
using System.Runtime.InteropServices;

using Bentley.Ustn;
using Bentley.Ustn.Element;
using Bentley.Ustn.Relationship;

namespace Bentley.Properties.APProperties
{
	/// <summary>
	/// The host's C calls and the data-item calls of the native module.
	/// </summary>
	internal static unsafe partial class NativeMethods
	{
		[DllImport("APProperties_Native.2X")]
		[return: MarshalAs(UnmanagedType.U1)]
		public static extern bool dim_isViewable(DimensionsEx* dimension);

		[DllImport("APProperties_Native.2X")]
		[return: MarshalAs(UnmanagedType.U1)]
		public static extern bool dim_getEditable(DimensionsEx* dimension);

		[DllImport("APProperties_Native.2X")]
		[return: MarshalAs(UnmanagedType.U1)]
		public static extern bool dataItem_isModified(DimensionsEx* dimension);

		[DllImport("ustation")]
		public static extern uint elementRef_getFilePos(IElementRef* elemRef);

		[DllImport("ustation")]
		public static extern int mdlElementRef_isLocked(DgnModelRef* modelRef, IElementRef* elemRef, int option);

		[DllImport("ustation")]
		public static extern int elementRef_isInSelectionSet(IElementRef* elemRef, DgnModelRef* modelRef);

		[DllImport("ustation")]
		public static extern ulong elementRef_getElemID(IElementRef* elemRef);

		[DllImport("ustation")]
		public static extern DgnCache* elementRef_getCache(IElementRef* elemRef);

		[DllImport("ustation")]
		public static extern DgnModelRef* mdlModelRef_findFromCache(DgnCache* cache);

		[DllImport("ustation")]
		public static extern DgnModelRef* mdlModelRef_getActive();

		[DllImport("ustation")]
		public static extern IElementRef* mdlDisplayPath_getElem(DisplayPath* path, int index);

		[DllImport("ustation")]
		public static extern DgnModelRef* mdlDisplayPath_getPathRoot(DisplayPath* path);

		[DllImport("ustation")]
		public static extern IElementRef* elemHandle_getElementRef(ElemHandle* eh);

		[DllImport("ustation")]
		public static extern DgnModelRef* elemHandle_getModelRef(ElemHandle* eh);

		[DllImport("ustation")]
		[return: MarshalAs(UnmanagedType.U1)]
		public static extern bool elemHandle_isCell(ElemHandle* eh);

		[DllImport("ustation")]
		public static extern int elementRef_isComplexComponent(IElementRef* elemRef);

		[DllImport("ustation")]
		public static extern IElementRef* elementRef_getParent(IElementRef* elemRef);

		[DllImport("ustation")]
		public static extern int mdlLocate_hideElement(IElementRef* elemRef, DgnModelRef* modelRef, int option, int display);

		static double* s_epsilon;

		/// <summary>
		/// The host's tolerance for comparing doubles.
		/// </summary>
		public static double* fc_epsilonP
		{
			get
			{
				if (null == s_epsilon)
				{
					s_epsilon = (double*) Marshal.AllocHGlobal(sizeof(double));
					*s_epsilon = 1.0e-14;
				}
				return s_epsilon;
			}
		}
	}
}

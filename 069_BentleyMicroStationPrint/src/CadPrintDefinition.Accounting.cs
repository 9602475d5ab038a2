using System;
using System.Globalization;
using Bentley.Geometry;
using Bentley.Print;

namespace Bentley.MicroStation.Print
{
	public unsafe sealed partial class CadPrintDefinition
	{
		/// <summary>The print's size on the form, in the definition's units.</summary>
		public DPoint2d Size {
			get { return new DPoint2d(GetDescriptionDouble("SizeX"), GetDescriptionDouble("SizeY")); }
		}

		/// <summary>The print's origin on the form, in the definition's units.</summary>
		public DPoint2d Origin {
			get { return new DPoint2d(GetDescriptionDouble("OriginX"), GetDescriptionDouble("OriginY")); }
		}

		/// <summary>The whole form's size, in the definition's units; zero when no form is chosen.</summary>
		public DPoint2d FormTotalSize {
			get { return null == PrinterForm ? new DPoint2d(0, 0) : PrinterForm.GetTotalSize(Units); }
		}

		/// <summary>
		/// The fence of a view's fit range in the active design: the corners of the range of the active model's
		/// elements (the host keeps no view frustum, so every view fits the same range); null without a design.
		/// </summary>
		public static DPoint3d[] GetFenceFromFitRange(int viewIndex, bool fitAll) {
			return GetFenceFromFitRange(Bentley.Internal.MicroStation.ModelReference.Active);
		}

		/// <summary>The fence of a model's fit range: the corners of the range of its elements; null without a model or elements.</summary>
		private static DPoint3d[] GetFenceFromFitRange(Bentley.Internal.MicroStation.ModelReference model) {
			if (null == model)
				return null;
			DPoint3d[] points = GetElementPoints(model);
			if (points.Length == 0)
				return null;
			DRange3d range = DRange3d.FromPoints(points);
			return new DPoint3d[] {
				new DPoint3d(range.Low.X, range.Low.Y, 0), new DPoint3d(range.High.X, range.Low.Y, 0),
				new DPoint3d(range.High.X, range.High.Y, 0), new DPoint3d(range.Low.X, range.High.Y, 0),
				new DPoint3d(range.Low.X, range.Low.Y, 0) };
		}

		private double GetDescriptionDouble(string name) {
			string value = GetDescriptionValue(name);
			return null == value ? 0.0 : Convert.ToDouble(value, CultureInfo.InvariantCulture);
		}
	}
}

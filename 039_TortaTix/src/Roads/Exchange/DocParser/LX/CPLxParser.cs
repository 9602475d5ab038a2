/*
 * Turns a LandXML document into road alignment objects. ParseHorizontalAlign reads the children of
 * the first CoordGeom element into horizontal tangents, arcs and spirals. ParseVerticalAlign reads
 * the ProfAlign element with the most children, merges neighbouring PVI points into grades, and
 * chains each vertical curve onto the end of the element before it. Each parse method clears its
 * own collection and loads the document on demand. Parse runs all three and wraps the horizontal
 * and vertical results in a CPLxAlignments object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using TortaTix.Roads.Exchange.Document;
using TortaTix.General;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Point;
using TortaTix.BasicObjects;
using TortaTix.Roads.VerticalAlignment;
using TortaTix.Roads.Exchange.LandXML;

namespace TortaTix.Roads.Exchange.DocParser.LX
{
	/// <summary>
	/// The three public collections hold the results of the latest parse, so calling a parse method
	/// again replaces its results instead of adding to them.
	/// </summary>
	public class CPLxParser : CPDocParser
	{
		#region public Properties

		public CPCurveHCollection HorizontalCurves { get; protected set; }

		public CPGeomObjectCollection VerticalCurves { get; protected set; }

		public CPGeomObjectCollection Sections { get; protected set; }

		#endregion public Properties

		#region public constructors

		/// <summary>
		/// Without a document, LoadDocument returns false, so every parse method leaves its
		/// collection empty.
		/// </summary>
		public CPLxParser()
			: base()
		{
			this.HorizontalCurves = new CPCurveHCollection(null);
			this.VerticalCurves = new CPGeomObjectCollection(null);
			this.Sections = new CPGeomObjectCollection(null);
		}

		public CPLxParser(CPDocument document)
			: base(document)
		{
			this.HorizontalCurves = new CPCurveHCollection(null);
			this.VerticalCurves = new CPGeomObjectCollection(null);
			this.Sections = new CPGeomObjectCollection(null);
		}

		#endregion public constructors

		#region public methods

		public override object Parse()
		{
			// These calls must come before the loops below, because the loops read the collections
			// these calls fill.
			ParseHorizontalAlign();
			ParseVerticalAlign();
			ParseSectionAlign();

			var hAlign = new CPHAlignment();
			foreach (CPCurveH curve in HorizontalCurves)
				hAlign.Curves.Add(curve);

			var vAlign = new CPVAlignment(null, "Vertical Alignment from LandXML", "Imported from LandXML");
			// The cast to CPCurveV holds because BuildVObject only ever returns CPCurveV
			// subclasses or null, and null results are never added.
			foreach (var curve in VerticalCurves)
				vAlign.LeftOrSingleCurves.Add((CPCurveV)curve);

			var alignments = new CPLxAlignments(hAlign, vAlign, null, string.Empty);

			return alignments;
		}

		public CPCurveHCollection ParseHorizontalAlign()
		{
			// Cleared first so that repeated calls do not keep curves from an earlier run.
			this.HorizontalCurves.Clear();

			if (LoadDocument()) {
				// The cast assumes the parser was given an XML document; any other document type
				// throws here.
				CPXmlDocument xmlDocument = (CPXmlDocument)this.Document;
				if (xmlDocument.DocElement.HasChildNodes) {
					CPCurveH curveH = null;
					CPLxHElement element = null;

					// GetElementsByTagName searches all descendants, but only the first CoordGeom
					// found in document order is read.
					XmlNodeList list = xmlDocument.DocElement.GetElementsByTagName("CoordGeom");
					if (list.Count > 0) {
						XmlElement xmlElement = (XmlElement)list[0];

						foreach (XmlElement childElement in xmlElement.ChildNodes) {
							// Children whose tag is not a known horizontal element come back null
							// and are skipped.
							element = CPLxHElement.Parse(childElement);
							if (element != null) {
								curveH = BuildHObject(element);
								if (curveH != null)
									this.HorizontalCurves.Add(curveH);
							}
						}
					}
				}
			}

			return this.HorizontalCurves;
		}

		public CPGeomObjectCollection ParseVerticalAlign()
		{
			this.VerticalCurves.Clear();

			if (LoadDocument()) {
				CPXmlDocument xmlDocument = (CPXmlDocument)this.Document;
				if (xmlDocument.DocElement.HasChildNodes) {
					CPGeomObject curveV = null;
					CPLxVElement element = null;
					List<CPLxVElement> childList = new List<CPLxVElement>();

					var list = xmlDocument.DocElement.GetElementsByTagName("ProfAlign");
					if (list.Count > 0) {
						XmlElement xmlElement = (XmlElement)list[0];
						if (list.Count > 1) {
							for (int n = 1; n < list.Count; n++) {
								// When several ProfAlign elements exist, the one with the most
								// child nodes wins, and a tie keeps the earlier one; for example,
								// child counts 2, 7, 7 select the second element.
								if (list[n].ChildNodes.Count > xmlElement.ChildNodes.Count) {
									xmlElement = (XmlElement)list[n];
								}
							}
						}

						// Pegando os filhos do eixo da estrada
						foreach (XmlElement childElement in xmlElement.ChildNodes) {
							// Unknown tags yield null and are dropped, so childList holds only
							// PVIs, circular curves and parabolic curves.
							element = CPLxVElement.Parse(childElement);
							if (element != null) {
								childList.Add(element);
							}
						}

						CPLxVElement next = null;
						List<CPLxVElement> glist = new List<CPLxVElement>();
						for (int n = 0; n < childList.Count; n++) {
							element = childList[n];
							// Each PVI directly followed by another PVI is replaced by a grade
							// running between their points; for example, PVIs at stations 0 and
							// 250 give a grade of length 250. The second PVI stays in the list and
							// may pair with the one after it. A PVI with no PVI after it stays a
							// bare PVI.
							if (element is CPLxVPointIntersection && n + 1 < childList.Count) {
								next = childList[n + 1];
								if (next is CPLxVPointIntersection) {
									element = new CPLxVGradient((CPLxVPointIntersection)element, (CPLxVPointIntersection)next);
								}
							}
							glist.Add(element);
						}

						if (glist.Count > 0) {
							CPLxVElement last = glist[0];
							for (int n = 1; n < glist.Count; n++) {
								element = glist[n];
								// Curves in the file give only a PVI and a length, so each curve
								// starts at the final point of the element before it. The first
								// element of glist has no predecessor and keeps what was parsed.
								if (element is CPLxVCircular || element is CPLxVParabola) {
									// The cast to CPLxVParabola also covers circular curves, since
									// CPLxVCircular derives from it. CalculateParameters relies on
									// the start point set here.
									element.InitialPoint.SetPoint(last.FinalPoint);
									((CPLxVParabola)element).CalculateParameters();
								}
								last = element;
							}

							foreach (var child in glist) {
								// Bare PVIs map to null and are not added.
								curveV = BuildVObject(child);
								if (curveV != null)
									this.VerticalCurves.Add(curveV);
							}
						}
					}
				}
			}

			return this.VerticalCurves;
		}

		public CPGeomObjectCollection ParseSectionAlign()
		{
			this.Sections.Clear();

			if (LoadDocument()) {
				CPXmlDocument xmlDocument = (CPXmlDocument)this.Document;
				if (xmlDocument.DocElement.HasChildNodes) {
				}
			}

			return this.Sections;
		}

		#endregion public methods

		#region protected methods

		/// <summary>
		/// Loads the document at most once, and returns false only when no document is attached;
		/// callers still check that the root element has children.
		/// </summary>
		protected bool LoadDocument()
		{
			if (this.Document == null)
				return false;

			if (!this.Document.IsLoaded)
				this.Document.Load();

			return true;
		}

		#endregion protected methods

		#region private methods

		#region HorizontalAlignment

		/// <summary>
		/// Dispatches on the runtime type; any other element type returns null, which the caller
		/// skips.
		/// </summary>
		private CPCurveH BuildHObject(CPLxHElement element)
		{
			CPCurveH curveH = null;

			if (element is CPLxHCurve) {
				curveH = BuildHArc((CPLxHCurve)element);
			}
			else if (element is CPLxHSpiral) {
				curveH = BuildHSpiral((CPLxHSpiral)element);
			}
			else if (element is CPLxHTangent) {
				curveH = BuildHTangent((CPLxHTangent)element);
			}

			return curveH;
		}

		private CPCurveHCircular BuildHArc(CPLxHCurve element)
		{
			// Only the size of the radius is passed; the turning direction comes from CurveSense.
			var arc = new CPCurveHCircular(element.StartPoint.X, element.StartPoint.Y, element.CurveSense, 
				element.AzimuthIn, Math.Abs(element.Radius), element.Length, null);
			return arc;
		}

		private CPCurveHSpiral BuildHSpiral(CPLxHSpiral element)
		{
			CurveHType type;
			// A spiral that starts at infinite radius leaves a straight and is treated as
			// incoming; any finite start radius makes it outgoing.
			if (element.RadiusStart == double.PositiveInfinity)
				type = CurveHType.IncomingSpiral;
			else
				type = CurveHType.OutgoingSpiral;

			// Clothoid parameter A = sqrt(R·L), using the end radius; for example, R = 400 and L =
			// 100 give A = 200.
			double spiralValue = Math.Sqrt(element.RadiusEnd * element.Length);

			var spiral = new CPCurveHSpiral(type, new CPPoint3D(element.StartPoint), 
				element.AzimuthIn, element.SpiralSense, element.RadiusEnd, spiralValue, null);
			return spiral;
		}

		private CPCurveHTangent BuildHTangent(CPLxHTangent element)
		{
			var tangent = new CPCurveHTangent(element.StartPoint.X, element.StartPoint.Y,
				element.EndPoint.X, element.EndPoint.Y, null);
			return tangent;
		}

		#endregion HorizontalAlignment

		#region VerticalAlignment

		/// <summary>
		/// PVIs and any other element type return null.
		/// </summary>
		private CPCurveV BuildVObject(CPLxVElement element)
		{
			CPCurveV curveV = null;

			if (element is CPLxVCircular) {
				curveV = BuildVCircular((CPLxVCircular)element);
			}
			else if (element is CPLxVGradient) {
				curveV = BuildVGradient((CPLxVGradient)element);
			}
			else if (element is CPLxVParabola) {
				curveV = BuildVParabola((CPLxVParabola)element);
			}

			return curveV;
		}

		private CPCurveVCircular BuildVCircular(CPLxVCircular element)
		{
			CPCurveVCircular circularV = new CPCurveVCircular(element.InitialPoint.X, element.InitialPoint.Y,
				element.StartGradient, element.EndGradient, element.Radius, null);
			return circularV;
		}

		private CPCurveVGradient BuildVGradient(CPLxVGradient element)
		{
			CPCurveVGradient gradientV = new CPCurveVGradient(element.InitialPoint.X, element.InitialPoint.Y, 
				element.FinalPoint.X, element.FinalPoint.Y, null);
			return gradientV;
		}

		private CPCurveVParabola BuildVParabola(CPLxVParabola element)
		{
			// The parabola is sized by its horizontal length.
			var param = new CPParabolaParam(ParabolaParamType.HorizontalLength, element.Length);
			CPCurveVParabola parabolaV = new CPCurveVParabola(element.InitialPoint.X, element.InitialPoint.Y,
				element.StartGradient, element.EndGradient, param, null);
			return parabolaV;
		}

		#endregion VerticalAlignment

		#endregion private methods
	}
}

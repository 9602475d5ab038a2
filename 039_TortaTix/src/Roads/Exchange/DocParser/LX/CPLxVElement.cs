/*
 * Base for the vertical profile elements of a LandXML ProfAlign, holding a length, an initial
 * point and a final point. The static Parse maps the tag names CircCurve, PVI and ParaCurve,
 * compared case-insensitively, to their classes, then lets the new instance read its own values.
 * Any other tag gives null.
 */
using System;
using System.Xml;
using TortaTix.General;
using TortaTix.Point;

namespace TortaTix.Roads.Exchange.DocParser.LX
{
	abstract class CPLxVElement : CPLxElement
	{
		#region public properties

		public double Length { get; protected set; }

		public CPPoint2D InitialPoint { get; protected set; }
		public CPPoint2D FinalPoint { get; protected set; }

		#endregion public properties

		#region protected constructors

		protected CPLxVElement(XmlElement element)
			: base(element)
		{
			this.InitialPoint = new CPPoint2D();
			this.FinalPoint = new CPPoint2D();
			// Length starts infinite and both points start at their defaults until a subclass's
			// Parse or the parser fills them.
			this.Length = double.PositiveInfinity;
		}

		#endregion protected constructors

		#region public methods

		/// <summary>
		/// Parse a given XmlElement and generate a CPLxVElement
		/// </summary>
		/// <param name="element">XmlELement to be parsed</param>
		/// <returns>The CPLxVElement parsed</returns>
		public static CPLxVElement Parse(XmlElement element)
		{
			if (element == null)
				return null;

			CPLxVElement vElement = null;

			StringComparison strComp = StringComparison.InvariantCultureIgnoreCase;
			if (element.Name.Equals("CircCurve", strComp))
				vElement = new CPLxVCircular(element);
			else if (element.Name.Equals("PVI", strComp))
				vElement = new CPLxVPointIntersection(element);
			else if (element.Name.Equals("ParaCurve", strComp))
				vElement = new CPLxVParabola(element);

			// Parse runs only when the element has child nodes, so an empty tag returns an object
			// that keeps its constructor defaults.
			if (vElement != null) {
				if (vElement.Element.HasChildNodes)
					vElement.Parse();
			}

			return vElement;
		}

		#endregion public methods
	}
}

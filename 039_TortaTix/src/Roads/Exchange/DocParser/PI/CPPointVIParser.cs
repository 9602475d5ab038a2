/*
 * Turns parsed vertical PI lines into a collection of PIV objects, one per line, in line order.
 * BuildObjects walks ParsedLines and passes each entry with its zero-based position to CreatePiv.
 * CreatePiv looks up the kind in pivTypes, checks the one or two auxiliary values that kind needs,
 * and builds a point, parabola, compound parabola or circular PIV at the line's X, Y. A
 * PositiveInfinity in an auxiliary slot counts as absent, and any invalid line throws and ends the
 * build.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SysaNix;
using TortaTix.Roads.VerticalAlignment;

namespace TortaTix.Roads.Exchange.DocParser.PI
{
    public class CPPointVIParser : CPPointIParser
    {
        public enum Tg98PivType
        {
            Point = 0,
            ParabolaRadius = 1,
            ParabolaHorizontalLength = 2,
            CompoundParabola = 3,
            ParabolaMaxElevation = 4,
            ParabolaMinElevation = 5,
            ParabolaMandatoryPoint = 6,
            ParabolaStationMaxMin = 7,
            CircularRadius = 8,
            CircularLength = 9,
            CircularHorizontalLength = 10
        }

        /// <summary>
        /// Maps a file type code to a kind by list index. It is filled in enum order, so here the
        /// code and the enum value always match.
        /// </summary>
        private List<Tg98PivType> pivTypes = new List<Tg98PivType>();

        public CPPointVIParser(string commentMarker = "#")
            : base(commentMarker)
        {
            // Parabolic
            pivTypes.Add(Tg98PivType.Point);
            pivTypes.Add(Tg98PivType.ParabolaRadius);
            pivTypes.Add(Tg98PivType.ParabolaHorizontalLength);
            pivTypes.Add(Tg98PivType.CompoundParabola);
            pivTypes.Add(Tg98PivType.ParabolaMaxElevation);
            pivTypes.Add(Tg98PivType.ParabolaMinElevation);
            pivTypes.Add(Tg98PivType.ParabolaMandatoryPoint);
            pivTypes.Add(Tg98PivType.ParabolaStationMaxMin);
            // Circular
            pivTypes.Add(Tg98PivType.CircularRadius);
            pivTypes.Add(Tg98PivType.CircularLength);
            pivTypes.Add(Tg98PivType.CircularHorizontalLength);
        }

        protected override ICollection BuildObjects()
        {
            CPVAlignment vAlignment = null;
            // The collection is created with a null alignment.
            CPPivCollection pivCol = new CPPivCollection(vAlignment);
            if (ParsedLines.Count == 0)
                return pivCol;
            for (Int32 i = 0; i < ParsedLines.Count; i++)
            {
                CPPointILineInfo lineInfo = ParsedLines[i];
                // An exception from CreatePiv propagates, so no partial collection is returned.
                // The position i becomes the PI name.
                CPPiv piv = CreatePiv(lineInfo, i);
                pivCol.Add(piv);
            }
            return pivCol;
        }

        protected override bool ColumnCountOK(int count)
        {
            // Accepts 3 to 5 columns inclusive. 5 leaves room for the two auxiliary values that
            // the compound and mandatory-point parabolas read.
            return count >= 3 && count <= 5;
        }

		private CPPiv CreatePiv(CPPointILineInfo lineInfo, int pivIndex)
        {
            // Codes outside 0..10 are rejected with the type and line number, before indexing the
            // list.
            if (lineInfo.PIType < 0 || lineInfo.PIType >= pivTypes.Count)
                throw new Exception(String.Format("Invalid type {0} at line {1}.", lineInfo.PIType, lineInfo.LineNumber));
            Tg98PivType pivType = pivTypes[lineInfo.PIType];
            Double x = lineInfo.X;
            Double y = lineInfo.Y;
            CPPiv piv = null;
            switch (pivType)
            {
                case Tg98PivType.Point:
                    piv = new CPPivPoint(x, y, null);
                    break;
                case Tg98PivType.ParabolaRadius:
                case Tg98PivType.ParabolaHorizontalLength:
                case Tg98PivType.ParabolaMaxElevation:
                case Tg98PivType.ParabolaMinElevation:
                case Tg98PivType.ParabolaMandatoryPoint:
                case Tg98PivType.ParabolaStationMaxMin:
                    // Mandatory-point parabolas need two present values; the other parabola kinds
                    // need only the first.
                    if (pivType == Tg98PivType.ParabolaMandatoryPoint)
                    {
                        if (lineInfo.AuxiliarPoints.Count < 2 || lineInfo.AuxiliarPoints[0] == Double.PositiveInfinity || lineInfo.AuxiliarPoints[1] == Double.PositiveInfinity)
						    throw new Exception(String.Format("Line {0}: PIV type {1} requires 2 valid parameters per line", lineInfo.LineNumber, lineInfo.PIType));
                    }
                    else if (lineInfo.AuxiliarPoints.Count == 0 || lineInfo.AuxiliarPoints[0] == Double.PositiveInfinity)
					    throw new Exception(String.Format("Line {0}: PIV type {1} requires 1 valid parameter per line", lineInfo.LineNumber, lineInfo.PIType));
                    // Every parabola kind first becomes a plain Parabola holding the first
                    // auxiliary value, and any further values are ignored.
                    piv = new CPPivParabola(PivType.Parabola, x, y, null);
					((CPPivParabola)piv).Value = lineInfo.AuxiliarPoints[0];
					if (pivType == Tg98PivType.ParabolaRadius)
					    ((CPPivParabola)piv).ParameterType = ParabolaParamType.Radius;
					else if (pivType == Tg98PivType.ParabolaHorizontalLength)
						((CPPivParabola)piv).ParameterType = ParabolaParamType.HorizontalLength;
					else if (pivType == Tg98PivType.ParabolaMaxElevation)
						((CPPivParabola)piv).ParameterType = ParabolaParamType.MaximumElevation;
					else if (pivType == Tg98PivType.ParabolaMinElevation)
						((CPPivParabola)piv).ParameterType = ParabolaParamType.MinimumElevation;					
                    else if (pivType == Tg98PivType.ParabolaMandatoryPoint)
                    {
                        // The mandatory-point kind discards the object built above and makes a
                        // ParabolaOverPoint instead. That is why Value is set again here, together
                        // with the elevation from the second auxiliary value.
                        piv = new CPPivParabola(PivType.ParabolaOverPoint, x, y, null);
                        ((CPPivParabola)piv).ParameterType = ParabolaParamType.MandatoryPoint;
                        ((CPPivParabola)piv).Value = lineInfo.AuxiliarPoints[0];
                        ((CPPivParabola)piv).MandatoryElevation = lineInfo.AuxiliarPoints[1];
                    }
					else if (pivType == Tg98PivType.ParabolaStationMaxMin)
						((CPPivParabola)piv).ParameterType = ParabolaParamType.StationMaxMin;
					break;
                case Tg98PivType.CompoundParabola:
                    // Both values must exist and be present.
                    if (lineInfo.AuxiliarPoints.Count < 2 || lineInfo.AuxiliarPoints[0] == Double.PositiveInfinity || lineInfo.AuxiliarPoints[1] == Double.PositiveInfinity)
						throw new Exception(String.Format("Line {0}: PIV type {1} requires 2 valid parameters per line", lineInfo.LineNumber, lineInfo.PIType));
                    // Both values go straight to the constructor.
                    piv = new CPPivCompParabola(x, y, lineInfo.AuxiliarPoints[0], 
                                                 lineInfo.AuxiliarPoints[1], null);
					break;
                case Tg98PivType.CircularRadius:
                case Tg98PivType.CircularLength:
                case Tg98PivType.CircularHorizontalLength:
				    if (lineInfo.AuxiliarPoints.Count == 0 || lineInfo.AuxiliarPoints[0] == Double.PositiveInfinity)
					    throw new Exception(String.Format("Line {0}: PIV type {1} requires 1 valid parameter per line", lineInfo.LineNumber, lineInfo.PIType));
                    // The three circular kinds share one class, and only ParameterType tells them
                    // apart.
                    piv = new CPPivCircular(x, y, null);
					((CPPivCircular)piv).Value = lineInfo.AuxiliarPoints[0];
					if (pivType == Tg98PivType.CircularRadius)
						((CPPivCircular)piv).ParameterType = CircularPivParameterType.Radius;
					else if (pivType == Tg98PivType.CircularLength)
						((CPPivCircular)piv).ParameterType = CircularPivParameterType.Length;
					else if (pivType == Tg98PivType.CircularHorizontalLength)
						((CPPivCircular)piv).ParameterType = CircularPivParameterType.HorizontalLength;
					break;
                default:
                    throw new Exception(String.Format("Line {0}: Invalid type {1}", lineInfo.LineNumber, lineInfo.PIType));
            }
            // Unlike the horizontal parser, the name is set after construction, using the same
            // PI-index scheme: the first entry becomes PI-0.
            if (piv != null)
                piv.Name = String.Format("PI-{0}", pivIndex);
            return piv;
        }
    }
}

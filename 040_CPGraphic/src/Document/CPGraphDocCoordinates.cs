/*
 * Holds a list of named 3D coordinates and a geo-reference frame for a graph document. The list is
 * filled from survey traverses, radial shots or road stakeouts and can be turned into graph points
 * in another document. Each import appends points, replaces the frame only for UTM sources and
 * marks the document changed. Writing stamps Version 2, then writes the base data, the points and
 * the frame; reading takes the points and frame only for Version 1 or later.
 */
using System;
using System.Collections.Generic;

using System.IO;

using SysaNix;

using TortaTix.Point;
using TortaTix.Surveying;
using TortaTix.Surveying.Coordinates;
using TortaTix.Surveying.Configurations;
using TortaTix.Roads;
using TortaTix.Roads.HorizontalAlignment;

using CPGraphic.Document.Settings;
using CPGraphic.Style;
using CPGraphic.Layer;
using CPGraphic.GraphObject;

namespace CPGraphic.Document
{
	/// <summary>
	/// Documento grafico para dibujos de coordenadas colocados en un espacio grafico
	/// </summary>
	public class CPGraphDocCoordinates : CPGraphDoc
	{
		#region Properties

		public CPCoordinateCollection CoordinatePoints { get; set; }

		public CPGeoReferenceFrame Georreference { get; set; }

		#endregion Properties

		#region Constructors

		protected CPGraphDocCoordinates(CPProjectDoc projectDoc, GraphDocType type, string name, string description, CPSettings opt, string author, long ticks)
			: base(projectDoc, name, description, opt, type, author, ticks)
		{
			// Both start empty so imports can append to them and SerializeIn can fill them in
			// place.
			CoordinatePoints = new CPCoordinateCollection();
			Georreference = new CPGeoReferenceFrame();
		}

		#endregion Constructors

		#region Methods

		public bool ImportTraverse(CPSurveyTraverse traverse)
		{
			// Points with an empty name or an invalid position are skipped.
			foreach (CPSurveyTraversePoint point in traverse.Points)
			{
                if (point.Name.Length != 0)
                {
                    if (point.Point.IsValid())
                    {
                        CoordinatePoints.Add(new CPCoordinate(point.Name, point.Description, new CPPoint3D(point.Point)));
                    }
                }
			}

			// The frame is replaced only for UTM sources. Changed is set and true is returned even
			// when no point was added.
			if (traverse.IsUTM)
			{
				Georreference = new CPGeoReferenceFrame(traverse.Georreference);
			}
			this.Changed = true;
			return true;
		}

		public bool ImportRadialShots(CPSurveyRadialShots radialShots)
		{
			foreach (CPRadialShotStation radialShotStation in radialShots.Stations)
			{
				foreach (CPSurveyRadialShotPoint radialShotPoint in radialShotStation.RadialShots)
				{
					// Only shots valid in 3D are taken, and unlike ImportTraverse their names are
					// not checked.
					if (radialShotPoint.Point.IsValid3D())
					{
						// The first valid shot becomes the translation point when none is set yet;
						// shots at (500,200,10) then (510,205,11) leave the translation at
						// (500,200,10).
						if (!PtTranslation.IsValid())
						{
                            SetTranslationPoint(new CPPoint3D(radialShotPoint.Point));
						}
                        CoordinatePoints.Add(new CPCoordinate(radialShotPoint.Name, radialShotPoint.Description, new CPPoint3D(radialShotPoint.Point)));
					}
				}
			}

			if (radialShots.IsUTM)
			{
				Georreference = new CPGeoReferenceFrame(radialShots.Georreference);
			}
			this.Changed = true;
			return true;
		}

		public bool ImportStakeout(CPStakeout stakeout)
		{
			string name;
			foreach (CPStake stake in stakeout.GetStakes())
			{
				// The point name is the stake's progressive written in the project's staking
				// notation with the stakeout interval, not a name stored on the stake.
				name = CPStakeFormatter.ToString(stake.Progressive.Value, this.Settings.RoadSettings.StakingNotation, stakeout.StakeoutInterval);
				CoordinatePoints.Add(new CPCoordinate(name, stake.Description, new CPPoint3D(stake.Position)));
			}
			this.Changed = true;
			return true;
		}

		public List<CPGraphPoint> ExportPoints(CPGraphDoc destinationGraphDoc)
		{
			// A point style with the coordinate-point name in the destination is reused. If there
			// is none, one is built from this document's coordinate point settings, added to the
			// destination and made its current point style.
			CPStylePoint stylePoint = (CPStylePoint)destinationGraphDoc.GetStyle(StyleType.Point, GraphDocStrings.CoordinatePoint);
			if (stylePoint == null)
			{
				CPStylePoint coordStyle = GetPointStyle(GraphDocStrings.CoordinatePoint, Settings.SurveyingSettings.CoordinatesSettings.CoordinatePoint);
				stylePoint = new CPStylePoint(coordStyle, destinationGraphDoc.StyleCollection.DrawingSetting);
				destinationGraphDoc.StyleCollection.Add(stylePoint);
				destinationGraphDoc.StyleCollection.SetCurrentStyle(StyleType.Point, stylePoint);
			}
			List<CPGraphPoint> gpList = new List<CPGraphPoint>();

			foreach (var v in CoordinatePoints)
			{
				// Every graph point goes on the destination's current layer, and points without a
				// name or a valid position are left out of the returned list.
				CPLayer layer = destinationGraphDoc.LayerCollection.CurrentLayer;

				if (!String.IsNullOrEmpty(v.Name) && v.Point.IsValid())
				{
					CPGraphPoint gp = new CPGraphPoint(layer, stylePoint, v.Point, v.Name, v.Description);
					gpList.Add(gp);
				}
			}

			//AutoConnection
			CPAutoConnectionDecoder autoConnect = new CPAutoConnectionDecoder(gpList, destinationGraphDoc);
			// The decoder runs once over the completed list together with the destination
			// document.
			autoConnect.ProcessPoints();

			destinationGraphDoc.Changed = true;
			return gpList;
		}

		public void Renumber(int startNumber, int step)
		{
			// Graph points linked through Reference are flagged to reload after the renumbering.
			this.CoordinatePoints.Renumber(startNumber, step);

			foreach (var v in this.CoordinatePoints)
			{
				if (v.Reference != null)
				{
					((CPGraphPoint)v.Reference).NeedReload = true;
				}
			}
            this.Changed = true;
		}

		public bool ReplaceDescriptionCodes(CPDescriptionCodeCollection codes)
		{
            bool replaced = false;
			foreach (CPCoordinate coord in CoordinatePoints)
			{
				// ReplaceCode returning null means the description is left as it was. The method
				// returns true if at least one description changed.
				string description = codes.ReplaceCode(coord.Description);
				if (description != null)
				{
					coord.Description = description;
					replaced = true;
				}
			}
            return replaced;
        }
		#endregion Methods

		#region Serializer

        public override void SerializeIn(BinaryReader binStream)
		{
			base.SerializeIn(binStream);
			// Version is the value after the base read; below 1 the stream holds no points or
			// frame here, so both stay empty as constructed.
			if (this.Version >= 1)
			{
				this.CoordinatePoints.SerializeIn(binStream);
				this.Georreference.SerializeIn(binStream);
			}
		}

        public override void SerializeOut(BinaryWriter binStream)
        {
            // Version is set to 2 before the base data is written, and SerializeIn reads points
            // and frame for any Version from 1 up.
            this.Version = 2;
			base.SerializeOut(binStream);
            this.CoordinatePoints.SerializeOut(binStream);
            this.Georreference.SerializeOut(binStream);
		}

		#endregion Serializer
	}
}

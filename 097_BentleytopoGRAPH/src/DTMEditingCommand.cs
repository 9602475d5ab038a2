/*
 * Base for commands that work on one kind of DTM line: the line type given to the constructor
 * filters every feature list the helpers return. GetSelectedDTMFeatures and GetExistingDTMFeatures
 * both look up the topoGRAPH model by the active MicroStation model's name and return null when it
 * is not found. DrapePoints fills in missing heights in place from a DTM surface.
 */
#region Using directives

using System;
using System.Collections.Generic;
using Bentley.Civil.DTM;
using Bentley.DTM.Element;
using Bentley.Geometry;
using Bentley.Interop.MicroStationDGN;
using Bentley.topoGRAPH.Core;

#endregion

namespace Bentley.topoGRAPH
{
    public class DTMEditingCommand
    {
        private topoGRAPH_DTMLINETYPE _dtmLineType;
        protected int _dynamicsWidth = 10;

        protected DTMEditingCommand(topoGRAPH_DTMLINETYPE dtmLineType)
        {
            _dtmLineType = dtmLineType;
        }

        protected topoGRAPH_DTMLINETYPE DTMLineType
        {
            get { return _dtmLineType; }
        }

        /// <summary>
        /// Retorna uma lista de elementos
        /// </summary>
        /// <returns></returns>
        protected List<UInt64> GetSelectedDTMFeatures()
        {
            ITGModel model = TGApplicationBase.Instance.ModelManager.FindModel(
                Bentley.MicroStation.InteropServices.Utilities.ComApp.ActiveModelReference.Name);
            if (model == null)
                return null;

            // The active model's current selection set is turned into an array, and the stored DTM
            // line type of each element is then read from the topoGRAPH model's attributes.
            ElementEnumerator selectedElements = Bentley.MicroStation.InteropServices.Utilities.ComApp.ActiveModelReference.GetSelectedElements();

            Element[] selectedElementsArray = selectedElements.BuildArrayFromContents();

            List<ulong> elementIds = new List<ulong>();
            foreach (Element element in selectedElementsArray)
            {
                topoGRAPH_DTMLINETYPE dtmLineType = this.DTMLineType;

                // Elements whose line type cannot be read are skipped, and only those whose type
                // equals this command's type are collected.
                if (TGXAttribute.ReadDTMLineType(model, (ulong)element.ID, ref dtmLineType))
                {
                    if (dtmLineType == this.DTMLineType)
                    {
                        if (dtmLineType == this.DTMLineType )
                            elementIds.Add((ulong)element.ID);
                    }
                }
            }

            // An empty match list is returned as null, so callers must test for null rather than
            // for a zero count.
            if (elementIds.Count == 0)
                return null;

            return elementIds;

        }

        protected List<UInt64> GetExistingDTMFeatures()
        {
            ITGModel model = TGApplicationBase.Instance.ModelManager.FindModel(
                Bentley.MicroStation.InteropServices.Utilities.ComApp.ActiveModelReference.Name);
            if (model == null)
                return null;

            return model.Elements.GetDTMLines(this.DTMLineType);
        }

        protected void DrapePoints(DPoint3d[] points, Bentley.Civil.DTM.DTM dtm)
        {
            for (int i = 0; i < points.Length; i++)
            {
                // Only points whose Z is exactly 0.0 count as having no height; they take the DTM
                // elevation at their XY. A point that really lies at elevation zero is draped as
                // well.
                if (points[i].Z == 0.0)
                {
                    var dtmFeatureLocation = dtm.DrapePoint(points[i]);
                    points[i].Z = dtmFeatureLocation.Coordinates.Z;
                }
            }
        }
    }
}

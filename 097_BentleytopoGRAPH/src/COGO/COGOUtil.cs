/*
 * Creates survey points in a model and finds chainable elements near a location. The first
 * CreateCustomPoint overload builds a CPTGPoint from the active point style, a name, a description
 * and a new Guid. It then hands that point to the second overload, which draws the sub-elements,
 * registers them through the element factory, records their element IDs and attaches construction
 * data to the symbol and to each of the three text elements. The second overload returns without
 * registering anything when the model reference is null or read-only. GetFirstNearestChainElement
 * scans the active model inside a square window and returns the first chainable element whose ID
 * differs from the one to ignore.
 */
using System;
using Bentley.topoGRAPH.Core;
using Bentley.MicroStation.InteropServices;
using Bentley.Interop.MicroStationDGN;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.XML;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Collections;
using Bentley.topoGRAPH.ObjectCreation;
using Bentley.topoGRAPH.Support;
using CPGraphic.Document;
using CPGraphic.Style;
using StyleType = CPGraphic.Style.StyleType;
using Element = Bentley.Interop.MicroStationDGN.Element;
using ModelReference = Bentley.Internal.MicroStation.ModelReference;
using Bentley.topoGRAPH.Dialogs.COGOBind;
using TortaTix.Point;
using TortaTix.BasicObjects;
using Bentley.Internal.MicroStation.Elements;
using Utilities = Bentley.MicroStation.InteropServices.Utilities;

namespace Bentley.topoGRAPH.COGO
{
    public static class COGOUtil
    {
        public static void CreateCustomPoint(ITGModel model, CPGraphDoc graphDoc, string name, string description, Point3d cellOrigin, CPPoint3D pointDestiny)
        {
            // The active point style supplies both the element settings and the style name given
            // to CPTGPoint, so the created point follows whichever point style is current in the
            // drawing settings.
            var pointStyle = (CPStylePointStyle) graphDoc.Settings.DrawingSettings.StyleCollection.GetCurrentStyle(StyleType.PointStyle);
            var pointSettings = pointStyle.ToPointElementSettings();

            var point = new CPPoint(pointDestiny);

            // Guid.NewGuid() yields a fresh Guid, so every point created here gets its own Guid
            // value.
            var pointData = new PointElementData
                {
                    X = point.Origin.X,
                    Y = point.Origin.Y,
                    Z = point.Origin.Z,
                    Name = name,
                    Description = description,
                    Guid = Guid.NewGuid()
                };

            // The drawing is fetched from the current project document by the ID of the model's
            // reference.
            var tgPoint = new CPTGPoint(AppCfg.Instance.CurrentProjectDoc.GetDrawing(model.GetModelReference().ID),
                                        point,
                                        pointSettings,
                                        pointData,
                                        model,
                                        pointStyle.Name);

            // The second overload draws the point, registers it and attaches construction data,
            // and the point is drawn once more after it returns.
            CreateCustomPoint(model, tgPoint, cellOrigin, pointStyle);

            //Draw the tgPoint.
            tgPoint.DrawPoint();
        }

        /// <summary>
        /// The point's geometry, name text and description text are read here, both for the element
        /// factory and for the serialized construction data, so they must already be set on
        /// tgPoint.
        /// </summary>
        public static void CreateCustomPoint(ITGModel model, CPTGPoint tgPoint, Point3d cellOrigin, CPStylePointStyle pointStyle)
        {
            // DrawPoint runs before the null and read-only checks, so the sub-elements are
            // produced even when the method then returns without registering them.
            PointElementSubElementsCOM subelements = tgPoint.DrawPoint();

            // The EC connection is initialised before CreatePoint, which fills an EC instance
            // through its out parameter.
            model.InitECConnection();

            ModelReference modelRef = model.GetModelReference();

            if (modelRef == null)
                return;

            if (modelRef.IsReadOnly)
                return;

            IECInstance ecInstance;

            // The factory receives the symbol, name, elevation and description elements in that
            // order, and its returned ID becomes the ID of the whole point.
            ulong lSymbolElementID = TGApplicationBase.Instance.ElementFactory.CreatePoint(model,
                                                                                           new Bentley.Interop.MicroStationDGN.Element[]
                                                                                               {
                                                                                                   subelements.SymbolElement, 
                                                                                                   subelements.NameElement, 
                                                                                                   subelements.ElevationElement, 
                                                                                                   subelements.DescriptionElement 
                                                                                               }, 
                                                                                               out ecInstance,
                                                                                               pointStyle,
                                                                                               tgPoint.NameText,
                                                                                               tgPoint.DescriptionText,
                                                                                               tgPoint.GeomPoint.Origin.Z);

            tgPoint.ElementId = lSymbolElementID;
            // Each text element ID is read back from the sub-element's 64-bit ID and cast to
            // ulong.
            tgPoint.NameElementId = (ulong)subelements.NameElement.ID64;
            tgPoint.ElevationElementId = (ulong)subelements.ElevationElement.ID64;
            tgPoint.DescriptionElementId = (ulong)subelements.DescriptionElement.ID64;

            #region Construction rule adding

            // Construction data for the whole point is stored on the symbol element under the
            // point's own construction data type.
            byte[] memory = tgPoint.SaveToMemory();
            TGXAttribute.AddConstructionData(model, memory, memory.Length, lSymbolElementID, tgPoint.ConstructionDataType);

            // One text buffer is serialized once and attached unchanged to the name, elevation and
            // description elements, each tagged as Point_Text.
            byte[] textMemory = tgPoint.SaveTextDataToMemory();

            TGXAttribute.AddConstructionData(model, textMemory, textMemory.Length, tgPoint.NameElementId,
                                             topoGRAPH_CONSTRUCTIONDATATYPE.Point_Text);

            TGXAttribute.AddConstructionData(model, textMemory, textMemory.Length, tgPoint.ElevationElementId,
                                             topoGRAPH_CONSTRUCTIONDATATYPE.Point_Text);

            TGXAttribute.AddConstructionData(model, textMemory, textMemory.Length, tgPoint.DescriptionElementId,
                                             topoGRAPH_CONSTRUCTIONDATATYPE.Point_Text);
            #endregion

            // Annotation flags are set only after all four elements carry construction data.
            tgPoint.SetAnnotationFlags(true);
        }

        /// <summary>
        /// Returns null when the scan yields no enumerator, or when no chainable element other than
        /// idToIgnore lies in the window. For example, point (100, 50) with range 5 scans X from 95
        /// to 105 and Y from 45 to 55, and the Z bounds keep the values of a new Range3d.
        /// </summary>
        public static Element GetFirstNearestChainElement(Point3d point, double range, long idToIgnore)
        {
            Application microstation = Utilities.ComApp;

            Range3d shpScanRange = new Range3d();
            shpScanRange.Low.X = point.X - range;
            shpScanRange.Low.Y = point.Y - range;
            shpScanRange.High.X = point.X + range;
            shpScanRange.High.Y = point.Y + range;

            var criteriaClass = new ElementScanCriteriaClass();
            ElementScanCriteria criteria = criteriaClass;

            criteria.IncludeOnlyWithinRange(ref shpScanRange);            

            ElementEnumerator enumerator = microstation.ActiveModelReference.Scan(criteria);

            if (enumerator == null)
                return null;

            Element element = null;

            // The first qualifying element in enumeration order is returned, not the one closest
            // to point.
            while (enumerator.MoveNext())
            {
                if (enumerator.Current.IsChainableElement())
                    if (enumerator.Current.ID != idToIgnore)
                    {
                        element = enumerator.Current;
                        break;
                    }
            }

            return element;
        }
    }
}

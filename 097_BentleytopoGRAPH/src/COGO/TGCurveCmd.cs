/*
 * Base for COGO curve commands: it binds to the topoGRAPH model whose name matches the open
 * graphic document, and turns computed geometry into MicroStation elements in that model. Arcs and
 * clothoids go through the application's object converter, using the active level, the active line
 * style and a color resolved from the active color index. Topographic points are wrapped in a
 * CPTGPoint with the current point style and drawn as four sub-elements (symbol, name, elevation,
 * description). They are then registered through the element factory and tagged with serialized
 * construction data. Point creation runs GetPointData, then CreatePoint.
 */
using Bentley.ECObjects.Instance;
using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation;
using Bentley.MicroStation.InteropServices;
using Bentley.topoGRAPH.Core;
using Bentley.topoGRAPH.ObjectCreation;
using Bentley.topoGRAPH.Support;
using SysaNix;
using TortaTix;
using TortaTix.BasicObjects;
using TortaTix.Surveying;
using System;
using System.Drawing;
using Utilities = Bentley.MicroStation.InteropServices.Utilities;

namespace Bentley.topoGRAPH.COGO
{
    public class TGCurveCmd
    {
        protected Bentley.Interop.MicroStationDGN.Application m_App = Utilities.ComApp;
        protected AddIn m_AddIn;       
        /// <summary>
        /// Graphic document the command works on; its Name selects CurrentModel, and its drawing
        /// settings supply the point style.
        /// </summary>
        protected CPGraphic.Document.CPGraphDoc CurrentGraphDoc;
        protected ITGModel CurrentModel;

        public TGCurveCmd(AddIn pAddIn, CPGraphic.Document.CPGraphDoc currentGraphDoc)
        {
            m_AddIn = pAddIn;            
            CurrentGraphDoc = currentGraphDoc;
            // The model is looked up once, here, and every element this class creates goes into
            // it.
            CurrentModel = TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.FindModel(CurrentGraphDoc.Name);
        }

        /// <summary>
        /// Draws a CPArc in the active level and line style and returns the integer element ID
        /// produced by the object converter.
        /// </summary>
        protected int CreateArcElement(CPArc arc)
        {
            Level myLevel = LevelHelper.GetActiveLevel(m_App.ActiveDesignFile);
            ITGObjectConverter converter = TGApplicationBase.Instance.ObjectConverter;
            Guid arcGuid = new Guid();
            
            // The active color index and the level number are resolved against the model into RGB
            // components; Color.FromArgb with three values gives an opaque color.
            var colorValue = TGTemplateHelper._GetColorValueFromInt((uint)m_App.ActiveSettings.Color, (uint)myLevel.Number, CurrentModel);
            Color color = Color.FromArgb(colorValue.Red, colorValue.Green, colorValue.Blue);
            int arcID = converter.ConvertArc(CurrentModel, arc, color, arcGuid, myLevel.ID, m_App.ActiveSettings.LineStyle.Number, false);
            return arcID;
        }

        /// <summary>
        /// Same steps as CreateArcElement for a clothoid, with a fresh Guid for each spiral; the
        /// returned ID is what callers keep in order to delete or select the spiral later.
        /// </summary>
        protected int CreateSpiralElement(CPClothoid clot)
        {
            Level myLevel = LevelHelper.GetActiveLevel(m_App.ActiveDesignFile);
            ITGObjectConverter converter = TGApplicationBase.Instance.ObjectConverter;
            Guid arcGuid = Guid.NewGuid();

            var colorValue = TGTemplateHelper._GetColorValueFromInt((uint)m_App.ActiveSettings.Color, (uint)myLevel.Number, CurrentModel);
            Color color = Color.FromArgb(colorValue.Red, colorValue.Green, colorValue.Blue);
            int clotID = converter.ConvertClothoid(CurrentModel, clot, color, arcGuid, myLevel.ID, m_App.ActiveSettings.LineStyle.Number, false);
            return clotID;
        }

        /// <summary>
        /// Builds a topographic point with the current point style and returns its element ID, or 0
        /// when nothing is drawn.
        /// </summary>
        protected ulong CreateTopogPoint(TortaTix.Surveying.CPTopographicPoint geomPoint) 
        {
            ulong createdPointID = 0;            
            var pointStyle =(CPGraphic.Style.CPStylePointStyle) CurrentGraphDoc.Settings.DrawingSettings.StyleCollection.GetCurrentStyle(CPGraphic.Style.StyleType.PointStyle);
            // The symbol color is set to green on the style object returned by the style
            // collection, before the style is used for drawing.
            pointStyle.SymbolColor = System.Drawing.Color.Green;

            PointElementData pointData = new PointElementData();
            // GetPointData returns true unconditionally here, so CreatePoint is always reached.
            if(GetPointData(geomPoint, ref pointData))
            {                
                createdPointID = CreatePoint(new TortaTix.BasicObjects.CPPoint(geomPoint.Point), pointData, pointStyle);
            }
            return createdPointID;
        }
        protected bool GetPointData(TortaTix.Surveying.CPTopographicPoint tpPoint, ref Bentley.topoGRAPH.Support.PointElementData pointData)
        {
            // Each call assigns a new Guid, so two points from the same topographic point still
            // get distinct identities.
            pointData.Guid = Guid.NewGuid();
            pointData.X = tpPoint.Point.X;
            pointData.Y = tpPoint.Point.Y;
            pointData.Z = tpPoint.Point.Z;
            pointData.Name = tpPoint.Name;
            pointData.Description = "";
            return true;
        }
        /// <summary>
        /// Draws the point's four sub-elements, creates the linked element through the factory,
        /// then attaches construction data to the point element and to each text element.
        /// </summary>
        protected ulong CreatePoint(TortaTix.BasicObjects.CPPoint geomPoint, Bentley.topoGRAPH.Support.PointElementData pointData, CPGraphic.Style.CPStylePointStyle pointStyle)
        {
            // A null or empty description is replaced by a single space before the point is drawn.
            pointData.Description = string.IsNullOrEmpty(pointData.Description) ? " " : pointData.Description;
            var pointSettings = pointStyle.ToPointElementSettings();

            var graphicPoint = new CPTGPoint(CurrentGraphDoc, geomPoint, pointSettings, pointData, CurrentModel, pointStyle.Name);
            var pt3d = m_App.Point3dFromXYZ(geomPoint.Origin.X, geomPoint.Origin.Y, geomPoint.Origin.Z);
            PointElementSubElementsCOM subElements = graphicPoint.DrawPoint();

            // A null result from DrawPoint means nothing was drawn, and 0 is returned as the "no
            // point" value.
            if (subElements == null) 
                return 0;
            // The EC connection is initialised before the factory creates the element, because the
            // factory returns it with linked EC data.
            CurrentModel.InitECConnection();

            IECInstance ustationElementWithECinfo; //element with linked data
            ulong elementId = TGApplicationBase.Instance.ElementFactory.CreatePoint(
                CurrentModel,
                new Element[] { subElements.SymbolElement, subElements.NameElement, subElements.ElevationElement, subElements.DescriptionElement },
                out ustationElementWithECinfo,
                pointStyle,
                graphicPoint.NameText,
                graphicPoint.DescriptionText,
                graphicPoint.GeomPoint.Origin.Z);

            // The IDs are stored on graphicPoint before serializing, so the saved construction
            // data carries the main ID and the three text element IDs.
            graphicPoint.ElementId = elementId;
            graphicPoint.NameElementId = (ulong)subElements.NameElement.ID64;
            graphicPoint.ElevationElementId = (ulong)subElements.ElevationElement.ID64;
            graphicPoint.DescriptionElementId = (ulong)subElements.DescriptionElement.ID64;
            byte[] dataPoint = graphicPoint.SaveToMemory();
            TGXAttribute.AddConstructionData(CurrentModel, dataPoint, dataPoint.Length, elementId, graphicPoint.ConstructionDataType);
            byte[] dataText = graphicPoint.SaveTextDataToMemory();
            // The same text blob is attached to each of the three text sub-elements under the
            // Point_Text type.
            TGXAttribute.AddConstructionData(CurrentModel, dataText, dataText.Length, graphicPoint.NameElementId, topoGRAPH_CONSTRUCTIONDATATYPE.Point_Text);
            TGXAttribute.AddConstructionData(CurrentModel, dataText, dataText.Length, graphicPoint.ElevationElementId, topoGRAPH_CONSTRUCTIONDATATYPE.Point_Text);
            TGXAttribute.AddConstructionData(CurrentModel, dataText, dataText.Length, graphicPoint.DescriptionElementId, topoGRAPH_CONSTRUCTIONDATATYPE.Point_Text);
            graphicPoint.SetAnnotationFlags(true);

            return graphicPoint.ElementId;
        }
    }
}

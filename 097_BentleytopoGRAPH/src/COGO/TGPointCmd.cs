/*
 * Base class for COGO commands that create topographic points in the current drawing. It holds the
 * add-in, the drawing document, the model found by the document's name and the MicroStation
 * application. CreatePoint(CPPoint) gathers point data through GetPointData, then builds the
 * elements, registers them with the element factory and stores construction data;
 * GetPointCellForDynamics builds a green symbol at the origin for previews without saving it.
 */
#region Using Directives

using System;
using System.Windows.Forms;

using TortaTix.BasicObjects;
using TortaTix.Point;
using CPGraphic.Document;
using CPGraphic.Style;

using Bentley.ECObjects.Instance;
using Bentley.Interop.MicroStationDGN;
using Bentley.topoGRAPH.Core;
using Bentley.topoGRAPH.EngineViewer.ObjectCreation;
using Bentley.topoGRAPH.ObjectCreation;
using Bentley.topoGRAPH.Support;

using Bentley.topoGRAPH.EngineViewer.ObjectCreation.Dialogs;
using Bentley.MicroStation.InteropServices;
using Bentley.MicroStation;
using SysaNix;
using Application = Bentley.Interop.MicroStationDGN.Application;
using Utilities = Bentley.MicroStation.InteropServices.Utilities;

#endregion

namespace Bentley.topoGRAPH.COGO
{
    public class TGPointCmd
    {
        #region Attributes

        protected AddIn m_AddIn;
        protected CPGraphDoc CurrentGraphDoc;
        protected ITGModel CurrentModel;
        protected Application m_App = Utilities.ComApp;

        #endregion

        #region Constructors

        public TGPointCmd(AddIn pAddIn, CPGraphDoc currentGraphDoc)
        {
            this.m_AddIn = pAddIn;
            this.CurrentGraphDoc = currentGraphDoc;    
            // Looks up the model by the document's name; CurrentModel receives whatever FindModel
            // returns, and every point created later goes into it.
            this.CurrentModel = TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.FindModel(CurrentGraphDoc.Name);
        }

        #endregion

        #region Protected_Methods

        /// <summary>
        /// Builds a point at the origin with the current point style recoloured green and returns
        /// only its drawn symbol cell; nothing is added to the model. It also shows the prompt that
        /// asks for a position.
        /// </summary>
        protected CellElement GetPointCellForDynamics()
        {
            CPPoint3D cpPoint3d = new CPPoint3D(0, 0, 0);
            CPPoint myPoint = new CPPoint(cpPoint3d);
            PointElementData pointData = new PointElementData();
            CPStylePointStyle pointStyle = (CPStylePointStyle)CurrentGraphDoc.Settings.DrawingSettings.StyleCollection.GetCurrentStyle(StyleType.PointStyle);
            pointStyle.SymbolColor = System.Drawing.Color.Green;
            PointElementSettings pointSettings = pointStyle.ToPointElementSettings();

            CPTGPoint tgPoint = new CPTGPoint(CurrentGraphDoc, myPoint, pointSettings, pointData, CurrentModel, pointStyle.Name);
            Utilities.ComApp.ShowPrompt(COGOStrings.CmdSelectPointPosition);

            // Draw symbol
            return tgPoint.DrawSymbol();
        }

        /// <summary>
        /// Fills pointData with a new Guid, coordinates, name and description. The suggested name
        /// is one past CurrentGraphDoc.PointNumberCounter, e.g. a counter of 41 suggests 42. With
        /// free creation the values come from geomPoint and the counter is raised here; otherwise
        /// the dialog supplies them and may change the name, and a cancel returns false and leaves
        /// the counter unchanged.
        /// </summary>
        protected bool GetPointData(CPPoint geomPoint, ref PointElementData pointData)
        {
            string pointName = (CurrentGraphDoc.PointNumberCounter + 1).ToString();
            pointData.Guid = Guid.NewGuid();
            if (!AppCfg.Instance.FreeCreation)
            {
                DlgInsertPoint dlg = new DlgInsertPoint(ObjectCreationStrings.TITLE_INPUT_POINT_POINT, pointName, "", geomPoint.Origin.X, geomPoint.Origin.Y, geomPoint.Origin.Z, CurrentGraphDoc);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    pointData.X = dlg.Value1;
                    pointData.Y = dlg.Value2;
                    pointData.Z = dlg.Value3;
                    pointData.Name = dlg.PointName;
                    pointData.Description = dlg.PointDescription;
                    return true;
                }
            }
            else
            {
                pointData.X = geomPoint.Origin.X;
                pointData.Y = geomPoint.Origin.Y;
                pointData.Z = geomPoint.Origin.Z;
                pointData.Name = pointName;
                pointData.Description = "";
                CurrentGraphDoc.PointNumberCounter++;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses the current point style with its symbol colour set to green, and creates elements
        /// only when GetPointData returns true.
        /// </summary>
        protected void CreatePoint(CPPoint geomPoint)
        {            
            CPStylePointStyle pointStyle = (CPStylePointStyle)CurrentGraphDoc.Settings.DrawingSettings.StyleCollection.GetCurrentStyle(StyleType.PointStyle);
            pointStyle.SymbolColor = System.Drawing.Color.Green;

            PointElementData pointData = new PointElementData();
            if (GetPointData(geomPoint, ref pointData))
            {                
                CreatePoint(geomPoint, pointData, pointStyle);
            }            
        }

        protected void CreatePoint(CPPoint geomPoint, PointElementData pointData, CPStylePointStyle pointStyle)
        {
            // A null or empty description is stored as a single space.
            pointData.Description = (string.IsNullOrEmpty(pointData.Description)) ? " " : pointData.Description;

            PointElementSettings pointSettings = pointStyle.ToPointElementSettings();
            CPTGPoint tgPoint = new CPTGPoint(CurrentGraphDoc, geomPoint, pointSettings, pointData, CurrentModel, pointStyle.Name);

            m_App.Point3dFromXYZ(geomPoint.Origin.X, geomPoint.Origin.Y, geomPoint.Origin.Z);

            // Draw symbol
            var elements = tgPoint.DrawPoint();
            // When no elements are drawn, nothing is registered or stored.
            if (elements == null)
                return;

            CurrentModel.InitECConnection();
            IECInstance dummy;
            // Registers the symbol and its three text elements as one point and returns the id
            // that the construction data is keyed on; the ECInstance it outputs is not used.
            ulong id = TGApplicationBase.Instance.ElementFactory.CreatePoint(CurrentModel, new Element[] { elements.SymbolElement, elements.NameElement, elements.ElevationElement, elements.DescriptionElement }, out dummy, pointStyle, tgPoint.NameText, tgPoint.DescriptionText, tgPoint.GeomPoint.Origin.Z);

            tgPoint.ElementId = id;
            // IDs of the text elements, recorded so that each one can carry its own copy of the
            // point's text data below.
            tgPoint.NameElementId = (ulong)elements.NameElement.ID64;
            tgPoint.ElevationElementId = (ulong)elements.ElevationElement.ID64;
            tgPoint.DescriptionElementId = (ulong)elements.DescriptionElement.ID64;

            // Save construction data - will store the point object data on construction data so the point can be reconstructed when deleted
            byte[] dataBuffer = tgPoint.SaveToMemory();
            TGXAttribute.AddConstructionData(CurrentModel, dataBuffer, dataBuffer.Length, id, tgPoint.ConstructionDataType);


            // Save construction data to texts - then we know that it points to a text
            // I need to save basic point data to construction data so the points an be reconstructed when any text is deleted
            byte[] textDataBuffer = tgPoint.SaveTextDataToMemory();
            TGXAttribute.AddConstructionData(CurrentModel, textDataBuffer, textDataBuffer.Length, tgPoint.NameElementId, topoGRAPH_CONSTRUCTIONDATATYPE.Point_Text);
            TGXAttribute.AddConstructionData(CurrentModel, textDataBuffer, textDataBuffer.Length, tgPoint.ElevationElementId, topoGRAPH_CONSTRUCTIONDATATYPE.Point_Text);
            TGXAttribute.AddConstructionData(CurrentModel, textDataBuffer, textDataBuffer.Length, tgPoint.DescriptionElementId, topoGRAPH_CONSTRUCTIONDATATYPE.Point_Text);

            // make the symbol visible
            tgPoint.SetAnnotationFlags(true);
        }

        #endregion
    }
}

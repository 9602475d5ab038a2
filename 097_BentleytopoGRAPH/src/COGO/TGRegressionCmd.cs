/*
 * Fits a straight line or a circle to the points in the current selection and adds the result to
 * the active model. StartLocatePointCommand runs the whole job at once through Start:
 * VerifySelectedElements collects XY positions into _elements, and the regression type chooses
 * between CreateRegressionLine and CreateRegressionCircle. Point strings, topographic points and
 * zero-length lines each add one position; other selected elements are ignored.
 */
using System;
using System.Collections.Generic;
using Bentley.MicroStation.InteropServices;
using Bentley.Interop.MicroStationDGN;
using Bentley.topoGRAPH.EngineViewer.ObjectCreation;
using System.Windows.Forms;
using Bentley.topoGRAPH.EngineViewer.Managers;
using Bentley.topoGRAPH.EngineViewer.Managers.COGO;
using TortaTix.BasicObjects;
using TortaTix.Point;
using SysaNix;
using TortaTix.Surveying;
using CPGraphic.Document;
using Application = Bentley.Interop.MicroStationDGN.Application;


namespace Bentley.topoGRAPH.COGO
{
    public class TGRegressionCmd
    {
        #region MEMBERS

        private CPGraphDoc _CurrentGraphDoc;
        /// <summary>
        /// XY positions gathered from the selection; only X and Y are passed to each CPPoint3D.
        /// </summary>
        private List<CPPoint3D> _elements;
        private RegressionType _regressionType;
        private Application comApp = Utilities.ComApp;

        #endregion

        #region CONSTRUTORS

        public TGRegressionCmd(CPGraphDoc currentGraphDoc)
        {
            _CurrentGraphDoc = currentGraphDoc;
            _elements = new List<CPPoint3D>();
        }
        #endregion

        #region METHODS

        /// <summary>
        /// Sets the regression type on a new command and runs Start directly; no locate session
        /// begins.
        /// </summary>
        internal static void StartLocatePointCommand(CPGraphDoc currentGraphDoc, RegressionType type)
        {
            Application app = Utilities.ComApp;
            TGRegressionCmd regressionCommand = new TGRegressionCmd(currentGraphDoc);
            regressionCommand._regressionType = type;
            CommandState cmdState = app.CommandState;
            regressionCommand.Start();                              
        }

        /// <summary>
        /// With no document or no usable selection it returns to the default command; after a fit
        /// it only restores the default cursor.
        /// </summary>
        public void Start()
        {
            if (_CurrentGraphDoc == null)
            {
                CPUserMessage.ShowError(COGOStrings.ErrorDrawing, "", null, MessageBoxButtons.OK);
                comApp.CommandState.StartDefaultCommand();
                return;
            }

            if (!VerifySelectedElements())
            {
                comApp.CommandState.StartDefaultCommand();
                return;
            }                

            if (_regressionType == RegressionType.Linear)
            {                
                CreateRegressionLine();
            }
            else
            {
                CreateRegressionCircle();
            }

            comApp.CommandState.SetDefaultCursor();
        }

        /// <summary>
        /// Prompts for a selection when nothing is selected; otherwise the result depends on
        /// whether FillElements found any usable position.
        /// </summary>
        private bool VerifySelectedElements()
        {           
            if (!Utilities.ComApp.ActiveModelReference.AnyElementsSelected)
            {
                Utilities.ComApp.ShowPrompt(COGOStrings.SelectElement);
                return false;
            }
           
            return FillElements();
        }

        private bool FillElements()
        {          
            ElementEnumerator elements = Utilities.ComApp.ActiveModelReference.GetSelectedElements();
            while (elements.MoveNext())
            {
                // Only the first vertex of a point string is used.
                if (elements.Current.IsPointStringElement() || elements.Current.Type == MsdElementType.PointString)
                {
                    PointStringElement element = (PointStringElement)elements.Current;
                    Point3d[] vertices = element.GetVertices();
                    if (vertices != null && vertices.Length > 0)
                    {
                        Point3d v = vertices[0];
                        _elements.Add(new CPPoint3D(v.X, v.Y));
                    }
                }
                else
                {
                    if (elements.Current.IsCPTGPoint())
                    {
                        CPTopographicPoint element = elements.Current.AsCPTopographicPoint();
                        _elements.Add(new CPPoint3D(element.X.Value, element.Y.Value));
                    }
                    else if(elements.Current.IsLineElement())
                    {
                        LineElement element = elements.Current.AsLineElement();

                        // A line whose ends match exactly, with no tolerance, counts as a point;
                        // other lines add nothing.
                        if((element.StartPoint.X == element.EndPoint.X) && (element.StartPoint.Y == element.EndPoint.Y) && (element.StartPoint.Z == element.EndPoint.Z))
                        {
                            _elements.Add(new CPPoint3D(element.StartPoint.X, element.StartPoint.Y));
                        }
                    }
                }
            }

            // True when at least one position was collected.
            if (_elements.Count > 0)
                return true;
            else
                return false;
            
        }        

        private void CreateRegressionLine()
        {
            if ((_elements == null) || (_elements.Count == 0))
            {
                return;
            }

            // The fitted line's X and Y are copied into new Point3d values whose Z is left at its
            // default.
            CPLine line = CPCOGOLinearRegressionManager.DoRegression(_elements);            

            Point3d startPoint = new Point3d();
            startPoint.X = line.StartPoint.X;
            startPoint.Y = line.StartPoint.Y;

            Point3d endPoint = new Point3d();
            endPoint.X = line.EndPoint.X;
            endPoint.Y = line.EndPoint.Y;

            Point3d[] points = new Point3d[2] { startPoint, endPoint };

            LineElement newLine = comApp.CreateLineElement1(null, ref points);
            Utilities.ComApp.ActiveModelReference.AddElement(newLine);
        }

        private void CreateRegressionCircle()
        {
            if ((_elements == null) || (_elements.Count == 0))
                return;

            // The circular fit is also given the document; a null result adds nothing.
            CPArc circle = CPCOGOCircularRegressionManager.DoRegression(_elements, _CurrentGraphDoc);

            if (circle == null)
                return;

            Point3d startPoint = circle.StartPoint.ToPoint3D();
            Point3d endPoint = circle.EndPoint.ToPoint3D();
            Point3d center = circle.Center.ToPoint3D();
            Matrix3d matrix = Utilities.ComApp.Matrix3dIdentity();

            // Equal axes and an identity matrix make a filled circle of the fitted radius around
            // the fitted center, lying in the XY plane.
            EllipseElement ellipse = comApp.CreateEllipseElement2(null, ref center, circle.Radius, circle.Radius, ref matrix, MsdFillMode.Filled);
            Utilities.ComApp.ActiveModelReference.AddElement(ellipse);


        }

        #endregion
    }
}

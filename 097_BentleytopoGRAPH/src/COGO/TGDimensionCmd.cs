/*
 * Lets the user pick a line element and labels it with its azimuth, its 2D length, or both, as
 * text elements placed beside the line. StartLocatePointCommand builds the command and hands it to
 * the locate engine, which then calls Start, LocateFilter, Dynamics, Accept and LocateReset.
 * LocateFilter caches the picked line's azimuth and CPLine in fields that CreateLineDimensionTexts
 * reads later, so it must run before any label is drawn. With dynamic dimensioning off, the labels
 * go at the line's midpoint at once; with it on, they follow the cursor and are written where the
 * user accepts.
 */
using System;
using Bentley.Interop.MicroStationDGN;
using TortaTix.BasicObjects;
using TortaTix.General;
using SysaNix;
using CPGraphic.Document;
using Bentley.MicroStation.InteropServices;
using Bentley.topoGRAPH.Core;
using Utilities = Bentley.MicroStation.InteropServices.Utilities;
using TortaTix.Point;

namespace Bentley.topoGRAPH.COGO
{
    public partial class TGDimensionCmd : ILocateCommandEvents
    {
        #region Members

        private ChainableElement selectedChainable;

        private CPGraphDoc CurrentGraphDoc;
        private LineDimensionDisplay dimType;
        /// <summary>
        /// Direction of the picked line; CreateLineDimensionTexts may replace it with its counter
        /// azimuth, and that change persists for later Dynamics calls on the same pick.
        /// </summary>
        private CPAzimuth azimuth;
        private CPLine line;
        private Application m_App = Utilities.ComApp;
        #endregion

        #region Constructors
        public TGDimensionCmd(CPGraphDoc currentGraphDoc)
        {
            CurrentGraphDoc = currentGraphDoc;
        }
        #endregion

        #region Internal methods
        /// <summary>
        /// Creates a fresh command for the given drawing and starts a locate with it; Accept calls
        /// this again so the user can go on dimensioning one line after another.
        /// </summary>
        internal static void StartLocatePointCommand(CPGraphDoc currentGraphDoc)
        {
            Application app = Utilities.ComApp;

            TGDimensionCmd cmd = new TGDimensionCmd(currentGraphDoc);

            CommandState cmdState = app.CommandState;
            // The snap keyin is queued before StartLocate so the snap mode is in place when the
            // first element is located.
            Utilities.ComApp.CadInputQueue.SendKeyin("lock snap midpoint");
            cmdState.StartLocate(cmd);
        }
        #endregion // Internal methods

        #region ILocateCommandEvents Members

        public void Start()
        {
            // Without a drawing the command only reports the error; LocateFilter then rejects
            // every element, so nothing gets placed.
            if (CurrentGraphDoc == null)
            {
                CPUserMessage.ShowError(COGOStrings.ErrorDrawing);
                return;
            }

            m_App.CommandState.EnableAccuSnap();
            m_App.ShowPrompt(COGOStrings.CmdDistanceAzimuth + COGOStrings.CmdSelectOneLine);
        }
        public void LocateFilter(Element Element, ref Point3d Point, ref bool
Accepted)
        {
            if (CurrentGraphDoc == null)
            {
                Accepted = false;
                return;
            }
            if (Element.IsLineElement())
            {
                selectedChainable = Element.AsChainableElement();
            }
            else
            {
                Accepted = false;
                return;
            }

            CPPoint3D ini = selectedChainable.StartPoint.ToCPPoint3D();
            CPPoint3D end = selectedChainable.EndPoint.ToCPPoint3D();
            azimuth = new CPAzimuth(ini, end);
            line = new CPLine(ini, end);


            dimType = CurrentGraphDoc.Settings.DrawingSettings.LineDimensionDisplay;
            
            // Static mode: labels go at the midpoint right away, e.g. ends (0,0) and (10,4) give
            // (5,2) with Z forced to 0, and the element is then rejected so the locate keeps
            // running.
            if (!this.CurrentGraphDoc.Settings.DrawingSettings.DynamicDimension)
            {
                Point3d ptCenter = new Point3d();
                ptCenter.X = (ini.X + end.X) / 2;
                ptCenter.Y = (ini.Y + end.Y) / 2;
                ptCenter.Z = 0;

                CreateLineDimensionTexts(ptCenter, false, MsdDrawingMode.MsdDrawingModeNormal);
                Accepted = false;
            }
            else
            {
                // Dynamic mode leaves Accepted as passed in and starts dynamics, so Dynamics draws
                // temporary labels at the cursor until Accept or LocateReset.
                m_App.CommandState.StartDynamics();
            }
        }

        public void LocateReset()
        {
            m_App.CommandState.StopDynamics();
            m_App.CommandState.StartDefaultCommand();
        }
        public void LocateFailed()
        {
        }

        public void Dynamics(ref Point3d
Point, View View, MsdDrawingMode DrawMode)
        {
            CreateLineDimensionTexts(Point, true, DrawMode);
        }

        public void Cleanup()
        {
        }
        public void Accept(Element Element, ref Point3d
Point, View View)
        {
            // Dynamics stop first so the temporary labels are gone before the permanent ones are
            // added at the accepted point.
            m_App.CommandState.StopDynamics();
            CreateLineDimensionTexts(Point, false, MsdDrawingMode.MsdDrawingModeNormal);
            StartLocatePointCommand(CurrentGraphDoc);
        }

        private void CreateLineDimensionTexts(Point3d ptOrigin, bool @dynamic, MsdDrawingMode DrawMode)
        {
            // For directions past π the counter azimuth is used, which turns the text the other
            // way; the label value is read from line.Azimuth, so it is unaffected.
            if(azimuth > Math.PI)
            {
                azimuth = azimuth.CounterAzimuth();
            }
            CPAngle angle = new CPAngle(azimuth.ToAngle());

            Matrix3d txtmatrix;
            // A zero angle uses the identity matrix; otherwise the text is rotated by the angle
            // about axis 2, the Z axis.
            if (angle.Radian == 0)
            {
                txtmatrix = m_App.Matrix3dIdentity();
            }
            else
            {
                txtmatrix = m_App.Matrix3dFromAxisAndRotationAngle(2, angle.Radian);
            }

            // Offsets scale with the active text height times the model's annotation scale; e.g.
            // height 3 and scale 2 put the azimuth label 2 units from the origin and, with both
            // labels shown, the distance label 8 units away on the other side.
            double altura = Utilities.ComApp.ActiveSettings.TextStyle.Height;
            var model = TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.FindModel(this.CurrentGraphDoc.ModelID);
            double escala = model.AnnotationScale;
            // Distance shows only the length and Azimuth only the direction; any other setting,
            // such as AzimuthDistance, shows both.
            if (this.dimType != LineDimensionDisplay.Distance)
            {
                string azimuthtext = this.CurrentGraphDoc.Settings.DrawingSettings.AzimuthDimensionPrompt +
                    this.line.Azimuth.ToString(CurrentGraphDoc.Settings.AngularPrecision, CurrentGraphDoc.Settings.AngularUnits);

                CPPoint3D vertexD = new CPPoint3D(ptOrigin.ToCPPoint3D(), azimuth - (Math.PI / 2.0), (altura / 3) * escala); // separador
                Point3d vertex = Utilities.ComApp.Point3dFromXYZ(vertexD.X, vertexD.Y, 0);

                this.CreateDimensionText(azimuthtext, vertex, txtmatrix, -Math.PI / 2, MsdTextJustification.msdTextJustificationCenterBottom, dynamic, DrawMode);
            }

            if (this.dimType != LineDimensionDisplay.Azimuth)
            {
                string distance = this.CurrentGraphDoc.Settings.DrawingSettings.DistanceDimensionPrompt + CPFormatter.FormatValue(this.line.GetCalcLength2D(), CurrentGraphDoc.Settings.LinearPrecision);

                MsdTextJustification justification = MsdTextJustification.msdTextJustificationCenterBottom;
                double angulo = -Math.PI / 2;
                if (dimType == LineDimensionDisplay.AzimuthDistance)
                {
                    angulo = +Math.PI / 2;
                }

                // The distance label stays on the origin when alone and moves one and a third text
                // heights to the opposite side when the azimuth is shown too, keeping the two
                // labels apart.
                double altura2 = 0;
                if (dimType == LineDimensionDisplay.AzimuthDistance)
                {
                    altura2 += (altura) + (altura / 3);
                }


                CPPoint3D distanceVertexD = new CPPoint3D(ptOrigin.ToCPPoint3D(), azimuth + (Math.PI / 2.0), altura2 * escala); 
                Point3d distanceVertex = Utilities.ComApp.Point3dFromXYZ(distanceVertexD.X, distanceVertexD.Y, 0);

                this.CreateDimensionText(distance, distanceVertex, txtmatrix, angulo, justification, dynamic, DrawMode);
            }
        }

        /// <summary>
        /// One label of the dimension: a text at the vertex, turned by the matrix and justified. In dynamics it is only
        /// drawn; otherwise it is added to the active model. The angle is the side of the line the label was moved to.
        /// </summary>
        private void CreateDimensionText(string text, Point3d vertex, Matrix3d matrix, double angle, MsdTextJustification justification, bool @dynamic, MsdDrawingMode DrawMode)
        {
            TextElement textElement = m_App.CreateTextElement1(null, text, ref vertex, ref matrix);
            textElement.TextStyle.Justification = justification;
            if (@dynamic)
            {
                textElement.Redraw(DrawMode);
                return;
            }
            // Permanent labels go into the active model reference, while the annotation scale
            // comes from the drawing's own model.
            m_App.ActiveModelReference.AddElement(textElement);
        }
        #endregion // ILocateCommandEvents Members


    }
}

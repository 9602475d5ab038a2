using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation;
using Bentley.MicroStation.InteropServices;

using SysaNix;
using TortaTix.BasicObjects;
using TortaTix.Point;
using TortaTix.Surveying;
using TortaTix.General;
using CPGraphic.Document;
using CPGraphic.Style;

using Bentley.topoGRAPH.Core;
using Bentley.topoGRAPH.Dialogs.COGOLocation;
using Bentley.topoGRAPH.EngineViewer.ObjectCreation;
using Bentley.topoGRAPH.EngineViewer.ObjectCreation.Dialogs;
using Bentley.topoGRAPH.Support;
using Utilities = Bentley.MicroStation.InteropServices.Utilities;
using View = Bentley.Interop.MicroStationDGN.View;


namespace Bentley.topoGRAPH.COGO
{
    internal class TGLocatePointCmd : TGPointCmd, ILocateCommandEvents 
    {
        private LocType operationID;

        //Variaveis para a locacao
        private Element selectedElement;
        private LineElement selectedLine;
        private CPTopographicPoint selectedTgPoint;

        //Variaveis para a selecao de linha
        private double distanceLineStart;
        private double distanceLineEnd;

        private bool selectingPoint = true;

        ///--------------------------------------------------------------------------------
        /// <summary>
        ///     The command state constructor. Stores the add-in, the current document
        ///     and the operation to be executed.
        /// </summary> 
        /// <param name="pAddIn">pointer to the AddIn object</param>
        /// <param name="opeId">Operation to be executed</param>
        /// <param name="currentGraphDoc">The current CPGraph document</param>
        public TGLocatePointCmd(AddIn pAddIn, LocType opeId, CPGraphDoc currentGraphDoc)
            : base(pAddIn, currentGraphDoc)
        {
            operationID = opeId;
        } 

        ///-------------------------------------------------------------------------------
        /// <summary>
        ///     A static AddIn method to start the command state.  This could be called
        ///     in response to a key-in or when a tool is selected.
        /// </summary>
        /// <param name="pAddIn">pointer to AddIn object.</param>
        /// <param name="opeId">Operation to be executed.</param>
        /// <param name="currentGraphDoc">The current CPGraph document</param>
        //--------------------------------------------------------------------------------
        internal static void StartLocatePointCommand(AddIn pAddIn, LocType opeId, CPGraphDoc currentGraphDoc)
        {
            TGLocatePointCmd state = new TGLocatePointCmd(pAddIn, opeId, currentGraphDoc);
            CommandState cmdState = Utilities.ComApp.CommandState;

            //Roda este comando para locar os pontos precisamente ao elemento em questao
            if ( opeId == LocType.LocatePerpendicular )
            {
                Utilities.ComApp.CadInputQueue.SendKeyin( "lock snap perpendicular" );
            }
            else if ( opeId == LocType.LocateTangency )
            {
                Utilities.ComApp.CadInputQueue.SendKeyin( "lock snap tangency" );
            }
            else
            {
                Utilities.ComApp.CadInputQueue.SendKeyin( "lock snap perpendicular" );
            }
            cmdState.StartLocate(state);
        }

        ///--------------------------------------------------------------------------------
        /// <summary>
        ///     Starts the selection of the reference element.
        /// </summary>
        /// <remarks>
        ///     This method prompts the user for the first selection of the operation.
        /// </remarks>
        //--------------------------------------------------------------------------------
        public void Start()
        {
            //Caso nao exista o doc aberto retorna
            if ( CurrentGraphDoc == null )
            {
                CPUserMessage.ShowError(COGOStrings.ErrorDrawing);
                return;
            }

            String strSentencePrompt = "";

            //Inicia o comando e seleciona o ponto zero mestre
            if ( operationID == LocType.LocateAzimuth )
            {
                strSentencePrompt = COGOStrings.CmdLocateAZ + COGOStrings.CmdSelectOnePoint;
                m_App.CommandState.EnableAccuSnap();
            }
            else if ( operationID == LocType.LocateDxDy )
            {
                strSentencePrompt = COGOStrings.CmdLocateDeltas + COGOStrings.CmdSelectOnePoint;
                m_App.CommandState.EnableAccuSnap();
            }
            else if ( operationID == LocType.LocateBAH )
            {
                strSentencePrompt = COGOStrings.CmdLocateBAH + COGOStrings.CmdSelectOneLine;
            }
            else if ( operationID == LocType.LocatePerpendicular )
            {
                strSentencePrompt = COGOStrings.CmdPerpendicular + COGOStrings.CmdSelectOnePoint;
                m_App.CommandState.EnableAccuSnap();
            }
            else if ( operationID == LocType.LocateTangency )
            {
                strSentencePrompt = COGOStrings.CmdTangency + COGOStrings.CmdSelectOnePoint;
                m_App.CommandState.EnableAccuSnap();
            }
            m_App.ShowPrompt( strSentencePrompt );
        }

        /// <summary>
        ///     Accepts a topographic point or a line as the reference of the
        ///     operation and starts the dynamics.
        /// </summary>
        /// <param name="Element">Element hit</param>
        /// <param name="Point">Location of data point</param>
        /// <param name="Accepted">Whether the element is accepted</param>
        public void LocateFilter(Element Element, ref Point3d Point, ref Boolean Accepted)
        {
            //Caso nao exista o doc aberto retorna
            if ( CurrentGraphDoc == null )
            {
                Accepted = false;
                return;
            }

            // The element is stored before the type check, so a rejected element still replaces
            // the one whose highlight is cleared in Accept.
            selectedElement = Element;

            //Check se foi selecionado um CPTopographicPoint valido
            if ( !Element.IsCPTGPoint() && !Element.IsLineElement() )
            {
                Accepted = false;
                return;
            }

            //Caso seja um ponto selecionado
            if ( Element.IsCPTGPoint() &&
                 ( operationID == LocType.LocatePerpendicular ||
                   operationID == LocType.LocateTangency ||
                   operationID == LocType.LocateAzimuth ||
                   operationID == LocType.LocateDxDy ) )
            {
                selectedTgPoint = Element.AsCPTopographicPoint();
            }
                //Caso seja uma linhaa selecionada
            else if ( Element.IsLineElement() && operationID == LocType.LocateBAH )
            {
                selectedLine = Element.AsLineElement();
                CPPoint3D pLinePoint = Point.ToCPPoint3D();
                CPPoint3D pLineStart = selectedLine.StartPoint.ToCPPoint3D();
                CPPoint3D pLineEnd = selectedLine.EndPoint.ToCPPoint3D();
                distanceLineStart = pLineStart.GetDistance( pLinePoint );
                distanceLineEnd = pLineEnd.GetDistance( pLinePoint );

                // The end nearer the clicked point becomes the reference point; on a tie the end
                // point wins. The two distances are kept because the angle calculation later needs
                // to know which end was chosen.
                CPPoint3D pNewPoint = distanceLineStart < distanceLineEnd ? pLineStart : pLineEnd;
                // This reference point exists only in memory, with empty name and description, and
                // is used as the origin of the new point and of the optional joining line.
                selectedTgPoint = new CPTopographicPoint( "", "", pNewPoint );
            }
            else
            {
                Accepted = false;
                return;
            }

            m_App.CommandState.StartDynamics();

            String strSentencePrompt = "";
            //Mensagem para a selecao da posicao do novo ponto
            if ( operationID == LocType.LocateAzimuth )
            {
                strSentencePrompt = COGOStrings.CmdLocateAZ + COGOStrings.CmdSelectPointPosition;
                m_App.CommandState.EnableAccuSnap();
            }
            else if ( operationID == LocType.LocateDxDy )
            {
                strSentencePrompt = COGOStrings.CmdLocateDeltas + COGOStrings.CmdSelectPointPosition;
                m_App.CommandState.EnableAccuSnap();
            }
            else if ( operationID == LocType.LocateBAH )
            {
                strSentencePrompt = COGOStrings.CmdLocateBAH + COGOStrings.CmdSelectPointPosition;
            }
            else if ( operationID == LocType.LocatePerpendicular )
            {
                strSentencePrompt = COGOStrings.CmdPerpendicular + COGOStrings.CmdSelectOneElement;
                m_App.CommandState.EnableAccuSnap();
            }
            else if ( operationID == LocType.LocateTangency )
            {
                strSentencePrompt = COGOStrings.CmdTangency + COGOStrings.CmdSelectOneArc;
                m_App.CommandState.EnableAccuSnap();
            }
            m_App.ShowPrompt( strSentencePrompt );
        } 

        /// <summary>
        ///     The LocateReset() method stops the dynamics and returns to the
        ///     default command.
        /// </summary>
        /// <remarks>
        ///     This method should only be called by Bentley MicroStation.
        /// </remarks> 
        public void LocateReset()
        {
            // Dynamics are stopped before the default command starts so the preview line and cell
            // are not left on screen.
            m_App.CommandState.StopDynamics();
            m_App.CommandState.StartDefaultCommand();
        } 

        /// <summary>
        ///     The LocateFailed method does nothing.
        /// </summary>
        /// <remarks>
        ///     This method should only be called by Bentley MicroStation.
        /// </remarks> 
        public void LocateFailed()
        {
        }

        /// <summary>
        ///     The Dynamics() method is called during the Locate operation and
        ///   allows the command state to update itself based on the Point3d that
        ///   is passed in.
        /// </summary>
        /// <param name="Point">The Point3d reflecting the current cursor position</param>
        /// <param name="View">The View on which the Locate occurred</param> 
        /// <param name="DrawMode">The drawing mode</param>
        void ILocateCommandEvents.Dynamics(ref Point3d Point, View View, MsdDrawingMode DrawMode)
        {
            // Nothing is drawn until a reference has been accepted; after that a rubber-band line
            // and a preview point cell follow the cursor.
            if ( selectedTgPoint != null )
            {
                Point3d pSelePoint = new Point3d
                                {
                                    X = selectedTgPoint.X.Value,
                                    Y = selectedTgPoint.Y.Value,
                                    Z = selectedTgPoint.Z.Value
                                };

                Point3d[] pParams = new Point3d[2];
                pParams[0] = pSelePoint;
                pParams[1] = Point;

                //Cria a linha dynamics
                LineElement dynLine = m_App.CreateLineElement1(null, ref pParams);
                dynLine.Redraw(DrawMode);

                //Pega o ponto a ser dynamics sobreposto ao ponto de selecao
                CellElement dynPoint = GetPointCellForDynamics();
                dynPoint.Move( ref Point );
                dynPoint.Redraw( DrawMode );
            }
        }

        /// <summary>
        ///     The Cleanup() method is called by MicroStation to allow the state to cleanup
        ///     any resources.
        /// </summary>
        void ILocateCommandEvents.Cleanup()
        {
            m_App.CommandState.StopDynamics();
        } 

        /// <summary>
        ///     The Accept() method is called by MicroStation when the point to be used
        /// is located.  The reference point was defined when LocateFilter was called.
        /// </summary>
        /// <param name="Element">Element hit</param>
        /// <param name="Point">Location of data point</param>
        /// <param name="View">The View on which the Locate occurred</param> 
        public void Accept(Element Element, ref Point3d Point, View View)
        {
            // This flag starts as true and is never cleared in this class, so this check never
            // returns early here.
            if ( !selectingPoint )
            {
                return;
            }

            // Without a reference from LocateFilter, or with no element under the data point, the
            // command goes back to the default command rather than placing a point.
            if ( selectedTgPoint == null || Element == null )
            {
                LocateReset();
                return;
            }

            m_App.CommandState.StopDynamics();
            CPTopographicPoint pNewPoint = null;
            switch ( operationID )
            {
                case LocType.LocateDxDy:
                    pNewPoint = CalculateNewPositionByDelta( selectedTgPoint, Point );
                    break;
                case LocType.LocateAzimuth:
                    pNewPoint = CalculateNewPositionByAzimuth( selectedTgPoint, Point );
                    break;
                case LocType.LocateBAH:
                    pNewPoint = CalculateNewPositionByHorizontalAngle( selectedTgPoint, Point );
                    break;
                case LocType.LocatePerpendicular:
                case LocType.LocateTangency:

                    // Outside free creation the snapped location is only a suggestion: the user
                    // can rename and edit the coordinates, and cancelling leaves the new point
                    // null so nothing is drawn.
                    if ( !AppCfg.Instance.FreeCreation )
                    {
                        String strPointName = ( CurrentGraphDoc.PointNumberCounter + 1 ).ToString();

                        DlgInsertPoint dlg = new DlgInsertPoint( ObjectCreationStrings.TITLE_INPUT_POINT_POINT,
                                                                 strPointName, "",
                                                                 Point.X, Point.Y, Point.Z, CurrentGraphDoc );
                        if ( dlg.ShowDialog() == DialogResult.OK )
                        {
                            pNewPoint = new CPTopographicPoint();
                            pNewPoint.Point = new CPPoint3D( dlg.Value1, dlg.Value2, dlg.Value3 );
                            pNewPoint.Name = dlg.PointName;
                            pNewPoint.Description = dlg.PointDescription;
                        }
                    }
                    else
                    {
                        pNewPoint = new CPTopographicPoint();
                        pNewPoint.Point = new CPPoint3D( Point.X, Point.Y, Point.Z );
                        // In free creation the counter is incremented and used directly, whereas
                        // the dialog path above only proposes counter + 1 and leaves the counter
                        // unchanged.
                        pNewPoint.Name = ( ++CurrentGraphDoc.PointNumberCounter ).ToString();
                    }

                    break;
            }

            // A null result means a dialog was cancelled; each calculation method has already
            // reset the command, so only the return is needed here.
            if ( pNewPoint == null )
                return;

            ITGModel pModel = Element.GetITGModel();
            CPStylePointStyle style = (CPStylePointStyle)CurrentGraphDoc.Settings.DrawingSettings.StyleCollection.GetCurrentStyle( StyleType.PointStyle );

            // A point built from deltas or azimuth may carry no Z, so a missing elevation is taken
            // as 0 for the drawn point and for the joining line.
            double nPointZ = pNewPoint.Z == null ? 0 : pNewPoint.Z.Value;
            CPPoint pPoint = new CPPoint( new CPPoint3D( pNewPoint.X.Value, pNewPoint.Y.Value, nPointZ ) );

            PointElementData primitiveData = new PointElementData();
            primitiveData.X = pPoint.Origin.X;
            primitiveData.Y = pPoint.Origin.Y;
            primitiveData.Z = pPoint.Origin.Z;
            primitiveData.Name = pNewPoint.Name;
            primitiveData.Description = pNewPoint.Description;
            primitiveData.Guid = Guid.NewGuid();
            this.CreatePoint(pPoint, primitiveData, style);

            // The highlight moves from the reference element to the element hit by the accepting
            // data point.
            selectedElement.IsHighlighted = false;
            Element.IsHighlighted = true;

            if ( AppCfg.Instance.JoinPoints )
            {
                // The joining line starts at the reference point's Z as stored, while the new
                // point's end uses the defaulted Z.
                TGApplicationBase.Instance.ElementFactory.CreateLine(pModel,
                                                               new CPPoint3D( selectedTgPoint.X.Value,
                                                                              selectedTgPoint.Y.Value,
                                                                              selectedTgPoint.Z.Value ),
                                                               new CPPoint3D( pNewPoint.X.Value,
                                                                              pNewPoint.Y.Value,
                                                                              nPointZ ), Guid.NewGuid() );
            }

            // The command restarts itself with the same operation so the user can keep placing
            // points; this also sends the snap key-in again.
            StartLocatePointCommand( m_AddIn, operationID, CurrentGraphDoc );
        }

        private CPTopographicPoint CalculateNewPositionByDelta( CPTopographicPoint startPoint, Point3d endPoint )
        {
            CPTopographicPoint pNewPoint = new CPTopographicPoint();

            // The deltas offered in the dialog come from the cursor position, but the final point
            // adds the confirmed deltas to the reference, so the user can overwrite them. Z is not
            // set here.
            double nDeltaX = endPoint.X - selectedTgPoint.X.Value;
            double nDeltaY = endPoint.Y - selectedTgPoint.Y.Value;

            DlgLocatePointDeltas dlgDelta = new DlgLocatePointDeltas( CurrentGraphDoc, nDeltaX, nDeltaY );
            if ( dlgDelta.ShowDialog() != DialogResult.OK )
            {
                LocateReset();
                return null;
            }
            pNewPoint.Name = dlgDelta.PointName;
            pNewPoint.Description = dlgDelta.Description;
            pNewPoint.X = startPoint.X.Value + dlgDelta.DeltaX;
            pNewPoint.Y = startPoint.Y.Value + dlgDelta.DeltaY;

            return pNewPoint;
        }

        private CPTopographicPoint CalculateNewPositionByAzimuth( CPTopographicPoint startPoint, Point3d endPoint )
        {
            CPTopographicPoint pNewPoint = new CPTopographicPoint();

            // Only X and Y of the cursor are used, so the initial azimuth and distance are
            // horizontal.
            CPPoint2D pEndPoint = new CPPoint2D( endPoint.X, endPoint.Y );

            CPAzimuth pAngle = new CPAzimuth( startPoint.Point, pEndPoint );
            double nDistance = startPoint.Point.GetDistance( pEndPoint );

            DlgLocatePoint dlg = new DlgLocatePoint( CurrentGraphDoc, pAngle, nDistance, true );
            if ( dlg.ShowDialog() != DialogResult.OK )
            {
                LocateReset();
                return null;
            }
            pNewPoint.Name = dlg.PointName;
            pNewPoint.Description = dlg.Description;
            // The new point is placed from the reference by the confirmed azimuth in radians and
            // the confirmed distance; the cursor only supplies the starting values.
            pNewPoint.Point = new CPPoint3D( startPoint.Point, dlg.Angle.Radian, dlg.Distance );

            return pNewPoint;
        }

        private CPTopographicPoint CalculateNewPositionByHorizontalAngle( CPTopographicPoint startPoint, Point3d endPoint )
        {
            CPTopographicPoint pNewPoint = new CPTopographicPoint();

            CPPoint3D pLineStart = selectedLine.StartPoint.ToCPPoint3D();
            CPPoint3D pLineEnd = selectedLine.EndPoint.ToCPPoint3D();
            CPAzimuth pLineAzimuth = new CPAzimuth( pLineStart, pLineEnd );

            CPAzimuth pEndPointAzimuth = null;

            // The initial azimuth is taken from the picked end toward the cursor when that end is
            // the line start, and from the cursor toward the picked end otherwise, so the angle
            // offered in the dialog stays consistent with the direction applied after it closes.
            if ( distanceLineStart < distanceLineEnd )
            {
                pEndPointAzimuth = new CPAzimuth( startPoint.Point, endPoint.ToCPPoint3D() );
            }
            else
            {
                pEndPointAzimuth = new CPAzimuth( endPoint.ToCPPoint3D(), startPoint.Point );
            }

            // The angle shown to the user is the cursor direction minus the line azimuth; for
            // example a line azimuth of 0.5 rad and a cursor azimuth of 2.0 rad give an initial
            // angle of 1.5 rad.
            CPAngle pInitialAngle = new CPAngle( pEndPointAzimuth.Radian - pLineAzimuth.Radian );
            DlgLocatePoint dlg = new DlgLocatePoint( CurrentGraphDoc, pInitialAngle, startPoint.Point.GetDistance( endPoint.ToCPPoint3D() ), false );
            if ( dlg.ShowDialog() != DialogResult.OK )
            {
                LocateReset();
                return null;
            }
            pNewPoint.Name = dlg.PointName;
            pNewPoint.Description = dlg.Description;
            if ( distanceLineStart < distanceLineEnd )
            {
                pNewPoint.Point = new CPPoint3D( startPoint.Point, new CPAzimuth( pLineAzimuth.Radian + dlg.Angle.Radian ), dlg.Distance );
            }
            else
            {
                // When the picked end was the line's end point, the reference direction is
                // reversed by adding pi, matching the reversed azimuth used for the initial angle,
                // so the typed angle is measured from the picked end looking along the line away
                // from it.
                pNewPoint.Point = new CPPoint3D( startPoint.Point, new CPAzimuth( pLineAzimuth.Radian + dlg.Angle.Radian + Math.PI ), dlg.Distance );
            }
            return pNewPoint;
        }
    }
}

/*
 * Provides the shared base for interactive creation tools on a graph view, plus two tools built on
 * it: a two-click zoom window and a click-by-click point tool that raises an event per point. The
 * base constructor clears the engine's temporary list, puts the view into object-creation mouse
 * mode and subscribes the view to the end-of-creation and object-created events, so every tool
 * reports back to the view. Subclasses react to button-up overrides and finish through
 * EndOperation, which fires one completion event and re-enables the engine's own click handling.
 * Dialog helpers build coordinate-entry dialogs and read points back, putting Y before X whenever
 * the document uses NEC axis notation.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using SysaNix;
using TortaTix.Point;
using CPGraphic.Style;
using CPGraphic.GraphObject;
using Bentley.topoGRAPH.EngineViewer;
using Bentley.topoGRAPH.EngineViewer.Managers;
using Bentley.topoGRAPH.EngineViewer.ObjectCreation;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using Bentley.topoGRAPH.EngineViewer.ObjectCreation.Dialogs;
using CPEngineControl.Drawable;

namespace Bentley.topoGRAPH.EngineViewer.ObjectCreation
{
	public class CPObjectCreation : CPGraphManager
	{
		/// <summary>
		/// Follows the Control modifier of the most recent KeyDown or KeyUp: true while it was
		/// held, false after any key event without it.
		/// </summary>
		protected bool m_bOrtogonal = false;

		public ToolSelected ToolSelected { set; get; }

		/// <summary>
		/// Backing delegate for EndObjectCreationEvent; EndOperation invokes it directly when no
		/// BlockCreated handler is attached.
		/// </summary>
		private ObjectCreationEndedEventHandler OnEndObjectCreation;
		public event ObjectCreationEndedEventHandler EndObjectCreationEvent
		{
			add
			{
				ObjectCreationEndedEventHandler handler = OnEndObjectCreation;
				ObjectCreationEndedEventHandler expectedHandler;
				// Lock-free update: read the current delegate, build the combined one, and swap it
				// in only if the field still holds what was read; if another thread changed it
				// meanwhile, CompareExchange returns that newer value and the loop retries from
				// it.
				do
				{
					expectedHandler = handler;
					ObjectCreationEndedEventHandler newHandler = (ObjectCreationEndedEventHandler)Delegate.Combine(expectedHandler, value);
					handler = System.Threading.Interlocked.CompareExchange(ref OnEndObjectCreation, newHandler, expectedHandler);
				} while (handler != expectedHandler);
			}
			remove
			{
				ObjectCreationEndedEventHandler handler = OnEndObjectCreation;
				ObjectCreationEndedEventHandler expectedHandler;
				do
				{
					expectedHandler = handler;
					ObjectCreationEndedEventHandler newHandler = (ObjectCreationEndedEventHandler)Delegate.Remove(expectedHandler, value);
					handler = System.Threading.Interlocked.CompareExchange(ref OnEndObjectCreation, newHandler, expectedHandler);
				} while (handler != expectedHandler);
			}
		}

		private ObjectCreatedEventHandler ObjectCreatedEvent;
		public event ObjectCreatedEventHandler ObjectCreated
		{
			add
			{
				ObjectCreatedEventHandler handler = ObjectCreatedEvent;
				ObjectCreatedEventHandler expectedHandler;
				do
				{
					expectedHandler = handler;
					ObjectCreatedEventHandler newHandler = (ObjectCreatedEventHandler)Delegate.Combine(expectedHandler, value);
					handler = System.Threading.Interlocked.CompareExchange(ref ObjectCreatedEvent, newHandler, expectedHandler);
				} while (handler != expectedHandler);
			}
			remove
			{
				ObjectCreatedEventHandler handler = ObjectCreatedEvent;
				ObjectCreatedEventHandler expectedHandler;
				do
				{
					expectedHandler = handler;
					ObjectCreatedEventHandler newHandler = (ObjectCreatedEventHandler)Delegate.Remove(expectedHandler, value);
					handler = System.Threading.Interlocked.CompareExchange(ref ObjectCreatedEvent, newHandler, expectedHandler);
				} while (handler != expectedHandler);
			}
		}

		/// <summary>
		/// Handlers for BlockCreated take precedence over EndObjectCreationEvent in EndOperation.
		/// </summary>
		private BlockCreatedEventHandler BlockCreatedEvent;
		public event BlockCreatedEventHandler BlockCreated
		{
			add
			{
				BlockCreatedEventHandler handler = BlockCreatedEvent;
				BlockCreatedEventHandler expectedHandler;
				do
				{
					expectedHandler = handler;
					BlockCreatedEventHandler newHandler = (BlockCreatedEventHandler)Delegate.Combine(expectedHandler, value);
					handler = System.Threading.Interlocked.CompareExchange(ref BlockCreatedEvent, newHandler, expectedHandler);
				} while (handler != expectedHandler);
			}
			remove
			{
				BlockCreatedEventHandler handler = BlockCreatedEvent;
				BlockCreatedEventHandler expectedHandler;
				do
				{
					expectedHandler = handler;
					BlockCreatedEventHandler newHandler = (BlockCreatedEventHandler)Delegate.Remove(expectedHandler, value);
					handler = System.Threading.Interlocked.CompareExchange(ref BlockCreatedEvent, newHandler, expectedHandler);
				} while (handler != expectedHandler);
			}
		}

		/// <summary>
		/// Clears leftover preview geometry and switches the view to creation mode before wiring
		/// the view's handlers, so the view receives completion and creation notices from every
		/// tool built on this class.
		/// </summary>
		protected CPObjectCreation(CPGraphView graphView, ToolSelected toolSelected)
			: base(graphView)
		{
			this.ToolSelected = toolSelected;

			GraphView.CurrentEngine.ClearTemporaryList();
			GraphView.MouseOp = MouseOperation.CreateObject;

			EndObjectCreationEvent += new ObjectCreationEndedEventHandler(GraphView.OnEndObjectCreation);
			ObjectCreated += new ObjectCreatedEventHandler(GraphView.OnObjectCreated);
		}

		/// <summary>
		/// Raises exactly one completion event: BlockCreated if anyone subscribed, otherwise the
		/// end-of-creation event; with both subscribed, the end-of-creation event is not raised.
		/// Click handling is handed back to the engine in every case, even when no event fires.
		/// </summary>
		public void EndOperation()
		{
			if (BlockCreatedEvent != null)
				BlockCreatedEvent();
			else if (OnEndObjectCreation != null)
				this.OnEndObjectCreation();
			GraphView.CurrentEngine.HandleMouseRightClick = true;
            GraphView.CurrentEngine.HandleMouseLeftClick = true;
		}

		/// <summary>
		/// Raises ObjectCreated; since the constructor subscribes GraphView.OnObjectCreated, the
		/// view is notified whenever a subclass calls this.
		/// </summary>
		protected void OnObjectCreated(CPGraphObject obj)
		{
			if (ObjectCreatedEvent != null)
				ObjectCreatedEvent(obj);
		}
        /// <summary>
        /// Rebuilds the object's drawables and appends the coordinates of each point-type drawable
        /// to the engine's temporary list; other drawable types are skipped. The list is not
        /// cleared here, so callers that want a fresh preview must clear it first.
        /// </summary>
        protected void UpdateDrawable(CPExtendedGraphObject exObj)
        {

            exObj.PopulateDrawableCollection(null, false);

            foreach (CPDrawable drawable in exObj.DrawableCollection)
            {
                switch (drawable.DrawableType)
                {
                    case DrawableType.Point:
                        CPDrawablePoint dp = (CPDrawablePoint)drawable;
                        CPPoint3D pt = new CPPoint3D(dp.X, dp.Y, dp.Z);
                        GraphView.CurrentEngine.AddPointTemporaryList(pt);
                        break;
                    default:
                        break;
                }
            }

        }
		/// <summary>
		/// Passes the origin as X, Y, Z in that order whatever the axis notation; UpdatePt3DOrigin
		/// reads such a dialog back with Value1 and Value2 swapped under NEC.
		/// </summary>
		public DlgInsertPoint CreatePointDialog(CPPoint3D ptOrigin, string Title, string Name, string Description)
		{

            DlgInsertPoint dlg = new DlgInsertPoint(Title, Name, Description, ptOrigin.X, ptOrigin.Y, ptOrigin.Z, GraphView.GraphDoc);

            return dlg;

		}

        protected virtual DlgInsertThreeValues CreatePoint3DDialog(CPPoint3D ptOrigin, string Title)
		{
            DlgInsertThreeValues dlg = null;

            // A Z of positive infinity is shown in the dialog as 0.0; any other value, including
            // negative infinity, is shown as is.
            double dZ = ptOrigin.Z;
            if (dZ == Double.PositiveInfinity)
                dZ = 0.0;

            // Under NEC the first field carries Y and the second X. For an origin of X=100, Y=200
            // the dialog lists 200 first, then 100; UpdatePt3DOrigin swaps them back.
            if (GraphView.GraphDoc.Settings.AxisNotation == AxisNotation.NEC)
            {
                dlg = new DlgInsertThreeValues(Title,
                                               ObjectCreationStrings.String28,
                                               ptOrigin.Y,
                                               GraphView.GraphDoc.Settings.CoordinatePrecision,
                                               ObjectCreationStrings.String29,
                                               ptOrigin.X,
                                               GraphView.GraphDoc.Settings.CoordinatePrecision,
                                               ObjectCreationStrings.String30,
                                               dZ,
                                               GraphView.GraphDoc.Settings.ElevationPrecision);
            }
            else
            {
                // Plain notation keeps X, Y, Z order with literal axis labels; planar values use
                // the coordinate precision and Z the elevation precision.
                dlg = new DlgInsertThreeValues(Title,
                                               "X",
                                               ptOrigin.X,
                                               GraphView.GraphDoc.Settings.CoordinatePrecision,
                                               "Y",
                                               ptOrigin.Y,
                                               GraphView.GraphDoc.Settings.CoordinatePrecision,
                                               "Z",
                                               dZ,
                                               GraphView.GraphDoc.Settings.ElevationPrecision);
            }

			return dlg;			
		}

        /// <summary>
        /// Same field order rule as the 3D dialog, without a Z field; the dialog title always comes
        /// from ObjectCreationStrings.String32.
        /// </summary>
        protected DlgInsertTwoValues CreatePoint2DDialog(CPPoint3D ptOrigin, string Title)
		{
			DlgInsertTwoValues dlg = null;

			if (GraphView.GraphDoc.Settings.AxisNotation == AxisNotation.NEC)
			{
				dlg = new DlgInsertTwoValues(ObjectCreationStrings.String32,
											   ObjectCreationStrings.String28,
											   ptOrigin.Y,
											   GraphView.GraphDoc.Settings.CoordinatePrecision,
											   ObjectCreationStrings.String29,
											   ptOrigin.X,
											   GraphView.GraphDoc.Settings.CoordinatePrecision);
			}
			else
			{
				dlg = new DlgInsertTwoValues(ObjectCreationStrings.String32,
											   "X",
											   ptOrigin.X,
											   GraphView.GraphDoc.Settings.CoordinatePrecision,
											   "Y",
											   ptOrigin.Y,
											   GraphView.GraphDoc.Settings.CoordinatePrecision);
			}

			return dlg;
		}

        /// <summary>
        /// Undoes the field ordering of the creation helpers: under NEC Value1 becomes Y and Value2
        /// becomes X, so the dialog above with 200 then 100 yields X=100, Y=200; Value3 is always
        /// Z. Any dialog that is neither three-value nor insert-point type returns a freshly
        /// constructed point.
        /// </summary>
        protected CPPoint3D UpdatePt3DOrigin(DlgParent dlg)
		{
			CPPoint3D ptOrigin = new CPPoint3D();

			if (dlg is DlgInsertThreeValues)
			{
				DlgInsertThreeValues dlgDefPt = (DlgInsertThreeValues)dlg;

				if (GraphView.GraphDoc.Settings.AxisNotation == AxisNotation.NEC)
				{
                    ptOrigin.Y = dlgDefPt.Value1;
					ptOrigin.X = dlgDefPt.Value2;
				}
				else
				{
					ptOrigin.X = dlgDefPt.Value1;
					ptOrigin.Y = dlgDefPt.Value2;
				}

				ptOrigin.Z = dlgDefPt.Value3;
			}
            else if (dlg is DlgInsertPoint)
            {
                DlgInsertPoint dlgInsertPt = (DlgInsertPoint)dlg;

                if (GraphView.GraphDoc.Settings.AxisNotation == AxisNotation.NEC)
                {
                    ptOrigin.Y = dlgInsertPt.Value1;
                    ptOrigin.X = dlgInsertPt.Value2;
                }
                else
                {
                    ptOrigin.X = dlgInsertPt.Value1;
                    ptOrigin.Y = dlgInsertPt.Value2;
                }

                ptOrigin.Z = dlgInsertPt.Value3;
            }

			return ptOrigin;
		}

        /// <summary>
        /// Planar counterpart of UpdatePt3DOrigin; Z is left at whatever a new CPPoint3D holds.
        /// </summary>
        protected CPPoint3D UpdatePt2DOrigin(DlgInsertTwoValues dlg)
		{
			CPPoint3D ptOrigin = new CPPoint3D();

			if (GraphView.GraphDoc.Settings.AxisNotation == AxisNotation.NEC)
			{
				ptOrigin.X = dlg.Value2;
				ptOrigin.Y = dlg.Value1;
			}
			else
			{
				ptOrigin.X = dlg.Value1;
				ptOrigin.Y = dlg.Value2;
			}

			return ptOrigin;
		}

        /// <summary>
        /// The mouse overrides only forward to the base manager; subclasses override them to add
        /// tool behaviour.
        /// </summary>
        public override void MouseClick(System.Windows.Forms.MouseEventArgs e, CPPoint3D point)
        {
            base.MouseClick(e, point);
        }

        public override void MouseMove(System.Windows.Forms.MouseEventArgs e, CPPoint3D point)
        {
            base.MouseMove(e, point);
        }

        public override void MouseUp(System.Windows.Forms.MouseEventArgs e, CPPoint3D point)
        {
            base.MouseUp(e, point);
        }

        public override void MouseDown(System.Windows.Forms.MouseEventArgs e, CPPoint3D point)
        {
            base.MouseDown(e, point);
        }

        public override void MouseWheel(System.Windows.Forms.MouseEventArgs e)
        {
            base.MouseWheel(e);
        }

        /// <summary>
        /// Reads and writes the engine's cursor position directly, so setting it here moves the
        /// engine cursor.
        /// </summary>
        public virtual CPPoint3D CursorPosition
        {
            get{ return GraphView.CurrentEngine.CursorPosition;}
            set{ GraphView.CurrentEngine.CursorPosition = value;}
        }

        public override void KeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            // The flag is recomputed on both key down and key up so releasing another key while
            // Control is held keeps it true.
            if (e.Control)
                m_bOrtogonal = true;
            else
                m_bOrtogonal = false;

            base.KeyDown(e);
        }

        public override void KeyUp(System.Windows.Forms.KeyEventArgs e)
        {
            if (e.Control)
                m_bOrtogonal = true;
            else
                m_bOrtogonal = false;

            base.KeyUp(e);
        }      
	}

    /// <summary>
    /// Zoom-window tool: the first left click anchors one corner, the second picks the opposite
    /// corner and zooms, then the tool waits for a new window.
    /// </summary>
    public class CPOpenWindowCreation : CPObjectCreation
    {
        private enum WindowInputState
        {
            StartPoint = 0,
            EndPoint = 1
        }

        /// <summary>
        /// Current step of the two-click input; only ChangeWindowState assigns it so the prompt
        /// stays in step.
        /// </summary>
        private WindowInputState WindowInput;

        /// <summary>
        /// Screen-pixel corners taken from the engine's MouseX and MouseY, not world coordinates.
        /// </summary>
        public Point WindowOrigin { set; get; }
        public Point WindowEnd { set; get; }

        /// <summary>
        /// World cursor position captured at the first corner click.
        /// </summary>
        private CPPoint3D ptOriginPoint;

        public CPOpenWindowCreation(CPGraphView graphView)
            : base(graphView, ToolSelected.OpenWindow)
        {
            ChangeWindowState(WindowInputState.StartPoint);
        }

        /// <summary>
        /// Stores the next step and shows its prompt, String1 for the first corner and String3 for
        /// the second.
        /// </summary>
        private void ChangeWindowState(WindowInputState windowNextState)
        {
            WindowInput = windowNextState;

            switch (WindowInput)
            {
                case WindowInputState.StartPoint:
                    GraphView.Prompt = ObjectCreationStrings.String1;
                    break;

                case WindowInputState.EndPoint:
                    GraphView.Prompt = ObjectCreationStrings.String3;
                    break;
            }

        }

        public override void MouseMove(System.Windows.Forms.MouseEventArgs e, CPPoint3D point)
        {
            // Tracks the moving corner on every move, even before the first click; the second
            // click overwrites it with the exact release position.
            WindowEnd = new Point(GraphView.CurrentEngine.MouseX, GraphView.CurrentEngine.MouseY);

            base.MouseMove(e, point);
        }

        /// <summary>
        /// At the first corner it stores the anchor and turns on the rubber-band rectangle; at the
        /// second it turns the rectangle off and either zooms and restarts or, in region-selection
        /// mode, ends the tool.
        /// </summary>
        protected override void LeftButtonUp(System.Windows.Forms.MouseEventArgs e, CPPoint3D ptOrigin)
        {
            switch (WindowInput)
            {
                case WindowInputState.StartPoint:
                    {
                        WindowOrigin = new Point(GraphView.CurrentEngine.MouseX, GraphView.CurrentEngine.MouseY);
                        ptOriginPoint = CursorPosition;
                        ChangeWindowState(WindowInputState.EndPoint);
                        GraphView.CurrentEngine.EnableRubberWindow();
                    }
                    break;

                case WindowInputState.EndPoint:
                    {
                        WindowEnd = new Point(GraphView.CurrentEngine.MouseX, GraphView.CurrentEngine.MouseY);

                        GraphView.CurrentEngine.DisableRubberWindow();

                        // The constructor set MouseOp to CreateObject, so this branch ends the
                        // tool only if the view's mode was changed to SelectRegion afterwards;
                        // then no zoom is done.
                        if (GraphView.MouseOp != MouseOperation.SelectRegion)
                        {
                            GraphView.CurrentEngine.ZoomWindow(WindowOrigin, WindowEnd);
                            ChangeWindowState(WindowInputState.StartPoint);
                        }
                        else
                        {
                            EndOperation();
                        }
                    }
                    break;
            }

            // The base handler runs after the state change in both branches.
            base.LeftButtonUp(e, ptOrigin);
        }

        /// <summary>
        /// Right click is a two-level cancel: during the second corner it drops the rubber band and
        /// returns to the first corner; at the first corner it ends the tool.
        /// </summary>
        protected override void RightButtonUp(System.Windows.Forms.MouseEventArgs e, CPPoint3D ptOrigin)
        {
            switch (WindowInput)
            {
                case WindowInputState.StartPoint:
                    EndOperation();
                    break;

                case WindowInputState.EndPoint:
                    GraphView.CurrentEngine.DisableRubberWindow();
                    ChangeWindowState(WindowInputState.StartPoint);
                    break;
            }
        }

    }

    /// <summary>
    /// Point tool: each left click raises PHICreated with the clicked point, a right click raises
    /// PHICreationEnded, and after the first reported point the cursor is previewed as a pixel.
    /// </summary>
    public class CPPHICreation : CPObjectCreation
    {
        /// <summary>
        /// Null until a point has been reported; MouseMove shows its preview only once this is set.
        /// </summary>
        private CPPoint3D lastPHI;

        private PHICreatedEventHandler OnPHICreated;
        public event PHICreatedEventHandler PHICreated
        {
            add
            {
                PHICreatedEventHandler handler = OnPHICreated;
                PHICreatedEventHandler expectedHandler;
                do
                {
                    expectedHandler = handler;
                    PHICreatedEventHandler newHandler = (PHICreatedEventHandler)Delegate.Combine(expectedHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref OnPHICreated, newHandler, expectedHandler);
                } while (handler != expectedHandler);
            }
            remove
            {
                PHICreatedEventHandler handler = OnPHICreated;
                PHICreatedEventHandler expectedHandler;
                do
                {
                    expectedHandler = handler;
                    PHICreatedEventHandler newHandler = (PHICreatedEventHandler)Delegate.Remove(expectedHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref OnPHICreated, newHandler, expectedHandler);
                } while (handler != expectedHandler);
            }
        }

        private PIHCreationEndedEventHandler OnPIHCreationEnded;
        public event PIHCreationEndedEventHandler PHICreationEnded
        {
            add
            {
                PIHCreationEndedEventHandler handler = OnPIHCreationEnded;
                PIHCreationEndedEventHandler expectedHandler;
                do
                {
                    expectedHandler = handler;
                    PIHCreationEndedEventHandler newHandler = (PIHCreationEndedEventHandler)Delegate.Combine(expectedHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref OnPIHCreationEnded, newHandler, expectedHandler);
                } while (handler != expectedHandler);
            }
            remove
            {
                PIHCreationEndedEventHandler handler = OnPIHCreationEnded;
                PIHCreationEndedEventHandler expectedHandler;
                do
                {
                    expectedHandler = handler;
                    PIHCreationEndedEventHandler newHandler = (PIHCreationEndedEventHandler)Delegate.Remove(expectedHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref OnPIHCreationEnded, newHandler, expectedHandler);
                } while (handler != expectedHandler);
            }
        }

        public CPPHICreation(CPGraphView graphView)
            : base(graphView, ToolSelected.PHI)
        {
            // The base constructor already cleared the list; this repeats it after the base setup.
            GraphView.CurrentEngine.ClearTemporaryList();

            lastPHI = null;
        }

        protected override void LeftButtonUp(System.Windows.Forms.MouseEventArgs e, CPPoint3D point)
        {
            GraphView.CurrentEngine.ClearTemporaryList();

            // lastPHI is recorded only when a handler is attached, so without subscribers clicks
            // are not reported and no preview appears.
            if (OnPHICreated != null)
            {
                OnPHICreated(point);
                lastPHI = point;
            }

            base.LeftButtonUp(e, point);
        }

        protected override void RightButtonUp(System.Windows.Forms.MouseEventArgs e, CPPoint3D point)
        {
            // Clears the preview before announcing the end so no cursor pixel remains on screen.
            GraphView.CurrentEngine.ClearTemporaryList();

            if (OnPIHCreationEnded != null) OnPIHCreationEnded();

            base.RightButtonUp(e, point);
        }

        public override void MouseMove(System.Windows.Forms.MouseEventArgs e, CPPoint3D point)
        {
            // Replaces the temporary list with a single pixel object at the cursor on each move,
            // so only one preview exists at a time.
            if (lastPHI != null)
            {
                GraphView.CurrentEngine.ClearTemporaryList();

                CPGraphPixel graphObj = new CPGraphPixel(null, null, null, true);
                graphObj.PtOrigin = new CPPoint3D(point);

                base.UpdateTemporaryList(graphObj, true);
            }

            base.MouseMove(e, point);
        }
    }
}

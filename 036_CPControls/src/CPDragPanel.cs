/*
 * Provides a report-layout surface where text labels, lines and pictures are dropped from a drag
 * source, then selected, moved by mouse or arrow keys, edited in place and deleted. Control passes
 * from the WinForms mouse, drag and key handlers into a few helpers: InitDragging starts a move,
 * MoveControl relocates the selected control, and EndDragging and CleanEdition close a move or an
 * edit. The Dragging and Editing flags and CurrentControl are the shared state, and the mouse
 * handlers do nothing while Editing is true. The selection frame is drawn straight onto the panel
 * surface, so every Refresh wipes it and DrawSelection must run again afterwards. Hosts subscribe
 * to the custom events to learn of selection changes, recompute positions and sizes, and supply
 * the display font.
 */
using Bentley.Internal.MicroStation;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CPControls
{
    public partial class CPDragPanel : UserControl
    {
        /// <summary>
        /// Raised with the newly selected control, or with null when the selection is deleted or a
        /// dragged control leaves the panel bounds.
        /// </summary>
        public delegate void ShowControlsPositionDelegate(Control control);
        private Control previousControl;
        private Control currentControl;
        private ShowControlsPositionDelegate _ShowControlsPosition;

        public delegate void UpdateControlLocationDelegate(Control control);
        /// <summary>
        /// Invoked from ProcessCmdKey after an arrow key has changed the selected control's
        /// ControlPosition.
        /// </summary>
        private UpdateControlLocationDelegate _UpdateControlLocation;

        public delegate void UpdateControlPositionDelegate(Control control);
        /// <summary>
        /// Invoked from MoveControl while the dragged control overlaps the panel, and after
        /// arrow-key moves.
        /// </summary>
        private UpdateControlPositionDelegate _UpdateControlPosition;       

        public delegate void UpdateControlSizeDelegate();
        /// <summary>
        /// Invoked when DragEnter creates a picture control.
        /// </summary>
        private UpdateControlSizeDelegate _UpdateControlSize;

        public delegate Font GetDisplayFontDelegate();
        /// <summary>
        /// Queried in DragEnter for each new label's font; having a subscriber is also required for
        /// the position notifications in MoveControl.
        /// </summary>
        private GetDisplayFontDelegate _GetDisplayFont;

        /// <summary>
        /// True from InitDragging until EndDragging or CleanEdition; MoveControl ignores moves
        /// while it is false.
        /// </summary>
        public bool Dragging { get; set; }

        /// <summary>
        /// Set by a double click on a control; the mouse handlers return early until CleanEdition
        /// clears it.
        /// </summary>
        public bool Editing { get; set; }

        public Control CurrentControl
        {
            get { return currentControl; }
            set
            {
                // Assigning the same control again does nothing, so PreviousControl keeps the
                // older selection and no second notification is sent; assigning null still
                // notifies with null.
                if (value != CurrentControl)
                {
                    PreviousControl = currentControl;
                    currentControl = value;

                    if (_ShowControlsPosition != null){
                        _ShowControlsPosition(currentControl);
                    }
                }
            }
        }

        public Control PreviousControl
        {
            get { return previousControl; }
            set { previousControl = value; }
        }

        /// <summary>
        /// Distance from the control's top-left corner to the grab point, so the grabbed point
        /// stays under the cursor instead of the corner snapping to it.
        /// </summary>
        Point MouseOffset { get; set; }

        /// <summary>
        /// The events wrap private delegate fields so the panel can check for subscribers and call
        /// them directly, including the value-returning GetDisplayFont.
        /// </summary>
        public event ShowControlsPositionDelegate ShowControlsPosition
        {
            add { _ShowControlsPosition += value; }
            remove { _ShowControlsPosition -= value; }
        }

        public event UpdateControlPositionDelegate UpdateControlPosition
        {
            add { _UpdateControlPosition += value; }
            remove { _UpdateControlPosition -= value; }
        }        

        public event UpdateControlLocationDelegate UpdateControlLocation
        {
            add { _UpdateControlLocation += value; }
            remove { _UpdateControlLocation -= value; }
        }        

        public event UpdateControlSizeDelegate UpdateControlSize
        {
            add { _UpdateControlSize += value; }
            remove { _UpdateControlSize -= value; }
        }

        public event GetDisplayFontDelegate GetDisplayFont
        {
            add { _GetDisplayFont += value; }
            remove { _GetDisplayFont -= value; }
        }
        

        /// <summary>
        /// Font for newly dropped labels, set by SetFont or refreshed from GetDisplayFont on each
        /// label drop.
        /// </summary>
        public Font DisplayFont { get; set; }

        #region "Init"

        public CPDragPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Inicializa o controle
        /// </summary>
        public virtual void InitializeControls()
        {
            // Goes through the property, so a previously selected control produces a
            // ShowControlsPosition(null) notification.
            CurrentControl = null;
            Dragging = false;
            Editing = false;            
        }

        public List<ICPControlReport> GetControls()
        {
            // Only children implementing ICPControlReport are returned, so txtAux is left out.
            List<ICPControlReport> controls = new List<ICPControlReport>();

            foreach (Control c in this.Controls)
            {
                if ((c as ICPControlReport) != null)
                    controls.Add(c as ICPControlReport);
            }

            return controls;
        }

        public void SetFont(Font font)
        {
            this.DisplayFont = font;

            // Only label report controls take the font; lines and pictures keep theirs.
            foreach (Control c in this.Controls)
            {
                if (c is CPLabelReport)
                {
                    c.Font = font;
                }
            }

            this.Refresh();
        }

        public void SetAlignment()
        {
            foreach (Control c in this.Controls)
            {
                if (c is CPLabelReport)
                {
                    CPLabelReport label = c as CPLabelReport;

                    // Center gets the same top-left anchor as Left; only Right anchors to the
                    // right edge, so a panel resize moves only right-aligned labels.
                    if (label.Alignment == ControlReportAlignment.Left)
                        label.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                    else if (label.Alignment == ControlReportAlignment.Center)
                        label.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                    else
                        label.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                }
            }
        }

        /// <summary>
        /// finaliza se edição se algum controle estava sendo editado
        /// </summary>
        /// <param name="cancelEditing"></param>
        public void CleanEdition(bool cancelEditing)
        {
            // With no selection there is no edit box to close and no frame to redraw, so only the
            // flags are reset.
            if (CurrentControl == null)
            {
                Dragging = false;
                Editing = false;
                return;
            }

            if (CurrentControl is CPLabelReport)
            {
                // Text is committed only when not cancelled, with the edit box showing and
                // non-empty; an empty box leaves the label's text unchanged.
                if (!cancelEditing && txtAux.Visible && txtAux.Text.Length>0)
                {
                    var item = (CurrentControl as CPLabelReport);
                    item.Text = txtAux.Text;
                    item.OriginalText = txtAux.Text;
                }
                txtAux.Visible = false;
            }

            Dragging = false;
            Editing = false;
            DrawSelection();
        }

        #endregion

        #region "KeyEvents"

        private void txtAux_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter copies the box text into the label before CleanEdition, so on this path even
            // empty text is applied.
            if (e.KeyCode == Keys.Return)
            {
                if (CurrentControl is CPLabelReport)
                {
                    CPLabelReport item =  (CurrentControl as CPLabelReport);
                    item.Text = txtAux.Text;
                    item.OriginalText = txtAux.Text;
                }

                CleanEdition(false);
                this.PerformLayout();
            }

            // Key value 27 is Escape: the box is hidden and the label keeps its text.
            if (e.KeyValue == 27) {
                CleanEdition(true);
            }
        } 

        #endregion

        #region "Drag and Drop"

        /// <summary>
        /// Finaliza edição do controle selecionado
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CPDragPanel_Click(object sender, EventArgs e)
        {
            // A click on the panel commits any open label edit and leaves edit mode.
            CleanEdition(false);
        }

        private void CPDragPanel_DragEnter(object sender, DragEventArgs e)
        {
            // Only TextContent payloads are accepted; anything else sets the effect to None so the
            // drop is refused.
            e.Effect = DragDropEffects.Move;
            TextContent txt = e.Data.GetData(typeof(TextContent)) as TextContent;
            if (txt == null)
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            // Screen coordinates from the drag event are converted to panel client coordinates.
            Point coord = ((CPDragPanel)sender).PointToClient(new Point(e.X, e.Y));

            // The control is created as soon as the drag enters, so DragOver moves a real control;
            // DragLeave removes it again and DragDrop keeps it.
            if (txt.type == ControlReportType.Line)
            {
                CPLineReport line = new CPLineReport();
                this.Controls.Add(line);
                // Lines start at the left edge and span the panel width; only the vertical drop
                // position is used.
                line.Location = new Point(0, coord.Y);
                line.Width = this.Width;
                CurrentControl = line;                
            }
            else if (txt.type == ControlReportType.Picture)
            {
                CPPictureReport picture = new CPPictureReport();
                this.Controls.Add(picture);
                picture.Location = coord;
                CurrentControl = picture;

                if (_UpdateControlSize != null)
                    _UpdateControlSize();
            }
            else
            {
                CPLabelReport label = new CPLabelReport();

                this.Controls.Add(label);                

                // A GUID-based name gives each dropped label a name unique within the panel.
                label.Name = "_" + System.Guid.NewGuid().ToString();
                label.ShowPrompt = false;
                label.Prompt = txt.prompt;
                label.AcceptPrompt = txt.acceptPrompt;
                label.OriginalText = txt.text;
                label.Text = txt.text;
                label.Location = coord;
                label.Content = txt.content;
                CurrentControl = label;

                // Without a GetDisplayFont subscriber the DisplayFont last set by SetFont is used.
                if(_GetDisplayFont != null)
                    DisplayFont = _GetDisplayFont();

                // The Font is rebuilt from family and size only, so it has regular style whatever
                // style DisplayFont has.
                CurrentControl.Font = new Font(DisplayFont.FontFamily, DisplayFont.Size);                
            }

            // BringToFront moves the control to index 0 of Controls, which CheckControl tests
            // first.
            CurrentControl.BringToFront();            
            InitDragging();
        }

        private void CPDragPanel_DragOver(object sender, DragEventArgs e)
        {
            Point coord = ((CPDragPanel)sender).PointToClient(new Point(e.X, e.Y));

            // The raw pointer position is used, so the new control's top-left corner follows the
            // cursor; MouseOffset plays no part here.
            MoveControl(coord.X, coord.Y);
        }

        private void CPDragPanel_DragLeave(object sender, EventArgs e)
        {            
            // Removal happens only while still dragging, so a drag leaving the panel discards the
            // control made in DragEnter.
            if (Dragging)
                this.Controls.Remove(CurrentControl);            
            EndDragging();
        }

        private void CPDragPanel_DragDrop(object sender, DragEventArgs e)
        {            
            // Dropping keeps the control; EndDragging also closes any edit and redraws the frame.
            EndDragging();
        }

        private void CPDragPanel_MouseDown(object sender, MouseEventArgs e)
        {
            if (Editing)
                return;

            Control selected = CheckControl(e.X, e.Y);

            if (selected != null)
            {
                CurrentControl = selected;
                InitDragging();
                CurrentControl.BringToFront();
                // Example: a press at (40, 10) on a control at (30, 5) gives an offset of (10, 5);
                // moving the mouse to (60, 12) places the control at (50, 7).
                MouseOffset = new Point(e.X - CurrentControl.Location.X, e.Y - CurrentControl.Location.Y);
            }
        }

        /// <summary>
        /// Hit-tests report controls in Controls order with a one-pixel margin on every side and
        /// returns the first match, so the control most recently brought to front wins; null when
        /// none is hit. Example: a 50x20 control at (10, 10) matches x from 9 to 61 and y from 9 to
        /// 31.
        /// </summary>
        private Control CheckControl(int x, int y)
        {
            foreach (Control c in this.Controls)
            {
                if ((c as ICPControlReport) != null)
                {
                    if ((c.Location.X - 1) <= x && (((c.Location.X + c.Width) + 1) >= x)
                    && (c.Location.Y - 1) <= y && (((c.Location.Y + c.Height) + 1) >= y))
                    {
                        return c;
                    }
                }
            }

            return null;
        }

        private void CPDragPanel_MouseMove(object sender, MouseEventArgs e)
        {
            if (Editing)
                return;

            // MoveControl does nothing unless Dragging is set, so moving the mouse without a
            // grabbed control has no effect.
            MoveControl(e.X - MouseOffset.X, e.Y - MouseOffset.Y);
        }

        private void CPDragPanel_MouseUp(object sender, MouseEventArgs e)
        {
            if (Editing || CurrentControl == null)
                return;

            // Releasing outside the panel deletes the control; the test uses the pointer position
            // and allows up to the control's width or height beyond the left and top edges.
            // Example: for a 60-wide control, release at X = -70 removes it, at X = -50 keeps it.
            if (e.X + CurrentControl.Width < 0 || e.X > this.Width || e.Y + this.CurrentControl.Height < 0 || e.Y > this.Height)
                this.Controls.Remove(this.CurrentControl);

            EndDragging();
        }

        private void CPDragPanel_DoubleClick(object sender, EventArgs e)
        {
            MouseEventArgs ev = e as MouseEventArgs;
            Control control = CheckControl(ev.X, ev.Y);

            if (control != null)
            {
                // Editable labels get txtAux laid over them with the label's text, font and size
                // so the text can be typed in place.
                if (control is CPLabelReport && (control as CPLabelReport).IsEditable)
                {
                    CurrentControl = control;
                    this.Refresh();
                    txtAux.Location = new Point(CurrentControl.Location.X + 1, CurrentControl.Location.Y - 2);
                    txtAux.Visible = true;
                    txtAux.BringToFront();
                    txtAux.Text = CurrentControl.Text;
                    txtAux.Font = CurrentControl.Font;
                    txtAux.Size = CurrentControl.Size;
                    txtAux.SelectAll();
                }
                else if (control is CPPictureReport)
                {
                    OpenImage();
                }

                // Edit mode is entered for any hit control, including non-editable labels, and
                // blocks mouse dragging until CleanEdition clears it.
                Editing = true;
                Dragging = false;
            }
        }

        private void OpenImage()
        {
            // The image is chosen through the MicroStation document dialog, starting in the user's
            // Pictures folder and filtered to common image types.
            MSDocumentOpenDialogParams msDocParams = new MSDocumentOpenDialogParams();
            msDocParams.SetDefaultDir(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures));
            msDocParams.SetDialogTitle(CPDragPanelStrings.SelectImage);
            msDocParams.SetFilterInfoString("*.BMP;*.JPG;*.GIF;*.PNG;*.TIFF," + CPDragPanelStrings.Images);

            MSDocument msDoc = MSDocumentManager.GetInstance().OpenDocumentDialog(
                msDocParams,
                FileListAttr.FilterDir | FileListAttr.ConfirmOverwrite, MSDocumentOpenMode.Open);

            if (msDoc != null)
            {
                msDoc.FetchByOptions(MSDocumentFetchOptions.OriginalFile);
                try
                {
                    Image pic = Image.FromFile(msDoc.GetFileName());
                    (CurrentControl as CPPictureReport).BackColor = Color.Transparent;
                    (CurrentControl as CPPictureReport).Image = pic;
                }
                catch (Exception ex)
                {
                    // Load failures are shown in a message box and leave the picture unchanged.
                    MessageBox.Show(ex.Message);
                }
                finally
                {
                    // The document object is disposed whether or not loading succeeded.
                    msDoc.Dispose();
                }
            }
        }
        #endregion

        #region "Funções Auxiliares"

        /// <summary>
        /// Inicia o modo drag 
        /// </summary>
        public void InitDragging()
        {
            // Without a selection the call is ignored and Dragging keeps its value.
            if (CurrentControl != null)
            {
                Dragging = true;
                CurrentControl.Capture = false;
                DrawSelection();
            }
        }

        public void MoveControl(int x, int y)
        {
            if (CurrentControl != null && Dragging)
            {
                // The old frame is overdrawn and the panel repainted before the control moves, so
                // no stale frame remains.
                EraseSelection();

                if (CurrentControl is CPLabelReport)
                {
                    
                    // With Horizontal only X changes; any other direction but Any changes only Y.
                    if ((CurrentControl as ICPControlReport).MoveDirection == ControlReportMoveDirection.Any)
                        CurrentControl.Location = new Point(x, y);
                    else if ((CurrentControl as ICPControlReport).MoveDirection == ControlReportMoveDirection.Horizontal)
                        CurrentControl.Location = new Point(x, CurrentControl.Location.Y);
                    else
                        CurrentControl.Location = new Point(CurrentControl.Location.X, y);
                }
                else if (CurrentControl is CPLineReport)
                {
                    // Lines and pictures move freely in both directions, unlike labels.
                    CurrentControl.Location = new Point(x, y);
                }
                else if (CurrentControl is CPPictureReport)
                {
                    CurrentControl.Location = new Point(x, y);
                }

                DrawSelection();
                
                // Position notifications need both an UpdateControlPosition and a GetDisplayFont
                // subscriber.
                if (_UpdateControlPosition != null && _GetDisplayFont != null)
                {
                    // The control counts as inside while any part overlaps the panel, edges
                    // included. Example: on a 231-wide panel a 50-wide control at X = -60 ends at
                    // -10, so subscribers get ShowControlsPosition(null) instead of a position
                    // update.
                    if (CurrentControl.Location.X + CurrentControl.Width >= 0 && CurrentControl.Location.X <= this.Width
                    && CurrentControl.Location.Y + CurrentControl.Height >= 0 && CurrentControl.Location.Y <= this.Height)
                    {
                        _UpdateControlPosition(CurrentControl);
                    }
                    else
                    {
                        if (_ShowControlsPosition != null)
                            _ShowControlsPosition(null);
                    }
                }
            }
        }

        /// <summary>
        /// Finaliza o modo drag
        /// </summary>
        public void EndDragging()
        {
            // Cleared first so CleanEdition and the repaint see the drag as finished.
            Dragging = false;
            if (CurrentControl != null)
            {
                CurrentControl.Capture = false;
            }
            CleanEdition(false);
            // Refresh repaints the panel and wipes the frame drawn through CreateGraphics, so the
            // frame is drawn again afterwards.
            this.Refresh();
            DrawSelection();
        }

        public void DrawSelection()
        {
            if (CurrentControl == null)
                return;

            DrawRectangleSelection(Color.Black, System.Drawing.Drawing2D.DashStyle.Dot);
        }

        public void EraseSelection()
        {
            if (CurrentControl == null)
                return;

            // The frame is overdrawn with solid white, then Refresh repaints whatever the white
            // line covered.
            DrawRectangleSelection(Color.White, System.Drawing.Drawing2D.DashStyle.Solid);
            this.Refresh();
        }

        /// <summary>
        /// Draws a closed five-point polyline one pixel outside the selected control's bounds
        /// directly on the panel; it is not part of painting, so it lasts only until the next
        /// repaint.
        /// </summary>
        private void DrawRectangleSelection(Color color, System.Drawing.Drawing2D.DashStyle style)
        {   
            Graphics g = this.CreateGraphics();
            Pen pen = new Pen(color);
            pen.DashStyle = style;            
            List<Point> pointList = new List<Point>();
            pointList.Add(new Point(CurrentControl.Location.X - 1, CurrentControl.Location.Y - 1));
            pointList.Add(new Point(CurrentControl.Location.X + CurrentControl.Width + 1, CurrentControl.Location.Y - 1));
            pointList.Add(new Point(CurrentControl.Location.X + CurrentControl.Width + 1, CurrentControl.Location.Y + CurrentControl.Height + 1));
            pointList.Add(new Point(CurrentControl.Location.X - 1, CurrentControl.Location.Y + CurrentControl.Height + 1));
            pointList.Add(new Point(CurrentControl.Location.X - 1, CurrentControl.Location.Y - 1));            
            g.DrawLines(pen, pointList.ToArray());
            g.Flush();
            g.Dispose();
        }

        /// <summary>
        /// Trata as teclas para mover o componente
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Keys are taken over only while a control is selected; otherwise normal command-key
            // processing applies.
            if (CurrentControl != null)
            {
                switch (keyData)
                {
                    // Arrow keys change ControlPosition by one unit; the on-screen location
                    // changes only through the UpdateControlLocation subscriber.
                    case Keys.Up:
                        (this.CurrentControl as ICPControlReport).ControlPosition.Y -= 1.0;
                        break;
                    case Keys.Down:
                        (this.CurrentControl as ICPControlReport).ControlPosition.Y += 1.0;
                        break;
                    case Keys.Left:
                        (this.CurrentControl as ICPControlReport).ControlPosition.X -= 1.0;
                        break;
                    case Keys.Right:
                        (this.CurrentControl as ICPControlReport).ControlPosition.X += 1.0;
                        break;
                    // Delete removes the selected control, clears the selection and tells
                    // subscribers there is nothing to show.
                    case Keys.Delete:
                        CPDragPanel c = this.CurrentControl.Parent as CPDragPanel;
                        c.EraseSelection();
                        this.Controls.Remove(this.CurrentControl);
                        this.CurrentControl = null;
                        
                        if(_ShowControlsPosition != null)
                            _ShowControlsPosition(null);
                        return true;
                    default:
                        // Other keys are reported as unhandled without calling the base
                        // implementation.
                        return false;
                }
                CPDragPanel c2 = this.CurrentControl.Parent as CPDragPanel;
                c2.EraseSelection();

                // UpdateControlPosition is raised only when an UpdateControlLocation subscriber
                // exists, after that subscriber has run.
                if (_UpdateControlLocation != null)
                {
                    _UpdateControlLocation(this.CurrentControl);

                    if (_UpdateControlPosition != null)
                        _UpdateControlPosition(this.CurrentControl);
                }

                c2.DrawSelection();
                return true;
            }
            else
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }
        } 

        #endregion
    }
}

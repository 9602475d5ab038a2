/*
 * Shows a fixed grid of character cells, by default 10 rows of 20, as a window onto a larger
 * character array that updateChars copies in from a given start index. A cell is selected by mouse
 * click or arrow keys. Enter or a double-click passes the selected character to the
 * SymbolInsertor, and the context menu adds it to that insertor's favorites. Keys and the mouse
 * wheel move an externally supplied vertical scrollbar. Hovering shows a tooltip with the code
 * point and a description taken from a gzip file of fixed 83-byte ASCII records indexed by code
 * point, which is decompressed into a MemoryStream cache. Each paint also enables or disables the
 * insertor's insert and favorites actions, depending on whether the selected cell is empty.
 */
using System;
using Microsoft.Win32;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Bentley.Interop.MicroStationDGN;
using Font = System.Drawing.Font;
using System.IO.Compression;
using System.IO;

namespace TextEditor
{
    /// <summary>
    /// Character Grid 
    /// </summary>
    internal class CharGrid : System.Windows.Forms.Control
    {
        /// <summary>
        /// Grid Lines width
        /// </summary>
        const byte m_lineWid = 1;
        /// <summary>
        /// Number of rows and columns of the grid
        /// </summary>
        byte m_rows = 10, m_cols = 20;
        /// <summary>
        /// Cell size in pixels. Each cell also takes m_lineWid for its grid line, so the default
        /// control is 20*(20+1)=420 wide and 10*(30+1)=310 high.
        /// </summary>
        byte m_cellWid = 20, m_cellHig = 30;

        /// <summary>
        /// The setters only store the value. Size and m_chars are computed from these fields once,
        /// in the constructor.
        /// </summary>
        public byte Cols
        {
            get { return m_cols; }
            set { m_cols = value; }
        }

        public byte Rows
        {
            get { return m_rows; }
            set { m_rows = value; }
        }

        public byte CellHig
        {
            get { return m_cellHig; }
            set { m_cellHig = value; }
        }

        public byte CellWid
        {
            get { return m_cellWid; }
            set { m_cellWid = value; }
        }

        /// <summary>
        /// Returns the cell width, the horizontal space each character is given when GetRightFont
        /// fits the font.
        /// </summary>
        public byte CharWid
        {
            get { return m_cellWid; }
        }

        /// <summary>
        /// Row-major contents of the visible cells, rows*cols long, where '\0' marks an empty cell
        /// that is neither drawn nor sent.
        /// </summary>
        char[] m_chars;    /* The characters in the grid */
        /// <summary>
        /// Index into m_chars (0 to rows*cols-1), relative to the visible window and not a code
        /// point. It is null until the first click, and lifted comparisons against null are false.
        /// </summary>
        int? m_currentSelectedChar = null;   /* Currently selected character (If any) */
        SymbolInsertor m_symbolIns;

        public SymbolInsertor SymbolInsertor
        {
            set { m_symbolIns = value; }
        }

        MenuItem menuItem1;
        ContextMenu context;

        /// <summary>
        /// The cache file path is built in the constructor, and every description record is
        /// m_maxDescLength bytes long.
        /// </summary>
        string m_zippedFilePath = string.Empty;
        int m_maxDescLength = 83;

        /// <summary>
        /// Constructor
        /// </summary>
        public CharGrid()
        {
            InitializeComponent();

            ComponentResourceManager resources = new ComponentResourceManager(typeof(SymbolInsertor));

            // The control is sized to hold exactly rows*cols cells plus one grid line per cell in
            // each direction.
            Size = new Size(m_cols * (m_cellWid + m_lineWid), m_rows * (m_cellHig + m_lineWid));
        
            // Turn on double buffering so no flicker
            SetStyle (ControlStyles.OptimizedDoubleBuffer, true);

            m_chars = new char[m_rows * m_cols];

            // The file name is appended directly to the expanded MS_ARCHIVE value, with no
            // separator added here.
            m_zippedFilePath = Bentley.Internal.MicroStation.Environment.ExpandVariable("MS_ARCHIVE") + "UnicodeDescriptions.dat";

            // Preloads descriptions up to record rows*cols, so tooltips for low code points can be
            // answered from m_memStream without reopening the file.
            ReadUnicodeDescrptnFrmZip(m_rows * m_cols);

            KeyDown+=new KeyEventHandler(CharGrid_KeyDown);
        }        

        /// <summary>
        /// Every time the keyboard is used to navigate
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CharGrid_KeyDown(object sender, KeyEventArgs e)
        {
            // Number of cells
            int cellNo = m_rows * m_cols;
            switch (e.KeyCode)
            {
                // At cell 0 with room to scroll back, selection wraps to index m_cols-1 (19 by
                // default) and the bar moves back by one.
                case Keys.Left:
                    {
                        if (m_currentSelectedChar > 0)
                        {
                            m_currentSelectedChar--;
                        }
                        else if (vsBar.Value > vsBar.Minimum)
                        {
                            m_currentSelectedChar = m_cols - 1;
                            vsBar.Value -= 1;
                            vsBar.Invalidate();
                        }
                    }
                    break;
                case Keys.Right:
                    {
                        // On the last cell (199 by default), selection wraps to 0 and the bar
                        // advances by m_rows.
                        if (m_currentSelectedChar < cellNo - 1)
                        {
                            m_currentSelectedChar++;
                        }
                        else if (vsBar != null && vsBar.Value < vsBar.Maximum - m_rows)
                        {
                            m_currentSelectedChar = 0;
                            vsBar.Value += m_rows;
                            vsBar.Invalidate();
                        }
                    }
                    break;
                case Keys.Down:
                    {
                        // In the bottom row the bar advances by m_rows and the column is kept. For
                        // example, cell 185 gives 185-(200-20)=5.
                        if (m_currentSelectedChar < cellNo - m_cols)
                        {
                            m_currentSelectedChar += m_cols;
                        }
                        // Move down a row. If on the last scroll the bar
                        else if (vsBar != null && vsBar.Value < vsBar.Maximum - m_rows)
                        {
                            vsBar.Value += m_rows;
                            vsBar.Invalidate();
                            m_currentSelectedChar = m_currentSelectedChar - (cellNo - m_cols);
                        }
                    }
                    break;
                case Keys.Up:
                    {
                        // In the top row the bar moves back by one and the selection index is left
                        // unchanged.
                        if (m_currentSelectedChar >= m_cols)
                        {
                            m_currentSelectedChar -= m_cols;
                        }
                        // Move up a row. If on the first scroll the bar
                        else if (vsBar != null && vsBar.Value > vsBar.Minimum)
                        {
                            vsBar.Value -= 1;
                            vsBar.Invalidate();
                        }
                    }
                    break;
                case Keys.PageUp:
                    // Page keys move by LargeChange only when a full step fits within the bar's
                    // range, otherwise nothing happens.
                    if (vsBar != null && vsBar.Value >= vsBar.Minimum + vsBar.LargeChange)
                    {
                        vsBar.Value -= vsBar.LargeChange;
                        vsBar.Invalidate();
                    }
                    break;
                case Keys.PageDown:
                    if (vsBar != null && vsBar.Value <= vsBar.Maximum - vsBar.LargeChange)
                    {
                        vsBar.Value += vsBar.LargeChange;
                        vsBar.Invalidate();
                    }
                    break;
                case Keys.Enter:
                    if (m_currentSelectedChar != null && m_symbolIns!=null)
                    {
                        m_symbolIns.Send2WP(m_chars[(int)m_currentSelectedChar]);
                    }
                    break;
                case Keys.Home:
                    break;
                case Keys.End:
                    break;
            }

            // Redraw the grid
            Invalidate();
        }
        /// <summary>
        /// Runs the disposing path and then suppresses finalization, since the managed cleanup has
        /// already run.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        bool disposed;
        /// <summary>
        /// Release resources
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The disposed flag makes repeated calls harmless. Managed members are released only
            // when disposing, because the finalizer path must not touch other objects.
            if (!disposed)
            {
                if (disposing)
                {
                    m_chars = null;
                    if (m_memStream != null)
                    {
                        m_memStream.Close();
                    }
                }
                disposed = true;
                base.Dispose(disposing);
            }
        }

        ~CharGrid()
        {
            Dispose(false);
        }

        /// <summary>
        /// Go to a certain address of the character lists
        /// </summary>
        /// <param name="start">Start index</param>
        /// <param name="array">Character lists</param>
        /// <param name="font">Fonts</param>
        public void updateChars(int start, char[] array, Font font)
        {
            // A start past the end leaves the grid and font unchanged.
            if (start > array.Length - 1) return;
            SuspendLayout();
            // Re-init the character cells with the character at the start index
            // and the next rows cols-1
            for (int i = start; i < start + m_rows * m_cols; i++)
            {
                if (i < array.Length)
                {
                    m_chars[i - start] = array[i];
                }
                else
                {
                    // Don't draw partial chars
                    m_chars[i - start] = '\0';
                }
            }

            // The font is chosen again for each new window, because the fit depends on the
            // characters now in the grid.
            Font = GetRightFont(font.FontFamily);
            ResumeLayout();
            Invalidate();
        }

        /// <summary>
        /// Get the right font for the grid
        /// </summary>
        /// <param name="ff"></param>
        /// <returns></returns>
        private Font GetRightFont(FontFamily ff)
        {
            // The first style the family supports is chosen, in the order regular, italic, bold,
            // underline, strikeout.
            string text = new string(m_chars);
            float size = 18;
            Font fnt = null;
            FontStyle fs = (ff.IsStyleAvailable(FontStyle.Regular) ? FontStyle.Regular :
                                ff.IsStyleAvailable(FontStyle.Italic) ? FontStyle.Italic :
                                ff.IsStyleAvailable(FontStyle.Bold) ? FontStyle.Bold :
                                ff.IsStyleAvailable(FontStyle.Underline) ? FontStyle.Underline :
                                FontStyle.Strikeout);
            // The whole grid text is measured as a single row of m_chars.Length cells (4000 by 30
            // pixels by default).
            SizeF layoutArea = new SizeF(m_chars.Length * m_cellWid, m_cellHig);
            Graphics grfx = this.CreateGraphics();
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;

            // Tries pixel sizes 18, 16, 14 and 12 and stops at the first that fits. If none fits,
            // the loop ends when size reaches 10, so the 12-pixel font tried last is returned.
            for (; size > 10; size -= 2)
            {
                fnt = null;
                fnt = new Font(ff, size, fs, GraphicsUnit.Pixel);
                SizeF measured = grfx.MeasureString(text, fnt, layoutArea, sf);

                if (measured.Width <= layoutArea.Width
                   && measured.Height <= layoutArea.Height)
                    break;
            }
            grfx.Dispose();

            return fnt;
        }

        /// <summary>
        /// The scrollbar used for mouse interaction
        /// </summary>
        VScrollBar vsBar;

        /// <summary>
        /// Description for Unicord character (ToolTip)
        /// </summary>
        ToolTip m_toolTip;
        
        /// <summary>
        /// The tooltip shows 300 ms after hovering and 100 ms between cells. The context menu has
        /// the single add-to-favorites item.
        /// </summary>
        private void InitializeComponent()
        {
            m_toolTip = new ToolTip();
            m_toolTip.InitialDelay = 300;
            m_toolTip.ReshowDelay = 100;
            m_toolTip.ShowAlways = true;

            this.menuItem1 = new MenuItem(TextEditor.Properties.Resources.AddToFavoriteListMenuItem, new EventHandler(this.AddToFavoriteMenu_Click));
            this.context = new ContextMenu();
            this.context.MenuItems.Add(this.menuItem1);
            this.ContextMenu = context;
            this.BackColor = Color.White;
        }

        /// <summary>
        /// Does nothing until a cell has been selected or when no insertor has been assigned.
        /// </summary>
        private void AddToFavoriteMenu_Click(object sender, EventArgs e)
        {
            if (m_symbolIns != null && m_currentSelectedChar != null)
            {
                m_symbolIns.AddToFavoriteList(m_chars[(int)m_currentSelectedChar]);
            }
        }
        /// <summary>
        /// Draw the grid and its characters
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Now draw the characters
            Graphics grfx = e.Graphics;

            // The top, left and bottom borders are drawn explicitly, and the inner lines fall at
            // every multiple of a cell plus its line.
            Pen pen = new Pen(Color.Black, 1);

            // Top line
            grfx.DrawLine(pen, 0, 0, m_cols * (m_cellWid + m_lineWid), 0);
            // Left line
            grfx.DrawLine(pen, 0, 0, 0, m_rows * (m_cellHig + m_lineWid));
            // Bottom line
            grfx.DrawLine(pen, 0, m_rows * (m_cellHig + m_lineWid), m_cols * (m_cellWid + m_lineWid), m_rows * (m_cellHig + m_lineWid));

            // Vertical lines
            int col;
            for (col = 1; col < m_cols; col++)
            {
                grfx.DrawLine(pen, col * (m_cellWid + m_lineWid), 0, col * (m_cellWid + m_lineWid), Height);
            }
            // Horizontal lines
            int row;
            for (row = 1; row < m_rows; row++)
            {
                grfx.DrawLine(pen, 0, row * (m_cellHig + m_lineWid), m_cols * (m_cellWid + m_lineWid), row * (m_cellHig + m_lineWid));
            }

            // Char index from the string
            int index = 0;

            StringFormat sf = new StringFormat();

            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;

            SolidBrush brushBlack = new SolidBrush(Color.Black);

            // Update all chars
            for (row = 0; row < m_rows; row++)
            {
                for (col = 0; col < m_cols; col++)
                {
                    // Empty cells are skipped but still advance index, which keeps index equal to
                    // row*m_cols+col.
                    if (m_chars[index] != 0)
                    {
                        // The rectangle is shifted by one pixel so the text and highlight sit
                        // inside the grid lines.
                        RectangleF rcChar = new RectangleF(col * (m_cellWid + m_lineWid), row * (m_cellHig + m_lineWid), m_cellWid, m_cellHig);
                        rcChar.X += 1;
                        rcChar.Y += 1;

                        // Mark the current character
                        if (m_currentSelectedChar != null && (int)m_currentSelectedChar == row * m_cols + col)
                        {
                            SolidBrush brushCurrent = new SolidBrush(Color.FromArgb(100, 209, 209, 209));

                            grfx.FillRectangle(brushCurrent, rcChar);

                            Rectangle rc = 
                                new Rectangle((int)rcChar.X+1, (int)rcChar.Y+1, (int)rcChar.Width-1, (int)rcChar.Height-1);

                            Pen pen1 = new Pen(Brushes.DeepSkyBlue);
                            pen1.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                            grfx.DrawRectangle(pen1, rc);
                        }
                        // A character the font cannot draw leaves its cell blank because the
                        // exception is caught, and painting continues with the next cell.
                        try
                        {
                            grfx.DrawString(m_chars[index++].ToString(), Font, brushBlack, rcChar, sf);
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        index++;
                    }
                }
            }

            pen.Dispose();
            brushBlack.Dispose();

            // An empty selected cell disables insertion and favorites, and any other selection
            // enables them.
            if (m_currentSelectedChar != null)
            {
                if (m_chars[(int)m_currentSelectedChar] == '\0')
                {
                    m_symbolIns.DisableInsertAndFavorites();
                    return;
                }

                m_symbolIns.EnableInsertAndFavorites();
            }
        }

        /// <summary>
        /// Returns '\0' when nothing is selected, the same value an empty cell yields.
        /// </summary>
        public char SelectedChar
        {
            get {
                if (m_currentSelectedChar != null)
                {
                    return (m_chars[(int)m_currentSelectedChar]);
                }
                return '\0';
            }
        }

        public VScrollBar VSBar
        {
            set { vsBar = value; }
        }

        #region Events

        /// <summary>
        /// Get the selected character from the grid
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public bool SelectedCharFromGrid(ref char val)
        {
            // Returns false only when no cell has been selected. The character returned may still
            // be '\0' for an empty cell.
            if (m_currentSelectedChar == null) return false;
            val = m_chars[(int)m_currentSelectedChar];
            return true;
        }

        /// <summary>
        /// Mouse click event handler
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            // Call the base class mouse event.
            base.OnMouseClick(e);
            this.Focus();
            // Maps the point to row*m_cols+col. For example, with a 420x310 control a click at
            // (50,100) gives row 100*10/310=3 and column 50*20/420≈2.38, so 3*20+2.38 truncates to
            // cell 62.
            m_currentSelectedChar =
               (byte)((byte)(e.Y * m_rows / Height) * m_cols +
               e.X * (float)m_cols/ Width);

            Invalidate();            
        }

        /// <summary>
        /// Double click to insert the selected character
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            // The first click of a double-click already raised OnMouseClick, so the selection here
            // is the cell under the cursor.
            base.OnMouseDoubleClick(e);

            char ch = '\0';

            if (!this.SelectedCharFromGrid(ref ch))
                return;

            m_symbolIns.Send2WP(ch);
            Invalidate();
        }

        /// <summary>
        /// One wheel notch reports a Delta of 120.
        /// </summary>
        const int WHEEL_DELTA = 120;

        /// <summary>
        /// Scroll Wheel to move the scrollbar
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Each notch moves the bar by one, with wheel-up lowering Value. The result is clamped
            // to Minimum and Maximum-m_rows+1, for example 91 when Maximum is 100 and there are 10
            // rows.
            if (vsBar!=null && vsBar.Visible)
            {
                // Scroll up 
                int temp = vsBar.Value - e.Delta/WHEEL_DELTA;
                if (temp < vsBar.Minimum)
                {
                    vsBar.Value = vsBar.Minimum;
                }
                else if (temp > vsBar.Maximum - m_rows + 1)
                {
                    vsBar.Value = vsBar.Maximum - m_rows + 1;
                }
                else
                {
                    vsBar.Value = temp;
                }
                vsBar.Invalidate();
            }
        }

        /// <summary>
        /// The MemoryStream object for reading unicode chars
        /// </summary>
        MemoryStream m_memStream;

        /// <summary>
        /// Read the unicode description from the zipped file
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public string ReadUnicodeDescrptnFrmZip(int index)
        {
            // Each read takes up to rows*cols records' worth of decompressed bytes (83*200=16600).
            byte[] tmpArr = new byte[m_maxDescLength * m_rows * m_cols];
            string desc = string.Empty;

            int count = 0;
            int len = 0;
            int LoopIterations = 0;

            FileStream infile = null;
            GZipStream decompressedStream = null;

            try
            {
                infile = new FileStream(m_zippedFilePath,
                                           FileMode.Open,
                                           FileAccess.Read,
                                           FileShare.Read);
                if (infile == null)
                    return desc;

                decompressedStream = new GZipStream(infile,
                                           CompressionMode.Decompress);
                if (decompressedStream == null)
                    return desc;


                if (m_memStream != null)
                {
                    m_memStream.Flush();
                }
                // A new cache replaces the previous one on each call, so records are always
                // decompressed from the start of the file.
                m_memStream = new MemoryStream();

                // Chunks are appended until more than index records have been counted, so record
                // index is fully cached before it is read.
                while ((len = decompressedStream.Read(tmpArr, 0, tmpArr.Length)) > 0)
                {
                    m_memStream.Write(tmpArr, 0, len);
                    LoopIterations++;
                    // Counts whole records per chunk, truncating any partial record that a chunk
                    // ends with.
                    count += len / m_maxDescLength;
                    if (count > index)
                    {
                        // Counts the complete records actually held in the memory stream.
                        m_counts = (int)(m_memStream.Length / m_maxDescLength);

                        decompressedStream.Close();
                        infile.Close();

                        return ReadFrmMemStream(index);

                    }
                }
                // The file ended before record index was reached, and an empty description is
                // returned.
                return desc;
            }
            catch
            {
                // Any failure to open or decompress the file yields an empty description rather
                // than an exception.
                if (decompressedStream != null)
                    decompressedStream.Close();
                if (infile != null)
                    infile.Close();

                return desc;
            }
        }

        /// <summary>
        /// The number of complete records held in m_memStream. OnMouseMove compares code points
        /// against it to choose the cache or the file.
        /// </summary>
        int m_counts;

        /// <summary>
        /// Read from the memory stream
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public string ReadFrmMemStream(int index)
        {
            string desc = string.Empty;
            if (m_memStream == null) return desc;
            
            m_memStream.Position = 0;
            // Record n starts at byte 83*n. For example, code point 0x41 (65) starts at byte 5395.
            m_memStream.Seek(m_maxDescLength * index, SeekOrigin.Begin);
            byte[] tmp = new byte[m_maxDescLength];

            m_memStream.Read(tmp, 0, tmp.Length);

            // Decodes the fixed-length record as ASCII, and Trim removes the whitespace padding
            // around the text.
            desc = new System.Text.ASCIIEncoding().GetString(tmp, 0, tmp.Length);
            desc = desc.Trim();

            return desc;
        }

        /// <summary>
        /// The cell last hovered, which keeps the tooltip from being rebuilt while the cursor stays
        /// in one cell.
        /// </summary>
        int m_mouseOn = 0;
        /// <summary>
        /// On Mouse Move Message
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Uses whole-number division, unlike OnMouseClick. The point (50,100) on a 420x310
            // control gives 3*20+1000/420 = 62.
            int mouseOn = e.Y * m_rows / Height * m_cols +
                e.X * m_cols / Width;

            if (mouseOn == m_mouseOn) return;

            m_mouseOn = mouseOn;
            // The right or bottom edge can give an index of rows*cols or more, which has no cell.
            if (m_mouseOn >= m_chars.Length) return;
            // The character is used directly as its code point, which is also the description
            // record number.
            ushort val = m_chars[mouseOn];

            m_toolTip.RemoveAll();

            string tooltip = string.Empty;
            // Code points inside the cache are read from memory. Higher ones decompress the file
            // again up to that record, which also enlarges the cache and m_counts.
            if (val < m_counts)
            {
                tooltip = "U+" + val.ToString("X4") + ":" + ReadFrmMemStream(val);
            }
            else
            {
                tooltip = "U+" + val.ToString("X4") + ":" + ReadUnicodeDescrptnFrmZip(val);
            }
            m_toolTip.SetToolTip(this, tooltip);
        }

        #endregion
    }
}

/*
 * Shows every character a chosen font covers in a scrollable grid, sends the selected character to
 * the host editor through wordlib, and keeps a favourites list stored as XML. The constructor
 * builds the controls, works out the favourites path, loads that list, and then calls SetFont.
 * SetFont asks GDI which code points the font covers and passes them to the grid and the scroll
 * bar. Scrolling recomputes the first character shown. Favourites are edited in dialogs, written
 * back with XmlSerializer, and wordlib is told to resynchronise. The scan that SetFont runs also
 * sets m_symbolFont, which decides whether Send2WP shifts code points down out of the 0xF000
 * block.
 */
using System;
using System.Collections.Generic;

using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.Security.Permissions;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using System.IO;
using System.Security;

namespace TextEditor
{
	public class SymbolInsertor : Bentley.MicroStation.WinForms.Adapter
	{
		#region Constants
		/// <summary>
		/// Pixel size used for every grid font; getRightFont passes it with GraphicsUnit.Pixel.
		/// </summary>
		private const byte fontSizeMax = 16;
		private const byte fontSizeMin = 8;
		/// <summary>
		/// Appended to the expanded _USTN_HOMEPREFS value when MS_TEXT_FAVORITESYMBOLFILE is
		/// undefined.
		/// </summary>
		private const string m_favoriteSymbolsFileName = "FavoriteSymbols.xml";
		private const uint GDI_ERROR = 0xFFFFFFFF;
		#endregion

		#region Variable

		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.VScrollBar m_vsbar;
		private SymbolSelector m_symbSelecter = null;
		/// <summary>
		/// Code points the current font covers, trimmed to exactly those found by
		/// GetUnicodeRangesFromFont.
		/// </summary>
		private char[] m_chars;
		private Font m_font;
		/// <summary>
		/// Index into m_chars of the first cell shown; always the scroll value times Cols.
		/// </summary>
		private int m_currentShowChar = 0;
		/// <summary>
		/// Static, so every instance reads and writes the same favourites file path.
		/// </summary>
		public static string m_FavoriteListFile = null;
		private List<FavoriteChar> m_favoriteChars = null;
		/// <summary>
		/// Set as a side effect of GetUnicodeRangesFromFont and read by Send2WP.
		/// </summary>
		private bool m_symbolFont = false;
		private bool disposed = false;
		private System.Windows.Forms.Button m_manageFavList;
		private System.Windows.Forms.Button m_addToEditor;
		private System.Windows.Forms.Button m_addFavList;

		private delegate void SetManageFavoriteListButton(bool enable);
		CharGrid m_charGrid = null;
		#endregion

		#region DLL used
		// invoke a wordlib dll routine 
		[DllImport("wordlib.dll")]
		extern static void wordlib_symbolSelectorInsertText(ushort charPoint);
		[DllImport("gdi32.dll")]
		private static extern uint GetFontUnicodeRanges(IntPtr hdc, IntPtr lpgs);
		[DllImport("gdi32.dll")]
		private static extern IntPtr SelectObject(IntPtr hdc, IntPtr lpfonts);
		[DllImport("Gdi32.dll", EntryPoint = "DeleteObject", CharSet = CharSet.Unicode)]
		private static extern bool DeleteObject(IntPtr hdc);
		[DllImport("wordlib.dll")]
		private extern static void wordlib_symbolSelectorSynchFavoriteFile();
		[DllImport("gdi32.dll")]
		private static extern uint GetFontData(IntPtr hdc, uint dwTable, uint dwOffset, [Out] byte[] lpvBuffer, uint cbData);
        #endregion


        /// <summary>
        /// Re-invokes itself on the control's thread when called from another thread, because
        /// WinForms controls may only be changed on the thread that owns them.
        /// </summary>
        private void SetManagerButton(bool enable)
		{
			if (m_manageFavList.InvokeRequired)
			{
				SetManageFavoriteListButton d = new SetManageFavoriteListButton(SetManagerButton);
				this.Invoke(d, new object[] { enable });
			}
			else
			{
				m_manageFavList.Enabled = enable;
			}
		}
		/// <summary>
		/// An empty or null deserialized list leaves the existing entries untouched. A missing file
		/// or path disables the manage button. Non-security exceptions are swallowed.
		/// </summary>
		public void LoadFavoriteList()
		{
			if (m_FavoriteListFile == null || !File.Exists(m_FavoriteListFile))
			{
				m_manageFavList.Enabled = false;
				return;
			}

			FileIOPermission fileIOPerm = new FileIOPermission(FileIOPermissionAccess.Read, m_FavoriteListFile);
			bool bInvalidate = false;

			if (!SecurityManager.IsGranted(fileIOPerm))
				return;

			try
			{
				XmlSerializer reader = new XmlSerializer(typeof(List<FavoriteChar>));
				using (FileStream tempFileStrm = new FileStream(m_FavoriteListFile, FileMode.Open, FileAccess.Read))
				{
					List<FavoriteChar> wList = (List<FavoriteChar>)reader.Deserialize(tempFileStrm);
					if (wList != null && wList.Count != 0)
					{
						m_favoriteChars.Clear();
						m_favoriteChars.AddRange(wList);
					}

				}

				// Enabled only with at least one favourite. Invalidate in finally runs only if the
				// state actually flipped.
				bool bEnable = m_favoriteChars.Count > 0;
				if (bEnable != m_manageFavList.Enabled)
				{
					bInvalidate = true;
					SetManagerButton(bEnable);
				}
			}
			catch (SecurityException se)
			{
				LogToEvent(se.Message);
			}
			catch
			{
			}
			finally
			{
				if (bInvalidate)
				{
					m_manageFavList.Invalidate();
				}
			}


		}
		/// <summary>
		/// PermitOnly narrows the stack to event-log permission while writing the entry, and
		/// RevertPermitOnly lifts that restriction afterwards.
		/// </summary>
		private void LogToEvent(string message)
		{
			EventLogPermission eventLogPermission =
				new System.Diagnostics.EventLogPermission(
				System.Security.Permissions.PermissionState.Unrestricted);
			eventLogPermission.PermitOnly();
			EventLog myLog = new System.Diagnostics.EventLog("Application");
			myLog.Source = "Bentley.SymbolSelector";
			myLog.WriteEntry("Error in access favorite list file. Message: " + message, EventLogEntryType.Error);
			System.Security.CodeAccessPermission.RevertPermitOnly();
		}
		/// <summary>
		/// Overwrites the whole file with the in-memory list, then has wordlib resynchronise.
		/// Nothing is written without write permission.
		/// </summary>
		public void UpdateFavoriteFile()
		{
			if (m_FavoriteListFile == null || m_favoriteChars == null)
			{
				return;
			}
			FileIOPermission fileIOPerm = new FileIOPermission(FileIOPermissionAccess.Write, m_FavoriteListFile);
			bool bInvalidate = false;

			if (SecurityManager.IsGranted(fileIOPerm))
			{
				try
				{
					XmlSerializer writer = new XmlSerializer(typeof(List<FavoriteChar>));
					using (TextWriter tempFileStrm = new StreamWriter(m_FavoriteListFile))
					{
						writer.Serialize(tempFileStrm, m_favoriteChars);
					}

					wordlib_symbolSelectorSynchFavoriteFile();
					bool bEnable = m_favoriteChars.Count > 0;
					if (bEnable != m_manageFavList.Enabled)
					{
						bInvalidate = true;
						SetManagerButton(bEnable);
					}
				}catch(SecurityException se)
				{
					LogToEvent(se.Message);
				}
				catch
				{
				}
				finally
				{
					if (bInvalidate)
					{
						m_manageFavList.Invalidate();
					}
				}

			}

		}
		/// <summary>
		/// Order matters: controls must exist before LoadFavoriteList touches m_manageFavList and
		/// before SetFont uses m_charGrid and m_vsbar, and m_favoriteChars must be created before
		/// loading.
		/// </summary>
		public SymbolInsertor(FontFamily initFont)
		{
			InitializeComponent();
			InitOwnControls();
			if (!Bentley.Internal.MicroStation.Environment.IsVariableDefined("MS_TEXT_FAVORITESYMBOLFILE"))
			{
				m_FavoriteListFile = Bentley.Internal.MicroStation.Environment.ExpandVariable("_USTN_HOMEPREFS") + m_favoriteSymbolsFileName;

			}
			else
			{
				m_FavoriteListFile = Bentley.Internal.MicroStation.Environment.ExpandVariable("MS_TEXT_FAVORITESYMBOLFILE");
			}
			m_favoriteChars = new List<FavoriteChar>();
			LoadFavoriteList();
			SetFont(initFont);
			this.AbsolutePosition = true;
			AttachAsTopLevelForm(SymbolSelector.App, true, "TextEdiorSymbolSelector");
			this.ResizeRedraw = true;
		}
		/// <summary>
		/// Lets outside callers set the manage button state and optionally trigger a wordlib resync
		/// without rewriting the file.
		/// </summary>
		public void FavoriteListCallBack(bool enable, bool update)
		{
			if (update)
			{
				wordlib_symbolSelectorSynchFavoriteFile();
			}
			if (enable != m_manageFavList.Enabled)
			{
				m_manageFavList.Enabled = enable;
				m_manageFavList.Invalidate();
			}
		}
		/// <summary>
		/// The dialog receives the current list. Only on OK is the character appended and the file
		/// rewritten.
		/// </summary>
		public void AddToFavoriteList(char charPoint)
		{
			AddToFavoriteDialog addFavMsgBox = new AddToFavoriteDialog(m_favoriteChars);
			if (DialogResult.OK == addFavMsgBox.ShowDialog())
			{
				m_favoriteChars.Add(new FavoriteChar(addFavMsgBox.Description, charPoint));
				UpdateFavoriteFile();
			}
		}
		public void SetFont(FontFamily ff)
		{

			Font fontTemp = getRightFont(ff);
			if (fontTemp == null)
			{
				if (m_font == null)
				{
					fontTemp = null;
				}
				else
				{
					return;
				}
			}
			// When no covered characters can be read, the method returns here and the previous
			// font, characters and scroll position stay in place.
			char[] charTemp = GetUnicodeRangesFromFont(fontTemp);
			if (charTemp == null)
			{
				return;
			}
			m_font = null;
			m_font = fontTemp;
			m_chars = null;
			m_chars = charTemp;
			m_currentShowChar = 0;
			m_vsbar.Minimum = 0;
			// One scroll step per grid row. For example, 250 characters with 20 columns gives a
			// Maximum of 12.
			m_vsbar.Maximum = m_chars.Length / m_charGrid.Cols;
			// With the 20×10 grid, the bar is hidden below 200 characters.
			if (m_chars.Length < m_charGrid.Cols * m_charGrid.Rows)
			{
				m_vsbar.Visible = false;
			}
			else
			{
				m_vsbar.Visible = true;
			}
			// Setting Value to 0 fires ValueChanged, which redraws the grid. When Value is already
			// 0 no event fires, so the grid is refreshed directly.
			if (m_vsbar.Value == 0)
			{
				m_charGrid.updateChars(m_currentShowChar, m_chars, m_font);
			}
			else
			{
				m_vsbar.Value = 0;
			}
			m_vsbar.Invalidate();

		}

		private void m_vsbar_ValueChanged(object sender, EventArgs e)
		{
			// Row offset to character index: a Value of 3 with 20 columns starts the grid at
			// m_chars[60].
			m_currentShowChar = m_vsbar.Value * m_charGrid.Cols;
			m_charGrid.updateChars(m_currentShowChar, m_chars, m_font);

		}
		private Font getRightFont(FontFamily family)
		{
			Font temp = null;
			// Takes the first style the family offers, in the order Regular, Italic, Bold,
			// Underline, then Strikeout, because new Font throws for a style the family lacks.
			FontStyle fs = family.IsStyleAvailable(FontStyle.Regular) ? FontStyle.Regular :
				(family.IsStyleAvailable(FontStyle.Italic) ? FontStyle.Italic :
				(
				family.IsStyleAvailable(FontStyle.Bold) ? FontStyle.Bold :
				(family.IsStyleAvailable(FontStyle.Underline) ? FontStyle.Underline : FontStyle.Strikeout)));
			temp = new Font(family, SymbolInsertor.fontSizeMax, fs, GraphicsUnit.Pixel);
			return temp;

		}
		/// <summary>
		/// Must run after InitializeComponent, since it reads m_charGrid's position and size. It
		/// puts a 20-pixel scroll bar flush to the grid's right edge at the same height and sizes
		/// the form around the grid.
		/// </summary>
		private void InitOwnControls()
		{
			this.toolTip = new System.Windows.Forms.ToolTip();
			this.m_vsbar = new System.Windows.Forms.VScrollBar();
			// 
			// vScrollBar1
			// 
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SymbolInsertor));

			Point Location = m_charGrid.Location;
			Size size = m_charGrid.Size;
			m_charGrid.SymbolInsertor = this;
			m_charGrid.VSBar = m_vsbar;
			Location.X += m_charGrid.Width;
			this.m_vsbar.Location = Location;
			this.m_vsbar.Height = m_charGrid.Height;
			this.m_vsbar.Width = 20;
			this.m_vsbar.Visible = true;
			this.m_vsbar.SmallChange = 1;
			this.m_vsbar.LargeChange = 10;
			this.m_vsbar.ValueChanged += new System.EventHandler(this.m_vsbar_ValueChanged);
			this.m_vsbar.TabStop = false;
			this.Controls.Add(this.m_vsbar);

			this.Size = new System.Drawing.Size(m_charGrid.Width + 70, m_charGrid.Height + 100);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;

			this.ResumeLayout(false);
			this.PerformLayout();


		}
		/// <summary>
		/// Replaces the list only when the dialog returns OK, then persists it.
		/// </summary>
		private void ManageFavoriteList_Click(object sender, EventArgs e)
		{
			if (m_favoriteChars == null || m_favoriteChars.Count == 0)
			{
				return;
			}
			ManageFavoriteList mfl = new ManageFavoriteList(m_favoriteChars);
			if (mfl.ShowDialog() == DialogResult.OK)
			{
				m_favoriteChars.Clear();
				m_favoriteChars.AddRange(mfl.FavoriteList);
				UpdateFavoriteFile();
			}
		}
		/// <summary>
		/// Returns the font's covered characters, limited to the first/last character range in its
		/// OS/2 table. It returns null on any failure or on a glyph-count mismatch; early returns
		/// still run the finally block.
		/// </summary>
		private char[] GetUnicodeRangesFromFont(Font fontTemp)
		{
			Graphics g = this.CreateGraphics();
			IntPtr hdc = g.GetHdc();
			IntPtr hFont = IntPtr.Zero, hOldFont = IntPtr.Zero, lpGs = IntPtr.Zero;
			char[] charTemp = null;
			UInt16 charCount = 0;


			try
			{
				hFont = fontTemp.ToHfont();
				hOldFont = SelectObject(hdc, hFont);
				// The four tag bytes are packed in reverse because GetFontData takes the table tag
				// as a little-endian DWORD.
				UInt32[] tableCount = new UInt32[] { 50 << 24, 47 << 16, 83 << 8, 0x4F };  //'O','S','/','2' 
				UInt32 xTable = tableCount[0] | tableCount[1] | tableCount[2] | tableCount[3];
				UInt32 nResult = GetFontData(hdc, xTable, 0, null, 0);
				// Defaults apply when there is no OS/2 table, so no character is filtered out.
				UInt16 uFirstChar = 0, uLastChar = 0xFFFF;
				if (GDI_ERROR != nResult && nResult > 0)
				{
					byte[] buffer = new byte[nResult];
					nResult = GetFontData(hdc, xTable, 0, buffer, nResult);
					if (GDI_ERROR != nResult)
					{
						// Offsets follow the OpenType OS/2 layout: first and last character index
						// at 64 and 66, stored big-endian.
						uFirstChar = (UInt16)((buffer[64] << 8) | (buffer[65]));
						uLastChar = (UInt16)((buffer[66] << 8) | (buffer[67]));

						UInt16 nVersionOS2 = (UInt16)((buffer[0] << 8) | (buffer[1]));
						if (nVersionOS2 > 0)
						{
							// Code page range fields exist only from table version 1 on. The font
							// is treated as a symbol font when only the top bit of the first field
							// is set and the second is zero.
							UInt32 ur1 = (((UInt32)(buffer[78])) << 24) | (((UInt32)(buffer[79])) << 16) | (((UInt32)(buffer[80])) << 8) | buffer[81];   // from 78 offset
							UInt32 ur2 = (((UInt32)(buffer[82])) << 24) | (((UInt32)(buffer[83])) << 16) | (((UInt32)(buffer[84])) << 8) | buffer[85];   // from 82 offset

							if (ur1 == 0x80000000 && ur2 == 0)
							{
								m_symbolFont = true;
							}
							else
							{
								m_symbolFont = false;
							}

						}
						else
						{
							m_symbolFont = false;
						}
					}


				}
				// First call with a null buffer only reports the GLYPHSET size. The second call
				// fills the allocated buffer.
				UInt32 size = GetFontUnicodeRanges(hdc, IntPtr.Zero);
				if (size <= 0)
				{
					return null;
				}

				lpGs = System.Runtime.InteropServices.Marshal.AllocHGlobal((int)size);

				GetFontUnicodeRanges(hdc, lpGs);
				int k = System.Runtime.InteropServices.Marshal.ReadInt32(lpGs, 0);
				int j = System.Runtime.InteropServices.Marshal.ReadInt32(lpGs, sizeof(Int32));
				// GLYPHSET header: byte size, flags, supported glyph count, and range count,
				// followed by one packed range per entry.
				int cg = System.Runtime.InteropServices.Marshal.ReadInt32(lpGs, 2 * sizeof(Int32));
				int numRanges = System.Runtime.InteropServices.Marshal.ReadInt32(lpGs, 3 * sizeof(Int32));
				int cgtot = 0;

				if (cg == 0)
					return null;
				charTemp = new char[cg];

				for (int k1 = 0; k1 < numRanges; k1++)
				{

					// Each range packs its start character in the low 16 bits and its glyph count
					// in the high 16. For example, 0x005F0020 yields 95 characters from 0x20.
					int n = System.Runtime.InteropServices.Marshal.ReadInt32(lpGs, (4 + k1) * sizeof(Int32));
					int c = (n >> 16);
					char r = (char)(n & 0xFFFF);
					for (int k2 = 0; k2 < c; k2++)
					{
						char tempChar = (char)(r + k2);
						if (uFirstChar <= tempChar && uLastChar >= tempChar)
						{
							charTemp[charCount++] = (char)(r + k2);
						}
					}
					cgtot += c;
				}
				// Counts every glyph, filtered or not, and checks the total against the header so
				// that a misread buffer is rejected.
				if (cgtot != cg)
				{
					return null;
				}
			}
			catch
			{
				return null;
			}
			finally
			{
				// Restores the original font into the DC, frees the range buffer and releases the
				// HDC whether or not the scan succeeded.
				SelectObject(hdc, hOldFont);
				System.Runtime.InteropServices.Marshal.FreeHGlobal(lpGs);
				g.ReleaseHdc(hdc);
			}
			char[] tempResult = new char[charCount];
			Array.Copy(charTemp, tempResult, charCount);
			charTemp = null;
			return tempResult;

		}
		/// <summary>
		/// For symbol fonts, characters above 0xF000 are shifted down before insertion, so 0xF041
		/// is sent as 0x41. Exceptions from the native call are swallowed.
		/// </summary>
		public void Send2WP(char charPoint)
		{
			try
			{
				char temp = charPoint;
				if (m_symbolFont && charPoint > 0xF000)
				{
					temp = (char)(temp - 0xF000);
				}
				wordlib_symbolSelectorInsertText(temp);
			}
			catch
			{

			}
		}
		/// <summary>
		/// Disposes first, then clears the selector's back reference so that the next open builds a
		/// new window.
		/// </summary>
		private void SymbolInsertor_FormClosed(object sender, FormClosedEventArgs e)
		{
			Dispose();
			if (m_symbSelecter != null)
			{
				m_symbSelecter.SymbolInserter = null;
			}

		}

		public List<FavoriteChar> FavoriteList
		{
			get
			{
				return m_favoriteChars;
			}

		}
		public Font MFont
		{
			get
			{
				return m_font;
			}

		}
		public SymbolSelector SymbolSelecter
		{
			set
			{
				m_symbSelecter = value;
			}

		}
		public char[] Chars
		{
			get
			{
				return m_chars;
			}

		}

		/// <summary>
		/// Both insert and add-favourite buttons start disabled. EnableInsertAndFavorites and
		/// DisableInsertAndFavorites switch them together.
		/// </summary>
		private void SymbolInsertor_Load(object sender, EventArgs e)
		{
			if (m_FavoriteListFile == null || !File.Exists(m_FavoriteListFile))
			{
				m_manageFavList.Enabled = false;
			}
			m_addToEditor.Enabled = m_addFavList.Enabled = false;
		}

		/// <summary>
		/// When the grid has focus, Return, paging and arrow keys bypass default dialog handling
		/// and return false, so the grid receives them itself.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			bool flag = false;
			switch (keyData)
			{
				case Keys.Return:
				case Keys.PageUp:
				case Keys.PageDown:
				case Keys.Left:
				case Keys.Up:
				case Keys.Right:
				case Keys.Down:
					if (!this.m_charGrid.Focused)
					{
						flag = base.ProcessDialogKey(keyData);
					}
					break;
				default:
					flag = base.ProcessDialogKey(keyData);
					break;
			}
			return flag;
		}
		/// <summary>
		/// Does nothing when the grid reports no selection.
		/// </summary>
		private void m_addToEditor_Click(object sender, EventArgs e)
		{
			char charpoint = '\0';
			if (!this.m_charGrid.SelectedCharFromGrid(ref charpoint))
			{
				return;
			}
			this.Send2WP(charpoint);
		}

		private void m_addFavList_Click(object sender, EventArgs e)
		{
			char charpoint = '\0';
			if (!this.m_charGrid.SelectedCharFromGrid(ref charpoint))
			{
				return;
			}
			this.AddToFavoriteList(charpoint);
		}
		public void EnableInsertAndFavorites()
		{
			m_addToEditor.Enabled = m_addFavList.Enabled = true;
		}
		public void DisableInsertAndFavorites()
		{
			m_addToEditor.Enabled = m_addFavList.Enabled = false;
		}

		#region IDispose implementation
		~SymbolInsertor()
		{
			Dispose(false);
		}
		/// <summary>
		/// Hides the base Dispose, so calls through this type also suppress finalization after the
		/// managed cleanup.
		/// </summary>
		public new void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		protected override void Dispose(bool disposing)
		{
			// The disposed flag makes repeated calls harmless. The grid and lists are released
			// only on an explicit dispose, not from the finalizer.
			if (!disposed)
			{
				if (disposing)
				{
					if (m_charGrid != null)
					{
						m_charGrid.Dispose();
						m_charGrid = null;
					}
					m_chars = null;
					m_favoriteChars = null;

				}
				disposed = true;
				base.Dispose(disposing);
			}
		}
		#endregion
		#region Generated code from Visual Studio
		/// <summary>
		/// Creates the three buttons and a 20×10 grid of 20×30 cells, and wires the click, load and
		/// close handlers that the rest of the class relies on.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SymbolInsertor));
			this.m_manageFavList = new System.Windows.Forms.Button();
			this.m_addToEditor = new System.Windows.Forms.Button();
			this.m_addFavList = new System.Windows.Forms.Button();
			this.m_charGrid = new TextEditor.CharGrid();
			this.SuspendLayout();
			// 
			// m_manageFavList
			// 
			resources.ApplyResources(this.m_manageFavList, "m_manageFavList");
			this.m_manageFavList.Name = "m_manageFavList";
			this.m_manageFavList.UseVisualStyleBackColor = true;
			this.m_manageFavList.Click += new System.EventHandler(this.ManageFavoriteList_Click);
			// 
			// m_addToEditor
			// 
			resources.ApplyResources(this.m_addToEditor, "m_addToEditor");
			this.m_addToEditor.Name = "m_addToEditor";
			this.m_addToEditor.UseVisualStyleBackColor = true;
			this.m_addToEditor.Click += new System.EventHandler(this.m_addToEditor_Click);
			// 
			// m_addFavList
			// 
			resources.ApplyResources(this.m_addFavList, "m_addFavList");
			this.m_addFavList.Name = "m_addFavList";
			this.m_addFavList.UseVisualStyleBackColor = true;
			this.m_addFavList.Click += new System.EventHandler(this.m_addFavList_Click);
			// 
			// m_charGrid
			// 
			this.m_charGrid.BackColor = System.Drawing.Color.White;
			this.m_charGrid.CellHig = 30;
            this.m_charGrid.CellWid = 20;
            this.m_charGrid.Cols = 20;
			resources.ApplyResources(this.m_charGrid, "m_charGrid");
			this.m_charGrid.Name = "m_charGrid";
			this.m_charGrid.Rows = 10;
			// 
			// SymbolInsertor
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.m_charGrid);
			this.Controls.Add(this.m_addFavList);
			this.Controls.Add(this.m_addToEditor);
			this.Controls.Add(this.m_manageFavList);
			this.MaximizeBox = false;
			this.Name = "SymbolInsertor";
			this.Load += new System.EventHandler(this.SymbolInsertor_Load);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SymbolInsertor_FormClosed);
			this.ResumeLayout(false);
			this.ResizeRedraw = true;

		}
		#endregion
	}
}

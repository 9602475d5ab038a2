using System;
using Bentley.MicroStation;

using System.Windows.Forms;
using Bentley.MicroStation.WinForms;
using System.Drawing.Text;
using System.Drawing;
using System.Collections.Generic;
using Bentley.ResourceManagement;
using Bentley.Internal.MicroStation;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using TextEditor;

using TextEditor.Properties;

namespace TextEditor
{
	public class Remote:MarshalByRefObject
	{
		public Remote()
		{
		}
	};

	/// <summary>
	/// Summary description for Additional classes for the SymbolSelector Addin
	/// </summary>
	[Bentley.MicroStation.AddIn (MdlTaskID = "SymbolSelector", KeyinTree = "TextEditor.SymbolSelector.commands.xml", Password = "YOUR_ADDIN_PASSWORD")]
	sealed public class SymbolSelector : Bentley.MicroStation.AddIn, Bentley.Remoting.IRemoteable
	{
		private Remote m_remote = null;
		private PrivateFontCollection m_prvtFontCol;

		#region Constants
		/// <summary>
		/// FR_PRIVATE must match the flag the font files were loaded with, or RemoveFontResourceEx
		/// will not unload them.
		/// </summary>
		static uint FR_PRIVATE = 0x10;
		#endregion

		#region Globals
		internal static SymbolSelector App = null;
		internal static SymbolInsertor m_symbol = null;
		/// <summary>
		/// The font collections are static and shared by all windows. m_prvtFontFiles records which
		/// .ttf files have already been added.
		/// </summary>
		static StringCollection m_prvtFontFiles = null;
		static List<FontFamily> m_prvtFontFamily = null;
		static FontFamily[] m_systemFonts = null;
		static List<MstnFont> m_rscFontList = null;
		#endregion

		#region Microstation DLL imports

		// invoke a wordlib dll routine 
		[DllImport("wordlib.dll")]
		extern static bool wordlib_convertRSCSHXFont(string fontName);

		// remove font privately loaded
		[DllImport("gdi32.dll", EntryPoint = "RemoveFontResourceEx")]
		static extern bool RemoveFontResourceEx(string lpFileName, uint fl, IntPtr pdv);
		#endregion

		#region interface

		// remoting implementation
		private Remote Remote
			{
				get
				{
					if (m_remote==null)
						m_remote=new Remote();

					return m_remote;
				}

			}
		#endregion

		#region properties

		internal SymbolInsertor SymbolInserter
			{
				get
				{
					return m_symbol;
				}
				set
				{
					m_symbol=value;
				}
			}
		#endregion
		// this refers to the $(MS_TMP)GeneratedTTFonts folder where the generated ttf files are placed
		private String m_prvtFontPath = Bentley.Internal.MicroStation.Environment.ExpandVariable("MS_TMP") + "GeneratedTTFonts\\";

		private SymbolSelector(System.IntPtr mdlDesc)
			: base(mdlDesc)
		{
		}

		/// <summary>
		/// Run gets called after "load SymbolSelector".
		/// </summary>
		protected override int Run(System.String[] commandLine)
		{
			// Record our singleton object
			App = this;

			// Populate the fonts
			PopulateFonts();	

			return 0;
		}

		private void PopulateFonts()
		{
			GetSysFonts();  // load up the system fonts

			m_prvtFontCol = new PrivateFontCollection();    // collection of the privately loaded system
			m_prvtFontFiles = new StringCollection();
			m_rscFontList = new List<MstnFont>();

			GetPrivateFontListFromMS();     // add that from Microstation (some still get left out this way since not ALL the ttf references are picked up here)	
			UpdatePrivateFonts();           // add that from the folder  (this actually adds the unknown ones)
		}

		private void GetPrivateFontListFromMS()
		{
			ModelReference modelRef = ModelReference.Active;
			IntPtr dgnFileIntPtr = modelRef.MSDgnFileIntPtr;
			List<MstnFont> fList = new List<MstnFont>();

			MstnFonts.GetFontList(fList, dgnFileIntPtr);

			foreach (MstnFont mstnFont in fList)
			{
				// Embedded private fonts are left out because .NET cannot access them.
				if (MstnFontType.EmbeddedPrivate != mstnFont.GetType())    // skip embedded private fonts, dotnet cannot access them
				{
					m_rscFontList.Add(mstnFont);
				}
			}

			fList = null;   //release
		}

		// Private fonts include both resource fonts and embedded fonts; the font files may already have been loaded by another window.
		public void UpdatePrivateFonts()
		{
			// The generated-fonts folder may not exist yet. If so, no private fonts are loaded.
			if (m_prvtFontPath == null || !System.IO.Directory.Exists(m_prvtFontPath))  // if the path doesnt exist, no need to do anything further just return
			{
				return;
			}
			GetPrvFonts();
		}

		// load the private fonts from the folder
		private void GetPrvFonts()
		{
			// Assert lets the folder listing succeed even when callers further up the stack lack
			// read permission.
			FileIOPermission fileioPerm = new FileIOPermission(FileIOPermissionAccess.Read, m_prvtFontPath);   // only needed for the folder check
			try
			{
				fileioPerm.Assert();
				string[] files = System.IO.Directory.GetFiles(m_prvtFontPath, "*.ttf");
				// If the file count equals the number already loaded, the folder is taken as
				// unchanged and the scan is skipped.
				if (files.Length == m_prvtFontFiles.Count)   // this is when the private files are already loaded and it is nolonger necessary to process the rest
				{
					return;
				}

				foreach (string file in files)              // go through all the files and look for private fonts loaded
				{
					// Adding the same file twice to the PrivateFontCollection would load a
					// duplicate copy.
					if (!m_prvtFontFiles.Contains(file))    // make sure NOT to load more than 1 copy of the same private font
					{
						if (LoadPrvFonts(file))  // make sure we reference it later
						{
							m_prvtFontFiles.Add(file);
						}
					}
				}

				// Update onlv once before quiting this procedure with whatever private fonts we loaded.
				m_prvtFontFamily = null;
				// The family list is rebuilt once, after all new files have been added.
				m_prvtFontFamily = new List<FontFamily>(m_prvtFontCol.Families);
			}
			catch (System.Security.SecurityException se)
			{
				MessageBox.Show(se.Message, TextEditor.Properties.Resources.Warning, MessageBoxButtons.OK);
			}
			catch
			{

			}
		}

		// load the private ttf font
		private bool LoadPrvFonts(string file)
		{
			bool bFontLoaded = true;
			try
			{
				m_prvtFontCol.AddFontFile(file);
			}
			catch
			{
				bFontLoaded = false;
			}
			return bFontLoaded;
		}

		// get font family by font name
		public static FontFamily GetFontFamily(string fontName)
		{
			// Private fonts are searched before system fonts, so a private family wins over an
			// installed one with the same name. Names are compared without regard to case.
			if (m_prvtFontFamily != null)
			{
				foreach (FontFamily ff in m_prvtFontFamily)
				{
					if (String.Equals(ff.Name, fontName, StringComparison.InvariantCultureIgnoreCase))
					{
						return ff;
					}
				}
			}
			if (m_systemFonts != null)
			{
				foreach (FontFamily ff in m_systemFonts)
				{
					if (String.Equals(ff.Name, fontName, StringComparison.InvariantCultureIgnoreCase))
					{
						return ff;
					}
				}
			}
			return null;
		}

		// get the installed system fonts
		private void GetSysFonts()
		{
			InstalledFontCollection ifc = new InstalledFontCollection();

			// All installed windows fonts
			m_systemFonts = ifc.Families;
		}
		protected override void OnUnloading(UnloadingEventArgs eventArgs)
		{
			eventArgs.ResponseCode = UnloadingEventArgs.Response.Allow;
			base.OnUnloading(eventArgs);
		}

		protected override void OnUnloaded(UnloadedEventArgs eventArgs)
		{
			// Unloads every privately added font file when the add-in is unloaded.
			foreach (String file in m_prvtFontFiles)
			{
				RemoveFontResourceEx(file, FR_PRIVATE, IntPtr.Zero);
			}
			base.OnUnloaded(eventArgs);
		}
		// called by other modules to get the remoting object
		public MarshalByRefObject GetMarshalByRefObject()
		{
			return Remote;
		}

		// check valid rsc font made available
		public static bool GetRSCFontIndex(string fontName)
		{
			foreach (MstnFont mstnFont in m_rscFontList)
			{
				if (String.Equals(fontName, mstnFont.GetName(), StringComparison.InvariantCultureIgnoreCase))
				{
					return true;
				}
			}
			return false;
		}
		public FontFamily ConvertRSCFont(string fontName)
		{
			// The conversion writes a .ttf into the generated folder. The rescan then picks it up
			// before the name is looked up again.
			if (!wordlib_convertRSCSHXFont(fontName))
				return null;
			UpdatePrivateFonts();
			return GetFontFamily(fontName);
		}
	}
	public class KeyinCommands
	{
		public static void Open(string unparsed)
		{
			OpenSymbolInsertor(unparsed, true);
		}

		private static void OpenSymbolInsertor(string unparsed, bool focus)
		{
			try
			{
				SymbolSelector.App.UpdatePrivateFonts();
				FontFamily ff = SymbolSelector.GetFontFamily(unparsed); // some of the private ones are not accessible

				// The font is converted only when the name is not a known family but is in the
				// resource font list.
				if (ff == null && SymbolSelector.GetRSCFontIndex(unparsed))
				{
					ff = SymbolSelector.App.ConvertRSCFont(unparsed);
				}
				if (ff != null)
				{
					if (SymbolSelector.m_symbol == null)
					{
						try
						{
							SymbolSelector.m_symbol = new SymbolInsertor(ff);
						}
						catch (System.Exception)
						{
							// m_symbol is still null if the constructor throws, so this call
							// throws too. The outer catch then swallows it.
							SymbolSelector.m_symbol.Dispose();
							SymbolSelector.m_symbol = null;
						}
					}
					else
					{
						SymbolSelector.m_symbol.SetFont(ff);
					}

					if (SymbolSelector.m_symbol != null)
					{
						SymbolSelector.m_symbol.Text = TextEditor.Properties.Resources.SymbolInserterText + unparsed;
						SymbolSelector.m_symbol.SymbolSelecter = SymbolSelector.App;
						SymbolSelector.m_symbol.WindowState = FormWindowState.Normal;   // this is in case the symbol insertor was minimized
						SymbolSelector.m_symbol.Show();
					}
					// m_symbol can be null here if construction failed. The outer catch absorbs
					// the error.
					if (focus)
					{
						SymbolSelector.m_symbol.BringToFront();
					}
				}
				else
				{
					MessageBox.Show(TextEditor.Properties.Resources.NoValideFontFamily + unparsed, TextEditor.Properties.Resources.Warning, MessageBoxButtons.OK);
				}
			}
			catch
			{
			}
		}

		public static void Close(string unparsed)
		{
			if (SymbolSelector.m_symbol != null)
			{
				SymbolSelector.m_symbol.Close();
				SymbolSelector.m_symbol = null;
			}
		}

		public static void UpdateFont(string unparsed)
		{
			// Only refreshes an already open window and does not steal focus.
			if (SymbolSelector.m_symbol != null)
			{
				OpenSymbolInsertor(unparsed, false);
			}
		}

		public static void WriteUnicodeDescriptionStrings(string filePath)
		{
			CharGrid charGrid = new CharGrid();
			string unicodeString = string.Empty;
			System.IO.FileStream fileStream = null;
			try
			{
				fileStream = new System.IO.FileStream(filePath, System.IO.FileMode.Create,
					System.IO.FileAccess.ReadWrite, System.IO.FileShare.Read);
			}
			catch
			{
				return;
			}
			System.IO.StreamWriter writer = new System.IO.StreamWriter(fileStream);

			// Loads the description data for characters up to 0xFFFE. The loop then writes one
			// line, "XXXX description", for each code point with a non-empty description.
			charGrid.ReadUnicodeDescrptnFrmZip(0xfffe);
			int charIndex = 0;
			while (charIndex <= 0x00fffd)
			{
				unicodeString = charGrid.ReadFrmMemStream(charIndex);
				if (0 == unicodeString.Length)
				{
					++charIndex;
					continue;
				}
				writer.Write(charIndex.ToString("X4"));
				writer.Write(" ");
				writer.WriteLine(unicodeString);
				++charIndex;
			}
			writer.Close();
			fileStream.Close();
			charGrid.Dispose();
		}
	}
}

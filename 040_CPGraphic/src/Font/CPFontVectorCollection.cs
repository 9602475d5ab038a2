/*
 * Builds the set of vector fonts when constructed, by loading a fixed list of font files into this
 * collection. Each font is named by its file name in upper case, without the .V31 extension, and
 * GetFont finds fonts by name ignoring case.
 */
using SysaNix;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using CPGraphic.Font;
using System;

namespace CPGraphic.Font
{
	/// <summary>
	/// Description of CPFontVectorCollection.
	/// </summary>
	public class CPFontVectorCollection : Collection<CPFontVector>
	{
		public CPFontVectorCollection()
		{
			this.LoadVectorialFonts();
		}
		
		
		
		private CPStatus LoadVectorialFonts()
		{
			List<string> fonts = new List<string>() {
			    "Simplex.v31", "Simplexb.v31",	
				"Complex.v31", "Complexb.v31",
				"Italico.v31", "Italicob.v31",
				"TxtShp.v31", "MonotxtShp.v31",
			    "SimplexShp.v31", "ComplexShp.v31",
				"RomancShp.v31", "RomansShp.v31", "RomantShp.v31", "RomandShp.v31",
				"ItalicShp.v31", "ItaliccShp.v31", "ItalictShp.v31",
				"ScriptcShp.v31", "ScriptsShp.v31", "GothiceShp.v31", "GothicgShp.v31"};
            
			foreach(string fontName in fonts) {
				var fontpath =  fontName;

				CPFontVector font = new CPFontVector();								
				
				// Upper-casing comes first, so the extension is removed whatever its original
				// case; "Simplexb.v31" becomes "SIMPLEXB".
				string fontNameWithoutPrefix = fontName.ToUpper().Replace(".V31", "");

				bool fontExists = font.Load(fontpath);
				
			    if (fontExists) 
                {
                    font.Name = fontNameWithoutPrefix;
                    this.Add(font);
                }				
				else {
					System.Diagnostics.Debug.Write("Font not found: " + fontpath);
				  	// The first missing file stops loading, and the exception leaves the
				  	// constructor, so the collection is never returned partly filled.
				  	throw new Exception("File " + fontpath + " could not be found");
				  
				}
			}
			
			
			return CPStatus.OK;
		}
		
		public CPFontVector GetFont(string name)
		{
			name = name.ToUpper();
			foreach (CPFontVector xFontVector in this)
			{
				// Returns the first font whose name matches; if none matches, the result is null.
				if (xFontVector.Name.ToUpper().CompareTo(name) == 0) {
					return xFontVector;				
				}
			}
			return null;
		}
	}
}

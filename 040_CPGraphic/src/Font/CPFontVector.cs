/*
 * Loads a binary vector font file, turns each glyph's relative pen moves into flat lists of line
 * segments, and then lays out a label's text as world-space segments. Load must run first: it
 * reads the header, the glyph records and the move triples, and builds the 256-entry
 * character-to-record table. It then calls GenerateLeters to make each glyph's segments and size,
 * and CharInfo('A') to set the reference size. GetDrawableString and GetPoints both scale against
 * that 'A' size, join the glyphs, align, rotate and offset them. They share the scale fields in
 * vectors and update wordSize and the label's start and end positions.
 */
using System;
using System.IO;
using System.Collections.ObjectModel;
using System.Collections.Generic;


using TortaTix.Point;
using SysaNix;
using CPGraphic.GraphObject;
using CPGraphic.Attribute;
using CPEngineControl.Drawable;


namespace CPGraphic.Font
{	
    public class CPFontVector
    {
    	/// <summary>
    	/// Header values from the first ten bytes of the file, plus every glyph record and the
    	/// scale factors that the layout methods set before each use.
    	/// </summary>
    	private struct vfont
		{
			public short recs;
			public short p2size;
			public short p3size;
			public short maxwidth;
			public short maxhigh;

			public List<vfpart2> part2 ;

			public float scaleX;
			public float scaleY;
		}
		
		
		/// <summary>
		/// One 9-byte glyph record, its move triples, and the outputs of GenerateLeters: letra
		/// holds segments as flattened x0,y0,x1,y1 groups, and largura and altura are the largest
		/// pen X and Y reached.
		/// </summary>
		private struct vfpart2
		{
			public char character;
		    public short part3pos;
			public short triples;
			public byte width;
			public byte high;
			public byte baseline;
			public byte blanks;
			
			public List<vfpart3> part3 ;
		    
		    public List<double> letra;
		    public double largura;
		    public double altura;
		}

		
		/// <summary>
		/// One 3-byte move: a command character and a signed relative step in x and y.
		/// </summary>
		private struct vfpart3
		{
			public char character;
			public sbyte x;
			public sbyte y;
		}

		public string Name
		{
			get;
			set;
		}
		
		private double wordSize;
		public double WordSize
		{
			get
			{
				return this.wordSize;
			}
		}

		private short Heigth
		{
			get;
			set;
		}
		private short Width
		{
			get;
			set;
		}

		private short baseline;

		/// <summary>
		/// Index is a character code from 0 to 255; the value is the glyph's index in
		/// vectors.part2, or -1 when the font has no such glyph.
		/// </summary>
		private List<int> position;
		
		private vfont vectors;
		
		
		/// <summary>
		/// Load fonts in cache
		/// </summary>
		public bool Load(string filename)
		{
			
			// A bare file name with no '\' or '/' is looked up in the Fonts folder under the
			// application base directory; any other path is combined with an empty string, so it
			// is used as given.
			string cp = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Fonts");
		    string fullfile = "";
			if (filename.LastIndexOf('\\') < 0 && filename.LastIndexOf('/') < 0) {
				fullfile = cp;
			}
			fullfile = Path.Combine(fullfile, filename);
			
			if (!File.Exists(fullfile)) {
				return false;
			}
			using (FileStream s = File.OpenRead(fullfile)) {
				byte[] b = new byte[10];
				
				// Header fields are little-endian shorts: record count, glyph-record block size,
				// move block size, maximum width and maximum height.
				if (s.Read(b, 0, 10) == 10) {
					vectors.recs = (short) (b[0] | (b[1] << 8));
					vectors.p2size = (short) (b[2] | (b[3] << 8));
					vectors.p3size = (short) (b[4] | (b[5] << 8));
					vectors.maxwidth = (short) (b[6] | (b[7] << 8));
					vectors.maxhigh = (short) (b[8] | (b[9] << 8));
				}
				// Read Record descriptions (part 2)
				byte[] part2ary = new byte[vectors.p2size];
		
				if (s.Read(part2ary, 0, part2ary.Length) != part2ary.Length) {
					s.Close();
					return false;
				}
		
				vectors.part2 = new List<vfpart2>(256);
		
				// The record block is split into 9-byte records, so a p2size of 18 gives two
				// records. The layout is character, part3pos (two bytes, low first), triples (two
				// bytes), width, high, baseline and blanks.
				for (int p = 0; p < part2ary.Length; p+=9) {
					// create record
					vfpart2 rec = new vfpart2();
		
					rec.character = (char)part2ary[p + 0];
					
					rec.part3pos = (short) (part2ary[p + 1] | (short) (part2ary[p + 2] << 8));
					rec.triples = (short) ( part2ary[p + 3] | (short) (part2ary[p + 4] << 8 ));
					rec.width = part2ary[p + 5];
					rec.high = part2ary[p + 6];
					rec.baseline = part2ary[p + 7];
					rec.blanks = part2ary[p + 8];

					rec.part3 = new List<vfpart3>();
					rec.letra = new List<double>();
					
					vectors.part2.Add(rec);
				}
				
				
				byte[] orthographic = new byte[vectors.p3size + 10];
				if (s.Read(orthographic, 0, orthographic.Length-10) != orthographic.Length-10) {
					s.Close();
					return false;
				}
				int i2 = 0;
				
			
				// Moves are read one after another, in record order: each record takes the next
				// triples entries of 3 bytes. For example, counts of 2 and 3 take bytes 0-5 for
				// the first record and bytes 6-14 for the second.
				for (int c = 0; c < vectors.part2.Count; c++) {
					for (int n = 0; n < vectors.part2[c].triples ; n++) {
						vfpart3 record = new vfpart3();
						record.character = (char)orthographic[i2];
						record.x =(sbyte) orthographic[i2 + 1];
						record.y = (sbyte) orthographic[i2 + 2];
						
						vectors.part2[c].part3.Add(record);
						i2 += 3;	
					}
				}
				s.Close();
			}

			
			vectors.scaleX = 1f;
		    vectors.scaleY = 1f;
			// The lookup table must be filled before GenerateLeters and CharInfo, because both
			// read glyphs through it.
			this.position = new List<int>(256);
			for (int c = 0; c < 256; c++) {
				this.position.Add(this.Search((char) c));
			}
			this.GenerateLeters();
			// The 'A' glyph's generated width and height become Width and Heigth, the divisors the
			// layout methods use to turn world sizes into scale factors.
			this.CharInfo('A');
			return true;
		}
	
		/// <summary>
		/// Convert char number to char in font reference...
		/// </summary>
		private sbyte TrocaChar(char ch)
		{
			char c1 = ch;
			
			// Each accented character listed is given a fixed signed byte that is matched against
			// the font's character field; any other character is simply cast, so only its low 8
			// bits are kept.
			switch (c1) {
				case '°':
					return -8;
				case 'Á':
					return -75;
				case 'É':
					return -112;
				case 'Í':
					return -42;
				case 'Ó':
					return -32;
				case 'Ú':
					return -23;
				case 'á':
					return -96;
				case 'é':
					return -126;
				case 'í':
					return -95;
				case 'ó':
					return -94;
				case 'ú':
					return -93;
				case 'Ç':
					return -128;
				case 'ç':
					return -121;
				case 'Ã':
					return -57;
				case 'Õ':
					return -27;
				case 'ã':
					return -58;
				case 'õ':
					return -28;
				case 'Ñ':
					return -91;
				case 'ñ':
					return -92;
				case 'Â':
					return -74;
				case 'Ê':
					return -46;
				case 'Î':
					return -41;
				case 'Ô':
					return -30;
				case 'Û':
					return -22;
				case 'â':
					return -125;
				case 'ê':
					return -120;
				case 'î':
					return -116;
				case 'ô':
					return -109;
				case 'û':
					return -106;
				case 'À':
					return -73;
				case 'È':
					return -44;
				case 'Ì':
					return -34;
				case 'Ò':
					return -29;
				case 'Ù':
					return -21;
				case 'à':
					return -123;
				case 'è':
					return -118;
				case 'ì':
					return -115;
				case 'ò':
					return -107;
				case 'ù':
					return -105;
				case 'Ä':
					return -114;
				case 'Ë':
					return -45;
				case 'Ï':
					return -40;
				case 'Ö':
					return -103;
				case 'Ü':
					return -102;
				case 'ä':
					return -124;
				case 'ë':
					return -119;
				case 'ï':
					return -117;
				case 'ö':
					return -108;
				case 'ü':
					return -127;
				default:
					return (sbyte) ch;
			}

		
		}
		
	/// <summary>
	/// Search for ch on our font cache
	/// </summary>
		private int Search(char ch)
		{
			byte number = (byte)this.TrocaChar(ch);
		
			// A linear scan over recs records that returns the first record whose character equals
			// the mapped byte.
			for (int i1 = 0; i1 < this.vectors.recs; i1++) {
			
				if (this.vectors.part2[i1].character == number) {
					return i1;
				}
			}
			return -1;
		}
		
		/// <summary>
		/// Get Dimensions for a char, and baseline
		/// </summary>
		private int CharInfo(char ch) 
		{
			// Uses the lookup table, so it must run after Load has built it; a glyph not found
			// leaves Width, Heigth and baseline as they were.
			int position = this.position[ch];
			if (position < 0) {
				return -1;
			}
			vfpart2 it = this.vectors.part2[position];
			this.Width = (short)it.largura;
			this.Heigth = (short)it.altura;
			this.baseline = it.baseline;
			return 0;
		}
		
		private void GenerateLeters() {
			for (int c0 = 0; c0 < 0x100; c0++) {
				int position = this.position[c0];
				
				if (position >= 0) {
					double penX = 0d;

		            double penY = 0d;
		            double maxX = 0d;
		            double maxY = 0d;
		            double[] segment = new double[] { 0d, 0d, 0d, 0d };
		            
					// Starts at 1, so a first move that is a drawing move makes a segment from the
					// origin (0,0).
					int penDown = 1;
					vfpart2 vectors = this.vectors.part2[position];
		
					for (int c = 0; c < vectors.triples; c++) {
						
						vfpart3 part = vectors.part3[c];
		                // A 'W' triple is skipped entirely and does not move the pen; 'V' and any
		                // other command draw.
		                switch (part.character)
						{
						    case 'W':
							    continue;
						    case 'B':
						    // 'B' and 'U' move the pen without drawing; penDown is reset after that
						    // one move so later moves draw again.
						    case 'U':
							    penDown = 0;
							    break;
						    case 'V':
							    break;
						    default:
							    break;
						}

						// Moves are relative. For example, (U,0,0), (V,4,0), (V,0,6) give the
						// segments (0,0)-(4,0) and (4,0)-(4,6), with largura 4 and altura 6.
						penX += part.x;
						
						penY += part.y;
                        
                        segment[2] = penX;
                        segment[3] = penY;


						if (segment[2] > maxX) {
		                    maxX = segment[2];
		                }
                        if (segment[3] > maxY) {
		                    maxY = segment[3];
						}
						if (penDown == 1)
						{
		                    vectors.letra.Add(segment[0]);
		                    vectors.letra.Add(segment[1]);
		                    vectors.letra.Add(segment[2]);
		                    vectors.letra.Add(segment[3]);
						}
						else
						{
		                    penDown = 1;
						}
						// The end of this move becomes the start of the next segment, whether or
						// not the move drew.
						segment[0] = segment[2];
		                segment[1] = segment[3];
					}
						
						vectors.largura = maxX;
		                vectors.altura = maxY;
	
						// The record is a struct, so the changes to largura and altura apply only
						// to the local copy until it is written back here; letra was already
						// filled through the list it refers to.
						this.vectors.part2[position] = vectors;
					}
				}
			}
		
	 
	    public CPStatus GetDrawableString(CPGraphLabel label, CPAttributeLabel attribute, bool isPlan, bool isLink)
	    {
	    	// A label with an invalid origin adds nothing and still reports OK.
	    	if (!label.PtOrigin.IsValid())
	            return CPStatus.OK;
	        // calcula fatores de escala	            
	        vectors.scaleX = (float)attribute.WidthWorld / Width;
	        // Scale is the world size divided by the 'A' glyph size; for example, WidthWorld 2
	        // over Width 4 gives scaleX 0.5.
	        vectors.scaleY = (float)attribute.HeightWorld / Heigth;
	
		    
		    
	        
		    CPPoint3D maxPoint = new CPPoint3D();
			List<double> pairsTranslated = this.GetTextLocalSegments(label.Value, maxPoint);
	        CPPoint3D referencePoint = this.TranslateToLocalReferencePoint(maxPoint, attribute.Alignment, pairsTranslated);
	        
	        this.Rotate(pairsTranslated, attribute.Rotation);
	        
	        // The points between Pair and PairEnd come in twos, start and end, because each glyph
	        // stores whole segments.
	        label.DrawableCollection.AddDrawable(DrawableType.Pair);
	         
	        double xOrigin = label.PtOrigin.X + attribute.DisplacementXWorld;
	        double yOrigin = label.PtOrigin.Y + attribute.DisplacementYWorld;
			// we use the Z of the point. It allows labels in 3d Views
			double zOrigin = label.PtOrigin.Z;
			// An origin Z of positive infinity is treated as 0, so the label is drawn on the
			// plane.
			if (zOrigin == Double.PositiveInfinity) zOrigin = 0;
			
	        for (int n = 0; n < (pairsTranslated.Count/2); n++) {
				label.DrawableCollection.AddDrawablePoint(pairsTranslated[2*n] + xOrigin,
				                                          pairsTranslated[2*n+1] + yOrigin,zOrigin); 
	        }
	        label.DrawableCollection.AddDrawable(DrawableType.PairEnd );
			
						
			// The scaled advance of the whole string, measured before alignment and rotation.
			this.wordSize = maxPoint.X;
			
			// The start and end positions describe the box before rotation: the origin minus the
			// alignment offset, extended by the scaled advance and the highest scaled Y.
			label.labelStartXPos = xOrigin - referencePoint.X;
			label.labelStartYPos = yOrigin - referencePoint.Y;
			label.labelEndXPos = label.labelStartXPos + maxPoint.X; 
			label.labelEndYPos = label.labelStartYPos + maxPoint.Y;
			return CPStatus.OK;
	     }
    	
		/// <summary>
		/// Places each glyph's segment points after the unscaled widths of the glyphs before it,
		/// then scales them. For "AB" with widths 4 and 5 and scaleX 0.5, B's points are shifted by
		/// 4 before scaling, and max.X becomes 9 × 0.5 = 4.5.
		/// </summary>
		private List<double> GetTextLocalSegments(string text, CPPoint3D max){
			// Stays at negative infinity when no character of the text has a glyph.
			max.Y = Double.NegativeInfinity;
			List<double> points = new List<double>();
		    double advanceX = 0d;
			vfpart2 part2 = this.vectors.part2[0];
		    int i = 0;
			foreach(char ch in text)
			{
				// Only the low byte of each character is used, so codes above 255 map onto the
				// same table.
				int glyphPosition = this.position[ch & 0xff];
				if (glyphPosition >= 0)
				{
					part2 = this.vectors.part2[glyphPosition];
					for (i = 0; i < part2.letra.Count; i += 2)
					{
			            double x = (part2.letra[i] + advanceX) * vectors.scaleX;
			            double y = part2.letra[i+1] * vectors.scaleY;
			            max.Y = Math.Max(max.Y,y);
			            
			            points.Add(x);
						points.Add(y);
					}
		            
					advanceX += part2.largura;
				}
			}
			max.X = advanceX * vectors.scaleX;
			return points;
		}
		
		
		
    	/// <summary>
    	/// Adds up the unscaled glyph widths and keeps the tallest glyph height, then applies the
    	/// current scale factors; characters without a glyph add nothing.
    	/// </summary>
    	private void GetHeightWidth(string text, out double height, out double width)
    	{
			height = 0;
			width = 0;
			
			int glyphPosition;
			vfpart2 part2;
			
			foreach(char ch in text)
			{
				glyphPosition = this.position[ch & 0xff];
				if (glyphPosition >= 0)
				{
					part2 = this.vectors.part2[glyphPosition];
					height = Math.Max(height, part2.altura);
					width = width + part2.largura;
				}
			}
			width = width * vectors.scaleX;
			height = height * vectors.scaleY;
		}
		
		/// <summary>
		/// Moves every point so that the anchor chosen by the alignment flags sits at the local
		/// origin, and returns that anchor.
		/// </summary>
		private CPPoint3D TranslateToLocalReferencePoint(CPPoint3D max, TextAlignment alignment, List<double> pairs)
		{
			CPPoint3D referencePoint = new CPPoint3D(0, 0,0);
			
			// For BottomLeft the anchor is already (0,0), so no point is moved.
			if (alignment == TextAlignment.BottomLeft) {
				return referencePoint;
			}
			// x axis
			if ((alignment & TextAlignment.Right) != 0) {				
				// Right is tested before Center, and Top before Middle, so those flags win when
				// both are set; with no flag the anchor stays at 0 on that axis.
				referencePoint.X = max.X;
			} else if ((alignment & TextAlignment.Center) != 0) {
				referencePoint.X = max.X / 2;
			} else {
				referencePoint.X = 0;
			}
			
			//y axis
			
			if ((alignment & TextAlignment.Top) != 0) {
				referencePoint.Y = max.Y;
			} else if ((alignment & TextAlignment.Middle) != 0) {
				referencePoint.Y = max.Y / 2;
			} else {
				referencePoint.Y = 0;
			}
			
			//now translate all pairs
			for (int i = 0; i < pairs.Count / 2; i++) {
				// Points are stored flat as x,y, so index 2i is X and 2i+1 is Y.
				pairs[2 * i] = pairs[2 * i] -referencePoint.X;
				pairs[2 * i + 1] = pairs[2 * i + 1] - referencePoint.Y;	
			}
			return referencePoint;
		}
		
		
		/// <summary>
		/// Rotates each point in place about the local origin, which is the alignment anchor after
		/// translation; the angle goes straight to Math.Cos and Math.Sin, so it is in radians.
		/// </summary>
		private void Rotate(List<double> pairs, double angle) {
			double sx = Math.Cos(angle);
			double sy = Math.Sin(angle);
			for (int i = 0; i < pairs.Count/2; i++) {
				double x = pairs[2*i];
				double y = pairs[2*i+1];
				pairs[2*i] = x*sx- y*sy;
				pairs[2*i+1] = x*sy + y*sx;
			}
		}

		/// <summary>
		/// Runs the same layout as GetDrawableString but returns the points as a collection. It
		/// uses no displacement and keeps the origin Z as it is.
		/// </summary>
		public Collection<CPPoint3D> GetPoints(CPGraphLabel label)
		{
			CPAttributeLabel pLabelAttribute = label.GetLabelAttribute(0);
			if (label.GraphDoc != null)
			{
				// When a document is attached, the attribute's world size is updated to the
				// document's current scale before the scale factors are worked out.
				pLabelAttribute.SizeWorld(label.GraphDoc.CurrentScale);
			}
			
			vectors.scaleX = (float)pLabelAttribute.WidthWorld / Width;
            vectors.scaleY = (float)pLabelAttribute.HeightWorld / Heigth;

            
            CPPoint3D maxPoint = new CPPoint3D();
			List<double> pairsTranslated = this.GetTextLocalSegments(label.Value, maxPoint);
            CPPoint3D referencePoint = this.TranslateToLocalReferencePoint(maxPoint, pLabelAttribute.Alignment, pairsTranslated);
            
            this.Rotate(pairsTranslated, pLabelAttribute.Rotation);
            

	        double xOrigin = label.PtOrigin.X;
	        double yOrigin = label.PtOrigin.Y;
			double zOrigin = label.PtOrigin.Z;
			Collection<CPPoint3D> collectionPoints = new Collection<CPPoint3D>();
	        for (int n = 0; n < (pairsTranslated.Count/2); n++) {
				collectionPoints.Add(new CPPoint3D(pairsTranslated[2*n] + xOrigin,
				                                   pairsTranslated[2*n+1] + yOrigin, zOrigin)); 
	        }
		
			// Sets wordSize and the label bounds in the same way as GetDrawableString, but from
			// the origin without displacement.
			this.wordSize = maxPoint.X;
			
			label.labelStartXPos = label.PtOrigin.X - referencePoint.X;
			label.labelStartYPos = label.PtOrigin.Y - referencePoint.Y;
			label.labelEndXPos = label.labelStartXPos + maxPoint.X; 
			label.labelEndYPos = label.labelStartYPos + maxPoint.Y;
			return collectionPoints;
		}

	}
}

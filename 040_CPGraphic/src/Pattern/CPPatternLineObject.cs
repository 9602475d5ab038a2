/*
 * Describes one segment of a line pattern: a line, space, point or symbol with a length and an
 * optional symbol reference, owned by a drawing's settings through Parent. A segment can be built
 * directly, defaulted to a Line, or copied into another drawing's settings, where its symbol is
 * looked up again by Guid. Serialization writes the type, the length and the symbol's Guid as a
 * string, with Guid.Empty meaning no symbol. Reading resolves that Guid through the settings'
 * SymbolCollection, so symbols must be loaded before segments.
 */
using System;
using CPGraphic.Symbol;
using System.IO;
using CPGraphic.Document.Settings;
using SysaNix;

namespace CPGraphic.Pattern
{
    public class CPPatternLineObject : CPObject
    {
        public CPDrawingSettings DrawingSettings
        {
            // The settings are held in the inherited Parent slot, and the getter casts them back.
            get { return (CPDrawingSettings)Parent; }
            private set { Parent = value; }
        }

        public PatternLineObjectType PatternLineObjectType { get; private set; }
        public double Length { get; set; }
        public double LengthWorld { get; set; }
        public CPSymbol Symbol { get; set; }

        public CPPatternLineObject(CPDrawingSettings drawingSettings)
            : base(SysaNix.ObjectType.Pattern, (Byte)VERSION.CP_VERSION)
        {
            DrawingSettings = drawingSettings;
            PatternLineObjectType = PatternLineObjectType.Line;
        }

        public CPPatternLineObject(PatternLineObjectType patternLineObjectType, Double length, CPSymbol symbol, CPDrawingSettings drawingSettings)
            : base(SysaNix.ObjectType.Pattern, (Byte)VERSION.CP_VERSION)
        {
            DrawingSettings = drawingSettings;
            PatternLineObjectType = patternLineObjectType;
            Length = length;
            Symbol = symbol;
        }

        /// <summary>
        /// The symbol is not shared with the source: it is looked up by Guid in the target
        /// settings, so the copy refers to the target drawing's own symbol instance.
        /// </summary>
        public CPPatternLineObject(CPPatternLineObject obj, CPDrawingSettings drawingSettings)
            : base(obj)
        {
            this.DrawingSettings = drawingSettings;
            this.PatternLineObjectType = obj.PatternLineObjectType;
            this.Length = obj.Length;
            if (obj.Symbol == null)
            {
                this.Symbol = null;
            }
            else
            {
                this.Symbol = drawingSettings.SymbolCollection.Get(obj.Symbol.Guid);
            }
        }

        public override string ToString()
        {
            if (Symbol != null)
            {
                return base.ToString() + " PatternLineObjectType [" + PatternLineObjectType.ToString() + "] Length [" + this.Length.ToString() + "] Symbol [" + this.Symbol + "]";
            }
            return base.ToString() + " PatternLineObjectType [" + PatternLineObjectType.ToString() + "] Length [" + this.Length.ToString() + "]";
        }

        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            if (Version == (byte)VERSION.CP_VERSION)
            {
                PatternLineObjectType = (PatternLineObjectType)binStream.ReadInt32();
                Length = binStream.ReadDouble();
                // The Guid is stored as text; the Guid constructor throws FormatException if the
                // string read is not a valid Guid.
                Guid symbolID = new Guid(binStream.ReadString());
                // Guid.Empty is the marker SerializeOut writes when there is no symbol.
                if (symbolID == Guid.Empty)
                {
                    Symbol = null;
                }
                else
                {
                    Symbol = DrawingSettings.SymbolCollection.Get(symbolID);
                }
            }
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            // The write order of type as Int32, then length as Double, then the symbol Guid as a
            // string must match the read order in SerializeIn.
            binStream.Write((int)PatternLineObjectType);
            binStream.Write(Length);
            if (Symbol == null)
            {
                binStream.Write(Guid.Empty.ToString());
            }
            else
            {
                binStream.Write(Symbol.Guid.ToString());
            }
        }
    }
}

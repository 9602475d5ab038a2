/*
 * Keeps the line patterns of one drawing's settings in a dictionary keyed by Guid. Construction
 * seeds it with seven reserved patterns built from line, space, point and symbol segments.
 * Patterns can be added, looked up by Guid or by a case-insensitive name suffix, listed, and
 * rescaled together through SizeWorld. The settings object is stored as the parent and handed to
 * every pattern and segment, and its SymbolCollection must already hold the symbols that the
 * symbol-bearing defaults look up during construction. Serialization writes a count followed by
 * each pattern, and reading replaces the seeded defaults with the stored ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SysaNix;
using CPGraphic.Pattern;
using CPGraphic.Document.Settings;
using CPGraphic.Symbol;
using System.IO;

namespace CPGraphic.Pattern
{
    public class CPPatternLineCollection : CPObject
    {
        /// <summary>
        /// The owning settings live in the inherited Parent slot and the getter casts them back, so
        /// Parent must only ever hold a CPDrawingSettings.
        /// </summary>
        private CPDrawingSettings DrawingSettings
        {
            get { return (CPDrawingSettings)Parent; }
            set { Parent = value; }
        }

        /// <summary>
        /// Each Guid appears at most once; enumerating this dictionary sets the order of
        /// GetPatternList and of the patterns written by SerializeOut.
        /// </summary>
        private Dictionary<Guid, CPPatternLine> Patterns { get; set; }

        public CPPatternLineCollection(CPDrawingSettings drawingSettings)
            : base(ObjectType.Undefined, (Byte)VERSION.CP_VERSION)
        {
            DrawingSettings = drawingSettings;
            Patterns = new Dictionary<Guid, CPPatternLine>();

            // Runs after DrawingSettings is assigned, because every default pattern and segment
            // receives it and symbol segments are resolved through its SymbolCollection.
            CreateDefaultPatterns();
        }

        /// <summary>
        /// Each pattern is a repeating sequence of segments with a fixed Guid, so it can be found
        /// independently of its name. For example, the traced pattern alternates a Line of length
        /// 0.008 with a Space of 0.0007. Point and Symbol segments get length 0, so only the Space
        /// segments separate them.
        /// </summary>
        private void CreateDefaultPatterns()
        {
            CPPatternLine pattern;

            // This pattern has no items, and its Guid is the one GetDefaultPattern looks up.
            pattern = new CPPatternLine(CPPatternStrings.continuous, CPPatternStrings.Default, DrawingSettings);
            pattern.Reserved = true;
            pattern.Guid = new Guid("2933fdf4-2a38-102f-8ea9-9b54d11b1517");
            AddPattern(pattern);

            pattern = new CPPatternLine(CPPatternStrings.traced, CPPatternStrings.Default, DrawingSettings);
            pattern.Reserved = true;
            pattern.Guid = new Guid("58a10937-650b-402e-b1de-b8db2864285b");
            pattern.Items.Add(new CPPatternLineObject(PatternLineObjectType.Line, 0.008, null, DrawingSettings));
            pattern.Items.Add(new CPPatternLineObject(PatternLineObjectType.Space, 0.0007, null, DrawingSettings));
            AddPattern(pattern);

            pattern = new CPPatternLine(CPPatternStrings.dotted, CPPatternStrings.Default, DrawingSettings);
            pattern.Reserved = true;
            pattern.Guid = new Guid("2cc2cce6-e6d5-4e9f-b4d7-0369c63f0b39");
            pattern.Items.Add(new CPPatternLineObject(PatternLineObjectType.Point, 0, null, DrawingSettings));
            pattern.Items.Add(new CPPatternLineObject(PatternLineObjectType.Space, 0.001, null, DrawingSettings));
            AddPattern(pattern);

            pattern = new CPPatternLine(CPPatternStrings.tracedPoint, CPPatternStrings.Default, DrawingSettings);
            pattern.Reserved = true;
            pattern.Guid = new Guid("f16d62ca-1196-49a9-a7e7-b6a5b9755268");
            pattern.Items.Add(new CPPatternLineObject(PatternLineObjectType.Line, 0.008, null, DrawingSettings));
            pattern.Items.Add(new CPPatternLineObject(PatternLineObjectType.Space, 0.0007, null, DrawingSettings));
            pattern.Items.Add(new CPPatternLineObject(PatternLineObjectType.Point, 0, null, DrawingSettings));
            pattern.Items.Add(new CPPatternLineObject(PatternLineObjectType.Space, 0.0007, null, DrawingSettings));
            AddPattern(pattern);

            pattern = new CPPatternLine(CPPatternStrings.fence, CPPatternStrings.Default, DrawingSettings);
            pattern.Reserved = true;
            pattern.Guid = new Guid("3e69f895-3470-43b1-b6e8-a4128efef82b");
            pattern.Items.Add(new CPPatternLineObject(PatternLineObjectType.Line, 0.008, null, DrawingSettings));
            pattern.Items.Add(new CPPatternLineObject(PatternLineObjectType.Space, 0.0007, null, DrawingSettings));
            // The segment keeps the symbol resolved from SymbolCollection by Guid at this moment,
            // so that symbol must be loaded before this collection is built.
            pattern.Items.Add(new CPPatternLineObject(PatternLineObjectType.Symbol, 0, DrawingSettings.SymbolCollection.Get(new Guid("01f1ef5e-8257-4094-9886-6df7ee53dc82")), DrawingSettings));
            pattern.Items.Add(new CPPatternLineObject(PatternLineObjectType.Space, 0.0007, null, DrawingSettings));
            AddPattern(pattern);

            pattern = new CPPatternLine(CPPatternStrings.tapume, CPPatternStrings.Default, DrawingSettings);
            pattern.Reserved = true;
            pattern.Guid = new Guid("69af99c3-3ab4-4744-a86e-0267d37ce2ba");
            pattern.Items.Add(new CPPatternLineObject(PatternLineObjectType.Line, 0.008, null, DrawingSettings));
            pattern.Items.Add(new CPPatternLineObject(PatternLineObjectType.Space, 0.0007, null, DrawingSettings));
            pattern.Items.Add(new CPPatternLineObject(PatternLineObjectType.Symbol, 0, DrawingSettings.SymbolCollection.Get(new Guid("4b37c008-b8ec-47f9-a65a-d319e2129fd3")), DrawingSettings));
            pattern.Items.Add(new CPPatternLineObject(PatternLineObjectType.Space, 0.0007, null, DrawingSettings));
            AddPattern(pattern);

            pattern = new CPPatternLine(CPPatternStrings.liveFence, CPPatternStrings.Default, DrawingSettings);
            pattern.Reserved = true;
            pattern.Guid = new Guid("99008f3f-56eb-4c2d-8a36-bae7f2355744");
            pattern.Items.Add(new CPPatternLineObject(PatternLineObjectType.Line, 0.008, null, DrawingSettings));
            pattern.Items.Add(new CPPatternLineObject(PatternLineObjectType.Space, 0.0007, null, DrawingSettings));
            pattern.Items.Add(new CPPatternLineObject(PatternLineObjectType.Symbol, 0, DrawingSettings.SymbolCollection.Get(new Guid("9005d5f2-d227-41ec-a81a-0204dcef9888")), DrawingSettings));
            pattern.Items.Add(new CPPatternLineObject(PatternLineObjectType.Space, 0.0007, null, DrawingSettings));
            AddPattern(pattern);
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException when the Guid is already present, so a duplicate
        /// is rejected rather than replacing the existing pattern.
        /// </summary>
        public void AddPattern(CPPatternLine pattern)
        {
            Patterns.Add(pattern.Guid, pattern);
        }

        /// <summary>
        /// The indexer throws KeyNotFoundException for an unknown Guid instead of returning null,
        /// unlike the name overload.
        /// </summary>
        public CPPatternLine Get(Guid guid)
        {
            return Patterns[guid];
        }

        /// <summary>
        /// Matches by suffix with both sides lower-cased, so a query of "Dotted" finds a pattern
        /// whose Name ends in "dotted". It returns the first match in dictionary enumeration order,
        /// or null when nothing matches.
        /// </summary>
        public CPPatternLine Get(String name)
        {
            foreach (KeyValuePair<Guid, CPPatternLine> pair in Patterns)
            {
                if (pair.Value.Name.ToLower().EndsWith(name.ToLower()))
                {
                    return pair.Value;
                }
            }

            return null;
        }

        public CPPatternLine GetDefaultPattern()
        {
            // If SerializeIn replaced the defaults with a set lacking this Guid, the lookup throws
            // KeyNotFoundException.
            return Get(new Guid("2933fdf4-2a38-102f-8ea9-9b54d11b1517"));
        }

        public List<CPPatternLine> GetPatternList()
        {
            // The returned list is new, so callers may add or remove entries without touching the
            // collection, though the pattern objects themselves are shared.
            List<CPPatternLine> list = new List<CPPatternLine>();
            list.AddRange(Patterns.Values);
            return list;
        }

        public void SizeWorld(double scale)
        {
            // Rescaling is delegated to each pattern in turn.
            foreach (CPPatternLine pattern in Patterns.Values)
            {
                pattern.SizeWorld(scale);
            }
        }

        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            // Only the current version's layout is read; for any other version, the seeded
            // defaults stay as they are after the base header.
            if (Version == (byte)VERSION.CP_VERSION)
            {
                int count = binStream.ReadInt32();

                // Clearing first lets loaded patterns reuse the reserved Guids without AddPattern
                // throwing on duplicates.
                Patterns.Clear();

                for (int i = 0; i < count; i++)
                {
                    // Each loaded pattern gets this collection's DrawingSettings before it fills
                    // itself from the stream.
                    CPPatternLine pattern = new CPPatternLine("", "", DrawingSettings);
                    pattern.SerializeIn(binStream);
                    AddPattern(pattern);
                }
            }
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            // The Int32 count comes first, matching the ReadInt32 that SerializeIn does before
            // looping over the patterns.
            binStream.Write(Patterns.Count);

            foreach (KeyValuePair<Guid, CPPatternLine> pair in Patterns)
            {
                CPPatternLine pattern = pair.Value;
                pattern.SerializeOut(binStream);
            }
        }
    }
}

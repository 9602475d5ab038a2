using System;
using System.IO;

namespace Bentley.PrintPreparation
{
    /// <summary>
    /// The keyins that start the add-in's native commands: the text is handed over as a multibyte string.
    /// </summary>
    public partial class KeyinCommands
    {
        unsafe static sbyte* GetMbcsUnparsed (string unparsed)
            {
            return Module1.GetMbcsUnparsed (unparsed);
            }

        public unsafe static void OpenMainDialog (string unparsed) { Module1.OpenMainDialog (GetMbcsUnparsed (unparsed)); }
        public unsafe static void CloseMainDialog (string unparsed) { Module1.CloseMainDialog (GetMbcsUnparsed (unparsed)); }
        public unsafe static void ToggleMainDialog (string unparsed) { Module1.ToggleMainDialog (GetMbcsUnparsed (unparsed)); }
        public unsafe static void ResetPrintPanel (string unparsed) { Module1.ResetPrintPanel (GetMbcsUnparsed (unparsed)); }
        public unsafe static void OpenSecondaryDialog (string unparsed) { Module1.OpenSecondaryDialog (GetMbcsUnparsed (unparsed)); }
        public unsafe static void OpenPreviewDialog (string unparsed) { Module1.OpenPreviewDialog (GetMbcsUnparsed (unparsed)); }
        public static void ClosePreviewDialog (string unparsed) { Module1.ClosePreviewDialog (); }
        public unsafe static void StartPlacementTool (string unparsed) { Module1.StartPlacementTool (GetMbcsUnparsed (unparsed)); }
        public unsafe static void StartSecondaryTool (string unparsed) { Module1.StartSecondaryTool (GetMbcsUnparsed (unparsed)); }
        public static void StartFrameCommand (string unparsed) { Module1.StartFrameCommand (); }
        public unsafe static void StartModifyCommand (string unparsed) { Module1.StartModifyCommand (GetMbcsUnparsed (unparsed)); }
        public unsafe static void StartEditTextCommand (string unparsed) { Module1.StartEditTextCommand (GetMbcsUnparsed (unparsed)); }
        public unsafe static void StartMarkDetailCommand (string unparsed) { Module1.StartMarkDetailCommand (GetMbcsUnparsed (unparsed)); }

        /// <summary>
        /// Runs a batch sheet: the frame configuration file is read, a sheet model is made from its seed model and the
        /// areas are reported with their mode, scale, rotation and origin.
        /// </summary>
        public unsafe static void WorkflowRunBatch (string unparsed)
            {
            string file = (unparsed ?? string.Empty).Trim ();
            if (!File.Exists (file))
                {
                Module1.Report ("Batch: file not found: " + file);
                return;
                }
            Module1.LoadFrameConfig (file);
            string seed = Module1.SeedModel ?? string.Empty;
            int separator = seed.LastIndexOfAny (new[] { '\\', '/' });
            string sheetName = separator >= 0 ? seed.Substring (separator + 1) : seed;
            if (sheetName.Length == 0)
                sheetName = Path.GetFileNameWithoutExtension (file);
            Bentley.Internal.MicroStation.ModelReference map = Bentley.Internal.MicroStation.ModelReference.Active;
            Bentley.Internal.MicroStation.ModelReference sheet = new Bentley.Internal.MicroStation.ModelReference (sheetName);
            Bentley.Internal.MicroStation.ModelReference.Active = sheet;
            Module1.Report ("Batch: sheet " + sheetName + " from " + (seed.Length > 0 ? seed : file));
            for (int i = 0; i < Module1.AreaCount; i++)
                {
                FrameArea* area = Module1.GetFrameAreaAt (i);
                Module1.Report (Module1.FormatArea (area));
                if (area->Scale <= 0 || null == map)
                    continue;
                // A viewport area shows the model that was active: its origin, a point of the model, at the area's
                // centre, at the area's scale.
                _dPoint3d center;
                Module1.GetShapePoints (&area->Shape, &center, null, null);
                var reference = (Bentley.Internal.MicroStation.ReferenceAttachment) sheet.AttachReference (map.Name);
                reference.ScaleMasterUnits = 1 / area->Scale;
                reference.ReferenceOrigin = new Bentley.Geometry.DPoint3d (area->Origin.x, area->Origin.y, area->Origin.z);
                reference.MasterOrigin = new Bentley.Geometry.DPoint3d (center.x, center.y, center.z);
                }
            }

        /// <summary>
        /// Runs a command of the print command table, named by the first word.
        /// </summary>
        public static void PrintCommand (string unparsed)
            {
            string[] words = (unparsed ?? string.Empty).Trim ().Split (new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            int number;
            if (0 == words.Length || !s_printCommands.TryGetValue (words[0], out number) || !Module1.RunCommandHandler (number, words.Length > 1 ? words[1] : string.Empty))
                Module1.Report ("Print: unknown command " + (0 == words.Length ? string.Empty : words[0]));
            }

        static readonly System.Collections.Generic.Dictionary<string, int> s_printCommands = new System.Collections.Generic.Dictionary<string, int> (StringComparer.OrdinalIgnoreCase)
            {
            { "plot", 0 }, { "abort", 1 }, { "query", 30 }, { "options", 31 }, { "queue", 33 }, { "verify", 10 }, { "dump", 11 },
            { "config", 12 }, { "frames", 13 }, { "legends", 14 }, { "all", 15 }, { "stamps", 16 }, { "params", 17 }, { "arrows", 18 },
            { "call", 19 }, { "dgnsettings", 40 }, { "plssettings", 41 }, { "frmdump", 50 }, { "frmscan", 51 }, { "bmpscan", 60 }, { "bmpdump", 61 },
            };
    }
}

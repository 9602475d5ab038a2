using System;
using System.IO;
using System.Linq;
using System.Text;
using Bentley.Geometry;

namespace Bentley.DTM
{
    /// <summary>
    /// The engine's files, in its own binary layouts: a four-byte signature ("BDTM" whole model, "BTIN" the TIN,
    /// "BDAT" the data), a version, then the parts the kind holds. .dtm files keep everything and read back whole;
    /// .tin files keep the triangulated surface, .dat files the points and features. Feature names end the file.
    /// </summary>
    public static class DtmFile
    {
        const int Version = 1;

        internal static void Write (TinModel model, string fileName, string signature = "BDTM")
        {
            using (BinaryWriter w = new BinaryWriter (File.Create (fileName), Encoding.UTF8))
            {
                w.Write (Encoding.ASCII.GetBytes (signature));
                w.Write (Version);
                bool data = signature != "BTIN", tin = signature != "BDAT";
                w.Write (tin ? model.State : TinModel.StateData);
                w.Write (model.PointTolerance); w.Write (model.LineTolerance); w.Write (model.EdgeOption); w.Write (model.MaxSide);
                w.Write (model.NextFeatureId);
                var features = data ? model.LiveFeatures.ToList () : new System.Collections.Generic.List<TinModel.Feature> ();
                w.Write (data ? model.RandomPoints.Count : 0);
                if (data)
                    foreach (DPoint3d p in model.RandomPoints) WritePoint (w, p);
                w.Write (features.Count);
                foreach (TinModel.Feature f in features)
                {
                    w.Write (f.Id); w.Write (f.Type); w.Write (f.UserTag); w.Write (f.Points.Length);
                    foreach (DPoint3d p in f.Points) WritePoint (w, p);
                }
                bool writeTin = tin && model.State == TinModel.StateTin;
                w.Write (writeTin ? model.Vertices.Count : 0);
                if (writeTin)
                    foreach (DPoint3d p in model.Vertices) WritePoint (w, p);
                w.Write (writeTin ? model.Triangles.Count : 0);
                if (writeTin)
                    foreach (int[] t in model.Triangles) { w.Write (t[0]); w.Write (t[1]); w.Write (t[2]); }
                // The feature names given through dtmLink_addFeature follow.
                var named = features.Where (f => FeatureNames.Table.TryGet (f.Id, out _, out _)).ToList ();
                w.Write (named.Count);
                foreach (TinModel.Feature f in named)
                {
                    FeatureNames.Table.TryGet (f.Id, out string name, out string definition);
                    w.Write (f.Id); w.Write (name); w.Write (definition);
                }
            }
        }

        /// <summary>Reads a file of the given kind; null with the engine's error set when it is missing or of another kind.</summary>
        internal static TinModel Read (string fileName, string signature)
        {
            if (!File.Exists (fileName))
            {
                TinModel.Fail (80, "File Not Found " + fileName);
                return null;
            }
            using (BinaryReader r = new BinaryReader (File.OpenRead (fileName), Encoding.UTF8))
            {
                string sig = r.BaseStream.Length >= 8 ? Encoding.ASCII.GetString (r.ReadBytes (4)) : "";
                if (sig != signature || r.ReadInt32 () != Version)
                {
                    TinModel.Fail (81, "Not A " + signature + " File " + fileName);
                    return null;
                }
                TinModel m = new TinModel ();
                m.State = r.ReadInt32 ();
                m.PointTolerance = r.ReadDouble (); m.LineTolerance = r.ReadDouble (); m.EdgeOption = r.ReadInt32 (); m.MaxSide = r.ReadDouble ();
                m.NextFeatureId = r.ReadInt64 ();
                int n = r.ReadInt32 ();
                for (int i = 0; i < n; i++) m.RandomPoints.Add (ReadPoint (r));
                n = r.ReadInt32 ();
                for (int i = 0; i < n; i++)
                {
                    TinModel.Feature f = new TinModel.Feature { Id = r.ReadInt64 (), Type = r.ReadInt32 (), UserTag = r.ReadInt64 () };
                    f.Points = new DPoint3d[r.ReadInt32 ()];
                    for (int k = 0; k < f.Points.Length; k++) f.Points[k] = ReadPoint (r);
                    m.Features.Add (f);
                }
                n = r.ReadInt32 ();
                for (int i = 0; i < n; i++) m.Vertices.Add (ReadPoint (r));
                n = r.ReadInt32 ();
                for (int i = 0; i < n; i++) m.Triangles.Add (new[] { r.ReadInt32 (), r.ReadInt32 (), r.ReadInt32 () });
                var names = new System.Collections.Generic.Dictionary<long, (string, string)> ();
                n = r.ReadInt32 ();
                for (int i = 0; i < n; i++) names[r.ReadInt64 ()] = (r.ReadString (), r.ReadString ());
                FeatureNames.Report (m, names);
                TinModel.Ok ();
                return m;
            }
        }

        /// <summary>Writes the DTM behind a handle as a .tin ("BTIN") or .dat ("BDAT") file.</summary>
        public static unsafe int WriteSurface (IBcDTM* dtm, string fileName, bool tin)
        {
            TinModel model = NativeHandle.Model (dtm);
            if (tin && model.State != TinModel.StateTin)
                return TinModel.Fail (82, "Tin File Needs A Triangulated DTM");
            Write (model, fileName, tin ? "BTIN" : "BDAT");
            return TinModel.Ok ();
        }

        static void WritePoint (BinaryWriter w, DPoint3d p) { w.Write (p.x); w.Write (p.y); w.Write (p.z); }
        static DPoint3d ReadPoint (BinaryReader r) { return new DPoint3d (r.ReadDouble (), r.ReadDouble (), r.ReadDouble ()); }
    }
}

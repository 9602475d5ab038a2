using System;
using System.Collections.Generic;
using System.Linq;
using Bentley.Geometry;

namespace Bentley.DTM
{
    /// <summary>
    /// Feature names kept by an engine DLL: names given by feature id before an export, and the callback set
    /// before an import, which is called for each feature read (the caller's own delegate type: id, definition
    /// name, name, description, type, points, point count).
    /// </summary>
    public sealed class FeatureNameTable
    {
        readonly Dictionary<long, (string name, string definition)> m_names = new Dictionary<long, (string, string)> ();

        public Delegate Callback { get; set; }

        public void Clear ()
        {
            m_names.Clear ();
        }

        public void Add (long featureId, string featureName, string featureDefinition)
        {
            m_names[featureId] = (featureName ?? "", featureDefinition ?? "");
        }

        public bool TryGet (long featureId, out string featureName, out string featureDefinition)
        {
            bool found = m_names.TryGetValue (featureId, out var entry);
            featureName = entry.name;
            featureDefinition = entry.definition;
            return found;
        }

        public void Report (long featureId, string featureDefinition, string featureName, string description, int featureType, DPoint3d[] points)
        {
            if (Callback != null)
                Callback.DynamicInvoke (featureId, featureDefinition ?? "", featureName ?? "", description ?? "", featureType, points, points.Length);
        }
    }

    /// <summary>
    /// The engine DLLs' feature-name entry points (bcivilDTM's bcdtmInRoads_*, dtmLink's dtmLink_*), as managed
    /// methods of the same names: names given before an export are written with the features of the .dtm file;
    /// the callback set before an import is called for each feature read, with its name.
    /// </summary>
    public static class FeatureNames
    {
        internal static readonly FeatureNameTable Table = new FeatureNameTable ();

        public static void bcdtmInRoads_setFeatureCallbackFunction (Delegate featureDelegate)
        {
            Table.Callback = featureDelegate;
        }

        public static void bcdtmInRoads_releaseFeatureCallbackFunction ()
        {
            Table.Callback = null;
        }

        public static void dtmLink_clearFeatureNames ()
        {
            Table.Clear ();
        }

        public static void dtmLink_addFeature (long dtmFeatureID, string featureName, string featureDefinition)
        {
            Table.Add (dtmFeatureID, featureName, featureDefinition);
        }

        /// <summary>Calls the import callback for each feature read, with the names the file gives.</summary>
        internal static void Report (TinModel model, IDictionary<long, (string name, string definition)> names)
        {
            foreach (TinModel.Feature f in model.LiveFeatures)
            {
                names.TryGetValue (f.Id, out var entry);
                Table.Report (f.Id, entry.definition, entry.name, "", f.Type, (DPoint3d[])f.Points.Clone ());
            }
        }
    }
}

using System;
using Bentley.DTM;

namespace Bentley.Civil.LandXml.Unmanaged
{
    /// <summary>
    /// The LandXML DLL's feature-name entry points, as managed methods of the same names: names given before an
    /// export name the breaklines written (name and desc attributes); the callback set before an import is
    /// called for each breakline read, with its name.
    /// </summary>
    public static class FeatureNames
    {
        internal static readonly FeatureNameTable Table = new FeatureNameTable ();

        public static void SetFeatureNameCallbackFunction (Delegate featureDelegate)
        {
            Table.Callback = featureDelegate;
        }

        public static void ReleaseFeatureNameCallbackFunction ()
        {
            Table.Callback = null;
        }

        public static void ClearFeatureNames ()
        {
            Table.Clear ();
        }

        public static void AddFeatureName (long featureID, string featureName, string featureDefinition)
        {
            Table.Add (featureID, featureName, featureDefinition);
        }
    }
}

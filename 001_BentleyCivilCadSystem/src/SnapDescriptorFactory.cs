using System;
using System.Globalization;
using System.Collections.Generic;
using Bentley.Geometry;
using Bentley.Civil;
using Bentley.Civil.Objects;

using Bentley.Civil.Graphics;

namespace Bentley.Civil.CadSystem
    {
    ///----------------------------------------------------------------------------------
    ///<summary>
    /// Factory methods for creating SnapDescriptor objects, a class that encapsulates
    /// information about a snap to a particular point.
    ///</summary>
    ///----------------------------------------------------------------------------------
    public sealed class SnapDescriptorFactory
        {
        /// <summary>
        /// Separates the x, y and z fields inside one journalled point.
        /// </summary>
        static char[] COMMA_SEP = new char[] { ',' };
        /// <summary>
        /// Separates the top-level fields of a journalled snap string.
        /// </summary>
        static char[] COLON_SEP = new char[] { ':' };

        // only static factory methods, so the private constructor is never called
        private SnapDescriptorFactory () { }

        ///-----------------------------------------------------------------------------------
        ///<summary>
        /// Get a normal snap descriptor based on element object keys.
        ///</summary>
        ///<param name="element1EcKey"> primary element for snap object constraint </param>
        ///<param name="element2EcKey"> auxiliary element for snap object constraint </param>
        ///<param name="snapPoint"> the datapoint that the snap was made to </param>
        ///<param name="snapMode"> the type of snap that is being made e.g. Intersection </param>
        ///<param name="snapDivisor"> the Nth occurrance of the snap type to use as the snap point, allows cycling through snaps e.g. the 2nd nearest point on a line. </param>
        ///<param name="snapViewport"> the viewport where the snap will be applied </param>
        ///<return> snap descriptor used for object constraint </return>
        ///-----------------------------------------------------------------------------------
        public static SnapDescriptor GetSnapDescriptor (
            ObjectKey element1EcKey, 
            ObjectKey element2EcKey, 
            DPoint3d snapPoint, 
            SnapType snapMode, 
            int snapDivisor, 
            Bentley.Civil.Graphics.IViewport snapViewport,
            ObjectKey geometricSpaceKey
            )
            {
            // Both hit paths are built from the same snap point, viewport and geometric space.
            // Only the object key differs between them.
            return new SnapDescriptor (
                new ObjectKeyHitPath (element1EcKey, snapPoint, snapViewport, geometricSpaceKey),
                new ObjectKeyHitPath (element2EcKey, snapPoint, snapViewport, geometricSpaceKey),
                snapPoint, 
                snapMode, 
                snapDivisor, 
                snapViewport,
                geometricSpaceKey
                );
            }

        ///-----------------------------------------------------------------------------------
        ///<summary>
        /// Get a normal snap descriptor based on element hit paths.
        ///</summary>
        ///<param name="element1HitPath"> primary element for snap object constraint </param>
        ///<param name="element2HitPath"> auxiliary element for snap object constraint </param>
        ///<param name="snapPoint"> the datapoint that the snap was made to </param>
        ///<param name="snapMode"> the type of snap that is being made e.g. Intersection </param>
        ///<param name="snapDivisor"> the Nth occurrance of the snap type to use as the snap point, allows cycling through snaps e.g. the 2nd nearest point on a line. </param>
        ///<param name="snapViewport"> the viewport where the snap will be applied </param>
        ///<return> snap descriptor used for object constraint </return>
        ///-----------------------------------------------------------------------------------
        public static SnapDescriptor GetSnapDescriptor (
            IHitPath element1HitPath, 
            IHitPath element2HitPath, 
            DPoint3d snapPoint, 
            SnapType snapMode, 
            int snapDivisor, 
            Bentley.Civil.Graphics.IViewport snapViewport,
            ObjectKey geometricSpaceKey
            )
            {
            // Passes the hit paths through as given. A null auxiliary path is allowed and is
            // journalled as an empty field.
            return new SnapDescriptor (
                element1HitPath,
                element2HitPath,
                snapPoint,
                snapMode,
                snapDivisor,
                snapViewport,
                geometricSpaceKey
                );

            }

        /// <summary>
        /// Builds an AccuDraw snap from constraints rather than from element hit paths.
        /// JournalCurrentSnapDescriptor returns an empty string for it, and
        /// JournalCurrentAccuDrawSnapDescriptor accepts it.
        /// </summary>
        public static SnapDescriptor GetAccuDrawSnapDescriptor (
            DPoint3d snapPoint, 
            SnapType snapMode,
            ConstraintInfo[] constraintInfo,
            Bentley.Civil.Graphics.IViewport snapViewport,
            ObjectKey geometricSpaceKey
            )
            {
            return new SnapDescriptor (
                snapPoint,
                snapMode,
                constraintInfo,
                snapViewport,
                geometricSpaceKey
                );

            }

        ///-----------------------------------------------------------------------------------
        ///<summary>
        /// Translate a normal snap descriptor (no AccuDraw) into a string which can be passed
        /// to the design file to aide journalling Civil commands.  
        ///</summary>
        ///<param name="snapDescriptor"> normal snap descriptor that will be used to create the data string </param>
        ///-----------------------------------------------------------------------------------
        public static string JournalCurrentSnapDescriptor (SnapDescriptor snapDescriptor )
            {
            // A null or AccuDraw descriptor journals as an empty string, which
            // CacheSnapDescriptorInfo treats as having no cached snap.
            if (snapDescriptor != null && !snapDescriptor.IsCivilAccudrawSnap)
                {
                // Five fields joined by colons: mode, divisor, snap point, test point, auxiliary
                // test point. For example
                // "Nearest:2:1.000000,2.000000,0.000000:1.500000,2.000000,0.000000:" has no
                // auxiliary path.
                List<string> builder = new List<string> ();
                // The mode is written as its enum name, so CreateSnapDescriptorFromInfo can read
                // it back with Enum.Parse. Renaming a SnapType member breaks replay of older
                // journals.
                builder.Add (snapDescriptor.SnapMode.ToString ()); // 1 - snap type
                // Invariant culture keeps the text the same on every locale, so TryParse reads it
                // back.
                builder.Add (snapDescriptor.SnapDivisor.ToString (CultureInfo.InvariantCulture)); // 2 - snap divisor
                // Six decimals round each coordinate, so a replayed point can differ from the
                // original by up to 0.0000005. Invariant culture keeps the decimal mark a period,
                // so it never clashes with the comma separator.
                builder.Add (string.Format (CultureInfo.InvariantCulture, "{0:f6},{1:f6},{2:f6}", snapDescriptor.SnapPoint.X, snapDescriptor.SnapPoint.Y, snapDescriptor.SnapPoint.Z)); // 3 - snap point ,setting this up so not to have to parse the 
                //source element hit path if appropriate

                // 4 - put in test point in a timed down delimited string
                if (snapDescriptor.ElementHitPath != null)
                    builder.Add (string.Format (CultureInfo.InvariantCulture, "{0:f6},{1:f6},{2:f6}", snapDescriptor.ElementHitPath.TestPoint.X, snapDescriptor.ElementHitPath.TestPoint.Y, snapDescriptor.ElementHitPath.TestPoint.Z));
                else
                    builder.Add ("");

                // 5 - put in auxiliary test point in a timed down delimited string
                if (snapDescriptor.AuxiliaryElementHitPath != null)
                    builder.Add (string.Format (CultureInfo.InvariantCulture, "{0:f6},{1:f6},{2:f6}", snapDescriptor.AuxiliaryElementHitPath.TestPoint.X, snapDescriptor.AuxiliaryElementHitPath.TestPoint.Y, snapDescriptor.AuxiliaryElementHitPath.TestPoint.Z));
                else
                    builder.Add ("");

                // The field count is always five, even when both test points are empty, because
                // the reader indexes tokens 0 to 4.
                return string.Join (":", builder.ToArray ());
                }
            else
                return string.Empty;
            }

        ///-----------------------------------------------------------------------------------
        ///<summary>
        /// Translate an AccuDraw snap descriptor into a string which can be passed
        /// to the design file to aide journalling Civil commands.  
        ///</summary>
        ///<param name="snapDescriptor"> AccuDraw snap descriptor that will be used to create the data string </param>
        ///-----------------------------------------------------------------------------------
        public static string JournalCurrentAccuDrawSnapDescriptor (SnapDescriptor snapDescriptor )
            {
            // Only AccuDraw descriptors are journalled here. Anything else, or null, gives an
            // empty string.
            if (snapDescriptor != null && snapDescriptor.IsCivilAccudrawSnap)
                {
                // Layout: the constraint count, then three fields per constraint (type, value,
                // nested snap string). One constraint gives 1 + 3 = 4 fields.
                List<string> builder = new List<string> ();
                builder.Add (snapDescriptor.ConstraintCount.ToString ()); // 1 - count of number of constraint types
                for (int i = 0; i < snapDescriptor.ConstraintCount; i++)
                    {
                    builder.Add (snapDescriptor.ConstraintInfo [i].ConstraintType.ToString ()); // 2 ... - constraint type
                    builder.Add (snapDescriptor.ConstraintInfo [i].Value.ToString ()); // 3 ... - constraint value
                    // Only point references carry a nested snap. The nested string is itself
                    // colon-joined and is embedded as is.
                    if (snapDescriptor.ConstraintInfo [i].ConstraintType.ReferenceType.EntityType == ReferenceEntityType.Point)
                        builder.Add (JournalCurrentSnapDescriptor (snapDescriptor.ConstraintInfo [i].PointReference.SnapInfo)); // 4... - journalled string for any snapped points to be constrained against
                    else
                        builder.Add (""); // 4... - none required
                    }
                
                // An empty nested field keeps every constraint at exactly three fields.
                return string.Join (":", builder.ToArray ());
                }
            else
                return string.Empty;
            }

        ///-----------------------------------------------------------------------------------
        ///<summary>
        /// Store in a static variable the data string that will be used to pick up the active
        /// snap when processing a journalled Civil command.
        ///</summary>
        ///<param name="snapDescriptorInfo"> snap descriptor string used to create a snap descriptor when processing a journalled Civil command </param>
        ///-----------------------------------------------------------------------------------
        public static void CacheSnapDescriptorInfo (string snapDescriptorInfo )
            {
            // Null and empty are both stored as null, so HasCachedSnap is false after an empty
            // journal string.
            if (!string.IsNullOrEmpty (snapDescriptorInfo))
                m_snapDescriptorInfoCache = snapDescriptorInfo;
            else
                m_snapDescriptorInfoCache = null;
            }

        /// <summary>
        /// True while a journalled snap string is waiting to be replayed.
        /// </summary>
        public static bool HasCachedSnap
            {
            // Nothing in this class clears the cache after a replay. It changes only through
            // CacheSnapDescriptorInfo.
            get { return (m_snapDescriptorInfoCache != null); }
            }

        ///-----------------------------------------------------------------------------------
        ///<summary>
        /// Translate the cached data string into a normal snap descriptor to be made the
        /// active snap of the Civilization client.
        ///</summary>
        ///<param name="locateManager"> ILocateManager required to create the elemen hit paths that describe the datapoint test positions </param>
        ///<param name="viewport"> viewport to test the hit paths against </param>
        ///<return> snap descriptor to be made the active snap </return>
        ///-----------------------------------------------------------------------------------
        public static SnapDescriptor CreateSnapDescriptorFromInfo (
            ILocateManager locateManager, 
            Bentley.Civil.Graphics.IViewport viewport, 
            ObjectKey geometricSpaceKey
            )
            {
            // The string must have at least five colon fields, or the token indexing below throws.
            if (m_snapDescriptorInfoCache != null)
                {
                // An unknown mode name makes Enum.Parse throw. Any numeric field that fails to
                // parse falls back to 0 instead.
                string[] tokens = m_snapDescriptorInfoCache.Split (COLON_SEP);

                // 0 retrieve the snap type
                SnapType snapMode = (SnapType) Enum.Parse (typeof (SnapType), tokens [0]);

                // 1 retrieve the snap divisor setting
                int snapDivisor; if (!Int32.TryParse (tokens [1], out snapDivisor))
                    snapDivisor = 0;

                // 2 retrieve the snap point that the datapoint was adjusted to
                double x, y, z;
                // Each point field must hold three comma parts, or the indexing throws.
                string[] snapTokens = tokens [2].Split (COMMA_SEP);
                if (!Double.TryParse (snapTokens [0], NumberStyles.Float, CultureInfo.InvariantCulture, out x))
                    x = 0;

                if (!Double.TryParse (snapTokens [1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
                    y = 0;

                if (!Double.TryParse (snapTokens [2], NumberStyles.Float, CultureInfo.InvariantCulture, out z))
                    z = 0;

                // This is the adjusted snap result, not the located test point.
                DPoint3d snapPoint = new DPoint3d (x, y, z); // make the computed snap

                // 3 retrieve the element test point, an empty string when there's no hit path
                DPoint3d emptyTestPoint = new DPoint3d (Double.NaN, Double.NaN, Double.NaN);
                // A NaN point marks "no hit path" and stays in place when the field is empty.
                DPoint3d snapTestPoint1 = emptyTestPoint;

                // An empty fourth field means the journalled snap had no primary hit path.
                if (!string.IsNullOrEmpty (tokens [3]))
                    {
                    snapTokens = tokens [3].Split (COMMA_SEP);
                    if (!Double.TryParse (snapTokens [0], NumberStyles.Float, CultureInfo.InvariantCulture, out x))
                        x = 0;

                    if (!Double.TryParse (snapTokens [1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
                        y = 0;

                    if (!Double.TryParse (snapTokens [2], NumberStyles.Float, CultureInfo.InvariantCulture, out z))
                        z = 0;

                    snapTestPoint1 = new DPoint3d (x, y, z);
                    }

                // 4 retrieve the auxiliary element test point, an empty string when there's no hit path
                DPoint3d snapTestPoint2 = emptyTestPoint;

                // An empty fifth field means there was no auxiliary hit path.
                if (!string.IsNullOrEmpty (tokens [4]))
                    {
                    snapTokens = tokens [4].Split (COMMA_SEP);
                    if (!Double.TryParse (snapTokens [0], NumberStyles.Float, CultureInfo.InvariantCulture, out x))
                        x = 0;

                    if (!Double.TryParse (snapTokens [1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
                        y = 0;

                    if (!Double.TryParse (snapTokens [2], NumberStyles.Float, CultureInfo.InvariantCulture, out z))
                        z = 0;

                    snapTestPoint2 = new DPoint3d (x, y, z);
                    }

                // The explanation returned by locate is not used; a failed locate is judged only
                // by a null path.
                string cantAcceptReason;
                IHitPath path1 = null;
                // Without a primary test point, no locate is attempted and the method returns
                // null.
                if (!snapTestPoint1.Equals (emptyTestPoint)) // normal snap
                    {
                    // generate the HitPaths, path1 must always be created using a newSearch
                    // to ensure that the ACS is also recorded with the hit path
                    path1 = locateManager.DoLocateHitPath (out cantAcceptReason, true, snapTestPoint1, viewport);
                    }

                // The auxiliary path is optional. When it is requested but not found, the whole
                // replay fails.
                IHitPath path2 = null;
                if (!snapTestPoint2.Equals (emptyTestPoint))
                    {
                    // don't start a new search if testpoint2 is the same as testpoint1
                    if (snapTestPoint2.Equals (snapTestPoint1))
                        path2 = locateManager.DoLocateHitPath (out cantAcceptReason, false, snapTestPoint2, viewport);
                    else
                        path2 = locateManager.DoLocateHitPath (out cantAcceptReason, true, snapTestPoint2, viewport);

                    // Returning null here also drops a primary path that was found, so there is
                    // never a snap with a missing auxiliary path.
                    if (path2 == null) // requested sources not found, so don't create a snap descriptor
                        return null;
                    }

                // A null primary path gives null, even when an auxiliary path exists.
                if (path1 != null)
                    return GetSnapDescriptor (path1, path2, snapPoint, snapMode, snapDivisor, viewport, geometricSpaceKey);
                }

            // Also reached when nothing is cached.
            return null;

            }

        // this internal string is populated by any program which saves a snap descriptor
        // to the journal file, if this is set then the first Civil command run should attempt
        // to pick up the snap that had the journaling string associated with it.
        static string m_snapDescriptorInfoCache = null;
        }
    }

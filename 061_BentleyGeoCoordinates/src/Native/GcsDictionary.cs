using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using ProjNet.CoordinateSystems;

namespace Bentley.GeoCoordinates
    {
    /// <summary>
    /// The native side's heap: each native block holds at offset 0 the handle of the object that carries its state.
    /// </summary>
    internal static class NativeHeap
        {
        private static readonly Dictionary<int, NativeObject> s_objects = new Dictionary<int, NativeObject> ();
        private static int s_nextHandle = 1;

        unsafe internal static T* Alloc<T> (NativeObject state) where T : unmanaged
            {
            T* block = (T*) Marshal.AllocHGlobal (sizeof (T) < sizeof (int) ? sizeof (int) : sizeof (T));
            lock (s_objects)
                {
                *(int*) block = s_nextHandle;
                s_objects[s_nextHandle++] = state;
                }
            state.References++;
            return block;
            }

        unsafe internal static TState Get<TState> (void* block) where TState : NativeObject
            {
            if (null == block)
                throw new NullReferenceException ("null native object");
            lock (s_objects)
                return (TState) s_objects[*(int*) block];
            }

        /// <summary>Frees the block; the state's strings go with its last block.</summary>
        unsafe internal static void Free (void* block)
            {
            if (null == block)
                return;
            NativeObject state;
            lock (s_objects)
                {
                if (!s_objects.TryGetValue (*(int*) block, out state))
                    return;
                s_objects.Remove (*(int*) block);
                }
            if (0 == --state.References)
                state.FreeStrings ();
            Marshal.FreeHGlobal ((IntPtr) block);
            }
        }

    /// <summary>State of a native object; keeps the wide strings handed out as char* until it is freed.</summary>
    internal class NativeObject
        {
        internal int References;
        private Dictionary<string, IntPtr> m_strings = new Dictionary<string, IntPtr> ();
        private Dictionary<string, string> m_values = new Dictionary<string, string> ();

        /// <summary>A memberwise copy starts with no blocks and no strings of its own.</summary>
        internal void ResetNative ()
            {
            References = 0;
            m_strings = new Dictionary<string, IntPtr> ();
            m_values = new Dictionary<string, string> ();
            }

        unsafe internal char* Str (string slot, string value)
            {
            lock (m_strings)
                {
                IntPtr p;
                string old;
                if (m_strings.TryGetValue (slot, out p) && m_values.TryGetValue (slot, out old) && old == value)
                    return (char*) p;
                if (IntPtr.Zero != p)
                    Marshal.FreeHGlobal (p);
                p = Marshal.StringToHGlobalUni (value ?? "");
                m_strings[slot] = p;
                m_values[slot] = value;
                return (char*) p;
                }
            }

        internal void FreeStrings ()
            {
            lock (m_strings)
                {
                foreach (IntPtr p in m_strings.Values)
                    Marshal.FreeHGlobal (p);
                m_strings.Clear ();
                m_values.Clear ();
                }
            }
        }

    internal class EllipsoidDef : NativeObject
        {
        internal string Name, Description, Source;
        internal int EPSG, Code, Error;
        internal double EquatorialRadius, PolarRadius;

        internal double Eccentricity
            { get { return Math.Sqrt (1.0 - (PolarRadius * PolarRadius) / (EquatorialRadius * EquatorialRadius)); } }

        internal EllipsoidDef Copy ()
            {
            EllipsoidDef copy = (EllipsoidDef) MemberwiseClone ();
            copy.ResetNative ();
            return copy;
            }

        internal ProjNet.CoordinateSystems.Ellipsoid ToProjNet ()
            {
            double flattening = (EquatorialRadius - PolarRadius) / EquatorialRadius;
            return new CoordinateSystemFactory ().CreateFlattenedSphere (Name, EquatorialRadius, 0 == flattening ? 0 : 1.0 / flattening, LinearUnit.Metre);
            }
        }

    internal class DatumDef : NativeObject
        {
        internal string Name, Description, Source, EllipsoidName;
        internal int EPSG, Code, Method, Error;
        internal double[] ToWgs84 = new double[7];
        unsafe internal Library* SourceLibrary { get { return GcsDictionary.SystemLibrary; } }

        internal DatumDef Copy ()
            {
            DatumDef copy = (DatumDef) MemberwiseClone ();
            copy.ToWgs84 = (double[]) ToWgs84.Clone ();
            copy.ResetNative ();
            return copy;
            }

        internal EllipsoidDef Ellipsoid
            { get { return GcsDictionary.Instance.FindEllipsoid (EllipsoidName); } }

        internal HorizontalDatum ToProjNet ()
            {
            Wgs84ConversionInfo toWgs84 = new Wgs84ConversionInfo (ToWgs84[0], ToWgs84[1], ToWgs84[2], ToWgs84[3], ToWgs84[4], ToWgs84[5], ToWgs84[6]);
            return new CoordinateSystemFactory ().CreateHorizontalDatum (Name, DatumType.HD_Geocentric, Ellipsoid.ToProjNet (), toWgs84);
            }
        }

    /// <summary>The library's coordinate system definition record (the parameters of one system).</summary>
    internal class CsDef : NativeObject
        {
        internal string Key, Description, Group, Source, Location = "";
        internal int EPSG, ProjectionCode, UnitCode, UTMZone, Hemisphere = 1, Quadrant = 1, DanishSys34Region, VerticalDatum;
        internal string DatumName;
        internal double OriginLatitude, CentralMeridian, ScaleReduction = 1, FalseEasting, FalseNorthing, StandardParallel1, StandardParallel2;
        internal double MinimumLongitude, MaximumLongitude, MinimumLatitude, MaximumLatitude;
        internal double EasternMeridian, CentralPointLongitude, CentralPointLatitude, Azimuth, GeoidSeparation, ElevationAboveGeoid;
        internal double Point1Longitude, Point1Latitude, Point2Longitude, Point2Latitude;
        internal double[] Affine = new double[] { 0, 1, 0, 0, 0, 1 };
        internal bool CanEdit, ReprojectElevation;
        internal LocalTransformer? Local;
        private CoordinateSystem m_projNet;

        internal CsDef Copy ()
            {
            CsDef copy = (CsDef) MemberwiseClone ();
            copy.Affine = (double[]) Affine.Clone ();
            copy.ResetNative ();
            return copy;
            }

        internal DatumDef Datum
            { get { return GcsDictionary.Instance.FindDatum (DatumName); } }

        internal bool HasEquivalentDatum (CsDef other)
            {
            DatumDef a = Datum, b = other.Datum;
            if (null == a || null == b)
                return false;
            if (a.Name == b.Name)
                return true;
            for (int i = 0; i < 7; i++)
                if (Math.Abs (a.ToWgs84[i] - b.ToWgs84[i]) > 1e-9)
                    return false;
            return a.EllipsoidName == b.EllipsoidName;
            }

        /// <summary>Same datum, projection, unit and projection parameters.</summary>
        internal bool IsEquivalent (CsDef other)
            {
            if (!HasEquivalentDatum (other) || ProjectionCode != other.ProjectionCode || UnitCode != other.UnitCode)
                return false;
            if (IsGeographic)
                return true;
            double[] mine = { OriginLatitude, CentralMeridian, ScaleReduction, FalseEasting, FalseNorthing, StandardParallel1, StandardParallel2, UTMZone, Hemisphere };
            double[] theirs = { other.OriginLatitude, other.CentralMeridian, other.ScaleReduction, other.FalseEasting, other.FalseNorthing, other.StandardParallel1, other.StandardParallel2, other.UTMZone, other.Hemisphere };
            for (int i = 0; i < mine.Length; i++)
                if (Math.Abs (mine[i] - theirs[i]) > 1e-9)
                    return false;
            return true;
            }

        internal bool IsGeographic
            { get { return 1 == ProjectionCode; } }

        /// <summary>Metres in one unit of the system (degrees for geographic systems).</summary>
        internal static double MetersPerUnit (int unitCode)
            {
            switch (unitCode)
                {
                case 2: return 1200.0 / 3937.0;
                case 3: return 0.3048;
                default: return 1.0;
                }
            }

        internal static string UnitName (int unitCode)
            {
            switch (unitCode)
                {
                case 1: return "Meter";
                case 2: return "US Foot";
                case 3: return "Foot";
                case 4: return "Degree";
                default: return "";
                }
            }

        internal string ProjectionName
            {
            get
                {
                switch (ProjectionCode)
                    {
                    case 1: return "Unity";
                    case 3: return "Transverse Mercator";
                    case 4: return "Albers Equal Area";
                    case 6: return "Mercator";
                    case 34: return "Oblique Stereographic";
                    case 37: return "Lambert Conformal Conic, Two Standard Parallels";
                    case 44: return "Universal Transverse Mercator";
                    case 69: return "Popular Visualisation Pseudo Mercator";
                    default: return "";
                    }
                }
            }

        /// <summary>Any edit drops the built system so the next conversion uses the new parameters.</summary>
        internal void Changed ()
            {
            m_projNet = null;
            }

        internal GeographicCoordinateSystem GeographicProjNet ()
            {
            CoordinateSystemFactory factory = new CoordinateSystemFactory ();
            return factory.CreateGeographicCoordinateSystem (DatumName, AngularUnit.Degrees, Datum.ToProjNet (), PrimeMeridian.Greenwich,
                new AxisInfo ("Lon", AxisOrientationEnum.East), new AxisInfo ("Lat", AxisOrientationEnum.North));
            }

        /// <summary>The system built from the parameters; null when the projection is not one this library computes.</summary>
        internal CoordinateSystem ProjNet ()
            {
            if (null != m_projNet)
                return m_projNet;
            GeographicCoordinateSystem geographic = GeographicProjNet ();
            if (IsGeographic)
                return m_projNet = geographic;

            List<ProjectionParameter> parameters = new List<ProjectionParameter> ();
            string className;
            double falseEasting = FalseEasting, falseNorthing = FalseNorthing, centralMeridian = CentralMeridian, scale = ScaleReduction;
            switch (ProjectionCode)
                {
                case 3:
                    className = "Transverse_Mercator";
                    break;
                case 44:
                    className = "Transverse_Mercator";
                    centralMeridian = Math.Abs (UTMZone) * 6 - 183;
                    scale = 0.9996;
                    falseEasting = 500000.0 / MetersPerUnit (UnitCode);
                    falseNorthing = (UTMZone < 0 || Hemisphere < 0) ? 10000000.0 / MetersPerUnit (UnitCode) : 0.0;
                    break;
                case 4:
                    className = "Albers_Conic_Equal_Area";
                    break;
                case 6:
                    className = "Mercator_1SP";
                    break;
                case 34:
                    className = "Oblique_Stereographic";
                    break;
                case 37:
                    className = "Lambert_Conformal_Conic_2SP";
                    break;
                case 69:
                    className = "Popular Visualisation Pseudo-Mercator";
                    break;
                default:
                    return null;
                }
            if (4 == ProjectionCode)
                {
                parameters.Add (new ProjectionParameter ("latitude_of_center", OriginLatitude));
                parameters.Add (new ProjectionParameter ("longitude_of_center", centralMeridian));
                }
            else
                {
                parameters.Add (new ProjectionParameter ("latitude_of_origin", OriginLatitude));
                parameters.Add (new ProjectionParameter ("central_meridian", centralMeridian));
                }
            parameters.Add (new ProjectionParameter ("scale_factor", scale));
            parameters.Add (new ProjectionParameter ("standard_parallel_1", StandardParallel1));
            parameters.Add (new ProjectionParameter ("standard_parallel_2", StandardParallel2));
            parameters.Add (new ProjectionParameter ("false_easting", falseEasting));
            parameters.Add (new ProjectionParameter ("false_northing", falseNorthing));
            CoordinateSystemFactory factory = new CoordinateSystemFactory ();
            IProjection projection = factory.CreateProjection (ProjectionName, className, parameters);
            LinearUnit unit = new LinearUnit (MetersPerUnit (UnitCode), UnitName (UnitCode), "EPSG", 0, "", "", "");
            return m_projNet = factory.CreateProjectedCoordinateSystem (Key, geographic, projection, unit,
                new AxisInfo ("East", AxisOrientationEnum.East), new AxisInfo ("North", AxisOrientationEnum.North));
            }
        }

    /// <summary>
    /// The definitions the library ships (ellipsoids, datums, groups and coordinate systems), read from the
    /// CoordinateSystems.txt resource at first use.
    /// </summary>
    internal class GcsDictionary
        {
        internal class GroupDef
            {
            internal string Name, Description;
            internal List<string> Members = new List<string> ();
            }

        private static GcsDictionary s_instance;
        private static unsafe Library* s_systemLibrary;

        internal readonly List<EllipsoidDef> Ellipsoids = new List<EllipsoidDef> ();
        internal readonly List<DatumDef> Datums = new List<DatumDef> ();
        internal readonly List<GroupDef> Groups = new List<GroupDef> ();
        internal readonly List<CsDef> Systems = new List<CsDef> ();

        internal static GcsDictionary Instance
            {
            get
                {
                if (null == s_instance)
                    {
                    using (Stream stream = typeof (GcsDictionary).Assembly.GetManifestResourceStream ("Bentley.GeoCoordinates.CoordinateSystems.txt"))
                        s_instance = new GcsDictionary (new StreamReader (stream));
                    }
                return s_instance;
                }
            }

        unsafe internal static Library* SystemLibrary
            {
            get
                {
                if (null == s_systemLibrary)
                    s_systemLibrary = NativeHeap.Alloc<Library> (new NativeObject ());
                return s_systemLibrary;
                }
            }

        unsafe internal static GcsDictionary FromLibrary (Library* library)
            {
            if (null == library)
                throw new ArgumentNullException ("library");
            return Instance;
            }

        private static double D (string text)
            {
            return double.Parse (text, CultureInfo.InvariantCulture);
            }

        private GcsDictionary (TextReader reader)
            {
            string line;
            while (null != (line = reader.ReadLine ()))
                {
                if (0 == line.Length || line.StartsWith ("#"))
                    continue;
                string[] f = line.Split ('|');
                switch (f[0])
                    {
                    case "E":
                        {
                        double a = D (f[3]), inverseFlattening = D (f[4]);
                        Ellipsoids.Add (new EllipsoidDef { Name = f[1], EPSG = int.Parse (f[2]), Code = Ellipsoids.Count + 1, EquatorialRadius = a,
                            PolarRadius = 0 == inverseFlattening ? a : a * (1.0 - 1.0 / inverseFlattening), Description = f[5], Source = f[6] });
                        break;
                        }
                    case "D":
                        {
                        DatumDef datum = new DatumDef { Name = f[1], EPSG = int.Parse (f[2]), Code = Datums.Count + 1, EllipsoidName = f[3], Method = int.Parse (f[4]), Description = f[12], Source = f[13] };
                        for (int i = 0; i < 7; i++)
                            datum.ToWgs84[i] = D (f[5 + i]);
                        Datums.Add (datum);
                        break;
                        }
                    case "G":
                        Groups.Add (new GroupDef { Name = f[1], Description = f[2] });
                        break;
                    case "C":
                        {
                        CsDef cs = new CsDef
                            {
                            Key = f[1], EPSG = int.Parse (f[2]), Group = f[3], ProjectionCode = int.Parse (f[4]), UnitCode = int.Parse (f[5]), DatumName = f[6],
                            OriginLatitude = D (f[7]), CentralMeridian = D (f[8]), ScaleReduction = D (f[9]), FalseEasting = D (f[10]), FalseNorthing = D (f[11]),
                            StandardParallel1 = D (f[12]), StandardParallel2 = D (f[13]), UTMZone = int.Parse (f[14]),
                            MinimumLongitude = D (f[15]), MaximumLongitude = D (f[16]), MinimumLatitude = D (f[17]), MaximumLatitude = D (f[18]),
                            Description = f[19], Source = f[20],
                            };
                        cs.Hemisphere = cs.UTMZone < 0 ? -1 : 1;
                        Systems.Add (cs);
                        GroupDef group = Groups.Find (g => g.Name == cs.Group);
                        if (null != group)
                            group.Members.Add (cs.Key);
                        break;
                        }
                    }
                }
            }

        internal EllipsoidDef FindEllipsoid (string name)
            {
            return Ellipsoids.Find (e => string.Equals (e.Name, name, StringComparison.OrdinalIgnoreCase));
            }

        internal DatumDef FindDatum (string name)
            {
            return Datums.Find (d => string.Equals (d.Name, name, StringComparison.OrdinalIgnoreCase));
            }

        /// <summary>A system by its key, or by "EPSG:n"; null when the library has no such system.</summary>
        internal CsDef FindSystem (string name)
            {
            if (null == name)
                return null;
            string trimmed = name.Trim ();
            int epsg;
            if (trimmed.StartsWith ("EPSG:", StringComparison.OrdinalIgnoreCase) && int.TryParse (trimmed.Substring (5), out epsg))
                return Systems.Find (s => s.EPSG == epsg);
            return Systems.Find (s => string.Equals (s.Key, trimmed, StringComparison.OrdinalIgnoreCase));
            }
        }
    }

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Bentley.GeoCoordinates
    {
    /// <summary>
    /// Method used to convert a datum to WGS84. The numbers are the library's datum conversion codes.
    /// </summary>
    public enum GeoDatumToWGS84Method
        {
        None            = 0,
        Molodensky      = 1,
        SevenParameter  = 9,
        }

    /// <summary>Native datum conversion code; same numbers as GeoDatumToWGS84Method.</summary>
    public enum WGS84ConvertCode
        {
        ConvertType_NONE    = 0,
        ConvertType_MOLO    = 1,
        ConvertType_7PARM   = 9,
        }

    /// <summary>Native vertical datum code; same numbers as BaseGeoCoordinateSystem.VerticalDatumCode.</summary>
    public enum VertDatumCode
        {
        vdcFromDatum    = 0,
        vdcNGVD29       = 1,
        vdcNAVD88       = 2,
        }

    /// <summary>
    /// Native peer of a coordinate system. The block holds the handle of its definition in the native heap.
    /// </summary>
    [StructLayout (LayoutKind.Sequential)]
    public struct BaseGCS
        {
        internal int m_handle;

        /// <summary>Native projection code; carries the numbers of BaseGeoCoordinateSystem.ProjectionCodeValue.</summary>
        public enum ProjectionCodeValue
            {
            pcvInvalid = 0,
            }
        }

    /// <summary>Native peer of a coordinate system library.</summary>
    [StructLayout (LayoutKind.Sequential)]
    public struct Library
        {
        internal int m_handle;
        }

    /// <summary>Native peer of a datum.</summary>
    [StructLayout (LayoutKind.Sequential)]
    public struct Datum
        {
        internal int m_handle;
        }

    /// <summary>Native peer of an ellipsoid.</summary>
    [StructLayout (LayoutKind.Sequential)]
    public struct Ellipsoid
        {
        internal int m_handle;
        }

    /// <summary>Native local transformer: an affine applied to the cartesian coordinates.</summary>
    [StructLayout (LayoutKind.Sequential)]
    public struct LocalTransformer
        {
        public double m_a0;
        public double m_a1;
        public double m_a2;
        public double m_b0;
        public double m_b1;
        public double m_b2;
        }

    /// <summary>The library's datum definition record.</summary>
    [StructLayout (LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public unsafe struct cs_Dtdef_
        {
        public fixed sbyte  key_nm[24];
        public fixed sbyte  ell_knm[24];
        public fixed sbyte  group[24];
        public fixed sbyte  locatn[24];
        public fixed sbyte  cntry_st[48];
        public fixed sbyte  fill[8];
        public double       delta_X;
        public double       delta_Y;
        public double       delta_Z;
        public double       rot_X;
        public double       rot_Y;
        public double       rot_Z;
        public double       bwscale;
        public fixed sbyte  name[64];
        public fixed sbyte  source[64];
        public short        protect;
        public short        to84_via;
        public int          epsgNbr;
        }

    /// <summary>The library's ellipsoid definition record.</summary>
    [StructLayout (LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public unsafe struct cs_Eldef_
        {
        public fixed sbyte  key_nm[24];
        public fixed sbyte  group[24];
        public fixed sbyte  fill[16];
        public double       e_rad;
        public double       p_rad;
        public double       flat;
        public double       ecent;
        public fixed sbyte  name[64];
        public fixed sbyte  source[64];
        public short        protect;
        public short        epsgNbr;
        }

    /// <summary>
    /// A named group of coordinate systems in a library.
    /// </summary>
    public class GCSGroup
        {
        private readonly string m_name;
        private readonly string m_description;
        private readonly List<string> m_members;

        internal GCSGroup (string name, string description, List<string> members)
            {
            m_name = name;
            m_description = description;
            m_members = members;
            }

        public string Name { get { return m_name; } }

        public string Description { get { return m_description; } }

        /// <summary>Name of the member at index, or null past the last one.</summary>
        internal string GetMemberName (int index)
            {
            return index >= 0 && index < m_members.Count ? m_members[index] : null;
            }

        /// <summary>Name of the member at index of the group, else of the library; null past the last one.</summary>
        unsafe internal static string GetMemberName (GCSGroup group, Library* library, int index)
            {
            return null != group ? group.GetMemberName (index) : Module1.cs_geocoord_wrap__Library_GetCSName (library, index);
            }

        /// <summary>The groups of a library, in the order the library defines them.</summary>
        unsafe public static GCSGroup[] GetGroups (Library* library)
            {
            List<GCSGroup> groups = new List<GCSGroup> ();
            foreach (GcsDictionary.GroupDef group in GcsDictionary.FromLibrary (library).Groups)
                groups.Add (new GCSGroup (group.Name, group.Description, group.Members));
            return groups.ToArray ();
            }
        }
    }

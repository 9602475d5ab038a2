// Stand-in for the DWG library: a dimension-style record. Its DIM* values live in the native record block
// (OdDbDimStyleTableRecord), which the native stand-in creates with the default style's values; the name is kept here.
using System;

namespace Teigha.DatabaseServices
{
    [Runtime.Wrapper("OdDbDimStyleTableRecord")]
    public sealed unsafe class DimStyleTableRecord : DBObject
    {
        private string m_name = "";

        public unsafe DimStyleTableRecord() : base(new IntPtr(OdDbDimStyleTableRecord.odDbDimStyleTableRecord_new()), true) { }

        internal new unsafe OdDbDimStyleTableRecord* GetImpObj() { return (OdDbDimStyleTableRecord*)UnmanagedObject.ToPointer(); }

        protected override unsafe void DeleteUnmanagedObject() { OdDbDimStyleTableRecord.odDbDimStyleTableRecord_delete(GetImpObj()); }

        public string Name { get { return m_name; } set { m_name = value ?? ""; } }

        /// <summary>Writes text into a 256-character native field, cut to 255 characters and ended with a zero.</summary>
        private static unsafe void SetText(char* field, string value)
        {
            int n = value == null ? 0 : Math.Min(value.Length, 255);
            for (int i = 0; i < n; i++)
                field[i] = value[i];
            field[n] = '\0';
        }

        public double Dimaltf { get { return GetImpObj()->dimaltf; } set { GetImpObj()->dimaltf = value; } }
        public double Dimaltrnd { get { return GetImpObj()->dimaltrnd; } set { GetImpObj()->dimaltrnd = value; } }
        public double Dimasz { get { return GetImpObj()->dimasz; } set { GetImpObj()->dimasz = value; } }
        public double Dimcen { get { return GetImpObj()->dimcen; } set { GetImpObj()->dimcen = value; } }
        public double Dimdle { get { return GetImpObj()->dimdle; } set { GetImpObj()->dimdle = value; } }
        public double Dimdli { get { return GetImpObj()->dimdli; } set { GetImpObj()->dimdli = value; } }
        public double Dimexe { get { return GetImpObj()->dimexe; } set { GetImpObj()->dimexe = value; } }
        public double Dimexo { get { return GetImpObj()->dimexo; } set { GetImpObj()->dimexo = value; } }
        public double Dimfxlen { get { return GetImpObj()->dimfxlen; } set { GetImpObj()->dimfxlen = value; } }
        public double Dimgap { get { return GetImpObj()->dimgap; } set { GetImpObj()->dimgap = value; } }
        public double Dimjogang { get { return GetImpObj()->dimjogang; } set { GetImpObj()->dimjogang = value; } }
        public double Dimlfac { get { return GetImpObj()->dimlfac; } set { GetImpObj()->dimlfac = value; } }
        public double Dimrnd { get { return GetImpObj()->dimrnd; } set { GetImpObj()->dimrnd = value; } }
        public double Dimscale { get { return GetImpObj()->dimscale; } set { GetImpObj()->dimscale = value; } }
        public double Dimtfac { get { return GetImpObj()->dimtfac; } set { GetImpObj()->dimtfac = value; } }
        public double Dimtm { get { return GetImpObj()->dimtm; } set { GetImpObj()->dimtm = value; } }
        public double Dimtp { get { return GetImpObj()->dimtp; } set { GetImpObj()->dimtp = value; } }
        public double Dimtsz { get { return GetImpObj()->dimtsz; } set { GetImpObj()->dimtsz = value; } }
        public double Dimtvp { get { return GetImpObj()->dimtvp; } set { GetImpObj()->dimtvp = value; } }
        public double Dimtxt { get { return GetImpObj()->dimtxt; } set { GetImpObj()->dimtxt = value; } }
        public ObjectId Dimblk { get { return new ObjectId(new IntPtr(GetImpObj()->dimblk)); } set { GetImpObj()->dimblk = value.m_id.ToInt64(); } }
        public ObjectId Dimblk1 { get { return new ObjectId(new IntPtr(GetImpObj()->dimblk1)); } set { GetImpObj()->dimblk1 = value.m_id.ToInt64(); } }
        public ObjectId Dimblk2 { get { return new ObjectId(new IntPtr(GetImpObj()->dimblk2)); } set { GetImpObj()->dimblk2 = value.m_id.ToInt64(); } }
        public ObjectId Dimldrblk { get { return new ObjectId(new IntPtr(GetImpObj()->dimldrblk)); } set { GetImpObj()->dimldrblk = value.m_id.ToInt64(); } }
        public ObjectId Dimltex1 { get { return new ObjectId(new IntPtr(GetImpObj()->dimltex1)); } set { GetImpObj()->dimltex1 = value.m_id.ToInt64(); } }
        public ObjectId Dimltex2 { get { return new ObjectId(new IntPtr(GetImpObj()->dimltex2)); } set { GetImpObj()->dimltex2 = value.m_id.ToInt64(); } }
        public ObjectId Dimltype { get { return new ObjectId(new IntPtr(GetImpObj()->dimltype)); } set { GetImpObj()->dimltype = value.m_id.ToInt64(); } }
        public ObjectId Dimtxsty { get { return new ObjectId(new IntPtr(GetImpObj()->dimtxsty)); } set { GetImpObj()->dimtxsty = value.m_id.ToInt64(); } }
        public int Dimadec { get { return GetImpObj()->dimadec; } set { GetImpObj()->dimadec = value; } }
        public bool Dimalt { get { return GetImpObj()->dimalt != 0; } set { GetImpObj()->dimalt = value ? 1 : 0; } }
        public int Dimaltd { get { return GetImpObj()->dimaltd; } set { GetImpObj()->dimaltd = value; } }
        public int Dimalttd { get { return GetImpObj()->dimalttd; } set { GetImpObj()->dimalttd = value; } }
        public int Dimalttz { get { return GetImpObj()->dimalttz; } set { GetImpObj()->dimalttz = value; } }
        public int Dimaltu { get { return GetImpObj()->dimaltu; } set { GetImpObj()->dimaltu = value; } }
        public int Dimaltz { get { return GetImpObj()->dimaltz; } set { GetImpObj()->dimaltz = value; } }
        public int Dimarcsym { get { return GetImpObj()->dimarcsym; } set { GetImpObj()->dimarcsym = value; } }
        public int Dimatfit { get { return GetImpObj()->dimatfit; } set { GetImpObj()->dimatfit = value; } }
        public int Dimaunit { get { return GetImpObj()->dimaunit; } set { GetImpObj()->dimaunit = value; } }
        public int Dimazin { get { return GetImpObj()->dimazin; } set { GetImpObj()->dimazin = value; } }
        public Teigha.Colors.Color Dimclrd { get { return new Teigha.Colors.Color(GetImpObj()->dimclrd); } set { GetImpObj()->dimclrd = value.Value; } }
        public Teigha.Colors.Color Dimclre { get { return new Teigha.Colors.Color(GetImpObj()->dimclre); } set { GetImpObj()->dimclre = value.Value; } }
        public Teigha.Colors.Color Dimclrt { get { return new Teigha.Colors.Color(GetImpObj()->dimclrt); } set { GetImpObj()->dimclrt = value.Value; } }
        public int Dimdec { get { return GetImpObj()->dimdec; } set { GetImpObj()->dimdec = value; } }
        public char Dimdsep { get { return (char)GetImpObj()->dimdsep; } set { GetImpObj()->dimdsep = value; } }
        public int Dimfrac { get { return GetImpObj()->dimfrac; } set { GetImpObj()->dimfrac = value; } }
        public bool DimfxlenOn { get { return GetImpObj()->dimfxlenon != 0; } set { GetImpObj()->dimfxlenon = value ? 1 : 0; } }
        public int Dimjust { get { return GetImpObj()->dimjust; } set { GetImpObj()->dimjust = value; } }
        public bool Dimlim { get { return GetImpObj()->dimlim != 0; } set { GetImpObj()->dimlim = value ? 1 : 0; } }
        public int Dimlunit { get { return GetImpObj()->dimlunit; } set { GetImpObj()->dimlunit = value; } }
        public LineWeight Dimlwd { get { return (LineWeight)GetImpObj()->dimlwd; } set { GetImpObj()->dimlwd = (int)value; } }
        public LineWeight Dimlwe { get { return (LineWeight)GetImpObj()->dimlwe; } set { GetImpObj()->dimlwe = (int)value; } }
        public bool Dimsah { get { return GetImpObj()->dimsah != 0; } set { GetImpObj()->dimsah = value ? 1 : 0; } }
        public bool Dimsd1 { get { return GetImpObj()->dimsd1 != 0; } set { GetImpObj()->dimsd1 = value ? 1 : 0; } }
        public bool Dimsd2 { get { return GetImpObj()->dimsd2 != 0; } set { GetImpObj()->dimsd2 = value ? 1 : 0; } }
        public bool Dimse1 { get { return GetImpObj()->dimse1 != 0; } set { GetImpObj()->dimse1 = value ? 1 : 0; } }
        public bool Dimse2 { get { return GetImpObj()->dimse2 != 0; } set { GetImpObj()->dimse2 = value ? 1 : 0; } }
        public bool Dimsoxd { get { return GetImpObj()->dimsoxd != 0; } set { GetImpObj()->dimsoxd = value ? 1 : 0; } }
        public int Dimtad { get { return GetImpObj()->dimtad; } set { GetImpObj()->dimtad = value; } }
        public int Dimtdec { get { return GetImpObj()->dimtdec; } set { GetImpObj()->dimtdec = value; } }
        public int Dimtfill { get { return GetImpObj()->dimtfill; } set { GetImpObj()->dimtfill = value; } }
        public Teigha.Colors.Color Dimtfillclr { get { return new Teigha.Colors.Color(GetImpObj()->dimtfillclr); } set { GetImpObj()->dimtfillclr = value.Value; } }
        public bool Dimtih { get { return GetImpObj()->dimtih != 0; } set { GetImpObj()->dimtih = value ? 1 : 0; } }
        public bool Dimtix { get { return GetImpObj()->dimtix != 0; } set { GetImpObj()->dimtix = value ? 1 : 0; } }
        public int Dimtmove { get { return GetImpObj()->dimtmove; } set { GetImpObj()->dimtmove = value; } }
        public bool Dimtofl { get { return GetImpObj()->dimtofl != 0; } set { GetImpObj()->dimtofl = value ? 1 : 0; } }
        public bool Dimtoh { get { return GetImpObj()->dimtoh != 0; } set { GetImpObj()->dimtoh = value ? 1 : 0; } }
        public bool Dimtol { get { return GetImpObj()->dimtol != 0; } set { GetImpObj()->dimtol = value ? 1 : 0; } }
        public int Dimtolj { get { return GetImpObj()->dimtolj; } set { GetImpObj()->dimtolj = value; } }
        public int Dimtzin { get { return GetImpObj()->dimtzin; } set { GetImpObj()->dimtzin = value; } }
        public bool Dimupt { get { return GetImpObj()->dimupt != 0; } set { GetImpObj()->dimupt = value ? 1 : 0; } }
        public int Dimzin { get { return GetImpObj()->dimzin; } set { GetImpObj()->dimzin = value; } }
        public string Dimapost { get { return new string(GetImpObj()->dimapost); } set { SetText(GetImpObj()->dimapost, value); } }
        public string Dimpost { get { return new string(GetImpObj()->dimpost); } set { SetText(GetImpObj()->dimpost, value); } }
    }
}

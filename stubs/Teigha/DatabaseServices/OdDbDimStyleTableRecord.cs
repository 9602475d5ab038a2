// Stand-in for the DWG library: the native dimension-style record's data block, as the native stand-in
// (stubs/native/TD_Db.c) lays it out: reals, then object ids, then 32-bit values (flags, counts, colors, line
// weights, the decimal separator), then the two texts.
using System.Runtime.InteropServices;

namespace Teigha.DatabaseServices
{
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct OdDbDimStyleTableRecord
    {
        public double dimaltf;
        public double dimaltrnd;
        public double dimasz;
        public double dimcen;
        public double dimdle;
        public double dimdli;
        public double dimexe;
        public double dimexo;
        public double dimfxlen;
        public double dimgap;
        public double dimjogang;
        public double dimlfac;
        public double dimrnd;
        public double dimscale;
        public double dimtfac;
        public double dimtm;
        public double dimtp;
        public double dimtsz;
        public double dimtvp;
        public double dimtxt;
        public long dimblk;
        public long dimblk1;
        public long dimblk2;
        public long dimldrblk;
        public long dimltex1;
        public long dimltex2;
        public long dimltype;
        public long dimtxsty;
        public int dimadec;
        public int dimalt;
        public int dimaltd;
        public int dimalttd;
        public int dimalttz;
        public int dimaltu;
        public int dimaltz;
        public int dimarcsym;
        public int dimatfit;
        public int dimaunit;
        public int dimazin;
        public uint dimclrd;
        public uint dimclre;
        public uint dimclrt;
        public int dimdec;
        public int dimdsep;
        public int dimfrac;
        public int dimfxlenon;
        public int dimjust;
        public int dimlim;
        public int dimlunit;
        public int dimlwd;
        public int dimlwe;
        public int dimsah;
        public int dimsd1;
        public int dimsd2;
        public int dimse1;
        public int dimse2;
        public int dimsoxd;
        public int dimtad;
        public int dimtdec;
        public int dimtfill;
        public uint dimtfillclr;
        public int dimtih;
        public int dimtix;
        public int dimtmove;
        public int dimtofl;
        public int dimtoh;
        public int dimtol;
        public int dimtolj;
        public int dimtzin;
        public int dimupt;
        public int dimzin;
        public fixed char dimapost[256];
        public fixed char dimpost[256];

        [DllImport("TD_Db", CallingConvention = CallingConvention.Cdecl)]
        internal static extern OdDbDimStyleTableRecord* odDbDimStyleTableRecord_new();

        [DllImport("TD_Db", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void odDbDimStyleTableRecord_delete(OdDbDimStyleTableRecord* record);
    }
}

/* Stand-in for the DWG library's native database engine, only what part 096's jobs reach: a dimension holds its
   dimension-style data (a record block laid out as the managed OdDbDimStyleTableRecord in stubs/Teigha); the record
   and the dimension are created with the default style's values; getDimstyleData copies the dimension's data into a
   record, setDimstyleData writes a record's data back into the dimension whole. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#define EXPORT __attribute__((visibility("default")))

typedef struct OdDbDimStyleTableRecord {
    double dimaltf;
    double dimaltrnd;
    double dimasz;
    double dimcen;
    double dimdle;
    double dimdli;
    double dimexe;
    double dimexo;
    double dimfxlen;
    double dimgap;
    double dimjogang;
    double dimlfac;
    double dimrnd;
    double dimscale;
    double dimtfac;
    double dimtm;
    double dimtp;
    double dimtsz;
    double dimtvp;
    double dimtxt;
    int64_t dimblk;
    int64_t dimblk1;
    int64_t dimblk2;
    int64_t dimldrblk;
    int64_t dimltex1;
    int64_t dimltex2;
    int64_t dimltype;
    int64_t dimtxsty;
    int32_t dimadec;
    int32_t dimalt;
    int32_t dimaltd;
    int32_t dimalttd;
    int32_t dimalttz;
    int32_t dimaltu;
    int32_t dimaltz;
    int32_t dimarcsym;
    int32_t dimatfit;
    int32_t dimaunit;
    int32_t dimazin;
    uint32_t dimclrd;
    uint32_t dimclre;
    uint32_t dimclrt;
    int32_t dimdec;
    int32_t dimdsep;
    int32_t dimfrac;
    int32_t dimfxlenon;
    int32_t dimjust;
    int32_t dimlim;
    int32_t dimlunit;
    int32_t dimlwd;
    int32_t dimlwe;
    int32_t dimsah;
    int32_t dimsd1;
    int32_t dimsd2;
    int32_t dimse1;
    int32_t dimse2;
    int32_t dimsoxd;
    int32_t dimtad;
    int32_t dimtdec;
    int32_t dimtfill;
    uint32_t dimtfillclr;
    int32_t dimtih;
    int32_t dimtix;
    int32_t dimtmove;
    int32_t dimtofl;
    int32_t dimtoh;
    int32_t dimtol;
    int32_t dimtolj;
    int32_t dimtzin;
    int32_t dimupt;
    int32_t dimzin;
    uint16_t dimapost[256];
    uint16_t dimpost[256];
} OdDbDimStyleTableRecord;

typedef struct OdDbDimension {
    OdDbDimStyleTableRecord style;
} OdDbDimension;

/* DIMCLR* and DIMTFILLCLR: by block (method 0xC1); DIMLWD/DIMLWE: by block (-2). */
static void set_defaults (OdDbDimStyleTableRecord *d)
{
    memset (d, 0, sizeof *d);
    d->dimaltf = 25.4;
    d->dimasz = 0.18;
    d->dimcen = 0.09;
    d->dimdli = 0.38;
    d->dimexe = 0.18;
    d->dimexo = 0.0625;
    d->dimfxlen = 1.0;
    d->dimgap = 0.09;
    d->dimjogang = 0.78539816339744831;
    d->dimlfac = 1.0;
    d->dimscale = 1.0;
    d->dimtfac = 1.0;
    d->dimtxt = 0.18;
    d->dimaltd = 2;
    d->dimalttd = 2;
    d->dimaltu = 2;
    d->dimatfit = 3;
    d->dimclrd = 0xC1000000u;
    d->dimclre = 0xC1000000u;
    d->dimclrt = 0xC1000000u;
    d->dimdec = 4;
    d->dimdsep = '.';
    d->dimlunit = 2;
    d->dimlwd = -2;
    d->dimlwe = -2;
    d->dimtdec = 4;
    d->dimtfillclr = 0xC1000000u;
    d->dimtih = 1;
    d->dimtoh = 1;
    d->dimtolj = 1;
}

EXPORT OdDbDimStyleTableRecord *odDbDimStyleTableRecord_new (void)
{
    OdDbDimStyleTableRecord *d = malloc (sizeof *d);
    if (d)
        set_defaults (d);
    return d;
}

EXPORT void odDbDimStyleTableRecord_delete (OdDbDimStyleTableRecord *d)
{
    free (d);
}

EXPORT OdDbDimension *odDbDimension_new (void)
{
    OdDbDimension *dim = malloc (sizeof *dim);
    if (dim)
        set_defaults (&dim->style);
    return dim;
}

EXPORT void odDbDimension_delete (OdDbDimension *dim)
{
    free (dim);
}

EXPORT void odDbDimension_getDimstyleData (const OdDbDimension *dim, OdDbDimStyleTableRecord *record)
{
    *record = dim->style;
}

EXPORT void odDbDimension_setDimstyleData (OdDbDimension *dim, const OdDbDimStyleTableRecord *record)
{
    dim->style = *record;
}

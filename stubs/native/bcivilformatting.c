/* Stand-in for the civil base library's formatting library (bcivilformatting.3.0): numbers, angles, directions,
   bearings, stations and slopes to text, and text back to values. Angles are radians; a direction runs
   counter-clockwise from +X, an azimuth clockwise from north. Byte strings are Latin-1, the bcParse_ and slope
   strings UTF-16. Status: 0 success, 1 error. */
#define _GNU_SOURCE
#include <math.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <ctype.h>
#include <stdint.h>
#include <locale.h>
#include <langinfo.h>

#define SUCCESS 0
#define ERROR 1
#define PI 3.14159265358979323846
#define TWOPI (2 * PI)
#define EXPORT __attribute__((visibility("default")))

/* Base's unit codes */
enum { ANGLE_D = 1, ANGLE_DM, ANGLE_DMS, ANGLE_GRADIAN, ANGLE_RADIAN };
enum { DIR_CONVENTIONAL = 1, DIR_AZIMUTH, DIR_BEARING, DIR_AZIMUTHORBEARING, DIR_SOUTH_AZIMUTH, DIR_NORTH_BEARING };
enum { CARD_NORTH = 1, CARD_EAST, CARD_SOUTH, CARD_WEST };
enum { UNIT_DEGREE = 3, UNIT_GRADIAN, UNIT_RADIANS };
enum { OPT_TRUNCATION = 2, OPT_LEADINGZEROS = 4, OPT_ZEROTO2PI = 8, OPT_NODMSSPACES = 16, OPT_NOBEARINGSPACES = 32, OPT_LEADINGPLUS = 64 };
enum { SLOPE_RUNRISE = 1, SLOPE_RISERUN, SLOPE_PERCENT, SLOPE_DECIMAL, SLOPE_PERMILLE };
enum { RADIUS_RADIUS = 1, RADIUS_DEGREEARC, RADIUS_DEGREECHORD };

static double norm2pi (double a) { a = fmod (a, TWOPI); if (a < 0) a += TWOPI; if (a >= TWOPI) a -= TWOPI; return a; }

/* ---------------------------------------------------------------- locale */
static int s_honorLocale;

static char radix (void)
{
    char c = '.';
    if (s_honorLocale)
        {
        locale_t loc = newlocale (LC_NUMERIC_MASK, "", (locale_t) 0);
        if (loc)
            { const char *r = nl_langinfo_l (RADIXCHAR, loc); if (r && r[0] && !r[1]) c = r[0]; freelocale (loc); }
        }
    return c;
}

EXPORT void __bcFormat_HonorMachineLocale (void) { s_honorLocale = 1; }
EXPORT void __bcFormat_RestoreDefaultLocale (void) { s_honorLocale = 0; }

/* |v| with dec decimals (rounded, or cut when trunc), the integer part zero-padded to width. */
static void fixed (char *out, double v, int dec, int trunc, int width)
{
    double scale = pow (10.0, dec), s = fabs (v) * scale;
    char *p;
    s = trunc ? floor (s + 1e-9) : floor (s + 0.5);
    snprintf (out, 64, "%0*.*f", dec > 0 ? width + dec + 1 : width, dec, s / scale);
    if ((p = strchr (out, '.')) != NULL) *p = radix ();
}

/* ---------------------------------------------------------------- numbers */
EXPORT int __bcFormat_doubleByDecimalDigitsNoTrunc (char *out, double *v, int dec)
{
    if (dec < 0 || dec > 15)
        return ERROR;
    strcpy (out, *v < 0 && fabs (*v) * pow (10, dec) >= 0.5 ? "-" : "");
    fixed (out + strlen (out), *v, dec, 0, 1);
    return SUCCESS;
}

/* As NoTrunc, then trailing zeros (and a bare decimal point) are cut off. */
EXPORT int __bcFormat_doubleByDecimalDigits (char *out, double *v, int dec)
{
    char *sep;
    if (__bcFormat_doubleByDecimalDigitsNoTrunc (out, v, dec))
        return ERROR;
    if ((sep = strchr (out, radix ())) != NULL)
        {
        char *e = out + strlen (out) - 1;
        while (e > sep && *e == '0') *e-- = 0;
        if (e == sep) *e = 0;
        }
    return SUCCESS;
}

EXPORT int __bcFormat_doubleBySignificantDigits (char *out, double *v, int digits)
{
    char *p;
    if (digits < 1 || digits > 17)
        return ERROR;
    snprintf (out, 64, "%.*g", digits, *v);
    if ((p = strchr (out, '.')) != NULL) *p = radix ();
    return SUCCESS;
}

EXPORT int __bcFormat_doubleWithPrefixSuffix (char *out, const char *prefix, const char *suffix, int dec, double *v)
{
    char num[64];
    if (__bcFormat_doubleByDecimalDigitsNoTrunc (num, v, dec))
        return ERROR;
    snprintf (out, 256, "%s%s%s", prefix ? prefix : "", num, suffix ? suffix : "");
    return SUCCESS;
}

/* ---------------------------------------------------------------- angles */
static int formatAngle (char *out, double rad, int fmt, int dec, int opt, const char *dD, const char *mD, const char *sD, const char *gD)
{
    int trunc = (opt & OPT_TRUNCATION) != 0, w = (opt & OPT_LEADINGZEROS) ? 3 : 1;
    const char *sp = (opt & OPT_NODMSSPACES) ? "" : " ";
    double a, scale = pow (10.0, dec);
    char n1[64], n2[64];
    if (dec < 0 || dec > 12)
        return ERROR;
    if (opt & OPT_ZEROTO2PI)
        rad = norm2pi (rad);
    a = fabs (rad) * 180.0 / PI;
    strcpy (out, rad < 0 ? "-" : (opt & OPT_LEADINGPLUS) ? "+" : "");
    out += strlen (out);
    switch (fmt)
        {
        case ANGLE_D:
            fixed (n1, a, dec, trunc, w);
            sprintf (out, "%s%s", n1, dD);
            return SUCCESS;
        case ANGLE_DM:
        case ANGLE_DMS:
            {
            /* whole angle in the last unit, rounded once, so 59.9999" carries into the minutes */
            double unit = fmt == ANGLE_DM ? 60.0 : 3600.0, t = a * unit * scale;
            long long deg, min;
            double rest;
            t = (trunc ? floor (t + 1e-6) : floor (t + 0.5)) / scale;
            deg = (long long) floor (t / unit + 1e-12);
            rest = t - deg * unit;
            if (rest < 0) rest = 0;
            if (fmt == ANGLE_DM)
                {
                fixed (n2, rest, dec, 0, 2);
                sprintf (out, "%0*lld%s%s%s%s", w, deg, dD, sp, n2, mD);
                return SUCCESS;
                }
            min = (long long) floor (rest / 60.0 + 1e-12);
            fixed (n2, rest - min * 60.0, dec, 0, 2);
            sprintf (out, "%0*lld%s%s%02lld%s%s%s%s", w, deg, dD, sp, min, mD, sp, n2, sD);
            return SUCCESS;
            }
        case ANGLE_GRADIAN:
            fixed (n1, a * 200.0 / 180.0, dec, trunc, w);
            sprintf (out, "%s%s", n1, gD);
            return SUCCESS;
        case ANGLE_RADIAN:
            fixed (n1, fabs (rad), dec, trunc, 1);
            strcpy (out, n1);
            return SUCCESS;
        }
    return ERROR;
}

EXPORT int __bcFormat_getFormattedAngleExt (char *out, double *rad, int fmt, int dec, int opt, const char *dD, const char *mD, const char *sD, const char *gD)
{
    return formatAngle (out, *rad, fmt, dec, opt, dD, mD, sD, gD);
}

/* The plain form writes the parts without spaces. */
EXPORT int __bcFormat_getFormattedAngle (char *out, double *rad, int fmt, int dec, const char *dD, const char *mD, const char *sD)
{
    return formatAngle (out, *rad, fmt, dec, OPT_NODMSSPACES, dD, mD, sD, "g");
}

EXPORT int __bcFormat_doubleAngleToFormattedAngle (char *out, double *rad, int fmt, int dec, const char *dD, const char *mD, const char *sD)
{
    return __bcFormat_getFormattedAngle (out, rad, fmt, dec, dD, mD, sD);
}

static const char *skipBlanks (const char *s) { while (*s == ' ' || *s == '\t') s++; return s; }

static void trimCopy (char *dst, const char *src, size_t size)
{
    size_t n;
    src = skipBlanks (src);
    n = strlen (src);
    while (n && (src[n - 1] == ' ' || src[n - 1] == '\t')) n--;
    if (n >= size) n = size - 1;
    memmove (dst, src, n); dst[n] = 0;
    if (s_honorLocale && radix () != '.')
        for (char *p = dst; *p; p++) if (*p == radix ()) *p = '.';
}

/* An unsigned decimal number at *s, advancing past it. */
static int number (const char **s, double *v)
{
    const char *p = *s;
    char *end;
    if (!isdigit ((unsigned char) *p) && !(*p == '.' && isdigit ((unsigned char) p[1])))
        return 0;
    *v = strtod (p, &end);
    *s = end;
    return 1;
}

static int endsWith (const char *s, const char *suffix)
{
    size_t n = strlen (s), m = strlen (suffix);
    return n >= m && !strcasecmp (s + n - m, suffix);
}

/* Angle text to radians: "45.5", "45^30'15\"", "45-30-15", "45 30 15.5", "45d30m"; an explicit "g"/"gon"/"grad" or
   "r"/"rad" suffix overrides unit; otherwise unit 4 reads grads, 5 radians, anything else degrees. */
static int parseAngle (const char *text, int unit, double *rad)
{
    char buf[256], *e;
    const char *p;
    double f[3] = { 0, 0, 0 }, sign = 1;
    int n = 0;
    trimCopy (buf, text, sizeof buf);
    p = buf;
    if (*p == '+' || *p == '-') { sign = *p == '-' ? -1 : 1; p = skipBlanks (p + 1); }
    if (!*p)
        return ERROR;
    static const char *grads[] = { "grad", "gon", "g" }, *rads[] = { "rad", "r" };
    for (int i = 0; i < 3; i++)
        if (endsWith (p, grads[i])) { buf[strlen (buf) - strlen (grads[i])] = 0; unit = UNIT_GRADIAN; break; }
    for (int i = 0; i < 2 && unit != UNIT_GRADIAN; i++)
        if (endsWith (p, rads[i])) { buf[strlen (buf) - strlen (rads[i])] = 0; unit = UNIT_RADIANS; break; }
    if (unit == UNIT_GRADIAN || unit == UNIT_RADIANS)
        {
        double v = strtod (p, &e);
        if (e == p || *skipBlanks (e))
            return ERROR;
        *rad = sign * (unit == UNIT_GRADIAN ? v * PI / 200.0 : v);
        return SUCCESS;
        }
    while (*p)
        {
        if (n == 3 || !number (&p, &f[n]))
            return ERROR;
        n++;
        /* separators: degree marks (^, -, \xB0, d, :), minute (', m), second (", s), blanks */
        while (*p && strchr ("^-\xB0" "d:'m\"s \t", *p)) p++;
        }
    if (n == 0 || (n > 1 && (f[0] != floor (f[0]) || f[1] >= 60)) || (n > 2 && (f[1] != floor (f[1]) || f[2] >= 60)))
        return ERROR;
    *rad = sign * (f[0] + f[1] / 60.0 + f[2] / 3600.0) * PI / 180.0;
    return SUCCESS;
}

EXPORT int __bcFormat_getDoubleAngle (double *rad, const char *text) { return parseAngle (text, UNIT_DEGREE, rad); }
EXPORT int __bcFormat_getDoubleAngleExt (double *rad, int unit, const char *text) { return parseAngle (text, unit, rad); }

/* ---------------------------------------------------------------- directions */
/* Splits a direction into its three display levels: bearing letter, angle, bearing letter (the letters are empty
   for conventional directions and azimuths). */
static int directionLevels (char *l1, char *l2, char *l3, int *quadrant, int *cardinal, double dir, int angleFmt, int dirFmt, int dec, int opt,
                            const char *dD, const char *mD, const char *sD)
{
    double az = norm2pi (PI / 2 - dir), value;
    const double tol = 1e-9;
    *l1 = *l3 = 0;
    if (quadrant)
        { int q = (int) floor (norm2pi (dir) / (PI / 2)) + 1; *quadrant = q > 4 ? 4 : q; }
    *cardinal = 0;
    for (int c = 0; c < 4; c++)
        if (fabs (az - c * PI / 2) < tol || fabs (az - c * PI / 2 - TWOPI) < tol) *cardinal = CARD_NORTH + c;
    switch (dirFmt)
        {
        case DIR_CONVENTIONAL: value = norm2pi (dir); break;
        case DIR_AZIMUTH: case DIR_AZIMUTHORBEARING: value = az; break;
        case DIR_SOUTH_AZIMUTH: value = norm2pi (az + PI); break;
        case DIR_BEARING: case DIR_NORTH_BEARING:
            {
            int north = az <= PI / 2 + tol || az >= 3 * PI / 2 - tol, east = az <= PI + tol;
            value = north ? (az <= PI ? az : TWOPI - az) : fabs (PI - az);
            if (value < tol) value = 0;
            strcpy (l1, north ? "N" : "S");
            strcpy (l3, east && az > tol ? "E" : "W");
            if (value == 0) strcpy (l3, "E");
            break;
            }
        default: return ERROR;
        }
    return formatAngle (l2, value, angleFmt, dec, opt & ~OPT_ZEROTO2PI, dD, mD, sD, "g");
}

EXPORT int __bcFormat_getFormattedDirection (char *out, double *rad, int angleFmt, int dirFmt, int dec, const char *dD, const char *mD, const char *sD)
{
    char l1[8], l2[128], l3[8];
    int card;
    if (directionLevels (l1, l2, l3, NULL, &card, *rad, angleFmt, dirFmt, dec, OPT_NODMSSPACES, dD, mD, sD))
        return ERROR;
    if (*l1)
        sprintf (out, "%s %s %s", l1, l2, l3);
    else
        strcpy (out, l2);
    return SUCCESS;
}

/* Direction text to a direction: a bearing "N 45^30'00\" E" whatever the mode; otherwise an angle read per mode
   (conventional: the direction itself; south azimuth: from south; any other: azimuth), or, when ref is given,
   measured from the reference azimuth in the given sense. */
static int parseDirection (const char *text, int unit, int mode, const double *ref, int clockwise, double *dir)
{
    char buf[256];
    double a, az;
    size_t n;
    trimCopy (buf, text, sizeof buf);
    n = strlen (buf);
    if (n > 2 && strchr ("NnSs", buf[0]) && strchr ("EeWw", buf[n - 1]))
        {
        int north = toupper (buf[0]) == 'N', east = toupper (buf[n - 1]) == 'E';
        buf[n - 1] = 0;
        if (parseAngle (buf + 1, unit, &a) || a < 0 || a > PI / 2 + 1e-12)
            return ERROR;
        az = north ? (east ? a : TWOPI - a) : (east ? PI - a : PI + a);
        *dir = norm2pi (PI / 2 - az);
        return SUCCESS;
        }
    if (parseAngle (buf, unit, &a))
        return ERROR;
    if (ref)
        az = *ref + (mode == DIR_SOUTH_AZIMUTH ? PI : 0) + (clockwise ? a : -a);
    else if (mode == DIR_CONVENTIONAL)
        { *dir = norm2pi (a); return SUCCESS; }
    else
        az = mode == DIR_SOUTH_AZIMUTH ? a + PI : a;
    *dir = norm2pi (PI / 2 - az);
    return SUCCESS;
}

EXPORT int __bcFormat_getDoubleDirection (double *rad, const char *text) { return parseDirection (text, UNIT_DEGREE, DIR_AZIMUTH, NULL, 0, rad); }
EXPORT int __bcFormat_getDoubleDirectionExt (double *rad, int dirFmt, int unit, const char *text) { return parseDirection (text, unit, dirFmt, NULL, 0, rad); }

static int levelOptions (int trunc, int lz, int z2pi, int plus)
{
    return OPT_NODMSSPACES | (trunc ? OPT_TRUNCATION : 0) | (lz ? OPT_LEADINGZEROS : 0) | (z2pi ? OPT_ZEROTO2PI : 0) | (plus ? OPT_LEADINGPLUS : 0);
}

#define LEVEL_ARGS char *l1, char *l2, char *l3
#define FORMAT_ARGS int angleFmt, int dirFmt, int dec, int trunc, int lz, int z2pi, int plus
static int levels (LEVEL_ARGS, int *quadrant, int *cardinal, double angle, int kind, FORMAT_ARGS)
{
    return directionLevels (l1, l2, l3, quadrant, cardinal, angle, angleFmt, kind, dec, levelOptions (trunc, lz, z2pi, plus), "\xB0", "'", "\"");
}

EXPORT int __format_quadrantNumberConventional (LEVEL_ARGS, int *card, double *angle, FORMAT_ARGS)
{
    return levels (l1, l2, l3, NULL, card, *angle, DIR_CONVENTIONAL, angleFmt, dirFmt, dec, trunc, lz, z2pi, plus);
}

EXPORT int __format_quadrantNumberAzimuth (LEVEL_ARGS, int *card, double *angle, FORMAT_ARGS)
{
    return levels (l1, l2, l3, NULL, card, *angle, dirFmt == DIR_SOUTH_AZIMUTH ? DIR_SOUTH_AZIMUTH : DIR_AZIMUTH, angleFmt, dirFmt, dec, trunc, lz, z2pi, plus);
}

EXPORT int __format_quadrantNumberBearing (LEVEL_ARGS, int *card, double *angle, FORMAT_ARGS)
{
    return levels (l1, l2, l3, NULL, card, *angle, DIR_BEARING, angleFmt, dirFmt, dec, trunc, lz, z2pi, plus);
}

/* The quadrant counts counter-clockwise from +X (1 north-east, 2 north-west, 3 south-west, 4 south-east). */
EXPORT int __format_quadrantNumber (LEVEL_ARGS, int *quadrant, int *card, double *angle, FORMAT_ARGS)
{
    return levels (l1, l2, l3, quadrant, card, *angle, dirFmt, angleFmt, dirFmt, dec, trunc, lz, z2pi, plus);
}

/* A direction's levels for a direction format; for any other format value the plain angle goes to level 2. */
EXPORT int __format_getAngleStrings (LEVEL_ARGS, double *angle, FORMAT_ARGS)
{
    int card;
    if (dirFmt >= DIR_CONVENTIONAL && dirFmt <= DIR_NORTH_BEARING)
        return levels (l1, l2, l3, NULL, &card, *angle, dirFmt, angleFmt, dirFmt, dec, trunc, lz, z2pi, plus);
    *l1 = *l3 = 0;
    return formatAngle (l2, *angle, angleFmt, dec, levelOptions (trunc, lz, z2pi, plus), "\xB0", "'", "\"", "g");
}

/* ---------------------------------------------------------------- stations */
/* format 0: "1234.56"; 2: "12+34.56"; 3: "1+234.56". The part ahead of the plus is written as "0" when it is zero
   only with addPlusAhead ("0+05.50", else "+05.50"). */
static int formatStation (char *out, double st, int dec, int fmt, int trunc, int addPlusAhead, int allowNegative)
{
    double scale, s;
    long long whole, frac, div;
    char *o = out;
    if (dec < 0 || dec > 8 || (fmt != 0 && fmt != 2 && fmt != 3) || (st < 0 && !allowNegative))
        return ERROR;
    scale = pow (10.0, dec);
    s = fabs (st) * scale;
    s = trunc ? floor (s + 1e-6) : floor (s + 0.5);
    whole = (long long) (s / scale);
    frac = (long long) (s - whole * scale + 0.5);
    if (st < 0 && s > 0)
        *o++ = '-';
    if (fmt == 0)
        o += sprintf (o, "%lld", whole);
    else
        {
        div = fmt == 2 ? 100 : 1000;
        if (whole / div > 0 || addPlusAhead)
            o += sprintf (o, "%lld", whole / div);
        o += sprintf (o, "+%0*lld", fmt, whole % div);
        }
    if (dec > 0)
        sprintf (o, "%c%0*lld", radix (), dec, frac);
    else
        *o = 0;
    return SUCCESS;
}

EXPORT int __bcFormat_getFormattedStationEx (char *out, double *st, int dec, int fmt, int addPlusAhead, int allowNegative)
{
    return formatStation (out, *st, dec, fmt, 0, addPlusAhead, allowNegative);
}

EXPORT int __bcFormat_getFormattedStationExt (char *out, double *st, int dec, int fmt, int aheadTruncation, int addPlusAhead)
{
    return formatStation (out, *st, dec, fmt, aheadTruncation, addPlusAhead, 1);
}

/* Station and region: "12+34.56 R2". */
EXPORT int __bcFormat_getFormattedStationRegion (char *out, double *st, int region, int dec, int fmt)
{
    if (formatStation (out, *st, dec, fmt, 0, 1, 1))
        return ERROR;
    sprintf (out + strlen (out), " R%d", region);
    return SUCCESS;
}

/* "[-]12+34.56" (at most one plus) to 1234.56; *rest is what follows the number. */
static int parseStationNumber (const char *text, double *st, const char **rest)
{
    char num[128];
    int n = 0, plus = 0, digits = 0;
    const char *p = skipBlanks (text);
    if (*p == '-' || *p == '+') num[n++] = *p++;
    for (; *p && n < (int) sizeof num - 1; p++)
        {
        if (*p == '+') { if (plus++) return ERROR; continue; }
        if (*p == '.' || (s_honorLocale && *p == radix ())) { num[n++] = '.'; continue; }
        if (!isdigit ((unsigned char) *p)) break;
        num[n++] = *p; digits++;
        }
    num[n] = 0;
    if (!digits)
        return ERROR;
    *st = strtod (num, NULL);
    *rest = p;
    return SUCCESS;
}

/* Region after the station: " R2" (or " 2"); none gives -1. */
static int parseRegion (const char *p, int *region)
{
    char *e;
    p = skipBlanks (p);
    if (!*p) { *region = -1; return SUCCESS; }
    if (*p == 'R' || *p == 'r') p++;
    *region = (int) strtol (p, &e, 10);
    return e == p || *skipBlanks (e) ? ERROR : SUCCESS;
}

EXPORT int __bcFormat_getDoubleStationRegion (double *st, int *region, const char *text)
{
    const char *rest;
    int r;
    if (parseStationNumber (text, st, &rest) || parseRegion (rest, &r))
        return ERROR;
    *region = r < 0 ? 0 : r;
    return SUCCESS;
}

/* ---------------------------------------------------------------- slope text (UTF-16) */
static void toUtf16 (uint16_t *dst, const char *src)
{
    while ((*dst++ = (unsigned char) *src++) != 0) ;
}

/* Slope is rise over run: 1 run:rise ("2.00:1"), 2 rise:run ("1:2.00"), 3 percent, 4 decimal, 5 per mille. */
EXPORT int bcFormat_slopeToString (uint16_t *out, double v, int fmt, int prec)
{
    char num[64], buf[128];
    const char *sign = v < 0 ? "-" : "";
    switch (fmt)
        {
        case SLOPE_RUNRISE: case SLOPE_RISERUN:
            if (v == 0)
                { fixed (num, 0, prec, 0, 1); snprintf (buf, sizeof buf, fmt == SLOPE_RUNRISE ? "1:%s" : "%s:1", num); break; }
            fixed (num, 1.0 / fabs (v), prec, 0, 1);
            snprintf (buf, sizeof buf, fmt == SLOPE_RUNRISE ? "%s%s:1" : "%s1:%s", sign, num);
            break;
        case SLOPE_PERCENT: fixed (num, v * 100, prec, 0, 1); snprintf (buf, sizeof buf, "%s%s%%", sign, num); break;
        case SLOPE_DECIMAL: fixed (num, v, prec, 0, 1); snprintf (buf, sizeof buf, "%s%s", sign, num); break;
        case SLOPE_PERMILLE:
            fixed (num, v * 1000, prec, 0, 1); snprintf (buf, sizeof buf, "%s%s", sign, num);
            toUtf16 (out, buf);
            out[strlen (buf)] = 0x2030; out[strlen (buf) + 1] = 0;
            return SUCCESS;
        default: return ERROR;
        }
    toUtf16 (out, buf);
    return SUCCESS;
}

/* ---------------------------------------------------------------- bcParse (UTF-16 text) */
/* UTF-16 to Latin-1; the per-mille sign becomes \x89, others outside Latin-1 fail. */
static int fromUtf16 (char *dst, const uint16_t *src, size_t size)
{
    size_t n = 0;
    if (!src)
        return ERROR;
    for (; *src; src++)
        {
        if (n + 1 >= size) return ERROR;
        if (*src == 0x2030) dst[n++] = '\x89';
        else if (*src < 256) dst[n++] = (char) *src;
        else return ERROR;
        }
    dst[n] = 0;
    return SUCCESS;
}

typedef struct { const char *name; double factor; } Unit;
static const Unit s_linear[] = { { "m", 1 }, { "meter", 1 }, { "meters", 1 }, { "metre", 1 }, { "metres", 1 }, { "cm", .01 }, { "mm", .001 },
    { "km", 1000 }, { "ft", .3048 }, { "'", .3048 }, { "feet", .3048 }, { "foot", .3048 }, { "usft", 1200.0 / 3937.0 }, { "sft", 1200.0 / 3937.0 },
    { "in", .0254 }, { "\"", .0254 }, { "yd", .9144 }, { "mi", 1609.344 }, { 0 } };
static const Unit s_area[] = { { "m2", 1 }, { "m^2", 1 }, { "sqm", 1 }, { "ft2", .09290304 }, { "ft^2", .09290304 }, { "sf", .09290304 },
    { "sqft", .09290304 }, { "yd2", .83612736 }, { "sy", .83612736 }, { "ac", 4046.8564224 }, { "acre", 4046.8564224 }, { "acres", 4046.8564224 },
    { "ha", 10000 }, { "km2", 1e6 }, { "mi2", 2589988.110336 }, { "in2", .00064516 }, { 0 } };
static const Unit s_volume[] = { { "m3", 1 }, { "m^3", 1 }, { "ft3", .028316846592 }, { "cf", .028316846592 }, { "yd3", .764554857984 },
    { "cy", .764554857984 }, { "l", .001 }, { "in3", .000016387064 }, { 0 } };
static const Unit s_time[] = { { "s", 1 }, { "sec", 1 }, { "min", 60 }, { "h", 3600 }, { "hr", 3600 }, { "d", 86400 }, { "day", 86400 }, { 0 } };
static const Unit s_velocity[] = { { "m/s", 1 }, { "km/h", 1 / 3.6 }, { "kph", 1 / 3.6 }, { "mph", .44704 }, { "ft/s", .3048 }, { "fps", .3048 },
    { "kn", 1852.0 / 3600.0 }, { 0 } };

/* A quantity: one number without unit (taken in default units), or a sum of number-unit terms ("5' 6\"");
   the unit factors (to SI) are divided by toSI, the factor of the default unit. */
static int parseQuantity (const char *text, const Unit *units, double toSI, double *v)
{
    char buf[256];
    const char *p;
    double total = 0, sign = 1, x;
    int terms = 0, bare = 0;
    trimCopy (buf, text, sizeof buf);
    p = buf;
    if (*p == '+' || *p == '-') { sign = *p == '-' ? -1 : 1; p = skipBlanks (p + 1); }
    while (*p)
        {
        char unit[32];
        int n = 0;
        const Unit *u;
        if (bare || !number (&p, &x))
            return ERROR;
        p = skipBlanks (p);
        while (*p && !isdigit ((unsigned char) *p) && *p != ' ' && *p != '.' && n < 31) unit[n++] = *p++;
        unit[n] = 0;
        p = skipBlanks (p);
        terms++;
        if (!n)
            { if (terms > 1) return ERROR; total += x * toSI; bare = 1; continue; }
        for (u = units; u->name && strcasecmp (u->name, unit); u++) ;
        if (!u->name)
            return ERROR;
        total += x * u->factor;
        }
    if (!terms || toSI == 0)
        return ERROR;
    *v = sign * total / toSI;
    return SUCCESS;
}

EXPORT int bcParse_stringToDouble (double *v, const uint16_t *text)
{
    char buf[256], *e;
    if (fromUtf16 (buf, text, sizeof buf))
        return ERROR;
    trimCopy (buf, buf, sizeof buf);
    if (!*buf)
        return ERROR;
    *v = strtod (buf, &e);
    return *e || e == buf || isalpha ((unsigned char) buf[0]) ? ERROR : SUCCESS;
}

#define PARSE_UNITS(name, table, power) \
EXPORT int name (double *v, const uint16_t *text, double def) \
{ \
    char buf[256]; \
    return fromUtf16 (buf, text, sizeof buf) || parseQuantity (buf, table, pow (def, power), v); \
}
PARSE_UNITS (bcParse_stringToLinear, s_linear, 1)
PARSE_UNITS (bcParse_stringToArea, s_area, 2)
PARSE_UNITS (bcParse_stringToVolume, s_volume, 3)
PARSE_UNITS (bcParse_stringToTime, s_time, 1)
PARSE_UNITS (bcParse_stringToVelocity, s_velocity, 1)

EXPORT int bcParse_stringToAngle (double *v, const uint16_t *text, int unit)
{
    char buf[256];
    return fromUtf16 (buf, text, sizeof buf) || parseAngle (buf, unit, v);
}

/* The int after the unit is the direction mode (Base's BC_UNIT_DIRMODE_*). */
EXPORT int bcParse_stringToDirection (double *v, const uint16_t *text, int unit, int mode)
{
    char buf[256];
    return fromUtf16 (buf, text, sizeof buf) || parseDirection (buf, unit, mode, NULL, 0, v);
}

EXPORT int bcParse_stringToDirection2 (double *v, const uint16_t *text, int unit, int mode, double azimuthAngle, int clockwise)
{
    char buf[256];
    return fromUtf16 (buf, text, sizeof buf) || parseDirection (buf, unit, mode, &azimuthAngle, clockwise, v);
}

/* Slope (rise over run) from "2:1" (run:rise for unit 1, rise:run otherwise), "50%", "5\x89" or a number read per
   unit. The track gauge plays no part in these forms. */
EXPORT int bcParse_stringToSlope (double *v, const uint16_t *text, int unit, double trackGauge)
{
    char buf[256], *colon, *e;
    double a, b, sign = 1;
    size_t n;
    if (fromUtf16 (buf, text, sizeof buf))
        return ERROR;
    trimCopy (buf, buf, sizeof buf);
    if (*buf == '-' || *buf == '+') { sign = *buf == '-' ? -1 : 1; memmove (buf, buf + 1, strlen (buf)); }
    if ((colon = strchr (buf, ':')) != NULL)
        {
        *colon = 0;
        a = strtod (buf, &e);
        if (e == buf || *skipBlanks (e)) return ERROR;
        b = strtod (colon + 1, &e);
        if (e == colon + 1 || *skipBlanks (e)) return ERROR;
        if ((unit == SLOPE_RUNRISE ? a : b) == 0) return ERROR;
        *v = sign * (unit == SLOPE_RUNRISE ? b / a : a / b);
        return SUCCESS;
        }
    n = strlen (buf);
    if (n && (buf[n - 1] == '%' || buf[n - 1] == '\x89'))
        { unit = buf[n - 1] == '%' ? SLOPE_PERCENT : SLOPE_PERMILLE; buf[--n] = 0; }
    a = strtod (buf, &e);
    if (e == buf || *skipBlanks (e))
        return ERROR;
    switch (unit)
        {
        case SLOPE_PERCENT: *v = sign * a / 100; return SUCCESS;
        case SLOPE_PERMILLE: *v = sign * a / 1000; return SUCCESS;
        case SLOPE_DECIMAL: *v = sign * a; return SUCCESS;
        case SLOPE_RUNRISE: case SLOPE_RISERUN: if (a == 0) return ERROR; *v = sign / a; return SUCCESS;
        }
    return ERROR;
}

/* Radius in default units: as a length, or from a degree of curve over dUnitDegreeOfCurvature (arc or chord). */
EXPORT int bcParse_stringToRadius (double *v, const uint16_t *text, double def, int style, double unitLength, int angleUnit)
{
    char buf[256];
    double D;
    if (fromUtf16 (buf, text, sizeof buf))
        return ERROR;
    if (style == RADIUS_RADIUS)
        return parseQuantity (buf, s_linear, def, v);
    if ((style != RADIUS_DEGREEARC && style != RADIUS_DEGREECHORD) || parseAngle (buf, angleUnit, &D) || D <= 0)
        return ERROR;
    *v = style == RADIUS_DEGREEARC ? unitLength / D : unitLength / 2 / sin (D / 2);
    return SUCCESS;
}

/* "AB 12+34.56", "AB12+34.56" or "12+34.56" to the station (a unit may follow) and the name (up to 63 characters). */
EXPORT int bcParse_stringToStationByName (double *v, uint16_t *name, const uint16_t *text, double def)
{
    char buf[256], nm[64] = "", num[256];
    const char *p, *rest;
    size_t len = 0;
    double st;
    int i;
    if (fromUtf16 (buf, text, sizeof buf))
        return ERROR;
    trimCopy (buf, buf, sizeof buf);
    p = buf;
    if (isalpha ((unsigned char) *p))
        {
        const char *sp = strchr (p, ' ');
        if (sp)
            len = sp - p;
        else
            for (len = strlen (p); len > 0 && !isalpha ((unsigned char) p[len - 1]); len--) ;
        if (len >= sizeof nm) return ERROR;
        memcpy (nm, p, len); nm[len] = 0;
        p += len;
        }
    if (parseStationNumber (p, &st, &rest))
        return ERROR;
    if (*skipBlanks (rest))
        {
        snprintf (num, sizeof num, "%.17g%s", st, rest);
        if (parseQuantity (num, s_linear, def, &st)) return ERROR;
        }
    *v = st;
    for (i = 0; nm[i]; i++) name[i] = (unsigned char) nm[i];
    name[i] = 0;
    return SUCCESS;
}

/* "12+34.56 R2" to the station and its region index; without a region the index is left as it is. */
EXPORT int bcParse_stringToStationByIndex (double *v, int *index, const uint16_t *text, double def)
{
    char buf[256];
    const char *rest;
    double st;
    int r;
    if (fromUtf16 (buf, text, sizeof buf) || parseStationNumber (buf, &st, &rest) || parseRegion (rest, &r))
        return ERROR;
    *v = st;
    if (r >= 0)
        *index = r;
    return SUCCESS;
}

/* Stand-in for the civil base library's native core (bcivilcorewrapper.3.0): 2D math, angle and unit conversions,
   point-name and number tests, best fits and 2D transforms. Angles are radians unless the name says degree;
   a direction runs counter-clockwise from +X, an azimuth clockwise from north. Status: 0 success, 1 error. */
#include <math.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <ctype.h>
#include <float.h>

#define SUCCESS 0
#define ERROR 1
#define EPS 1e-12
#define PI 3.14159265358979323846
#define TWOPI (2 * PI)
#define EXPORT __attribute__((visibility("default")))

static double norm2pi (double a) { a = fmod (a, TWOPI); if (a < 0) a += TWOPI; if (a >= TWOPI) a -= TWOPI; return a; }
static double normpi (double a) { a = norm2pi (a); return a > PI ? a - TWOPI : a; }
static double norm360 (double a) { a = fmod (a, 360.0); if (a < 0) a += 360.0; return a; }

/* ---------------------------------------------------------------- bcMath */
EXPORT void __bcMath_doubleMax (double *a, double *b, double *r) { *r = *a > *b ? *a : *b; }
EXPORT void __bcMath_doubleMin (double *a, double *b, double *r) { *r = *a < *b ? *a : *b; }
EXPORT void __bcMath_normalizeAngle (double *a, double *r) { *r = norm2pi (*a); }
EXPORT int __bcMath_doublesNearEqual (double *a, double *b, double *tol) { return fabs (*a - *b) <= *tol; }
EXPORT void __bcMath_atan2 (double *y, double *x, double *r) { *r = atan2 (*y, *x); }
EXPORT int __bcMath_anglesNearEqual (double *a, double *b, double *tol) { return fabs (normpi (*a - *b)) <= *tol; }
EXPORT void __bcMath_distance2d (double *x1, double *y1, double *x2, double *y2, double *r) { *r = hypot (*x2 - *x1, *y2 - *y1); }
EXPORT void __bcMath_distance3d (double *x1, double *y1, double *z1, double *x2, double *y2, double *z2, double *r)
{
    double dx = *x2 - *x1, dy = *y2 - *y1, dz = *z2 - *z1;
    *r = sqrt (dx * dx + dy * dy + dz * dz);
}
EXPORT void __bcMath_direction2d (double *x1, double *y1, double *x2, double *y2, double *r) { *r = norm2pi (atan2 (*y2 - *y1, *x2 - *x1)); }

EXPORT int __bcMath_locateByDistanceDirection2d (double *x2, double *y2, double *x1, double *y1, double *dist, double *dir)
{
    *x2 = *x1 + *dist * cos (*dir);
    *y2 = *y1 + *dist * sin (*dir);
    return SUCCESS;
}

EXPORT int __bcMath_locateByDistanceTangent2d (double *x2, double *y2, double *x1, double *y1, double *dist, double *tx, double *ty)
{
    double len = hypot (*tx, *ty);
    if (len < EPS)
        return ERROR;
    *x2 = *x1 + *dist * *tx / len;
    *y2 = *y1 + *dist * *ty / len;
    return SUCCESS;
}

/* Rotates the point about the origin by angle, then translates it. */
EXPORT int __bcMath_locateByTranslationRotation2d (double *xo, double *yo, double *x, double *y, double *tx, double *ty, double *angle)
{
    double c = cos (*angle), s = sin (*angle), px = *x, py = *y;
    *xo = *tx + px * c - py * s;
    *yo = *ty + px * s + py * c;
    return SUCCESS;
}

/* Signed turn from direction1 to direction2, in (-pi, pi], counter-clockwise positive. */
EXPORT void __bcMath_angleBetweenDirections (double *d1, double *d2, double *r) { *r = normpi (*d2 - *d1); }

EXPORT int __bcMath_intersectLineWithLine2d (double *xP, double *yP, double *x1, double *y1, double *x2, double *y2,
                                             double *x3, double *y3, double *x4, double *y4)
{
    double ax = *x2 - *x1, ay = *y2 - *y1, bx = *x4 - *x3, by = *y4 - *y3;
    double den = ax * by - ay * bx, t;
    if (fabs (den) <= EPS * (hypot (ax, ay) * hypot (bx, by) + EPS))
        return ERROR;
    t = ((*x3 - *x1) * by - (*y3 - *y1) * bx) / den;
    *xP = *x1 + t * ax;
    *yP = *y1 + t * ay;
    return SUCCESS;
}

/* Offset of a point from the line through 1 and 2: positive left of 1->2, negative right. */
EXPORT int __bcMath_offsetToLine2d (double *off, double *x, double *y, double *x1, double *y1, double *x2, double *y2)
{
    double dx = *x2 - *x1, dy = *y2 - *y1, len = hypot (dx, dy);
    if (len < EPS)
        return ERROR;
    *off = (dx * (*y - *y1) - dy * (*x - *x1)) / len;
    return SUCCESS;
}

/* 1 when the point lies left of 1->2, -1 right, 0 on the line. */
EXPORT int __bcMath_sideOfLine2d (double *x, double *y, double *x1, double *y1, double *x2, double *y2)
{
    double c = (*x2 - *x1) * (*y - *y1) - (*y2 - *y1) * (*x - *x1);
    double scale = hypot (*x2 - *x1, *y2 - *y1) * (hypot (*x - *x1, *y - *y1) + 1.0);
    if (fabs (c) <= 1e-10 * scale)
        return 0;
    return c > 0 ? 1 : -1;
}

EXPORT int __bcMath_projectOnLine2d (double *xP, double *yP, double *off, double *x, double *y, double *x1, double *y1, double *x2, double *y2)
{
    double dx = *x2 - *x1, dy = *y2 - *y1, l2 = dx * dx + dy * dy, t;
    if (l2 < EPS * EPS)
        return ERROR;
    t = ((*x - *x1) * dx + (*y - *y1) * dy) / l2;
    *xP = *x1 + t * dx;
    *yP = *y1 + t * dy;
    *off = (dx * (*y - *y1) - dy * (*x - *x1)) / sqrt (l2);
    return SUCCESS;
}

/* positP: signed distance along the tangent from (x1, y1) to the foot; powerP: squared distance point-foot. */
EXPORT int __bcMath_projectOnLineDefinedByPointAndTangent2d (double *xP, double *yP, double *posit, double *power,
                                                             double *x, double *y, double *x1, double *y1, double *tx, double *ty)
{
    double len = hypot (*tx, *ty), ux, uy, t;
    if (len < EPS)
        return ERROR;
    ux = *tx / len; uy = *ty / len;
    t = (*x - *x1) * ux + (*y - *y1) * uy;
    *xP = *x1 + t * ux;
    *yP = *y1 + t * uy;
    *posit = t;
    *power = (*x - *xP) * (*x - *xP) + (*y - *yP) * (*y - *yP);
    return SUCCESS;
}

/* Clothoid between the start direction db and the arrival direction da, from radius r1 to r2 (0 = straight):
   the curvature runs linearly, so the turn is L * (k1 + k2) / 2. */
EXPORT void __bcMath_spiralLength (double *db, double *da, double *r1, double *r2, double *r)
{
    double k1 = *r1 != 0 ? 1.0 / fabs (*r1) : 0, k2 = *r2 != 0 ? 1.0 / fabs (*r2) : 0;
    *r = (k1 + k2) > 0 ? 2.0 * fabs (normpi (*da - *db)) / (k1 + k2) : 0.0;
}

EXPORT void __bcMath_factorial (int n, double *r)
{
    double f = 1;
    for (int i = 2; i <= n; i++)
        f *= i;
    *r = n < 0 ? 0 : f;
}

/* a! / b! */
EXPORT void __bcMath_factorialDivision (int a, int b, double *r)
{
    double f = 1;
    if (a >= b) for (int i = b + 1; i <= a; i++) f *= i;
    else for (int i = a + 1; i <= b; i++) f /= i;
    *r = f;
}

EXPORT void __bcMath_scalarProduct2d (double *x1, double *y1, double *x2, double *y2, double *r) { *r = *x1 * *x2 + *y1 * *y2; }
EXPORT void __bcMath_crossProduct2d (double *x1, double *y1, double *x2, double *y2, double *r) { *r = *x1 * *y2 - *y1 * *x2; }

/* a x + b y + c = 0 with (a, b) the unit normal left of the direction. */
EXPORT int __bcMath_calculateLineEquationFromOriginAndDirection2d (double *a, double *b, double *c, double *x, double *y, double *dx, double *dy)
{
    double len = hypot (*dx, *dy);
    if (len < EPS)
        return ERROR;
    *a = -*dy / len;
    *b = *dx / len;
    *c = -(*a * *x + *b * *y);
    return SUCCESS;
}

EXPORT int __bcMath_projectPointOnCircle2d (double *xo, double *yo, double *alpha, double *x, double *y, double *xc, double *yc, double *radius)
{
    double dx = *x - *xc, dy = *y - *yc, len = hypot (dx, dy);
    if (len < EPS || *radius <= 0)
        return ERROR;
    *xo = *xc + *radius * dx / len;
    *yo = *yc + *radius * dy / len;
    *alpha = norm2pi (atan2 (dy, dx));
    return SUCCESS;
}

/* inP = 1 when the direction lies in the sector (start, start + sweep; a negative sweep turns clockwise),
   angleDifP = the turn from the start to the direction, in the sweep's sense. */
EXPORT int __bcMath_compareDirectionToSector (double *in, double *dif, double *dir, double *start, double *sweep, double *tol)
{
    double d = norm2pi (*dir - *start);
    if (*sweep < 0)
        d = d > 0 ? d - TWOPI : 0;
    if (fabs (d) > fabs (*sweep) + *tol && TWOPI - fabs (d) <= *tol)
        d = 0;
    *dif = d;
    *in = fabs (d) <= fabs (*sweep) + *tol ? 1.0 : 0.0;
    return SUCCESS;
}

/* The single coefficient a of the monic first-degree polynomial x + a = 0. */
EXPORT int __bcMath_solvePolynomialEquation (double *a, double *x, double *tol)
{
    *x = -*a;
    return SUCCESS;
}

/* Radius of the arc tangent to both tangents (back tangent through point 1 and the PI, ahead tangent through
   point 2 and the PI) that passes through the given point. Pairs come y first. */
EXPORT void __bcMath_passTangentCurveThruPoint (double *radius, double *t1y, double *t1x, double *t2y, double *t2x,
                                                double *piy, double *pix, double *py, double *px)
{
    double u1x = *t1x - *pix, u1y = *t1y - *piy, u2x = *t2x - *pix, u2y = *t2y - *piy;
    double l1 = hypot (u1x, u1y), l2 = hypot (u2x, u2y), wx, wy, lw, s, qx, qy, qw, qq, A, B, disc, best = 0;
    *radius = 0;
    if (l1 < EPS || l2 < EPS)
        return;
    u1x /= l1; u1y /= l1; u2x /= l2; u2y /= l2;
    wx = u1x + u2x; wy = u1y + u2y; lw = hypot (wx, wy);
    if (lw < EPS)
        return;
    wx /= lw; wy /= lw;
    s = sin (acos (fmax (-1.0, fmin (1.0, u1x * u2x + u1y * u2y))) / 2);
    qx = *px - *pix; qy = *py - *piy; qw = qx * wx + qy * wy; qq = qx * qx + qy * qy;
    /* |q - w R / s|^2 = R^2 */
    A = 1.0 / (s * s) - 1.0; B = -2.0 * qw / s;
    if (fabs (A) < EPS)
        { if (fabs (B) > EPS) *radius = -qq / B; return; }
    disc = B * B - 4 * A * qq;
    if (disc < 0)
        return;
    for (int k = -1; k <= 1; k += 2)
        {
        double R = (-B + k * sqrt (disc)) / (2 * A);
        /* the point must lie on the arc between the tangent points, on the PI's side of the centre */
        if (R > 0 && (qx - wx * R / s) * wx + (qy - wy * R / s) * wy <= 1e-9 * R && (best == 0 || R < best))
            best = R;
        }
    *radius = best;
}

EXPORT int __bcMath_calculateIntersectionCircleCircle2d (double *x1, double *y1, double *x2, double *y2, int *nb,
                                                         double *c1x, double *c1y, double *r1, double *c2x, double *c2y, double *r2, double *tol)
{
    double dx = *c2x - *c1x, dy = *c2y - *c1y, d = hypot (dx, dy), a, h2, h, mx, my;
    *nb = 0;
    if (*r1 <= 0 || *r2 <= 0 || d < EPS)
        return ERROR;
    if (d > *r1 + *r2 + *tol || d < fabs (*r1 - *r2) - *tol)
        return SUCCESS;
    a = (*r1 * *r1 - *r2 * *r2 + d * d) / (2 * d);
    h2 = *r1 * *r1 - a * a;
    h = h2 > 0 ? sqrt (h2) : 0;
    mx = *c1x + a * dx / d; my = *c1y + a * dy / d;
    if (h <= *tol)
        { *x1 = *x2 = mx; *y1 = *y2 = my; *nb = 1; return SUCCESS; }
    *x1 = mx - h * dy / d; *y1 = my + h * dx / d;
    *x2 = mx + h * dy / d; *y2 = my - h * dx / d;
    *nb = 2;
    return SUCCESS;
}

EXPORT int __bcMath_calculateIntersectionLineCircle2d (double *x1, double *y1, double *x2, double *y2, int *nb,
                                                       double *a, double *b, double *c, double *cx, double *cy, double *r, double *tol)
{
    double n = hypot (*a, *b), dist, fx, fy, h;
    *nb = 0;
    if (n < EPS || *r <= 0)
        return ERROR;
    dist = (*a * *cx + *b * *cy + *c) / n;
    if (fabs (dist) > *r + *tol)
        return SUCCESS;
    fx = *cx - dist * *a / n; fy = *cy - dist * *b / n;
    h = *r * *r - dist * dist; h = h > 0 ? sqrt (h) : 0;
    if (h <= *tol)
        { *x1 = *x2 = fx; *y1 = *y2 = fy; *nb = 1; return SUCCESS; }
    *x1 = fx - h * *b / n; *y1 = fy + h * *a / n;
    *x2 = fx + h * *b / n; *y2 = fy - h * *a / n;
    *nb = 2;
    return SUCCESS;
}

/* A sector is a start vector and a central angle (negative: clockwise); it is turned into start/sweep >= 0. */
static int sector (double vx, double vy, double ang, double *s, double *a)
{
    if (hypot (vx, vy) < EPS)
        return ERROR;
    *s = atan2 (vy, vx);
    *a = ang;
    if (ang < 0)
        { *s += ang; *a = -ang; }
    *s = norm2pi (*s);
    if (*a > TWOPI) *a = TWOPI;
    return SUCCESS;
}

/* Common part of two sectors; resultP = 1 when they overlap, 0 when they don't. */
EXPORT int __bcMath_calculateAngularSectorProduct (double *vx, double *vy, double *ang, int *result,
                                                   double *v1x, double *v1y, double *a1, double *v2x, double *v2y, double *a2)
{
    double s1, w1, s2, w2, d, start, end;
    if (sector (*v1x, *v1y, *a1, &s1, &w1) || sector (*v2x, *v2y, *a2, &s2, &w2))
        return ERROR;
    d = norm2pi (s2 - s1);
    if (d <= w1 + EPS)
        { start = d; end = fmin (w1, d + w2); }
    else if (d + w2 >= TWOPI - EPS)
        { start = 0; end = fmin (w1, d + w2 - TWOPI); }
    else
        { *result = 0; *ang = 0; *vx = *vy = 0; return SUCCESS; }
    *result = 1;
    *vx = cos (s1 + start); *vy = sin (s1 + start);
    *ang = end - start;
    return SUCCESS;
}

EXPORT int __bcMath_isDivisionPossible (double *num, double *den)
{
    if (*den == 0 || !isfinite (*den) || !isfinite (*num))
        return 0;
    return fabs (*den) >= 1 || fabs (*num) < fabs (*den) * DBL_MAX;
}

/* Union of two sectors that touch or overlap; disjoint sectors are an error. */
EXPORT int __bcMath_calculateAngularSectorSum (double *vx, double *vy, double *ang,
                                               double *v1x, double *v1y, double *a1, double *v2x, double *v2y, double *a2)
{
    double s1, w1, s2, w2, d, start, end;
    if (sector (*v1x, *v1y, *a1, &s1, &w1) || sector (*v2x, *v2y, *a2, &s2, &w2))
        return ERROR;
    d = norm2pi (s2 - s1);
    if (d <= w1 + EPS)
        { start = 0; end = fmax (w1, d + w2); }
    else if (d + w2 >= TWOPI - EPS)
        { start = d; end = TWOPI + w1; if (d + w2 > end) end = d + w2; }
    else
        return ERROR;
    if (end - start > TWOPI) end = start + TWOPI;
    *vx = cos (s1 + start); *vy = sin (s1 + start);
    *ang = end - start;
    return SUCCESS;
}

/* Signed angle from v1 to v2, in (-pi, pi]. */
EXPORT void __bcMath_getSweepAngleBetweenVectors2d (double *v1x, double *v1y, double *v2x, double *v2y, double *r)
{
    *r = atan2 (*v1x * *v2y - *v1y * *v2x, *v1x * *v2x + *v1y * *v2y);
}

EXPORT int __bcMath_normalizeVector2d (double *vx, double *vy)
{
    double len = hypot (*vx, *vy);
    if (len < EPS)
        return ERROR;
    *vx /= len; *vy /= len;
    return SUCCESS;
}

EXPORT int __bcMath_normalizeVector3d (double *vx, double *vy, double *vz)
{
    double len = sqrt (*vx * *vx + *vy * *vy + *vz * *vz);
    if (len < EPS)
        return ERROR;
    *vx /= len; *vy /= len; *vz /= len;
    return SUCCESS;
}

EXPORT int __bcMath_arcGetRange2d (double *xmin, double *ymin, double *xmax, double *ymax,
                                   double *xc, double *yc, double *startDir, double *sweep, double *radius)
{
    double s = *startDir, w = *sweep, e;
    if (*radius <= 0)
        return ERROR;
    if (w < 0)
        { s += w; w = -w; }
    if (w > TWOPI) w = TWOPI;
    s = norm2pi (s);
    e = s + w;
    *xmin = *xmax = *xc + *radius * cos (s);
    *ymin = *ymax = *yc + *radius * sin (s);
    for (int k = 0; k <= 9; k++)
        {
        double a = k == 0 ? e : (k - 1) * PI / 2, x, y;   /* the end, then every axis crossing in range */
        if (k > 0 && (a < s || a > e))
            continue;
        x = *xc + *radius * cos (a); y = *yc + *radius * sin (a);
        if (x < *xmin) *xmin = x;
        if (x > *xmax) *xmax = x;
        if (y < *ymin) *ymin = y;
        if (y > *ymax) *ymax = y;
        }
    return SUCCESS;
}

/* ---------------------------------------------------------------- bcConversion */
EXPORT void __bcConversion_directionToAzimuth (double *d, double *r) { *r = norm2pi (PI / 2 - *d); }
EXPORT void __bcConversion_azimuthToDirection (double *a, double *r) { *r = norm2pi (PI / 2 - *a); }
EXPORT void __bcConversion_directionToAzimuthDegree (double *d, double *r) { *r = norm360 (90.0 - *d); }
EXPORT void __bcConversion_azimuthToDirectionDegree (double *a, double *r) { *r = norm360 (90.0 - *a); }

/* 1 to 4, counter-clockwise from +X. */
EXPORT int __bcConversion_quadrantNumber (double *a)
{
    int q = (int) floor (norm2pi (*a) / (PI / 2)) + 1;
    return q > 4 ? 4 : q;
}

EXPORT void __bcConversion_degreeToRadian (double *a, double *r) { *r = *a * PI / 180.0; }
EXPORT void __bcConversion_gradToRadian (double *a, double *r) { *r = *a * PI / 200.0; }
EXPORT void __bcConversion_radianToDegree (double *a, double *r) { *r = *a * 180.0 / PI; }
EXPORT void __bcConversion_radianToGrad (double *a, double *r) { *r = *a * 200.0 / PI; }

static double dmsDegrees (double d, double m, double s)
{
    double v = fabs (d) + m / 60.0 + s / 3600.0;
    return d < 0 ? -v : v;
}

/* Degree and minutes to radians; minutes must lie in [0, 60). */
EXPORT int __bcConversion_degreeToDM (double *d, double *m, double *rad)
{
    if (*m < 0 || *m >= 60)
        return ERROR;
    *rad = dmsDegrees (*d, *m, 0) * PI / 180.0;
    return SUCCESS;
}

EXPORT int __bcConversion_degreeToDMS (double *d, double *m, double *s, double *rad)
{
    if (*m < 0 || *m >= 60 || *s < 0 || *s >= 60 || *m != floor (*m))
        return ERROR;
    *rad = dmsDegrees (*d, *m, *s) * PI / 180.0;
    return SUCCESS;
}

/* Degrees from degree-minutes; the same angle in radians goes to *rad. */
EXPORT void __bcConversion_DMToDegree (double *rad, int d, double *m, double *r)
{
    *r = dmsDegrees (d, *m, 0);
    *rad = *r * PI / 180.0;
}

EXPORT void __bcConversion_DMSTodegree (double *rad, int d, int m, double *s, double *r)
{
    *r = dmsDegrees (d, m, *s);
    *rad = *r * PI / 180.0;
}

/* To the nearest multiple of increment; a value on the boundary between two multiples goes up for BC_ROUND_UP (1)
   and down otherwise. */
static double roundBy (double v, double inc, int method)
{
    double q, lo, f;
    if (inc <= 0)
        return v;
    q = v / inc;
    lo = floor (q);
    f = q - lo;
    if (fabs (f - 0.5) <= 1e-9 * (fabs (q) + 1))
        return (method == 1 ? lo + 1 : lo) * inc;
    return (f > 0.5 ? lo + 1 : lo) * inc;
}

EXPORT void __bcConversion_roundDouble (double *rounded, double *v, double *inc, int method, double *r)
{
    *r = *rounded = roundBy (*v, *inc, method);
}

EXPORT void __bcConversion_roundDoubleByDecimalDigits (double *rounded, double *v, int digits, int method, double *r)
{
    double scale = pow (10.0, digits);
    *r = *rounded = roundBy (*v * scale, 1.0, method) / scale;
}

#define US_FOOT (1200.0 / 3937.0)
#define INT_FOOT 0.3048
EXPORT void __bcConversion_usfootToMeter (double *v, double *r) { *r = *v * US_FOOT; }
EXPORT void __bcConversion_internationalFootToMeter (double *v, double *r) { *r = *v * INT_FOOT; }
EXPORT void __bcConversion_meterToUsFoot (double *v, double *r) { *r = *v / US_FOOT; }
EXPORT void __bcConversion_meterToInternationalFoot (double *v, double *r) { *r = *v / INT_FOOT; }
EXPORT void __bcConversion_usFootToInternationalFoot (double *v, double *r) { *r = *v * US_FOOT / INT_FOOT; }
EXPORT void __bcConversion_internationalFootToUsFoot (double *v, double *r) { *r = *v * INT_FOOT / US_FOOT; }

/* Degree of curve in degrees for a 100-unit arc / chord. */
EXPORT void __bcConversion_radiusToDegree (double *R, double *r) { *r = *R != 0 ? 18000.0 / (PI * *R) : 0; }
EXPORT void __bcConversion_degreeToRadius (double *D, double *r) { *r = *D != 0 ? 18000.0 / (PI * *D) : 0; }
EXPORT void __bcConversion_radiusToDegreeChord (double *R, double *r) { *r = fabs (*R) >= 50 ? 2 * asin (50.0 / *R) * 180.0 / PI : 0; }
EXPORT void __bcConversion_degreeToRadiusChord (double *D, double *r) { *r = *D != 0 ? 50.0 / sin (*D * PI / 360.0) : 0; }

/* ---------------------------------------------------------------- bcString / bcUtil */
static const char *skipSign (const char *s) { return (*s == '+' || *s == '-') ? s + 1 : s; }

static int isDigits (const char *s)
{
    if (!*s) return 0;
    for (; *s; s++) if (!isdigit ((unsigned char) *s)) return 0;
    return 1;
}

static int isIntegerText (const char *s) { return isDigits (skipSign (s)); }

/* [+-] digits [. digits] [e [+-] digits], at least one digit in the mantissa. */
static int isRealText (const char *s)
{
    int n = 0;
    s = skipSign (s);
    while (isdigit ((unsigned char) *s)) { s++; n++; }
    if (*s == '.') { s++; while (isdigit ((unsigned char) *s)) { s++; n++; } }
    if (!n) return 0;
    if (*s == 'e' || *s == 'E')
        {
        s = skipSign (s + 1);
        if (!isdigit ((unsigned char) *s)) return 0;
        while (isdigit ((unsigned char) *s)) s++;
        }
    return *s == 0;
}

EXPORT int __bcString_isDigit (const char *s) { return isDigits (s); }

/* A number, blanks around it allowed. */
EXPORT int bcString_isNumeric (const char *s)
{
    char buf[256];
    size_t n;
    while (isspace ((unsigned char) *s)) s++;
    n = strlen (s);
    while (n && isspace ((unsigned char) s[n - 1])) n--;
    if (n == 0 || n >= sizeof buf) return 0;
    memcpy (buf, s, n); buf[n] = 0;
    return isRealText (buf);
}

EXPORT int bcString_isReal (const char *s) { return isRealText (s); }
EXPORT int __bcString_isPositiveReal (const char *s) { return isRealText (s) && strtod (s, NULL) > 0; }
EXPORT int __bcString_isNegativeReal (const char *s) { return isRealText (s) && strtod (s, NULL) < 0; }
EXPORT int __bcString_isInteger (const char *s) { return isIntegerText (s); }
EXPORT int __bcString_isPositiveInteger (const char *s) { return isIntegerText (s) && strtod (s, NULL) > 0; }
EXPORT int __bcString_isNegativeInteger (const char *s) { return isIntegerText (s) && strtod (s, NULL) < 0; }

/* "AB12" -> "AB", 12: the alphabetic part is everything before the trailing digits. */
EXPORT void __bcString_splitPointName (const char *point, char *alpha, long long *val)
{
    size_t n = strlen (point), i = n;
    while (i > 0 && isdigit ((unsigned char) point[i - 1])) i--;
    memcpy (alpha, point, i); alpha[i] = 0;
    *val = i < n ? strtoll (point + i, NULL, 10) : 0;
}

/* "1,2,3,5" -> "1-3,5": runs of consecutive numbers with the same alphabetic prefix become "first-last".
   The result is never longer than the input. */
EXPORT int __bcString_compressAlphaNumeric (char *out, const char *in, const char *sep)
{
    size_t seplen = strlen (sep), inlen = strlen (in);
    char *items, *p, prefix[256], prevPrefix[256] = "", first[256] = "", last[256] = "";
    long long prev = 0;
    int run = 0, any = 0;
    if (!seplen)
        return ERROR;
    items = malloc (inlen + 1);
    memcpy (items, in, inlen + 1);
    *out = 0;
    p = items;
    for (;;)
        {
        char *end = strstr (p, sep), item[256];
        long long v;
        size_t len = end ? (size_t) (end - p) : strlen (p);
        int numbered;
        if (len >= sizeof item) len = sizeof item - 1;
        memcpy (item, p, len); item[len] = 0;
        __bcString_splitPointName (item, prefix, &v);
        numbered = strlen (prefix) < len;
        if (run && numbered && v == prev + 1 && !strcmp (prefix, prevPrefix))
            { strcpy (last, item); run++; prev = v; }
        else
            {
            if (run)
                { if (any) strcat (out, sep); strcat (out, first); if (run > 1) { strcat (out, run > 2 ? "-" : sep); strcat (out, last); } any = 1; }
            strcpy (first, item); strcpy (last, item); strcpy (prevPrefix, prefix);
            prev = v; run = numbered ? 1 : 0;
            if (!numbered)
                { if (any) strcat (out, sep); strcat (out, item); any = 1; }
            }
        if (!end) break;
        p = end + seplen;
        }
    if (run)
        { if (any) strcat (out, sep); strcat (out, first); if (run > 1) { strcat (out, run > 2 ? "-" : sep); strcat (out, last); } }
    free (items);
    return SUCCESS;
}

EXPORT int __bcUtil_numberOfDigit (int v)
{
    long long a = v < 0 ? -(long long) v : v;
    int n = 1;
    while (a >= 10) { a /= 10; n++; }
    return n;
}

/* Digits after the decimal point in the shortest exact text of the value. */
EXPORT int __bcUtil_numberOfMantissaDigit (double *v)
{
    char buf[64], *dot, *e;
    int n;
    for (n = 1; n <= 17; n++)
        { snprintf (buf, sizeof buf, "%.*g", n, *v); if (strtod (buf, NULL) == *v) break; }
    snprintf (buf, sizeof buf, "%.*g", n, *v);
    if ((e = strchr (buf, 'e')) != NULL)
        {
        int exp = atoi (e + 1), mant;
        *e = 0;
        dot = strchr (buf, '.');
        mant = dot ? (int) strlen (dot + 1) : 0;
        return mant - exp > 0 ? mant - exp : 0;
        }
    dot = strchr (buf, '.');
    return dot ? (int) strlen (dot + 1) : 0;
}

EXPORT int __bcUtil_equalDouble (double *a, double *b, double *eps) { return fabs (*a - *b) <= *eps; }
EXPORT int __bcUtil_greaterDouble (double *a, double *b, double *eps) { return *a > *b + *eps; }

/* ---------------------------------------------------------------- bcBestFit */
/* Solves the n x n system A x = b (row-major, n <= 8) by Gaussian elimination with partial pivoting. */
static int solve (int n, double *A, double *b, double *x)
{
    for (int c = 0; c < n; c++)
        {
        int p = c;
        for (int r = c + 1; r < n; r++) if (fabs (A[r * n + c]) > fabs (A[p * n + c])) p = r;
        if (fabs (A[p * n + c]) < 1e-14)
            return ERROR;
        if (p != c)
            {
            for (int k = 0; k < n; k++) { double t = A[c * n + k]; A[c * n + k] = A[p * n + k]; A[p * n + k] = t; }
            double t = b[c]; b[c] = b[p]; b[p] = t;
            }
        for (int r = c + 1; r < n; r++)
            {
            double f = A[r * n + c] / A[c * n + c];
            for (int k = c; k < n; k++) A[r * n + k] -= f * A[c * n + k];
            b[r] -= f * b[c];
            }
        }
    for (int r = n - 1; r >= 0; r--)
        {
        double s = b[r];
        for (int k = r + 1; k < n; k++) s -= A[r * n + k] * x[k];
        x[r] = s / A[r * n + r];
        }
    return SUCCESS;
}

/* Least squares over observation rows: accumulates the normal equations row by row. */
typedef struct { int n; double N[64], u[8]; } Normal;
static void addRow (Normal *ne, const double *row, double obs)
{
    for (int i = 0; i < ne->n; i++)
        {
        ne->u[i] += row[i] * obs;
        for (int j = 0; j < ne->n; j++) ne->N[i * ne->n + j] += row[i] * row[j];
        }
}

/* Circle through three points. */
EXPORT int __bcBestFit_horz3PtCurveCalc (double *cx, double *cy, double *radius, double *x1, double *y1, double *x2, double *y2, double *x3, double *y3)
{
    double ax = *x2 - *x1, ay = *y2 - *y1, bx = *x3 - *x1, by = *y3 - *y1;
    double d = 2 * (ax * by - ay * bx), a2 = ax * ax + ay * ay, b2 = bx * bx + by * by, ux, uy;
    if (fabs (d) < EPS * (a2 + b2 + EPS))
        return ERROR;
    ux = (by * a2 - ay * b2) / d;
    uy = (ax * b2 - bx * a2) / d;
    *cx = *x1 + ux; *cy = *y1 + uy;
    *radius = hypot (ux, uy);
    return SUCCESS;
}

/* Least-squares circle through n points given as (N, E) pairs: x^2 + y^2 + D x + E y + F = 0. */
EXPORT int __bcBestFit_horzCurveCalc (double *radN, double *radE, double *radius, int n, double *m)
{
    Normal ne = { 3 };
    double p[3];
    if (n < 3 || !m)
        return ERROR;
    for (int i = 0; i < n; i++)
        {
        double x = m[2 * i], y = m[2 * i + 1], row[3] = { x, y, 1 };
        addRow (&ne, row, -(x * x + y * y));
        }
    if (solve (3, ne.N, ne.u, p))
        return ERROR;
    *radN = -p[0] / 2; *radE = -p[1] / 2;
    *radius = sqrt (*radN * *radN + *radE * *radE - p[2]);
    return SUCCESS;
}

/* Orthogonal least-squares line through n (x, y) points; the ends are the projections of the first and last
   points, rms the root mean square of the perpendicular residuals. */
EXPORT int __bcBestFit_lineCalc (double *x1, double *y1, double *x2, double *y2, double *rms, int n, double *m)
{
    double mx = 0, my = 0, sxx = 0, syy = 0, sxy = 0, th, ux, uy, ss = 0;
    if (n < 2 || !m)
        return ERROR;
    for (int i = 0; i < n; i++) { mx += m[2 * i]; my += m[2 * i + 1]; }
    mx /= n; my /= n;
    for (int i = 0; i < n; i++)
        {
        double dx = m[2 * i] - mx, dy = m[2 * i + 1] - my;
        sxx += dx * dx; syy += dy * dy; sxy += dx * dy;
        }
    if (sxx + syy < EPS)
        return ERROR;
    th = 0.5 * atan2 (2 * sxy, sxx - syy);
    ux = cos (th); uy = sin (th);
    for (int i = 0; i < n; i++)
        { double d = -(m[2 * i] - mx) * uy + (m[2 * i + 1] - my) * ux; ss += d * d; }
    double t1 = (m[0] - mx) * ux + (m[1] - my) * uy, t2 = (m[2 * n - 2] - mx) * ux + (m[2 * n - 1] - my) * uy;
    *x1 = mx + t1 * ux; *y1 = my + t1 * uy;
    *x2 = mx + t2 * ux; *y2 = my + t2 * uy;
    *rms = sqrt (ss / n);
    return SUCCESS;
}

/* Parabolic vertical curve y = A x^2 + B x + C through n (station, elevation) points: G1/G2 are the grades at the
   first and last station, L the length between them, R = 1 / (2A) the curve's radius. */
EXPORT int __bcBestFit_vertCurveCalc (double *A, double *B, double *C, double *G1, double *G2, double *L, double *R, double *rms, int n, double *m)
{
    Normal ne = { 3 };
    double p[3], ss = 0, xs = 0;
    if (n < 3 || !m)
        return ERROR;
    for (int i = 0; i < n; i++) xs += m[2 * i];
    xs /= n;   /* centred stations keep the normal equations well conditioned */
    for (int i = 0; i < n; i++)
        {
        double x = m[2 * i] - xs, row[3] = { x * x, x, 1 };
        addRow (&ne, row, m[2 * i + 1]);
        }
    if (solve (3, ne.N, ne.u, p))
        return ERROR;
    *A = p[0]; *B = p[1] - 2 * p[0] * xs; *C = p[2] - p[1] * xs + p[0] * xs * xs;
    for (int i = 0; i < n; i++)
        { double x = m[2 * i], d = m[2 * i + 1] - (*A * x * x + *B * x + *C); ss += d * d; }
    *G1 = 2 * *A * m[0] + *B;
    *G2 = 2 * *A * m[2 * n - 2] + *B;
    *L = m[2 * n - 2] - m[0];
    *R = *A != 0 ? 1.0 / (2 * *A) : 0;
    *rms = sqrt (ss / n);
    return SUCCESS;
}

/* Transform rows in the input matrix: x, y, X, Y. Residual statistics: refVar = sum v^2 / (2n - u), rms = sqrt(sum v^2 / n). */
static void stats (double ss, int n, int u, double *refVar, double *rms)
{
    *refVar = 2 * n > u ? ss / (2 * n - u) : 0;
    *rms = sqrt (ss / n);
}

EXPORT int __bcBestFit_transformPtBy2d (double *X, double *Y, double *a, double *b, double *c, double *d, double *x, double *y)
{
    double px = *x, py = *y;
    *X = *a * px - *b * py + *c;
    *Y = *b * px + *a * py + *d;
    return SUCCESS;
}

EXPORT int __bcBestFit_transformPtByAffine2d (double *X, double *Y, double *a, double *b, double *c, double *d, double *e, double *f, double *x, double *y)
{
    double px = *x, py = *y;
    *X = *a * px + *b * py + *c;
    *Y = *d * px + *e * py + *f;
    return SUCCESS;
}

EXPORT int __bcBestFit_transformPtByProjective2d (double *X, double *Y, double *a1, double *b1, double *c1, double *a2, double *b2, double *c2,
                                                  double *a3, double *b3, double *x, double *y)
{
    double px = *x, py = *y, w = *a3 * px + *b3 * py + 1;
    if (fabs (w) < EPS)
        return ERROR;
    *X = (*a1 * px + *b1 * py + *c1) / w;
    *Y = (*a2 * px + *b2 * py + *c2) / w;
    return SUCCESS;
}

/* Similarity (4 parameters): X = a x - b y + c, Y = b x + a y + d. */
EXPORT int __bcBestFit_transform2d (double *a, double *b, double *c, double *d, double *refVar, double *rms, int n, double *m)
{
    Normal ne = { 4 };
    double p[4], ss = 0;
    if (n < 2 || !m)
        return ERROR;
    for (int i = 0; i < n; i++)
        {
        double *r = m + 4 * i, rx[4] = { r[0], -r[1], 1, 0 }, ry[4] = { r[1], r[0], 0, 1 };
        addRow (&ne, rx, r[2]);
        addRow (&ne, ry, r[3]);
        }
    if (solve (4, ne.N, ne.u, p))
        return ERROR;
    *a = p[0]; *b = p[1]; *c = p[2]; *d = p[3];
    for (int i = 0; i < n; i++)
        {
        double *r = m + 4 * i, X, Y;
        __bcBestFit_transformPtBy2d (&X, &Y, a, b, c, d, &r[0], &r[1]);
        ss += (X - r[2]) * (X - r[2]) + (Y - r[3]) * (Y - r[3]);
        }
    stats (ss, n, 4, refVar, rms);
    return SUCCESS;
}

EXPORT int bcBestFit_transformCalcParam2d (double *a, double *b, double *c, double *d, double *x1, double *y1, double *X1, double *Y1,
                                           double *x2, double *y2, double *X2, double *Y2)
{
    double m[8] = { *x1, *y1, *X1, *Y1, *x2, *y2, *X2, *Y2 }, rv, rms;
    return __bcBestFit_transform2d (a, b, c, d, &rv, &rms, 2, m);
}

/* Affine (6 parameters): X = a x + b y + c, Y = d x + e y + f. */
EXPORT int __bcBestFit_transformAffine2d (double *a, double *b, double *c, double *d, double *e, double *f, double *refVar, double *rms, int n, double *m)
{
    Normal nx = { 3 }, ny = { 3 };
    double px[3], py[3], ss = 0;
    if (n < 3 || !m)
        return ERROR;
    for (int i = 0; i < n; i++)
        {
        double *r = m + 4 * i, row[3] = { r[0], r[1], 1 };
        addRow (&nx, row, r[2]);
        addRow (&ny, row, r[3]);
        }
    if (solve (3, nx.N, nx.u, px) || solve (3, ny.N, ny.u, py))
        return ERROR;
    *a = px[0]; *b = px[1]; *c = px[2]; *d = py[0]; *e = py[1]; *f = py[2];
    for (int i = 0; i < n; i++)
        {
        double *r = m + 4 * i, X, Y;
        __bcBestFit_transformPtByAffine2d (&X, &Y, a, b, c, d, e, f, &r[0], &r[1]);
        ss += (X - r[2]) * (X - r[2]) + (Y - r[3]) * (Y - r[3]);
        }
    stats (ss, n, 6, refVar, rms);
    return SUCCESS;
}

EXPORT int bcBestFit_transformCalcParamAffine2d (double *a1, double *b1, double *c1, double *a2, double *b2, double *c2,
                                                 double *x1, double *y1, double *X1, double *Y1, double *x2, double *y2, double *X2, double *Y2,
                                                 double *x3, double *y3, double *X3, double *Y3)
{
    double m[12] = { *x1, *y1, *X1, *Y1, *x2, *y2, *X2, *Y2, *x3, *y3, *X3, *Y3 }, rv, rms;
    return __bcBestFit_transformAffine2d (a1, b1, c1, a2, b2, c2, &rv, &rms, 3, m);
}

/* Projective (8 parameters): X = (a1 x + b1 y + c1) / (a3 x + b3 y + 1), Y likewise with a2, b2, c2; fitted on the
   linearised equations. */
EXPORT int __bcBestFit_transformProjective2d (double *a1, double *b1, double *c1, double *a2, double *b2, double *c2, double *a3, double *b3,
                                              double *refVar, double *rms, int n, double *m)
{
    Normal ne = { 8 };
    double p[8], ss = 0;
    if (n < 4 || !m)
        return ERROR;
    for (int i = 0; i < n; i++)
        {
        double *r = m + 4 * i;
        double rx[8] = { r[0], r[1], 1, 0, 0, 0, -r[0] * r[2], -r[1] * r[2] };
        double ry[8] = { 0, 0, 0, r[0], r[1], 1, -r[0] * r[3], -r[1] * r[3] };
        addRow (&ne, rx, r[2]);
        addRow (&ne, ry, r[3]);
        }
    if (solve (8, ne.N, ne.u, p))
        return ERROR;
    *a1 = p[0]; *b1 = p[1]; *c1 = p[2]; *a2 = p[3]; *b2 = p[4]; *c2 = p[5]; *a3 = p[6]; *b3 = p[7];
    for (int i = 0; i < n; i++)
        {
        double *r = m + 4 * i, X, Y;
        if (__bcBestFit_transformPtByProjective2d (&X, &Y, a1, b1, c1, a2, b2, c2, a3, b3, &r[0], &r[1]))
            return ERROR;
        ss += (X - r[2]) * (X - r[2]) + (Y - r[3]) * (Y - r[3]);
        }
    stats (ss, n, 8, refVar, rms);
    return SUCCESS;
}

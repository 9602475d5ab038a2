/*
 * Computes the magnetic declination and its yearly change at a geodetic position and time from a
 * World Magnetic Model coefficient file. The constructor does all the work: it turns the time into
 * a decimal year, opens the file through AbreWMM, has geomag load the coefficients, then calls
 * geomg1 twice, one year apart. It keeps the first declination and the difference between the two,
 * both in radians. geomag and geomg1 are two entries into E0000, which keeps its model arrays and
 * the last-used inputs in fields, so the reading entry must run before any evaluating entry.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace TortaTix.GeoReferencing
{
    public class CPMagneticDeclination
    {
        /// <summary>
        /// The reader is open only between AbreWMM and the end of E0000's reading entry, which
        /// closes it and sets it to null.
        /// </summary>
        BinaryReader wmmReader = null;
        /// <summary>
        /// Ends up as the empty string, WMM_file_not_found or WMM_file_is_outdated, and is copied
        /// back to the caller's errorMsg at the end of the constructor.
        /// </summary>
        object errorMessage = null;
        /// <summary>
        /// Lets the outdated-model message be set at most once per construction, even if both
        /// evaluations fail the time check.
        /// </summary>
        bool bWarned = false;

        double decDegreeLatitude = double.PositiveInfinity;
        double decDegreeLongitude = double.PositiveInfinity;
        double altitude = double.PositiveInfinity;
        DateTime theTime = new DateTime();

        double dTime = double.PositiveInfinity;
        /// <summary>
        /// These stay at PositiveInfinity when the file cannot be opened.
        /// </summary>
        double dDeclinacao = double.PositiveInfinity;
        double dVariacaoAnual = double.PositiveInfinity;

        private string WMMFilePath = "";

        public CPMagneticDeclination(double decDegreeLat, double decDegreeLong, double alt, DateTime tm, string wmmFilePath, ref object errorMsg)
        {
            errorMsg = "";
            errorMessage = errorMsg;

            WMMFilePath = wmmFilePath;

            decDegreeLatitude = decDegreeLat;
            decDegreeLongitude = decDegreeLong;

            // E0000 adds alt directly to lengths built from a and b, so alt has to be in their
            // unit; dividing by 1000 turns a value in metres into kilometres.
            altitude = alt / 1000;
            theTime = tm;

            int iYear = theTime.Year;
            DateTime dtLastDay = new DateTime(iYear, 12, 31, 0, 0, 0);

            // The DayOfYear of the year's last day is the length of the year, 365 or 366.
            int iTotalDays = dtLastDay.DayOfYear;
            double dTotalDays = iTotalDays;

            int iDays = theTime.DayOfYear;
            double dDays = iDays - 1;

            // This is a decimal year that counts whole days already passed. In a 365-day year,
            // day-of-year 182 gives iYear + 181/365, about iYear + 0.496, and day 1 gives exactly
            // iYear.
            dTime = iYear + (dDays / dTotalDays);

            dDeclinacao = dVariacaoAnual = double.PositiveInfinity;

            wmmReader = AbreWMM();

            // The reader is null when the file is missing or when opening it threw.
            if (wmmReader == null)
            {
                errorMessage = CPGeoReferencingStringTable.WMM_file_not_found;
            }

            bWarned = false;

            if (wmmReader != null)
            {
                // Degree 12 fills the 13-by-13 model arrays exactly; a larger value would index
                // past them.
                int maxdeg = 12;
                // This factor converts degrees to radians and equals cDegRad in E0000.
                double dtr = 0.017453292519943295;

                // This must run before geomg1: it parses the coefficients, builds the normalized
                // tables and closes the reader.
                geomag(ref maxdeg);

                double declinacao = double.PositiveInfinity;
                double inclinacao = double.PositiveInfinity;
                double intensidadeCampoMagnetico = double.PositiveInfinity;
                double gridVariation = double.PositiveInfinity;
                // declination and dip come back in degrees; all outputs keep their
                // PositiveInfinity start values if E0000 rejects the time.
                geomg1(altitude, decDegreeLatitude, decDegreeLongitude, dTime, ref declinacao, ref inclinacao, ref intensidadeCampoMagnetico, ref gridVariation);

                double dt = dTime;
                double declinacao1 = declinacao;
                double inclinacao1 = inclinacao;
                double intensidadeCampoMagnetico1 = intensidadeCampoMagnetico;

                // The second evaluation, one year later, gives the rate of change. E0000 checks
                // the time window only while otime is negative, so once the first call succeeds
                // this one is not checked. Position and altitude are unchanged, so only the
                // coefficient time adjustment is redone.
                double dt1 = dt + 1;
                geomg1(altitude, decDegreeLatitude, decDegreeLongitude, dt1, ref declinacao, ref inclinacao, ref intensidadeCampoMagnetico, ref gridVariation);

                double declinacao2 = declinacao;
                double inclinacao2 = inclinacao;
                double intensidadeCampoMagnetico2 = intensidadeCampoMagnetico;

                double xp1 = intensidadeCampoMagnetico1 * (Math.Cos(declinacao1 * dtr) * Math.Cos(inclinacao1 * dtr));
                double xp2 = intensidadeCampoMagnetico2 * (Math.Cos(declinacao2 * dtr) * Math.Cos(inclinacao2 * dtr));

                double yp1 = intensidadeCampoMagnetico1 * (Math.Cos(inclinacao1 * dtr) * Math.Sin(declinacao1 * dtr));
                double yp2 = intensidadeCampoMagnetico2 * (Math.Cos(inclinacao2 * dtr) * Math.Sin(declinacao2 * dtr));

                double zp1 = intensidadeCampoMagnetico1 * Math.Sin(inclinacao1 * dtr);
                double zp2 = intensidadeCampoMagnetico2 * Math.Sin(inclinacao2 * dtr);

                double xp12 = intensidadeCampoMagnetico1 * Math.Cos(inclinacao1 * dtr);
                double xp22 = intensidadeCampoMagnetico2 * Math.Cos(inclinacao2 * dtr);

                // This is the yearly change of declination in degrees: 10.0 now and 9.8 a year
                // later gives beta = -0.2. If the first evaluation was rejected, both values are
                // PositiveInfinity, so beta is NaN and dDeclinacao is infinite.
                double beta = declinacao2 - declinacao1;

                dDeclinacao = declinacao1 * dtr;
                dVariacaoAnual = beta * dtr;
            }

            if (wmmReader != null)
                wmmReader.Close();
            errorMsg = errorMessage;
        }

        /// <summary>
        /// This is the reading entry (IENTRY 0) with maxdeg as the model degree; E0000 ignores the
        /// position, time and output arguments on this path.
        /// </summary>
        void geomag(ref int maxdeg)
        {
            double dec = double.PositiveInfinity, dip = double.PositiveInfinity, ti = double.PositiveInfinity, gv = double.PositiveInfinity;
            E0000(0, ref maxdeg, 0, 0, 0, 0, ref dec, ref dip, ref ti, ref gv);
        }

        void geomg1(double alt, double glat, double glon, double time, ref double dec, ref double dip, ref double ti, ref double gv)
        {
            // The evaluating entry never reads maxdeg; the degree comes from the maxord set by the
            // reading entry.
            int maxdeg = 999999;
            E0000(1, ref maxdeg, alt, glat, glon, time, ref dec, ref dip, ref ti, ref gv);
        }


        // The model and the last position and time stay between the reading entry and the
        // evaluating entries.
        int maxord = 999999;
        /// <summary>
        /// c holds g coefficients on or above the diagonal at [n, m] and h coefficients below it at
        /// [m, n-1]; cd holds their yearly rates in the same layout, and tc is c moved to the
        /// evaluation time.
        /// </summary>
        double[,] c = new double[13, 13];
        double[,] cd = new double[13, 13];
        double[,] tc = new double[13, 13];
        /// <summary>
        /// dp holds the derivatives of the Legendre values with respect to colatitude, indexed [n,
        /// m].
        /// </summary>
        double[,] dp = new double[13, 13];
        /// <summary>
        /// k holds the coefficients of the three-term Legendre recursion.
        /// </summary>
        double[,] k = new double[13, 13];
        /// <summary>
        /// snorm is a 13-by-13 table flattened as m + n*13. It first holds normalization factors
        /// and then, during evaluation, the Legendre values for the current colatitude.
        /// </summary>
        double[] snorm = new double[169];
        /// <summary>
        /// sp and cp hold the sine and cosine of n times the longitude.
        /// </summary>
        double[] sp = new double[13];
        double[] cp = new double[13];
        /// <summary>
        /// fn and fm hold the per-degree and per-order multipliers for the radial and longitude
        /// sums.
        /// </summary>
        double[] fn = new double[13];
        double[] fm = new double[13];
        /// <summary>
        /// pp holds the recursion values used only at a pole.
        /// </summary>
        double[] pp = new double[13];
        double re = double.PositiveInfinity;
        /// <summary>
        /// These are the squares and fourth powers of the ellipsoid axes and their differences,
        /// used to convert geodetic coordinates to spherical ones.
        /// </summary>
        double a2 = double.PositiveInfinity, b2 = double.PositiveInfinity, c2 = double.PositiveInfinity, a4 = double.PositiveInfinity;
        double c4 = double.PositiveInfinity;
        double epoch = double.PositiveInfinity;
        /// <summary>
        /// The reading entry resets these to -1000, so the first evaluation recomputes everything
        /// and is time-checked.
        /// </summary>
        double otime = double.PositiveInfinity, oalt = double.PositiveInfinity, olat = double.PositiveInfinity, olon = double.PositiveInfinity;
        double ct = double.PositiveInfinity, st = double.PositiveInfinity;
        double r = double.PositiveInfinity;
        double ca = double.PositiveInfinity, sa = double.PositiveInfinity;

        /// <summary>
        /// Any IENTRY other than 1 reads and prepares the model; IENTRY 1 evaluates the field at
        /// one point and time. An evaluation reuses the cached geometry, longitude terms or
        /// time-adjusted coefficients when alt and glat, glon, or time match the last successful
        /// call.
        /// </summary>
        void E0000(int IENTRY, ref int maxdeg, double alt, double glat, double glon, double time, ref double declination, ref double dip, ref double totalIntensity, ref double gv)
        {
            bool lcmadeCalculos = false;
            int i;
            int m = 0, n = 0;
            int j;

            double a, b;
            double b4;

            double gnm = double.PositiveInfinity, hnm = double.PositiveInfinity, dgnm = double.PositiveInfinity, dhnm = double.PositiveInfinity;
            double flnmj;
            double dt;
            double q, q1, q2;
            double r2;
            double d;
            double aor, ar, br, bt, bp, bpp, par, temp1, temp2, parp, bx, by, bz, bh;

            char[] cspace = new char[20];
            char[] card = new char[81];
            char[] nin = new char[5];
            // snorm1 refers to the same array as snorm, so writing snorm1[0] sets snorm[0].
            double[] snorm1 = snorm;
            string stringValue, majek;

            if (IENTRY != 1)
            {
                // maxord caps every degree loop from here on.
                maxord = maxdeg;
                sp[0] = 0;
                // These are the sine and cosine of zero times longitude, used by the order-zero
                // terms.
                cp[0] = snorm1[0] = pp[0] = 1;
                dp[0, 0] = 0;
                //*
                //* INITIALIZE CONSTANTS
                //*
                a = 6378.137;
                b = 6356.7523142;
                re = 6371.2;
                a2 = a * a;
                b2 = b * b;
                c2 = a2 - b2;
                a4 = a2 * a2;
                b4 = b2 * b2;
                c4 = a4 - b4;
                c[0, 0] = 0;
                cd[0, 0] = 0;
                //*
                //* READ WORLD MAGNETIC MODEL SPHERICAL HARMONIC COEFFICIENTS
                //*
                wmmReader.Read(card, 0, 80);
                epoch = double.Parse(new string(card).Split(new[] { ' ', '\t', '\0' }, StringSplitOptions.RemoveEmptyEntries)[0], CultureInfo.InvariantCulture);

                while (true)
                {
                    wmmReader.Read(card, 0, 80);
                    for (i = 0; i < 4 && card[i] != 0; i++)
                    {
                        nin[i] = card[i];
                        nin[i + 1] = '\0';
                    }
                    majek = new string(nin).TrimEnd('\0');
                    // A record that starts with 9999 ends the coefficient list.
                    lcmadeCalculos = ("9999" == majek);

                    if (lcmadeCalculos)
                    {
                        break;
                    }

                    // A record has six fields: m and n, then g, h and their yearly rates. A record
                    // with fewer fields throws IndexOutOfRangeException.
                    string[] fields = new string(card).Split(new[] { ' ', '\t', '\r', '\n', '\0' }, StringSplitOptions.RemoveEmptyEntries);
                    m = int.Parse(fields[0]);
                    n = int.Parse(fields[1]);
                    gnm = double.Parse(fields[2], CultureInfo.InvariantCulture);
                    hnm = double.Parse(fields[3], CultureInfo.InvariantCulture);
                    dgnm = double.Parse(fields[4], CultureInfo.InvariantCulture);
                    dhnm = double.Parse(fields[5], CultureInfo.InvariantCulture);
                    // Records with n greater than m are skipped. For example, m 2 and n 1 puts g
                    // at [1,2] and h at [2,0].
                    if (n <= m)
                    {
                        c[n, m] = gnm;
                        cd[n, m] = dgnm;
                        if (n != 0)
                        {
                            c[m, n - 1] = hnm;
                            cd[m, n - 1] = dhnm;
                        }
                    }
                }

                //*
                //* CONVERT SCHMIDT NORMALIZED GAUSS COEFFICIENTS TO UNNORMALIZED
                //*
                snorm[0] = 1;
                // Each stored coefficient and rate is multiplied by snorm at m + n*13. For m 1
                // both factors are 1. For m 2, snorm[2] = 1.5; n 1 uses flnmj = 4/3, giving about
                // 1.732; n 2 uses flnmj = 1/4, giving about 0.866.
                m = 1;
                for (; m <= maxord; m++)
                {
                    snorm[m] = snorm[m - 1] * (2 * m - 1) / m;
                    j = 2;
                    n = 0;
                    int i1 = 1;
                    // l is m + 1, so n runs from 0 to m.
                    int l = (m - n + i1) / i1;
                    while (l > 0)
                    {
                        k[n, m] = ((m - 1) * (m - 1) - n * n) / (double)((2 * m - 1) * (2 * m - 3));
                        if (n > 0)
                        {
                            flnmj = (m - n + 1) * j / (double)(m + n);
                            snorm[m + n * 13] = snorm[m + (n - 1) * 13] * Math.Sqrt(flnmj);
                            // j is 2 only for n = 1, which gives the first nonzero order its extra
                            // factor.
                            j = 1;
                            c[m, n - 1] = snorm[m + n * 13] * c[m, n - 1];
                            cd[m, n - 1] = snorm[m + n * 13] * cd[m, n - 1];
                        }
                        c[n, m] = snorm[m + n * 13] * c[n, m];
                        cd[n, m] = snorm[m + n * 13] * cd[n, m];

                        l--;
                        n += i1;
                    }
                    // fm[0] and fn[0] stay 0, so the order-zero terms add nothing to bp.
                    fn[m] = m + 1;
                    fm[m] = m;
                }
                // The loop formula gives k[1,1] = (0 - 1)/(1 * -1) = 1; it is overwritten with 0
                // here.
                k[1, 1] = 0;

                // With these values the first evaluation finds every input changed and recomputes
                // all cached parts, and otime below zero turns on the time check.
                double x = -1000;
                olon = x;
                olat = x;
                oalt = x;
                otime = x;

                // The file is read only once for each object.
                wmmReader.Close(); wmmReader = null;

                return;
            }

            //*
            //* CHECK TIME IN CURRENT MODEL BOUNDS
            //*
            dt = time - epoch;
            if (otime < 0)
            {
                if (dt < 0 || dt > 5)
                {
                    if (!bWarned)
                    {
                        errorMessage = CPGeoReferencingStringTable.WMM_file_is_outdated;
                        bWarned = true;
                    }
                    return;
                }
            }

            //*
            //* CONVERT GEODETIC COORDINATES, ETC. TO SPHERICAL COORDINATES
            //*
            const double cDegRad = 3.14159265358979323846 / 180.0;
            double dglon = glon * cDegRad;
            double dglat = glat * cDegRad;
            double sinlon = Math.Sin(dglon);
            double sinlat = Math.Sin(dglat);
            double coslon = Math.Cos(dglon);
            double coslat = Math.Cos(dglat);
            double sinlat2 = sinlat * sinlat;
            double coslat2 = coslat * coslat;

            // sp[1] and cp[1] are refreshed on every call; the higher multiples are refreshed only
            // when the longitude changed.
            sp[1] = sinlon;
            cp[1] = coslon;
            // ct and st are the cosine and sine of the spherical colatitude, r is the radius, and
            // ca and sa are the rotation terms. They depend only on altitude and latitude, so they
            // are kept while those stay the same.
            if (alt != oalt || glat != olat)
            {
                q = Math.Sqrt(a2 - c2 * sinlat2);
                q1 = alt * q;
                q2 = (q1 + a2) / (q1 + b2) * ((q1 + a2) / (q1 + b2));
                ct = sinlat / Math.Sqrt(q2 * coslat2 + sinlat2);
                st = Math.Sqrt(1 - ct * ct);
                r2 = (alt * alt) + 2 * q1 + (a4 - c4 * sinlat2) / (q * q);
                r = Math.Sqrt(r2);
                d = Math.Sqrt(a2 * coslat2 + b2 * sinlat2);
                ca = (alt + d) / r;
                sa = c2 * coslat * sinlat / (r * d);
            }

            if (glon != olon)
            {
                // This angle-addition recurrence makes sp[n] and cp[n] the sine and cosine of n
                // times the longitude.
                n = 2;
                for (; n <= maxord; n++)
                {
                    sp[n] = (sp[1] * cp[n - 1]) + (cp[1] * sp[n - 1]);
                    cp[n] = (cp[1] * cp[n - 1]) - (sp[1] * sp[n - 1]);
                }
            }
            // ar starts at (re/r)^2 and gains one power per degree, so degree m uses (re/r)^(m+2);
            // degree 1 uses the cube.
            aor = re / r;
            ar = aor * aor;

            bpp = bp = bt = br = 0;

            m = 1;
            for (; m <= maxord; m++)
            {
                ar = ar * aor;
                n = 0;
                int i2 = 1;

                int id2 = (m + n + i2) / i2;
                while (id2 > 0)
                {
                    // snorm is overwritten in place with the Legendre values, and dp with their
                    // derivatives. The diagonal comes from the previous diagonal, [1,0] comes from
                    // [0,0], and the rest come from the three-term step with k.
                    if (alt != oalt || glat != olat)
                    {
                        if (m == n)
                        {
                            snorm[m + (n * 13)] = st * snorm[(m - 1) + ((n - 1) * 13)];
                            dp[n, m] = st * dp[(n - 1), (m - 1)] + ct * snorm[(m - 1) + ((n - 1) * 13)];
                        }

                        else if (m == 1 && n == 0)
                        {
                            snorm[m + (n * 13)] = ct * snorm[(m - 1) + (n * 13)];
                            dp[n, m] = ct * dp[n, (m - 1)] - st * snorm[(m - 1) + (n * 13)];
                        }

                        else if (m > 1 && m != n)
                        {
                            // For n = m - 1 there is no degree m - 2 term of that order, so those
                            // slots are zeroed before the step reads them.
                            if (n > m - 2)
                            {
                                snorm[(m - 2) + (n * 13)] = 0;
                            }
                            if (n > m - 2)
                            {
                                dp[n, (m - 2)] = 0;
                            }
                            snorm[m + (n * 13)] = (ct * snorm[(m - 1) + (n * 13)]) - k[n, m] * snorm[(m - 2) + (n * 13)];
                            dp[n, m] = ct * dp[n, (m - 1)] - st * snorm[(m - 1) + (n * 13)] - k[n, m] * dp[n, (m - 2)];
                        }
                    }

                    //*
                    //* TIME ADJUST THE GAUSS COEFFICIENTS
                    //*

                    if (time != otime)
                    {
                        // The coefficients change linearly with dt from the epoch.
                        tc[n, m] = c[n, m] + (dt * cd[n, m]);
                        if (n != 0)
                        {
                            tc[m, n - 1] = c[m, n - 1] + dt * cd[m, n - 1];
                        }
                    }

                    //*
                    //* ACCUMULATE TERMS OF THE SPHERICAL HARMONIC SERIES
                    //*
                    par = ar * snorm[m + (n * 13)];
                    // temp1 and temp2 combine g and h with the cosine and sine of n times the
                    // longitude; for n = 0 there is no h term.
                    if (n == 0)
                    {
                        temp1 = tc[n, m] * cp[n];
                        temp2 = tc[n, m] * sp[n];
                    }
                    else
                    {
                        temp1 = tc[n, m] * cp[n] + tc[m, n - 1] * sp[n];
                        temp2 = tc[n, m] * sp[n] - tc[m, n - 1] * cp[n];
                    }
                    bt = bt - (ar * temp1 * dp[n, m]);
                    bp = bp + (fm[n] * temp2 * par);
                    br = br + (fn[m] * temp1 * par);

                    // At a pole st is 0, so bp / st cannot be formed; for n = 1 the pp recursion
                    // builds a replacement sum, bpp, instead.
                    if (st == 0 && n == 1)
                    {
                        if (m == 1)
                        {
                            pp[m] = pp[m - 1];
                        }
                        else
                        {
                            pp[m] = (ct * pp[m - 1]) - (k[n, m] * pp[m - 2]);
                        }
                        parp = ar * pp[m];
                        bpp = bpp + (fm[n] * temp2 * parp);
                    }

                    //*
                    //* END OF SCHMIDT NORMALIZED ASSOCIATED LEGENDRE FUNCTION LOOP
                    //*
                    id2--;
                    n += i2;
                }
            }
            if (st == 0)
            {
                bp = bpp;
            }
            else
            {
                bp = bp / st;
            }
            // This rotates the spherical components by ca and sa into bx, by and bz. The
            // declination is the angle from bx toward by, and the dip is the angle of bz from the
            // horizontal part, both in degrees.
            bx = -bt * ca - br * sa;
            by = bp;
            bz = bt * sa - br * ca;
            bh = Math.Sqrt(bx * bx + by * by);
            totalIntensity = Math.Sqrt(bh * bh + bz * bz);
            declination = Math.Atan2(by, bx) / cDegRad;
            dip = Math.Atan2(bz, bh) / cDegRad;
            //*
            //* COMPUTE MAGNETIC GRID VARIATION IF THE CURRENT
            //* GEODETIC POSITION IS IN THE ARCTIC OR ANTARCTIC
            //* (I.E. GLAT > +55 DEGREES OR GLAT < -55 DEGREES)
            //*
            //* OTHERWISE, SET MAGNETIC GRID VARIATION TO -999.0
            //*

            gv = -999;
            // -999 marks latitudes under 55 degrees in magnitude. Otherwise the declination is
            // shifted by the longitude and wrapped into -180 to 180. For example, glat 60, glon
            // -30 and declination 10 give 40, while glat -70, glon 170 and declination 30 give
            // 200, which wraps to -160.
            if (Math.Abs(glat) >= 55)
            {
                if (glat > 0 && glon >= 0)
                {
                    gv = declination - glon;
                }
                if (glat > 0 && glon < 0)
                {
                    gv = declination + Math.Abs(glon);
                }
                if (glat < 0 && glon >= 0)
                {
                    gv = declination + glon;
                }
                if (glat < 0 && glon < 0)
                {
                    gv = declination - Math.Abs(glon);
                }
                if (gv > 180)
                {
                    gv = gv - 360;
                }
                if (gv < -180)
                {
                    gv = gv + 360;
                }
            }
            // These are stored only after a successful evaluation, so a later call with the same
            // inputs skips the matching recomputations.
            otime = time;
            oalt = alt;
            olat = glat;
            olon = glon;
        }


        /// <summary>
        /// Returns null when the file is missing or when opening it throws, because the exception
        /// is swallowed; the constructor treats null as file not found.
        /// </summary>
        private BinaryReader AbreWMM()
        {
            wmmReader = null;
            if (File.Exists(WMMFilePath))
            {
                try
                {
                    FileStream wmmStreamReader = new FileStream(WMMFilePath, FileMode.Open, (FileAccess.Read));
                    wmmReader = new BinaryReader(wmmStreamReader);
                    wmmStreamReader.Position = 0;
                }
                catch
                {

                }
            }
            return wmmReader;
        }

    }
}

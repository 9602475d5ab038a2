/*
 * Derives the constants of an ellipsoid from a CPDatum and uses them for UTM and local topographic
 * conversions. It converts latitude and longitude to and from UTM, computes scale factor and
 * meridian convergence, reduces lines to the ellipsoid, finds azimuth and distance on the
 * ellipsoid and on a plane, and converts between geodetic and Earth-centred cartesian coordinates.
 * Assigning Datum runs DefineEllipsoidValues to fill ellipsoidVar, and every calculation reads
 * ellipsoidVar, so a datum with Flatness and SemiMajorAxis must be in place first. The central
 * meridian and hemisphere are instance state with a one-step undo through the Set/Reset pairs.
 * UTMToGeodetic reads the meridian, and CalculateConvergence reads both. Angles cross the methods
 * in both radians and decimal degrees, and this code multiplies degrees by CPConstants.RADTODEGREE
 * to get radians.
 */
using System;
using SysaNix;
using TortaTix.General;
using TortaTix.Surveying.Configurations;

namespace TortaTix.Surveying.GeoDatum
{
	public class CPDatumClass {
		private CPDatum datum;
		/// <summary>
		/// Holds the derived ellipsoid and projection constants. They change only inside
		/// DefineEllipsoidValues and keep their previous or default values when the datum lacks
		/// flatness or semi-major axis.
		/// </summary>
		private ELLIPSOID_DATA ellipsoidVar;
		private Hemisphere hemisphere;
		/// <summary>
		/// Value saved by the last SetHemisphere for ResetHemisphere. Until the first SetHemisphere
		/// it holds the enum default.
		/// </summary>
		private Hemisphere oldHemisphere;
		private CPAngle centralMeridian;
		/// <summary>
		/// Copy of the meridian that was in use before the last SetMeridian, restored by
		/// ResetMeridian.
		/// </summary>
		private CPAngle oldCentralMeridian;
		/// <summary>
		/// Sine of PI/(3600*180), computed once. It is one arc-second when CPConstants.PI is π, and
		/// psi, convergence and the ellipsoidal azimuth calculations use it.
		/// </summary>
		private readonly double sinOneSec;
		private readonly double sinOneSecSquared;
		private readonly double sinOneSecCubed;
		
		public CPDatum Datum {
			get {
				return datum;
			}
			// Each assignment recomputes the ellipsoid constants immediately, so the constants
			// always match the current datum.
			set {
				this.datum = value;
				InitializeValues();
			}
		}
		
		public CPDatumClass() {
			sinOneSec = Math.Sin(CPConstants.PI/(3600.0*180.0));
			sinOneSecSquared = sinOneSec*sinOneSec;
			sinOneSecCubed = sinOneSecSquared*sinOneSec;
			// Going through the property rather than the field runs InitializeValues, so a default
			// CPDatum that carries values already yields usable constants.
			Datum = new CPDatum();
			hemisphere = Hemisphere.Southern;
			centralMeridian = new CPAngle();
			centralMeridian.AcceptSign = true;
			oldCentralMeridian = new CPAngle();
			oldCentralMeridian.AcceptSign = true;
		}
		
		/// <summary>
		/// Saves a copy of the current meridian and returns it. A second call overwrites that copy,
		/// so ResetMeridian can only go back one step.
		/// </summary>
		public CPAngle SetMeridian(CPAngle newMeridian) {
			oldCentralMeridian = new CPAngle(centralMeridian);
			centralMeridian = newMeridian;
			return oldCentralMeridian;
		}
		
		public void ResetMeridian() {
			centralMeridian = oldCentralMeridian;
		}
		
		/// <summary>
		/// Same one-level undo as SetMeridian: a second call replaces the saved value.
		/// </summary>
		public Hemisphere SetHemisphere(Hemisphere newHemisphere) {
			oldHemisphere = hemisphere;
			hemisphere = newHemisphere;
			return oldHemisphere;
		}
		
		public void ResetHemisphere() {
			hemisphere = oldHemisphere;
		}
		
		/// <summary>
		/// Same effect as the parameterless DefineEllipsoidValues. The Datum setter calls it.
		/// </summary>
		public void InitializeValues() {
			DefineEllipsoidValues(Datum.Flatness, Datum.SemiMajorAxis);
		}
		
		/// <summary>
		/// Calcula os coeficientes da curva do meridiano e os parametros do elipsoide
		/// para projecao UTM a partir do achatamento e do semi-eixo maior do datum.
		/// </summary>
		public void DefineEllipsoidValues() {
			DefineEllipsoidValues(Datum.Flatness, Datum.SemiMajorAxis);
		}
		
		public void DefineEllipsoidValues(double? flatness, double? semiMajorAxis) {
			// If either value is null, nothing is recomputed and ellipsoidVar keeps its previous
			// contents.
			if (flatness != null && semiMajorAxis != null) {
				// e is the flattening, taken as the reciprocal of Flatness, so Flatness carries
				// the inverse flattening. For example, 298.257 gives e ≈ 0.0033528.
				double e = 1 / (double)flatness;
				ellipsoidVar.a = (double)semiMajorAxis;
				ellipsoidVar.b = ellipsoidVar.a * (1 - e);
				// c = a²/b, the polar radius of curvature. e2 = f(2−f) is the first eccentricity
				// squared, and el2 = e2/(1−e2) is the second.
				ellipsoidVar.c = Math.Pow(ellipsoidVar.a, 2) / ellipsoidVar.b;
				ellipsoidVar.e2 = e * (2 - e);
				ellipsoidVar.el2 = ellipsoidVar.e2 / (1 - ellipsoidVar.e2);
				// UTM scale factor on the central meridian. Every UTM formula below multiplies or
				// divides by it.
				ellipsoidVar.K0 = 0.9996;
				// Each of A0, A1 and A2 is built in two statements. The first holds an inner
				// Horner factor in el2, and the second reads it back, so the pairs must stay in
				// this order.
				ellipsoidVar.A0 = 1.0 - 35.0 / 36.0 * ellipsoidVar.el2 * (1.0 - 63.0 / 64.0 * ellipsoidVar.el2 * (1.0 - 99.0 / 100.0 * ellipsoidVar.el2));
				ellipsoidVar.A0 = 1.0 - 0.75 * ellipsoidVar.el2 * (1.0 - 15.0 / 16.0 * ellipsoidVar.el2 * ellipsoidVar.A0);
				ellipsoidVar.A1 = 1.0 - 77.0 / 60.0 * ellipsoidVar.el2 * (1.0 - 837.0 / 704.0 * ellipsoidVar.el2 * (1.0 - 2123.0 / 1860.0 * ellipsoidVar.el2));
				ellipsoidVar.A1 = 0.75 * ellipsoidVar.el2 * (1.0 - 25.0 / 16.0 * ellipsoidVar.el2 * ellipsoidVar.A1);
				ellipsoidVar.A2 = 1.0 - 1087.0 / 1112.0 * ellipsoidVar.el2 * (1.0 - 0.9840290555044465 * ellipsoidVar.el2);
				ellipsoidVar.A2 = 5.0 / 8.0 * ellipsoidVar.el2 * (1.0 - 139.0 / 144.0 * ellipsoidVar.el2 * ellipsoidVar.A2);
				ellipsoidVar.A4 = 35.0 / 72.0 * Math.Pow(ellipsoidVar.el2, 2) * (1.0 - 125.0 / 64.0 * ellipsoidVar.el2 * (1.0 - 1.4737933333333333 * ellipsoidVar.el2));
				ellipsoidVar.A6 = 105.0 / 256.0 * Math.Pow(ellipsoidVar.el2, 3) * (1.0 - 2.9475 * ellipsoidVar.el2);
				ellipsoidVar.A8 = 231.0 / 640.0 * Math.Pow(ellipsoidVar.el2, 4);
				ellipsoidVar.el22 = ellipsoidVar.el2 * ellipsoidVar.el2;
				ellipsoidVar.el23 = ellipsoidVar.el22 * ellipsoidVar.el2;
				ellipsoidVar.cXel2 = ellipsoidVar.c * ellipsoidVar.el2;
				ellipsoidVar.cXel22 = ellipsoidVar.c * ellipsoidVar.el22;
				ellipsoidVar.cXel23 = ellipsoidVar.c * ellipsoidVar.el23;
				// These locals hold K0² and K0³. They are separate from the ellipsoidVar.A1 field
				// assigned above.
				double A1 = ellipsoidVar.K0 * ellipsoidVar.K0;
				double A3 = A1 * ellipsoidVar.K0;
				// K0a–K0l are powers of K0 paired with powers of ten. The divisors 2, 24, 720, 6
				// and 120 are the factorials of the series terms they scale.
				ellipsoidVar.K0a = 1e+12 / A1;
				ellipsoidVar.K0b = 1e+24 / (A1 * A1);
				ellipsoidVar.K0c = 1e+36 / (A3 * A3);
				ellipsoidVar.K0d = 1e+6 / ellipsoidVar.K0;
				ellipsoidVar.K0e = 1e+18 / A3;
				ellipsoidVar.K0f = 1e+30 / (A3 * A1);
				ellipsoidVar.K0g = ellipsoidVar.K0 * 1e+8 / 2;
				ellipsoidVar.K0h = ellipsoidVar.K0 * 1e+16 / 24;
				ellipsoidVar.K0i = ellipsoidVar.K0 * 1e+24 / 720;
				ellipsoidVar.K0j = ellipsoidVar.K0 * 10000;
				ellipsoidVar.K0k = ellipsoidVar.K0 * 1e+12 / 6;
				ellipsoidVar.K0l = ellipsoidVar.K0 * 1e+20 / 120;
				double A = ellipsoidVar.e2;
				double B = A * A;
				double C = B * A;
				double D = C * A;
				double E = D * A;
				// Meridian arc coefficients as power series in e2: 0.75 = 3/4, 0.703125 = 45/64
				// and 0.68359375 = 175/256 in A, and similar fractions in B–F.
				ellipsoidVar.A = 1.0 + 0.75 * A + 0.703125 * B + 0.683593750 * C + 0.67291259765625 * D + 0.6661834716796875 * E;
				ellipsoidVar.B = 0.75 * A + 0.9375 * B + 1.025390625 * C + 1.07666015625 * D + 1.1103057861328125 * E;
				ellipsoidVar.C = 0.234375 * B + 0.41015625 * C + 0.538330078125 * D + 0.63446044921875 * E;
				ellipsoidVar.D = 0.068359375 * C + 0.15380859375 * D + 0.23792266845703125 * E;
				ellipsoidVar.E = 0.01922607421875 * D + 0.0528717041015625 * E;
				ellipsoidVar.F = 0.00487518310546875 * E;
				// F is degrees per radian (180/π). Dividing by F makes alfa multiply a latitude in
				// degrees. beta–zeta are B–F over 2, 4, …, 10, ready to multiply sin 2φ … sin 10φ
				// in the arc formula, as GeodeticToUtm does.
				double F = 57.29577951308232;
				double M = ellipsoidVar.a * (1 - A);
				ellipsoidVar.alfa = ellipsoidVar.A * M / F;
				ellipsoidVar.beta = ellipsoidVar.B * M / 2.0;
				ellipsoidVar.gama = ellipsoidVar.C * M / 4.0;
				ellipsoidVar.delta = ellipsoidVar.D * M / 6.0;
				ellipsoidVar.epsilon = ellipsoidVar.E * M / 8.0;
				ellipsoidVar.zeta = ellipsoidVar.F * M / 10.0;
			}
		}
		
		/// <summary>
		/// Inverts the meridian arc to a footpoint latitude, then subtracts the even-power easting
		/// terms. Returns latitude in radians. UTMToGeodetic repeats the same steps and also
		/// derives longitude.
		/// </summary>
		public double CalculateLatitude(double dNorthing, double dEasting) {
			double F = 57.29577951308232;
			// Northing is measured from 10,000,000 m whatever the hemisphere field says. A
			// northing below that value yields a negative latitude.
			double NExcesso = dNorthing - 10000000.0;
			// First estimate in radians: alfa·F equals A·a(1−e²), so this is the scaled-down arc
			// divided by the leading arc coefficient.
			double fi = NExcesso / (ellipsoidVar.K0 * ellipsoidVar.alfa * F);
			double Teta = 2.0 * fi;
			double Eta = 4.0 * fi;
			double Ni = 6.0 * fi;
			double Ro = 8.0 * fi;
			double Fio = 10.0 * fi;
			double sTeta = Math.Sin(Teta);
			double sEta = Math.Sin(Eta);
			double sNi = Math.Sin(Ni);
			double sRo = Math.Sin(Ro);
			double sFio = Math.Sin(Fio);
			double cTeta = Math.Cos(Teta);
			double cEta = Math.Cos(Eta);
			double cNi = Math.Cos(Ni);
			double cRo = Math.Cos(Ro);
			double cFio = Math.Cos(Fio);
			// Aux1 is the derivative of the arc series with respect to latitude at fi. Y is the
			// residual of the higher arc terms divided by that derivative.
			double Aux1 = ellipsoidVar.alfa * F - 2.0 * ellipsoidVar.beta * cTeta + 4.0 * ellipsoidVar.gama * cEta - 6.0 * ellipsoidVar.delta * cNi + 8.0 * ellipsoidVar.epsilon * cRo - 10.0 * ellipsoidVar.zeta * cFio;
			double x = 1.0 / Aux1;
			double Y = x * (ellipsoidVar.beta * sTeta - ellipsoidVar.gama * sEta + ellipsoidVar.delta * sNi - ellipsoidVar.epsilon * sRo + ellipsoidVar.zeta * sFio);
			x = -1.0 * x;
			// Z through DELTADELTA are higher-derivative ratios. W1–W5 combine them so fiaux is a
			// series reversion of the arc up to the sixth power of Y.
			double Z = x * (2.0 * ellipsoidVar.beta * sTeta - 8.0 * ellipsoidVar.gama * sEta + 18.0 * ellipsoidVar.delta * sNi);
			double YDelta = x * ((4.0 / 3.0) * ellipsoidVar.beta * cTeta - (32.0 / 3.0) * ellipsoidVar.gama * cEta + 36.0 * ellipsoidVar.delta * cNi);
			double dELTA = x * ((2.0 / 3.0) * ellipsoidVar.beta * sTeta + (32.0 / 3.0) * ellipsoidVar.gama * sEta - 54.0 * ellipsoidVar.delta * sNi);
			double dELTA2 = x * ((4.0 / 15.0) * ellipsoidVar.beta * cTeta + (128.0 / 15.0) * ellipsoidVar.gama * cEta - (324.0 / 5.0) * ellipsoidVar.delta * cNi);
			double DELTADELTA = x * ((4.0 / 15.0) * ellipsoidVar.beta * sTeta - (256.0 / 45.0) * ellipsoidVar.gama * sEta + (324.0 / 5.0) * ellipsoidVar.delta * sNi);
			double WPO = Z * Z;
			double WUM = WPO * Z;
			double WDOIS = WUM * Z;
			double WTRES = WDOIS * Z;
			double YULINE = YDelta * YDelta;
			double W1 = Z;
			double W2 = YDelta + 2.0 * WPO;
			double W3 = dELTA + 5.0 * Z * YDelta + 5.0 * WUM;
			double W4 = dELTA2 + 6.0 * Z * dELTA + 3.0 * YULINE + 21.0 * (WPO * YDelta) + 14.0 * WDOIS;
			double W5 = DELTADELTA + 7.0 * (Z * dELTA2 + YDelta * dELTA) + 28.0 * (WPO * dELTA + Z * YULINE) + 84 * WUM * YDelta + 42.0 * WTRES;
			double YY = Y * Y;
			double YYY = YY * Y;
			double YYYY = YYY * Y;
			double YYYYY = YYYY * Y;
			double YYYYYY = YYYYY * Y;
			double fiaux = Y + W1 * YY + W2 * YYY + W3 * YYYY + W4 * YYYYY + W5 * YYYYYY;
			// Delta is the footpoint latitude: the latitude on the central meridian with the same
			// northing.
			double Delta = fi + fiaux;
			double sDelta = Math.Sin(Delta);
			// V is the prime-vertical radius of curvature at the footpoint, and Niaux is the
			// second eccentricity times cos Delta (η).
			double V = ellipsoidVar.a / Math.Sqrt(1 - ellipsoidVar.e2 * sDelta * sDelta);
			double tgDelta = Math.Tan(Delta);
			double Niaux = Math.Sqrt(ellipsoidVar.el2) * Math.Cos(Delta);
			// Yc is the signed distance from the 500,000 m false easting.
			double Yc = dEasting - 500000.0;
			double tgDelt2 = tgDelta * tgDelta;
			double tgDelt4 = tgDelt2 * tgDelt2;
			double Niaux2 = Niaux * Niaux;
			double Niaux4 = Niaux2 * Niaux2;
			double Yc2 = Yc * Yc;
			double Yc4 = Yc2 * Yc2;
			double Yc6 = Yc4 * Yc2;
			double aux1 = ellipsoidVar.K0 * ellipsoidVar.K0;
			double aux2 = aux1 * aux1;
			double aux3 = aux2 * aux1;
			double vpow2 = V * V;
			double vpow4 = vpow2 * vpow2;
			double vpow6 = vpow4 * vpow2;
			// B2, B4 and B6 are the Yc², Yc⁴ and Yc⁶ coefficients. The K0 powers undo the
			// projection scale, so at Yc = 0 the result equals Delta.
			double B2 = tgDelta * (1.0 + Niaux2) / (2.0 * vpow2 * aux1);
			double B4 = tgDelta * (5.0 + 3.0 * tgDelt2 + 6.0 * Niaux2 - 6.0 * Niaux2 * tgDelt2 - 3.0 * Niaux4 - 9.0 * Niaux4 * tgDelt2) / (24.0 * vpow4 * aux2);
			double B6 = tgDelta * (61.0 + 90.0 * tgDelt2 + 45.0 * tgDelt4 + 107.0 * Niaux2 - 162.0 * Niaux2 * tgDelt2 - 45.0 * tgDelt4 * Niaux2) / (720.0 * vpow6 * aux3);
			double DeltaF = Delta - B2 * Yc2 + B4 * Yc4 - B6 * Yc6;
			return DeltaF;
		}
		
		/// <summary>
		/// Calculo da convergencia de meridiano - resultado em Radiano
		/// </summary>
		/// <param name="latitudeRad"></param>
		/// <param name="longitudeRad"></param>
		/// <returns></returns>
		public double CalculateMeridianConvergence(double latitudeRad, double longitudeRad) {
			// The zone meridian below is set on a copy, so the meridian and hemisphere in use are
			// restored afterwards unchanged.
			CPAngle aux = centralMeridian;
			centralMeridian = new CPAngle(aux);
			Hemisphere auxHemisphere = hemisphere;
			// Converts the longitude to degrees. signalAux puts the zone meridian on the same side
			// of Greenwich as the point.
			double longitudeDeg = longitudeRad / CPConstants.RADTODEGREE;
			double signalAux = (longitudeDeg < 0.0 ? -1.0 : 1.0);
			// Zone central meridian, 6° zones centred 3° in, for example longitude -45.5 gives
			// (8 * 6 - 3) * -1 = -45 degrees, stored in radians.
			centralMeridian.Radian = (((int)(Math.Abs(longitudeDeg) / 6.0) + 1) * 6 - 3) * signalAux * CPConstants.RADTODEGREE;
			// A latitude of exactly zero counts as Northern.
			hemisphere = (latitudeRad < 0.0 ? Hemisphere.Southern : Hemisphere.Northern);
			double meridConv = CalculateConvergence(latitudeRad, longitudeRad);
			// Restores the caller's meridian object and hemisphere, so this call leaves the
			// instance state as it was.
			centralMeridian = aux;
			hemisphere = auxHemisphere;
			return meridConv;
		}
		
		/// <summary>
		/// Series for meridian convergence using the current centralMeridian and hemisphere. It
		/// works on absolute values and then fixes the sign. Returns radians.
		/// </summary>
		public double CalculateConvergence(double latitudeRad, double longitudeRad) {
			double L0 = Math.Abs(centralMeridian.Radian);
			double Phi = Math.Abs(latitudeRad);
			double L = Math.Abs(longitudeRad);
			double cxf = Math.Cos(Phi);
			cxf = cxf * cxf;
			double b = ellipsoidVar.el2;
			double rhoSqr = sinOneSecSquared;
			double DeltaDeg = Math.Abs(L0 - L);
			// The radian difference becomes degrees and then arc-seconds, despite the name
			// DeltaDeg.
			DeltaDeg = DeltaDeg / CPConstants.RADTODEGREE * 3600.0;
			// dlambd is in units of 10⁴ arc-seconds. sf's ×10⁴, rsq_sf's ×10¹² and rin_sf's ×10²⁰
			// cancel the 10⁻⁴, 10⁻¹² and 10⁻²⁰ carried by dlambd, dlambd³ and dlambd⁵.
			double dlambd = 0.0001 * DeltaDeg;
			double sf = Math.Sin(Phi) * 10000.0;
			double rsq_sf = rhoSqr * Math.Sin(Phi) * cxf / 3.0;
			// Cubic term: Δλ³·sinφ·cos²φ·sin²1″/3·(1 + 3η² + 2η⁴), with b as the second
			// eccentricity squared.
			rsq_sf = rsq_sf * (1 + 3 * b * cxf + 2 * b * b * cxf * cxf) * 1e+12;
			double rin_sf = rhoSqr * rhoSqr * Math.Sin(Phi) * cxf * cxf / 15.0;
			rin_sf = rin_sf * (2 - Math.Tan(Phi) * Math.Tan(Phi)) * 1e+20;
			double dlambd3 = dlambd * dlambd * dlambd;
			double dlambd5 = dlambd3 * dlambd * dlambd;
			// The arc-second sum is taken as a magnitude, turned into degrees and then into
			// radians.
			double xF = Math.Abs(sf * dlambd + rsq_sf * dlambd3 + rin_sf * dlambd5) / 3600.0 * CPConstants.RADTODEGREE;
			// Values below 1e-11 are snapped to zero so that rounding noise on the meridian does
			// not pick up a sign.
			if (Math.Abs(xF) < 1e-11)
				xF = 0.0;
			if (xF < CPConstants.MPI) {
				// With absolute longitudes, "east" means the point is farther from Greenwich than
				// the meridian. For western longitudes this is the geographic west side.
				bool isEast = (L - L0 > 0.0);
				// The result is negated when Northern and isEast, or Southern and not isEast. In
				// the Southern case this applies even when xF is zero.
				if ((xF != 0.0 && hemisphere == Hemisphere.Northern && isEast) || (hemisphere == Hemisphere.Southern && !isEast))
					xF = xF * (-1.0);
			}
			return xF;
		}
		
		/// <summary>
		/// Calculo do angulo azimutal.
		/// </summary>
		/// <param name="averageElev">Altitude média da linha</param>
		/// <param name="orthometricDist">Comprimento da linha medida</param>
		/// <param name="azimuth">Azimute</param>
		/// <param name="latitude">Latitude média da linha</param>
		/// <returns></returns>
		public double ToEllipsoidical(double averageElev, double orthometricDist, double azimuth, double latitude) {
			// M and N are the meridian and prime-vertical radii of curvature at the line's
			// latitude.
			double sinL = Math.Sin(latitude) * Math.Sin(latitude);
			double aux2 = ellipsoidVar.a * (1 - ellipsoidVar.e2);
			double aux1 = 1 - ellipsoidVar.e2 * sinL;
			double M = aux2 / Math.Pow(aux1, 1.5);
			double N = ellipsoidVar.a / Math.Sqrt(aux1);
			
			double sinA2 = Math.Sin(azimuth) * Math.Sin(azimuth);
			double cosA2 = Math.Cos(azimuth) * Math.Cos(azimuth);
			
			// Rm is the radius of curvature along the line's azimuth, M·N/(M sin²A + N cos²A).
			double Rm = M * N / (M * sinA2 + N * cosA2);
			// Scales the measured length by Rm/(Rm + h) to bring it down to ellipsoid level. For
			// example, h = 1000 m and Rm ≈ 6.37e6 m shrink 1000 m to about 999.84 m.
			double H = orthometricDist * Rm / (Rm + averageElev);
			// Adds the chord-to-arc term H³/(24 Rm²), about 1e-6 m for a 1 km line.
			double ell_dist= H + ((H*H*H)/(24*Rm*Rm));
			return ell_dist;
		}
		
		public double ToEllipsoidical(double averageElev, double orthometricDist, double meanLatitude){
			double sinL = Math.Sin(meanLatitude) * Math.Sin(meanLatitude);
			
			double aux = 1 - ellipsoidVar.e2 * sinL;
			
			double M = ellipsoidVar.a * (1 - ellipsoidVar.e2) / Math.Pow(aux, 1.5);
			double N = ellipsoidVar.a / Math.Sqrt(aux);
			
			// Uses the mean radius √(MN) instead of a direction-dependent radius.
			double Rm = Math.Sqrt(M*N);
			
			// First-order elevation reduction, L(1 − h/Rm).
			double H = orthometricDist - orthometricDist * averageElev / Rm;
			// The cubic term here uses a fixed coefficient, not the Rm computed above.
			double ell_dist = H + 1.027 * H * H * H * 1e-15;
			
			return ell_dist;
		}
		
		/// <summary>
		/// Calcula o valor de psi por dois pontos em UTM
		/// </summary>
		/// <param name="northingA">Northing do primeiro ponto</param>
		/// <param name="eastingA">Easting do primeiro ponto</param>
		/// <param name="northingB">Northing do segundo ponto</param>
		/// <param name="eastingB">Easting do segundo ponto</param>
		/// <returns></returns>
		public double CalculatePsiByTwoPoints(double northingA, double eastingA, double northingB, double eastingB) {
			// Despite the names, azimuth holds the mean northing and latitudeM holds the mean
			// easting. They are passed to CalculateLatitude as northing and easting.
			double azimuth = (northingA + northingB) / 2.0;
			double latitudeM = (eastingA + eastingB) / 2.0;
			double N = northingB - northingA;
			// x and y are each point's distance from 500,000 m with the sign reversed (500000 −
			// E).
			double x = 500000 - eastingA;
			double y = 500000 - eastingB;
			
			double fi = CalculateLatitude(azimuth, latitudeM);
			
			double sinFi = Math.Sin(fi);
			// Equals a√(1−e²)/(1−e² sin²φ), which is √(MN), the mean radius at the mid latitude.
			double v = ellipsoidVar.a * Math.Sqrt(1 - ellipsoidVar.e2) / (1 - ellipsoidVar.e2 * sinFi * sinFi);
			double cte = 1e12 / (2 * v * v * ellipsoidVar.K0 * ellipsoidVar.K0);
			// Combines the northing difference, the weighted easting offsets 2x + y and
			// 1/(2v²K0²). The result is multiplied by sinOneSec before returning.
			double psi = N * (2 * x + y) * cte * 6.8755e-08;
			
			return psi * sinOneSec;
		}
		
		/// <summary>
		/// Determina o Fator de escala em um ponto, parametros de entrada sao Easting (m) e latitude (RAD)
		/// </summary>
		/// <param name="pointEasting"></param>
		/// <param name="pointLatitude"></param>
		/// <returns></returns>
		public double ScaleFactor(double pointEasting, double pointLatitude) {
			// Easting offset in millions of metres. YDOIS is therefore scaled by 1e-12, which the
			// 1.0e12 factor in A1 cancels. Example: easting 600,000 gives Y = 0.1 and YDOIS =
			// 0.01. With V ≈ 6.378e6 m, A1 ≈ 0.0124, so k ≈ K0 × 1.000124.
			double Y = 1e-6 * (pointEasting - 500000.0);
			double YDOIS = Y * Y;
			double YQUARTO = YDOIS * YDOIS;
			
			double sinFi = Math.Sin(pointLatitude);
			double cosFi = Math.Cos(pointLatitude);
			
			double V = ellipsoidVar.a / Math.Sqrt(1.0 - ellipsoidVar.e2 * sinFi * sinFi);
			double A1 = (1.0 + ellipsoidVar.el2 * cosFi * cosFi) / (2.0 * V * V) * (1.0e12 / (ellipsoidVar.K0 * ellipsoidVar.K0));
			// k = K0(1 + A1·Y² + 3e-5·Y⁴), with Y in units of 10⁶ m.
			return ellipsoidVar.K0 * (1.0 + A1 * YDOIS + 3.0E-5 * YQUARTO);
		}
		
		/// <summary>
		/// Valor do fator de escala baseado em dois pontos em UTM
		/// </summary>
		/// <param name="dNA"></param>
		/// <param name="dEA"></param>
		/// <param name="dNB"></param>
		/// <param name="dEB"></param>
		/// <returns></returns>
		public double ScaleFactorLine(double dNA, double dEA, double dNB, double dEB) {
			// Evaluates the scale at the midpoint of the line's coordinates, not as an average of
			// the end-point scales.
			double dN = (dNA + dNB) / 2.0;
			double dE = (dEA + dEB) / 2.0;
			return ScaleFactorPoint(dN, dE);
		}
		
		/// <summary>
		/// Valor do fator de escala baseado em um ponto em UTM
		/// </summary>
		/// <param name="dNorte"></param>
		/// <param name="dEste"></param>
		/// <returns></returns>
		public double ScaleFactorPoint(double dNorte, double dEste) {
			double Y = 1e-6 * (dEste - 500000.0);
			double YDOIS = Y * Y;
			double YQUARTO = YDOIS * YDOIS;
			
			// Same formula as ScaleFactor, but the latitude comes from CalculateLatitude using the
			// point's own northing.
			double dLatitud = CalculateLatitude(dNorte, dEste);
			
			// A latitude above 0.5·PI returns 0.0 instead of a scale factor.
			if (dLatitud > 0.5 * CPConstants.PI)
				return 0.0;
			
			double sf = Math.Sin(dLatitud);
			double cf = Math.Cos(dLatitud);
			
			double V = ellipsoidVar.a / Math.Sqrt(1.0 - ellipsoidVar.e2 * sf * sf);
			double cte = (1.0 + ellipsoidVar.el2 * cf * cf) / (2.0 * V * V) * (1.0e12 / (ellipsoidVar.K0 * ellipsoidVar.K0));
			return ellipsoidVar.K0 * (1.0 + cte * YDOIS + 3.0E-5 * YQUARTO);
		}
		
		/// <summary>
		/// Converte de UTM para latitude e longitude.
		/// </summary>
		/// <param name="latitud"></param>
		/// <param name="longitud"></param>
		/// <param name="eastingUTM"></param>
		/// <param name="northingUTM"></param>
		/// <returns></returns>
		public bool UTMToGeodetic(ref CPAngle latitud, ref CPAngle longitud, double eastingUTM, double northingUTM) {
			// AcceptSign is set on both outputs before the call and again after it.
			latitud.AcceptSign = longitud.AcceptSign = true;
			double latitudeDecimalDegree = double.PositiveInfinity;
			double longitudDecimalDegree = double.PositiveInfinity;
			// The inner overload works in decimal degrees. The results are turned back into
			// radians for the Radian properties.
			if (UTMToGeodetic(ref latitudeDecimalDegree, ref longitudDecimalDegree, eastingUTM, northingUTM)) {
				latitud.AcceptSign = longitud.AcceptSign = true;
				latitud.Radian = latitudeDecimalDegree * CPConstants.RADTODEGREE;
				longitud.Radian = longitudDecimalDegree * CPConstants.RADTODEGREE;
				return true;
			}
			return false;
		}
		
		public bool UTMToGeodetic(ref double latitudeDecimalDegree, ref double longitudDecimalDegree, double EastingUTM, double NorthingUTM) {
			double F = 57.29577951308232;
			double NExcesso = NorthingUTM - 10000000.0;
			// Lines up to the computation of dLatitud repeat CalculateLatitude step for step.
			// Change both together so they stay consistent.
			double fi = NExcesso / (ellipsoidVar.K0 * ellipsoidVar.alfa * F);
			double Teta = 2.0 * fi;
			double Eta = 4.0 * fi;
			double Ni = 6.0 * fi;
			double Ro = 8.0 * fi;
			double Fio = 10.0 * fi;
			double sTeta = Math.Sin(Teta);
			double sEta = Math.Sin(Eta);
			double sNi = Math.Sin(Ni);
			double sRo = Math.Sin(Ro);
			double sFio = Math.Sin(Fio);
			double cTeta = Math.Cos(Teta);
			double cEta = Math.Cos(Eta);
			double cNi = Math.Cos(Ni);
			double cRo = Math.Cos(Ro);
			double cFio = Math.Cos(Fio);
			double Aux1 = ellipsoidVar.alfa * F - 2.0 * ellipsoidVar.beta * cTeta + 4.0 * ellipsoidVar.gama * cEta - 6 * ellipsoidVar.delta * cNi + 8 * ellipsoidVar.epsilon * cRo - 10 * ellipsoidVar.zeta * cFio;
			double x = 1.0 / Aux1;
			double Y = x * (ellipsoidVar.beta * sTeta - ellipsoidVar.gama * sEta + ellipsoidVar.delta * sNi - ellipsoidVar.epsilon * sRo + ellipsoidVar.zeta * sFio);
			x = -1.0 * x;
			double Z = x * (2.0 * ellipsoidVar.beta * sTeta - 8.0 * ellipsoidVar.gama * sEta + 18.0 * ellipsoidVar.delta * sNi);
			double YDelta = x * ((4.0 / 3.0) * ellipsoidVar.beta * cTeta - (32.0 / 3.0) * ellipsoidVar.gama * cEta + 36.0 * ellipsoidVar.delta * cNi);
			double dELTA = x * ((2.0 / 3.0) * ellipsoidVar.beta * sTeta + (32.0 / 3.0) * ellipsoidVar.gama * sEta - 54.0 * ellipsoidVar.delta * sNi);
			double dELTA2 = x * ((4.0 / 15.0) * ellipsoidVar.beta * cTeta + (128.0 / 15.0) * ellipsoidVar.gama * cEta - (324.0 / 5.0) * ellipsoidVar.delta * cNi);
			double DELTADELTA = x * ((4.0 / 15.0) * ellipsoidVar.beta * sTeta - (256.0 / 45.0) * ellipsoidVar.gama * sEta + (324.0 / 5.0) * ellipsoidVar.delta * sNi);
			double WPO = Z * Z;
			double WUM = WPO * Z;
			double WDOIS = WUM * Z;
			double WTRES = WDOIS * Z;
			double YULINE = YDelta * YDelta;
			double W1 = Z;
			double W2 = YDelta + 2.0 * WPO;
			double W3 = dELTA + 5.0 * Z * YDelta + 5.0 * WUM;
			double W4 = dELTA2 + 6.0 * Z * dELTA + 3.0 * YULINE + 21.0 * (WPO * YDelta) + 14.0 * WDOIS;
			double W5 = DELTADELTA + 7.0 * (Z * dELTA2 + YDelta * dELTA) + 28.0 * (WPO * dELTA + Z * YULINE) + 84 * WUM * YDelta + 42.0 * WTRES;
			double YY = Y * Y;
			double YYY = YY * Y;
			double YYYY = YYY * Y;
			double YYYYY = YYYY * Y;
			double YYYYYY = YYYYY * Y;
			double fiaux = Y + W1 * YY + W2 * YYY + W3 * YYYY + W4 * YYYYY + W5 * YYYYYY;
			double fialt = fi + fiaux;
			double sendltaVar = Math.Sin(fialt);
			double deltaVar = ellipsoidVar.a / Math.Sqrt(1.0 - ellipsoidVar.e2 * sendltaVar * sendltaVar);
			double tgDelta = Math.Tan(fialt);
			double Niaux = Math.Sqrt(ellipsoidVar.el2) * Math.Cos(fialt);
			double Yc = EastingUTM - 500000.0;
			double tgDelta2 = tgDelta * tgDelta;
			double tgDelta4 = tgDelta2 * tgDelta2;
			double NiAuxDois = Niaux * Niaux;
			double NiAuxQuart = NiAuxDois * NiAuxDois;
			double Yc2 = Yc * Yc;
			double Yc4 = Yc2 * Yc2;
			double Yc6 = Yc4 * Yc2;
			double aux1 = ellipsoidVar.K0 * ellipsoidVar.K0;
			double aux2 = aux1 * aux1;
			double aux3 = aux2 * aux1;
			double bi2 = tgDelta * (1.0 + NiAuxDois) / (2.0 * deltaVar * deltaVar * aux1);
			double bi4 = tgDelta * (5.0 + 3.0 * tgDelta2 + 6.0 * NiAuxDois - 6.0 * NiAuxDois * tgDelta2 - 3.0 * NiAuxQuart - 9.0 * NiAuxQuart * tgDelta2) / (24.0 * deltaVar * deltaVar * deltaVar * deltaVar * aux2);
			double bi6 = tgDelta * (61.0 + 90.0 * tgDelta2 + 45.0 * tgDelta4 + 107.0 * NiAuxDois - 162.0 * NiAuxDois * tgDelta2 - 45.0 * tgDelta4 * NiAuxDois) / (720.0 * deltaVar * deltaVar * deltaVar * deltaVar * deltaVar * deltaVar * aux3);
			double dLatitud = fialt - bi2 * Yc2 + bi4 * Yc4 - bi6 * Yc6;
			// Radians to decimal degrees.
			latitudeDecimalDegree = dLatitud / CPConstants.RADTODEGREE;
			double aux = aux1 * ellipsoidVar.K0;
			double au5 = aux1 * aux;
			double Yc3 = Yc2 * Yc;
			double Yc5 = Yc3 * Yc2;
			
			double deltaVar3 = deltaVar * deltaVar * deltaVar;
			double deltaVar5 = deltaVar3 * deltaVar * deltaVar;
			double cosvar = Math.Cos(fialt);
			
			// Longitude terms use odd powers of Yc with the K0 powers, so dLongaux carries the
			// sign of Yc.
			bi2 = 1.0 / (deltaVar * cosvar * ellipsoidVar.K0);
			bi4 = (1.0 + 2.0 * tgDelta2 + NiAuxDois) / (6.0 * deltaVar3 * cosvar * aux);
			bi6 = (5.0 + 28.0 * tgDelta2 + 24.0 * tgDelta4 + 6.0 * NiAuxDois + 8.0 * NiAuxDois * tgDelta2) / (120.0 * deltaVar5 * cosvar * au5);
			double dLongaux = bi2 * Yc - bi4 * Yc3 + bi6 * Yc5;
			// dLongaux is in degrees and is combined with centralMeridian.DecimalDegree.
			// SetMeridian must therefore have placed the zone meridian beforehand.
			dLongaux = dLongaux / CPConstants.RADTODEGREE;
			if (Yc < 500000)
				longitudDecimalDegree = centralMeridian.DecimalDegree + dLongaux;
			else
				longitudDecimalDegree = centralMeridian.DecimalDegree - dLongaux;
			return true;
		}
		
		/// <summary>
		/// Converte de UTM com datum SAD para UTM Topográfica com datum ABNT
		/// </summary>
		/// <param name="dPhiOrg"></param>
		/// <param name="dLbdOrg"></param>
		/// <param name="dPhiPt"></param>
		/// <param name="dLbdPt"></param>
		/// <param name="dNOrg"></param>
		/// <param name="dEOrg"></param>
		/// <param name="dHt"></param>
		/// <param name="dRotRad"></param>
		/// <param name="Ntop"></param>
		/// <param name="Etop"></param>
		/// <param name="dLocalConvergence"></param>
		/// <param name="dK"></param>
		public void UTMToTopoGraphicalAbnt(double dPhiOrg, double dLbdOrg, double dPhiPt, double dLbdPt, double dNOrg, double dEOrg, double dHt, double dRotRad, ref double Ntop, ref double Etop, ref double dLocalConvergence, ref double dK){
			// The origin and point latitudes arrive in degrees and become radians here. fi and lbd
			// below are the latitude and longitude differences in arc-seconds.
			double dLatRad = dPhiOrg * CPConstants.RADTODEGREE;
			double PhiPt = dPhiPt * CPConstants.RADTODEGREE;

			double sinLat = Math.Sin(dLatRad);
			double aux = 1 - ellipsoidVar.e2 * sinLat * sinLat;
			// R1 and R2 are prime-vertical radii at the origin and at the point. R4 is the
			// meridian radius at the origin.
			double R1 = ellipsoidVar.a / Math.Sqrt(aux);
			double R2 = ellipsoidVar.a / Math.Sqrt(1 - ellipsoidVar.e2 * Math.Sin(PhiPt) * Math.Sin(PhiPt));
			double R4 = ellipsoidVar.a * (1 - ellipsoidVar.e2) / Math.Sqrt(aux * aux * aux);

			double fi_aux = dPhiPt - dPhiOrg;
			double fi = (fi_aux) * 3600;
			double lbd_aux =  dLbdPt - dLbdOrg;
			double lbd = (lbd_aux) * 3600;
			double fim = ((dPhiPt + dPhiOrg) / 2.0) * CPConstants.RADTODEGREE;

			double ro_seg = 4.84813681109536e-06;
			double k0 = 1.0 / (R4 * ro_seg);
			// c1, c2 and c3 are the second-order terms of the northing series around the origin
			// latitude. c5 is the cubic correction applied to both arc-second differences.
			double c1 = Math.Tan(dLatRad) / (2.0 * R4 * R1  * ro_seg);
			double c2 = 3.0 * ellipsoidVar.e2 * sinLat * Math.Cos(dLatRad) * ro_seg / (2.0 * aux);
			double c3 = (1.0 + 3.0 * Math.Tan(dLatRad)) / (6.0 * R1 * R1);
			double c4 = Math.Sin(fim) * Math.Cos(fim) * Math.Cos(fim) * Math.Sin( ro_seg) * Math.Sin( ro_seg)/ 12.0;
			double c5 = Math.Sin( ro_seg) * Math.Sin( ro_seg) / 6.0;
			double dE = lbd * (1.0 - c5 * lbd * lbd);
			double dN = fi * (1.0 - c5 * fi * fi);
			// Elevation factor (R + dHt)/R with R = √(MN) at the origin. It enlarges the plane
			// offsets to the topographic level.
			double H = (Math.Sqrt(R4 * R1) + dHt) / (Math.Sqrt(R4 * R1));
			// Y is the east offset and X the north offset from the origin, both in metres.
			double Y = dE * Math.Cos(PhiPt) * R2 * ro_seg * H;
			double Y2 =Y * Y;
			double Y4 = Y2 * Y2;
			double X = 1.0 / k0 * (dN + c1 * Y2 + c2 * dN * dN + c3 * dN * Y2 + c3 * c1 * Y4) * H;

			// PositiveInfinity marks "convergence not yet known". It is replaced by 0 when the
			// point lies on the origin's equator line (X = 0) or on its meridian (Y = 0).
			double lat = double.PositiveInfinity;
			if (dPhiOrg == 0.0) {
				if (X == 0.0)
					lat = 0.0;
			}
			else  {
				if (Y == 0.0)
					lat = 0.0;
			}

			double Az = 0.0;
			if (lat == double.PositiveInfinity) {
				// Az is only computed in this branch. When convergence was short-cut to 0, Az
				// stays 0.0.
				Az = new CPAzimuth(Y, X).Radian;
				double Rkl = 1.0 / Math.Cos(fi_aux * CPConstants.RADTODEGREE / 2.0);
				// Convergence in arc-seconds: Δλ·sin φm·sec(Δφ/2) plus a cubic term, taken as a
				// magnitude in degrees.
				lat = (lbd * Math.Sin(fim) * Rkl + c4 * Math.Pow(lbd, 3.0));
				lat = Math.Abs(lat / 3600.0);
			}
			if (lat != 0.0) {
					// The sign is negative when Y points east in the southern case, or west in the
					// northern case. At the equator, the sign depends on whether Y and X have
					// opposite signs.
					int signal = 1;
					if (dPhiPt < 0.0)  {
						 if (Y > 0.0)
							signal = -1;
					}
					else if (dPhiPt > 0.0)  {	
						 if (Y < 0.0)
							signal = -1;
					}
					else {
						 if ((Y > 0.0 && X < 0.0) || (Y < 0.0 && X > 0.0))
							signal = -1;
					}
					lat = lat * signal;
			}

			// Stored in radians.
			dLocalConvergence = lat * CPConstants.RADTODEGREE;
			// auxAz keeps the plane azimuth before the π flip, and the rotation below uses it.
			double auxAz = Az;
			
			if (Az > CPConstants.PI)
				Az = Az - CPConstants.PI;
			else
					Az = Az + CPConstants.PI;
				// This line has no braces around it, so it runs after either branch of the if/else
				// above.
				Az = Az + dLocalConvergence;

			// A rotation of PositiveInfinity or 0 means none. Otherwise the offset keeps its
			// length and is turned by −dRotRad, with the azimuth kept in [0, 2π).
			if (dRotRad != double.PositiveInfinity && dRotRad != 0){
				double AzTopo = auxAz - dRotRad;
				if (AzTopo >= 2.0 * CPConstants.PI)
					AzTopo -= 2.0 * CPConstants.PI;
				if (AzTopo < 0.0)
					AzTopo += 2.0 * CPConstants.PI;
				
				double DistTopo = CPMath.Hypot(Y,X);

				Y = Math.Sin(AzTopo) * DistTopo;
				X = Math.Cos(AzTopo) * DistTopo;
			}
			
			Etop = Y + dEOrg;
			Ntop = X + dNOrg;
		}
		
		/// <summary>
		/// Converte UTM Topografica em Datum ABNT em UTM Datum SAD
		/// </summary>
		/// <param name="dLatOrgRad"></param>
		/// <param name="dLonOrgRad"></param>
		/// <param name="dXo"></param>
		/// <param name="dYo"></param>
		/// <param name="dHt"></param>
		/// <param name="dRotRad"></param>
		/// <param name="dXn"></param>
		/// <param name="dYn"></param>
		/// <param name="dPhi"></param>
		/// <param name="dLambda"></param>
		public void TopograficaAbntToUTM(double dLatOrgRad, double dLonOrgRad, double dXo, double dYo, double dHt, double dRotRad, double dXn, double dYn, ref double dPhi, ref double dLambda){
			// Inverse of UTMToTopoGraphicalAbnt with the same coefficients. Here the origin
			// latitude and longitude are already in radians, and dPhi and dLambda are returned in
			// radians.
			double senLat = Math.Sin(dLatOrgRad);
			double cosLat = Math.Cos(dLatOrgRad);
			double tgPhi = Math.Tan(dLatOrgRad);
			
			double aux = 1 - ellipsoidVar.e2 * senLat * senLat;
			double R1 = ellipsoidVar.a / Math.Sqrt(aux);
			double R4 = ellipsoidVar.a * (1 - ellipsoidVar.e2) / Math.Sqrt(aux * aux * aux);

			double ro_seg = 4.84813681109536e-06;
			double k0 = 1 / (R4 * ro_seg);
			double c1 = tgPhi / (2 * R4 * R1 * ro_seg);
			double c2 = 3 * ellipsoidVar.e2 * senLat * cosLat * ro_seg / (2 * aux);
			double c3 = (1 + 3*tgPhi) / (6 * R1 * R1);
			double H = (Math.Sqrt(R4 * R1) + dHt) / (Math.Sqrt(R4 * R1));
			
			// The X parameters hold east values and the Y parameters north ones, so Y is the east
			// offset and X the north offset.
			double Y = dXn - dXo;
			double X = dYn - dYo;

			double dAzimRad = double.PositiveInfinity;
			double distance = double.PositiveInfinity;

			if (dRotRad != double.PositiveInfinity && dRotRad != 0) {
				// Passes east as deltaX and north as deltaY, then adds dRotRad to undo the forward
				// rotation.
				CalAzimDistTopografica(Y, X, ref dAzimRad, ref distance);
				dAzimRad += dRotRad;
				
				Y = Math.Sin(dAzimRad) * distance;
				X = Math.Cos(dAzimRad) * distance;
			}
				
			// A zero offset returns the origin itself, which also avoids dividing by zero below.
			if (Y == 0.0 && X == 0.0) {
				dPhi = dLatOrgRad;
				dLambda = dLonOrgRad;
				return ;
			}

			// Removes the elevation factor applied by the forward conversion.
			double inY = Y / H;
			double inX = X / H;

			double atgDeltaAlfa;

			if (inX == 0) {
				if (inY > 0)
					atgDeltaAlfa = CPConstants.MPI;
				else
					atgDeltaAlfa = -CPConstants.MPI;
			}
			else {
				// Math.Atan returns only (−π/2, π/2). For a negative inX, Hipotenusa·sin gives
				// −inY, but the Abs and the sign taken from Y below restore the correct direction.
				atgDeltaAlfa = Math.Atan(inY / inX);
			}

			double Hipotenusa = CPMath.Hypot(inY,inX);

			// Northing inverted to an arc-second latitude difference through k0, c1, c3 and c2. rO
			// then applies the cubic correction.
			double desv_lat = - k0 * inX;
			double auxLat = c1 * inY * inY;
			double auxLatTrans = c3 * desv_lat * inY * inY;
			double Lat_corrigido = desv_lat + auxLat - auxLatTrans;
			double fi_aux = -Lat_corrigido - c2 * Lat_corrigido * Lat_corrigido;

			double rO = 1 + (ro_seg * ro_seg / 6.0) * (fi_aux * fi_aux);
			double fi_seg = fi_aux * rO;
			
			// Latitude difference turned into radians, with its sign taken from the north offset
			// X.
			double Lat = Math.Abs(fi_seg / 3600.0 * CPConstants.RADTODEGREE);
			if (X < 0.0)
				Lat = -Lat;

			dPhi = dLatOrgRad + Lat;
			
			// Longitude uses the prime-vertical radius and sec φ at the newly found latitude dPhi,
			// so dPhi must be set first.
			double vv = ellipsoidVar.a / Math.Sqrt(1 - ellipsoidVar.e2 * Math.Sin(dPhi) * Math.Sin(dPhi));
			double Vlat = 1 / Math.Cos(dPhi);

			double Lon = (1 / (vv * ro_seg)) * (Hipotenusa * Math.Sin(atgDeltaAlfa) * Vlat);
			rO = 1 + (ro_seg * ro_seg / 6.0) * (Lon * Lon);
			double lbd_seg = Lon * rO;
			Lon = Math.Abs(lbd_seg / 3600.0 * CPConstants.RADTODEGREE);
			if (Y < 0.0)
				Lon = -Lon;
			dLambda = dLonOrgRad + Lon;
		}
		
		/// <summary>
		/// Calculo geodesico inverso em datum elipsoidico.
		/// Parametros em radiano e resultados em m (azimutes em graus sexagesimais).
		/// </summary>
		/// <param name="dLatA"></param>
		/// <param name="dLongA"></param>
		/// <param name="dLatB"></param>
		/// <param name="dLongB"></param>
		/// <param name="dDistElipsoidico"></param>
		/// <param name="dAzimElipsoidico"></param>
		/// <param name="dContraAzimElipsoidico"></param>
		/// <param name="bGeodeticAzimuth"></param>
		public void CalculateEllipsoidalAziDist(double dLatA, double dLongA, double dLatB, double dLongB, ref double dDistElipsoidico, ref double dAzimElipsoidico, ref double dContraAzimElipsoidico, bool bGeodeticAzimuth = false) {
			// Inputs are in radians. deltaDir and deltalembr are the latitude and longitude
			// differences in arc-seconds.
			double dFim = (dLatB + dLatA) / 2.0;
			double dDeltaPhi = dLatB - dLatA;
			double deltaDir = dDeltaPhi / CPConstants.RADTODEGREE * 3600.0;
			double DeltaLbd = dLongB - dLongA;
			double deltalembr = DeltaLbd / CPConstants.RADTODEGREE * 3600.0;
			
			double sinLata = Math.Sin(dLatA);
			double cosLata = Math.Cos(dLatA);
			double sinLata2 = sinLata * sinLata;
			
			double sinLatb2 = Math.Sin(dLatB);
			double cosLatb2 = Math.Cos(dLatB);
			double sinLatb22 = sinLatb2 * sinLatb2;
			
			double tgLata = Math.Tan(dLatA);
			double tgLata2 = tgLata * tgLata;
			
			double aux = 1 - ellipsoidVar.e2;
			double aux2 = 1 - ellipsoidVar.e2 * sinLata2;
			double aux3 = 1 - ellipsoidVar.e2 * sinLatb22;
			
			double Nb = ellipsoidVar.a / Math.Pow(aux3, 0.5);
			double d_eta2 = 1.0 / (Nb * sinOneSec);
			
			// x1 is the east distance in metres: Δλ″·cos φB·Nb·sin 1″.
			double x1 = deltalembr * cosLatb2 / d_eta2;
			
			double Na = ellipsoidVar.a / Math.Pow(aux2, 0.5);
			double Ma = ellipsoidVar.a * aux / Math.Pow(aux2, 1.5);
			
			double rho = 1.0 / (Ma * sinOneSec);
			
			double p = tgLata / (2.0 * Ma * Na * sinOneSec);
			double q = 3 * ellipsoidVar.e2 * sinLata * cosLata * sinOneSec / (2.0 * aux2);
			double r = (1 + 3.0 * tgLata2) / (6.0 * Na * Na);
			double x22 = x1 * x1;
			// Despite its name, dContraAzim is the north distance in metres: the arc-second
			// latitude difference plus the p, r and q corrections, multiplied by Ma·sin 1″.
			double dContraAzim = (deltaDir + p * x22 + r * deltaDir * x22 + deltaDir * deltaDir * q) / rho;
			
			double DistX= Math.Abs(x1);
			double DistY = Math.Abs(dContraAzim);

			// The magnitudes get the signs of Δλ and Δφ before the azimuth is formed.
			if (DeltaLbd < 0.0)
				DistX = -DistX;
			if (dDeltaPhi < 0.0)
				DistY = -DistY;

			double Azim = (double)new CPAzimuth(DistX,DistY);
			// Degrees. bGeodeticAzimuth reverses the direction by 180°.
			Azim /= CPConstants.RADTODEGREE;
			if (bGeodeticAzimuth) {
				if (Azim >= 180.0)
					dAzimElipsoidico = Azim - 180.0;
				else
					dAzimElipsoidico = Azim + 180.0;
			}
			else
				dAzimElipsoidico = Azim;
			dDistElipsoidico = CPMath.Hypot(x1, dContraAzim);
			double UPsi = Math.Sin(dFim);
			double Uro = Math.Cos(dFim);
			// 0.0833… is 1/12, the coefficient of the cubic convergence term.
			double callam = 0.08333333333333333 * UPsi * Uro * Uro * sinOneSec * sinOneSec;
			// Convergence in arc-seconds, then degrees. It is added to the reversed azimuth to
			// give the back azimuth. For example, an azimuth of 45 gives 225 + convmer, and 200
			// gives 20 + convmer.
			double convmer = UPsi * deltalembr / Math.Cos(DeltaLbd / 2.0) + (deltalembr* deltalembr * deltalembr * callam);
			convmer = convmer / 3600.0;
			if (dAzimElipsoidico < 180.0)
				dContraAzimElipsoidico = dAzimElipsoidico + 180.0 + convmer;
			else
				dContraAzimElipsoidico = dAzimElipsoidico  - 180.0 + convmer;
		}
		
		/// <summary>
		/// Calculo geodesico inverso em datum topografico.
		/// Calcula azimute (em radianos) e distancia entre dois pontos planos.
		/// </summary>
		/// <param name="dX1"></param>
		/// <param name="dY1"></param>
		/// <param name="dX2"></param>
		/// <param name="dY2"></param>
		/// <param name="dAzimRad"></param>
		/// <param name="dDist"></param>
		public void CalAzimDistTopografica(double dX1, double dY1, double dX2, double dY2, ref double dAzimRad, ref double dDist){
			double deltaX = dX2 - dX1;
			double deltaY = dY2 - dY1;
			CalAzimDistTopografica(deltaX, deltaY, ref dAzimRad, ref dDist);
		}
		
		/// <summary>
		/// Azimuth from the deltaY axis toward the deltaX axis. A zero deltaY uses CPConstants.MPI
		/// as the base angle. Example: deltaX = 3 and deltaY = 4 give atan(0.75) ≈ 0.6435 rad and
		/// distance 5.
		/// </summary>
		public void CalAzimDistTopografica(double deltaX, double deltaY, ref double dAzimRad, ref double dDist){
			dAzimRad = double.PositiveInfinity;
			if (deltaY != 0.0)
				dAzimRad = Math.Atan(Math.Abs(deltaX / deltaY));
			else
				dAzimRad = CPConstants.MPI;
			// The branches are checked in order, so a zero difference on both axes falls into the
			// first branch.
			if (deltaY >= 0.0 && deltaX <= 0.0)
				dAzimRad = CPConstants.DPI - dAzimRad;
			else if (deltaY <= 0.0 && deltaX <= 0.0)
				dAzimRad = dAzimRad + CPConstants.PI;
			else if (deltaY <= 0.0 && deltaX > 0.0)
				dAzimRad = CPConstants.PI - dAzimRad;
			dDist = CPMath.Hypot(deltaX, deltaY);
		}

		/// <summary>
		/// Converte Lat e Long (decimal de grau) em UTM
		/// </summary>
		/// <param name="UTMNorthing"></param>
		/// <param name="UTMEasting"></param>
		/// <param name="latDecimalDegree"></param>
		/// <param name="longDecimalDegree"></param>
		/// <param name="CentralMerDecimalDegree"></param>
		public void GeodeticToUtm(ref double UTMNorthing, ref double UTMEasting, double latDecimalDegree, double longDecimalDegree, double CentralMerDecimalDegree) {
			// With no meridian given (PositiveInfinity), the 6° zone meridian is derived as in
			// CalculateMeridianConvergence.
			double sNullN = longDecimalDegree < 0.0 ? -1.0 : 1.0;
			double cm = CentralMerDecimalDegree;

			if (CentralMerDecimalDegree == double.PositiveInfinity)
				cm = ( ( (int)(Math.Abs(longDecimalDegree) / 6) + 1 ) * 6 - 3 ) * sNullN;

			// Difference of absolute longitudes in arc-seconds. The easting sign is restored later
			// from longDecimalDegree − cm. Example: −45.5 against −45 gives 1800″ and an easting
			// below 500,000.
			double DeltaLambda = Math.Abs(longDecimalDegree) - Math.Abs(cm);
			DeltaLambda *= 3600.0;
			double radLat = latDecimalDegree * CPConstants.RADTODEGREE;
			// Meridian arc length from the equator in metres. alfa multiplies the latitude in
			// degrees, and beta–zeta multiply the sines.
			double AuxN = ellipsoidVar.alfa * latDecimalDegree - ellipsoidVar.beta * Math.Sin(2.0 * radLat) + ellipsoidVar.gama * Math.Sin(4.0 * radLat) - ellipsoidVar.delta * Math.Sin(6.0 * radLat) + ellipsoidVar.epsilon * Math.Sin(8.0 * radLat) - ellipsoidVar.zeta * Math.Sin(10.0 * radLat);
			double sLat = Math.Sin(radLat);
			double V = ellipsoidVar.a / Math.Sqrt(1.0 - ellipsoidVar.e2 * sLat * sLat);
			double DeltaLambdaQuad = DeltaLambda * DeltaLambda;
			double DeltaLambda3 = DeltaLambdaQuad * DeltaLambda;
			double DeltaLambda4 = DeltaLambda3 * DeltaLambda;
			double DeltaLambda5 = DeltaLambda4 * DeltaLambda;
			double DeltaLambda6 = DeltaLambda5 * DeltaLambda;
			double WTanLat = Math.Tan(radLat);
			double WTanLatQuad = WTanLat * WTanLat;
			double WTanLatQuart = WTanLatQuad * WTanLatQuad;
			double seg_rad = 4.84813681109536e-06;
			double seg_rad2 = seg_rad * seg_rad;
			double seg_rad3 = seg_rad2 * seg_rad;
			double seg_rad4 = seg_rad3 * seg_rad;
			double seg_rad5 = seg_rad4 * seg_rad;
			double seg_rad6 = seg_rad5 * seg_rad;
			double wCosLat = Math.Cos(radLat);
			double wCosLat3 = wCosLat * wCosLat * wCosLat;
			double wCosLat5 = wCosLat3 * wCosLat * wCosLat;
			double Nl = Math.Sqrt(ellipsoidVar.el2) * Math.Cos(radLat);
			double Nl2 = Nl * Nl;
			double Nl4 = Nl2 * Nl2;
			double k0N = ellipsoidVar.K0 * AuxN;
			// Northing terms with 1/2, 1/24 and 1/720, and easting terms with 1, 1/6 and 1/120.
			// The powers of seg_rad are paired with the matching powers of DeltaLambda.
			double term1N = DeltaLambdaQuad * 0.5 * V * sLat * wCosLat * seg_rad2;
			double term2N = DeltaLambda4 * 0.041666666666666664 * V * sLat * wCosLat3 * seg_rad4 * (5.0 - WTanLatQuad + 9.0 * Nl2 + 4.0 * Nl4);
			double term3N = DeltaLambda6 * 0.0013888888888888889 * V * sLat * wCosLat5 * seg_rad6 * (61.0 - 58.0 * WTanLatQuad + 720.0 * Nl2 - 350.0 * WTanLatQuad * Nl2);
			double n = Math.Abs(k0N + ellipsoidVar.K0 * (term1N + term2N + term3N));
			double term1E = DeltaLambda * V * wCosLat * seg_rad;
			double term2E = DeltaLambda3 * 0.16666666666666666 * V * wCosLat3 * seg_rad3 * (1 - WTanLatQuad + Nl2);
			double term3E = DeltaLambda5 * 0.008333333333333333 * V * wCosLat5 * seg_rad5 * (5.0 - 18.0 * WTanLatQuad + WTanLatQuart + 14.0 * Nl2 - 58.0 * WTanLatQuad * Nl2);
			double e = Math.Abs(ellipsoidVar.K0 * (term1E + term2E+ term3E));
			// n and e are magnitudes. Every northing is offset from 10,000,000 m, subtracted for
			// southern latitudes and added otherwise.
			UTMNorthing = latDecimalDegree < 0.0 ? 10000000.0 - n : 10000000.0 + n;
			UTMEasting = longDecimalDegree - cm <= 0.0 ? 500000.0 - e : 500000.0 + e;
		}
		
		/// <summary>
		/// Converte coordenadas cartesianas X, Y e altura sobre o elipsóide (metros) para coordenadas geodésicas Lat e Lon (em decimal de grau) e altitude niveladora.
		/// Coordenadas em metro com aproximadamente 4 casas de precisão, os valores resultantes são aproximados.
		/// </summary>
		/// <param name="cartesianX">Coordenada cartesiana X em metros.</param>
		/// <param name="cartesianY">Coordenada cartesiana Y em metros. </param>
		/// <param name="dH">Altura sobre o elipsóide.</param>
		/// <param name="latDecimalDegree">Latitude de saída de tipo decimal de grau.</param>
		/// <param name="lonDecimalDegree">Longitude de saída de tipo decimal de grau.</param>
		/// <param name="elevation">Altitude niveladora resultante.</param>
		public void CartesianToGeodetic(double cartesianX, double cartesianY, double dH, ref double latDecimalDegree, ref double lonDecimalDegree, ref double elevation)
		{
			double dl1 = CPMath.Hypot(cartesianX,cartesianY);
			// Bowring's single-step method, with dH in the role of the third cartesian coordinate.
			// psi is the parametric latitude estimate and dF the geodetic latitude in radians.
			double psi = Math.Atan(dH / dl1 * (ellipsoidVar.a / ellipsoidVar.b));
			double senpsi = Math.Sin(psi);
			double sen3psi = senpsi * senpsi * senpsi;
			double cospsi = Math.Cos(psi);
			double cos3psi = cospsi * cospsi * cospsi;
			double dF = Math.Atan((dH+ellipsoidVar.b*ellipsoidVar.el2*sen3psi)/(dl1-ellipsoidVar.a*ellipsoidVar.e2*cos3psi));
			double dLb = Math.Atan2(cartesianY, cartesianX);
			double senL = Math.Sin(dF);
			double aux0 = ellipsoidVar.a / Math.Sqrt(1.0 - ellipsoidVar.e2 * senL * senL);
			// Height above the ellipsoid is p/cos φ − N, where p is the distance from the rotation
			// axis.
			elevation = dl1 / Math.Cos(dF) - aux0;
			latDecimalDegree = dF / CPConstants.RADTODEGREE;
			lonDecimalDegree = dLb / CPConstants.RADTODEGREE;
		}

		/// <summary>
		/// Converte Lat(rad) e Long (rad) em coordenaas x, y, z cartesianas
		/// </summary>
		/// <param name="latRadian"></param>
		/// <param name="longRadian"></param>
		/// <param name="ellipsoidalHeight"></param>
		/// <param name="dX"></param>
		/// <param name="dY"></param>
		/// <param name="dZ"></param>
		public void GeodeticToCartesian(double latRadian, double longRadian, double ellipsoidalHeight, Hemisphere nsHemi, EWHemisphere ewHemi, 
		                                ref double dX, ref double dY, ref double dZ) {
			
			// Latitude and longitude are taken as magnitudes. The hemisphere flags give their
			// signs, so a negative latitude passed with Southern becomes positive.
			if (nsHemi==Hemisphere.Southern)
				latRadian = -latRadian;
			if (ewHemi==EWHemisphere.West)
				longRadian = -longRadian;
			double senLat = Math.Sin(latRadian);
			double N = ellipsoidVar.a / Math.Sqrt(1.0 - ellipsoidVar.e2 * senLat * senLat);
			double cosLat = Math.Cos(latRadian);
			double sinLat = Math.Sin(latRadian);
			double cosLong = Math.Cos(longRadian);
			double sinLong = Math.Sin(longRadian);
			double aux = N + ellipsoidalHeight;
			dX = aux * cosLat * cosLong;
			dY = aux * cosLat * sinLong;
			// Z uses N(1 − e²) rather than N, the usual flattening of the polar axis.
			dZ = (N * (1.0 - ellipsoidVar.e2) + ellipsoidalHeight) * sinLat;
		}
	}
}

/*
 * Holds ellipsoid data as one flat struct of public double fields, plus a Northern or Southern
 * hemisphere choice; Northern is 0 and so is the default.
 */
namespace TortaTix.Surveying.GeoDatum {
	/// <summary>
	/// A mutable value type with no constructor: default(ELLIPSOID_DATA) has every field at 0.0.
	/// Assignment or passing by value copies all the fields, so changes made to a copy do not reach
	/// the original.
	/// </summary>
	public struct ELLIPSOID_DATA {
		public double a;
		public double b;
		public double c;

		public double e2;

		public double el2;
		public double el22;
		public double el23;
		public double cXel2;
		public double cXel22;
		public double cXel23;

		public double K0;
		public double K0a;
		public double K0b;
		public double K0c;
		public double K0d;
		public double K0e;
		public double K0f;
		public double K0g;
		public double K0h;
		public double K0i;
		public double K0j;
		public double K0k;
		public double K0l;

		public double A0;
		public double A1;
		public double A2;
		public double A4;
		public double A6;
		public double A8;
		public double A;
		public double B;
		public double C;
		public double D;
		public double E;
		public double F;
		public double alfa;
		public double beta;
		public double gama;
		public double delta;
		public double epsilon;
		public double zeta;
	}

	public enum Hemisphere {
		Northern,
		Southern
	}
}

/*
 * Stores a named set of ABNT traverse settings: a class, a type, a reference elevation, two
 * CPAngle values A and B, and four doubles C to F. Enums start at Unknown and the doubles at
 * PositiveInfinity. The copy constructor builds new angle objects rather than sharing them.
 * SerializeIn reads the fields back in exactly the order SerializeOut writes them.
 */
using System.IO;
using SysaNix;
using TortaTix.General;

namespace TortaTix.Surveying.Configurations
{
	public class CPParametersABNT : CPNameable
	{
		public ABNTTraverseClass TraverseClass { get; set; }

		public ABNTTraverseType TraverseType {get; set;}

		public double ReferenceElevation { get; set; }

		public CPAngle A { get; set; }

		public CPAngle B { get; set; }

		public double C { get; set; }

		public double D { get; set; }

		public double E { get; set; }

		public double F { get; set; }

		public CPParametersABNT ( string name="no name", string descript = "no description")
			:base (name, descript)
		{
			TraverseClass = ABNTTraverseClass.Unknown;
			TraverseType = ABNTTraverseType.Unknown;
			// PositiveInfinity stands for a value not yet set, so a caller can tell an unset
			// ReferenceElevation, or an unset C to F, only by comparing with it.
			ReferenceElevation = double.PositiveInfinity;
			A = new CPAngle();
			B = new CPAngle();
			C = D = E = F = double.PositiveInfinity;
		}

		public CPParametersABNT (CPParametersABNT param)
			:base (param.Name, param.Description)
		{
			TraverseClass = param.TraverseClass;
			TraverseType = param.TraverseType;
			ReferenceElevation = param.ReferenceElevation;
			A = new CPAngle(param.A);
			B = new CPAngle(param.B);
			C = param.C;
			D = param.D;
			E = param.E;
			F = param.F;
		}

		public override void SerializeIn(BinaryReader binStream)
		{
			base.SerializeIn (binStream);
			// Both enums travel as Int32, so renumbering or reordering ABNTTraverseClass or
			// ABNTTraverseType members changes how stored data is read back.
			TraverseClass = (ABNTTraverseClass)binStream.ReadInt32();
			TraverseType = (ABNTTraverseType)binStream.ReadInt32 ();
			ReferenceElevation = binStream.ReadDouble();
			A.SerializeIn(binStream);
			B.SerializeIn(binStream);
			C = binStream.ReadDouble ();
			D = binStream.ReadDouble ();
			E = binStream.ReadDouble ();
			F = binStream.ReadDouble ();
		}

		public override void SerializeOut(BinaryWriter binStream)
		{
			base.SerializeOut (binStream);
			binStream.Write((int)TraverseClass);
			binStream.Write((int)TraverseType);
			binStream.Write(ReferenceElevation);
			A.SerializeOut(binStream);
			B.SerializeOut(binStream);
			binStream.Write (C);
			binStream.Write (D);
			binStream.Write (E);
			binStream.Write (F);
		}
	}
}

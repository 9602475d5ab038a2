/*
 * Wraps native 3D curve types and a native curve collection for managed code. Each wrapper
 * reinterprets its stored pointer as the matching native type in GetImpObj and is built through a
 * static Create that forwards autoDelete. EllipticalArc3d adds overloads that fill in
 * Tolerance.Global and delegate to the tolerance-taking versions. Curve3dCollection exposes the
 * non-generic IList by casting each object to Curve3d. Its enumerator walks indices and builds a
 * fresh Curve3d wrapper for each element it reads.
 */
namespace Teigha.Geometry
{
	using System;
	using Teigha.Runtime;

	/// <summary>
	/// Represents a general three-dimensional curve type that is defined in the 
	/// external library.
	/// </summary>

	[Wrapper("OdGeExternalCurve3d")]

	public sealed class ExternalCurve3d : Curve3d
	{
		internal unsafe OdGeExternalCurve3d* GetImpObj()
		{
			return (OdGeExternalCurve3d*)UnmanagedObject.ToPointer();
		}

		private ExternalCurve3d(IntPtr unmanagedPointer, bool autoDelete)
			: base(unmanagedPointer, autoDelete)
		{
		}

		static public ExternalCurve3d Create(IntPtr unmanagedPointer, bool autoDelete)
		{
			return new ExternalCurve3d(unmanagedPointer, autoDelete);
		}

	}

	/// <summary>
	/// Represents a segment in a three-dimensional ellipse (ellipse arc).
	/// </summary>

	[Wrapper("OdGeEllipArc3d")]

	public sealed partial class EllipticalArc3d : Curve3d
	{
		internal unsafe OdGeEllipArc3d* GetImpObj()
		{
			return (OdGeEllipArc3d*)UnmanagedObject.ToPointer();
		}

		private EllipticalArc3d(IntPtr unmanagedPointer, bool autoDelete)
			: base(unmanagedPointer, autoDelete)
		{
		}

		public Point3d[] ClosestPointToPlane(PlanarEntity plane)
		{
			// Tolerance.Global is read on every call, so a later change to it affects later calls.
			// The same holds for every short overload below.
			Tolerance t = Tolerance.Global;
			return ClosestPointToPlane(plane, t);
		}

		static public EllipticalArc3d Create(IntPtr unmanagedPointer, bool autoDelete)
		{
			return new EllipticalArc3d(unmanagedPointer, autoDelete);
		}

		public Point3d[] IntersectWith(PlanarEntity plane)
		{
			Tolerance t = Tolerance.Global;
			return IntersectWith(plane, t);
		}

		public Point3d[] IntersectWith(LinearEntity3d line)
		{
			Tolerance t = Tolerance.Global;
			return IntersectWith(line, t);
		}

		public bool IsCircular()
		{
			Tolerance t = Tolerance.Global;
			return IsCircular(t);
		}

		public bool IsInside(Point3d pointValue)
		{
			Tolerance t = Tolerance.Global;
			return IsInside(pointValue, t);
		}

		public Point3d[] ProjectedIntersectWith(LinearEntity3d line, Vector3d projectionDirection)
		{
			Tolerance t = Tolerance.Global;
			return ProjectedIntersectWith(line, projectionDirection, t);
		}
	}

	/// <summary>
	/// Represents a three-dimensional offset curve.
	/// </summary>

	[Wrapper("OdGeOffsetCurve3d")]
	public sealed class OffsetCurve3d : Curve3d
	{
		internal unsafe OdGeOffsetCurve3d* GetImpObj()
		{
			return (OdGeOffsetCurve3d*)UnmanagedObject.ToPointer();
		}

		static public OffsetCurve3d Create(IntPtr unmanagedPointer, bool autoDelete)
		{
			throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
		}
	}

	/// <summary>
	/// This is the collection class holding Curve3d instances
	/// </summary>

	public sealed partial class Curve3dCollection : Teigha.Runtime.DisposableWrapper, System.Collections.IList
	{
		internal unsafe OdGeCurve3dCollection* GetImpObj()
		{
			return (OdGeCurve3dCollection*)UnmanagedObject.ToPointer();
		}

		internal Curve3dCollection(System.IntPtr unamanagedPointer, bool autoDelete)
			: base(unamanagedPointer, autoDelete)
		{
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			return new Curve3dCollectionEnumerator(this);
		}

		int System.Collections.IList.Add(object value)
		{
			// The cast makes a value of any other type throw InvalidCastException; null passes
			// through the cast unchanged.
			return Add((Curve3d)value);
		}

		bool System.Collections.IList.Contains(object value)
		{
			return Contains((Curve3d)value);
		}

		int System.Collections.IList.IndexOf(object value)
		{
			return IndexOf((Curve3d)value);
		}

		void System.Collections.IList.Insert(int index, object value)
		{
			Insert(index, (Curve3d)value);
		}

		void System.Collections.IList.Remove(object value)
		{
			Remove((Curve3d)value);
		}

		/// <summary>
		/// Both this flag and IsReadOnly report false, because Add, Insert and Remove may change
		/// the size and the contents.
		/// </summary>
		public bool IsFixedSize
		{
			get
			{
				return false;
			}
		}

		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		bool System.Collections.ICollection.IsSynchronized
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Forwards to the typed indexer; the setter's cast throws for values that are not Curve3d.
		/// </summary>
		object System.Collections.IList.this[int index]
		{
			get
			{
				return this[index];
			}
			set
			{
				this[index] = (Curve3d)value;
			}
		}

		/// <summary>
		/// No lock object is offered, and IsSynchronized is false as well, so callers coordinate
		/// concurrent access themselves.
		/// </summary>
		object System.Collections.ICollection.SyncRoot
		{
			get
			{
				return null;
			}
		}
	}

	class Curve3dCollectionEnumerator : System.Collections.IEnumerator
	{
		private Curve3dCollection m_col;
		/// <summary>
		/// Starts at -1, before the first element, and only MoveNext advances it.
		/// </summary>
		private int m_i;
		protected internal Curve3dCollectionEnumerator(Curve3dCollection collection)
		{
			this.m_col = collection;
			this.m_i = -1;
		}

		public virtual bool MoveNext()
		{
			this.m_i++;
			// Count is read on every step, so a collection that grows or shrinks during a walk
			// changes where the walk stops. With Count 2 the calls give m_i 0 true, 1 true, then 2
			// false.
			return (this.m_i < this.m_col.Count);
		}

		public virtual void Reset()
		{
			this.m_i = -1;
		}

		public virtual unsafe object Current
		{
			get
			{
				// Before the first MoveNext (m_i is -1) or past the end (m_i equals Count), the
				// getter throws InvalidOperationException. The check also keeps the uint cast from
				// ever seeing a negative value.
				if ((this.m_i >= 0) && (this.m_i < this.m_col.Count))
				{
					IntPtr ptr_Curve3d;
					OdGeCurve3d** ppCurve1 = Module1.OdGeCurve3dCollection_at(this.m_col.GetImpObj(), (uint)this.m_i);
					// The element pointer is read at native pointer width.
					ptr_Curve3d = new System.IntPtr(*ppCurve1);
					// Each read of Current builds a new wrapper over the same native pointer, with
					// autoDelete false.
					return Curve3d.Create(ptr_Curve3d, false);
				}
				else
					throw new System.InvalidOperationException();
			}
		}
	}

}

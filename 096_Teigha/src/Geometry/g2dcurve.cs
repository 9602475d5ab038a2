/*
 * Wraps native 2D curve types and a native 2D curve collection. NurbCurve2d, ExternalCurve2d and
 * EllipticalArc2d reinterpret their stored pointer in GetImpObj and are built through static
 * Create factories. EllipticalArc2d's short overloads supply Tolerance.Global. OffsetCurve2d
 * cannot be obtained, because its factory, its constructor and GetImpObj all throw
 * NotImplementedYet. Curve2dCollection follows the 3D collection: it casts non-generic IList
 * arguments to Curve2d and enumerates by index, building a fresh wrapper with autoDelete false for
 * each element.
 */
namespace Teigha.Geometry
{
	using System;
	using Teigha.Runtime;

	/// <summary>
	/// Represents two-dimensional NURBS (Non-Uniform Rational B-Spline) curves.
	/// </summary>

	[Wrapper("OdGeNurbCurve2d")]

	public sealed class NurbCurve2d : SplineEntity2d
	{
		private NurbCurve2d(IntPtr unmanagedPointer, bool autoDelete)
			: base(unmanagedPointer, autoDelete)
		{
		}

		public bool AddFitPointAt(int index, Point2d point)
		{
			return true;
		}

		public void AddKnot(double newKnot)
		{
		}

		static public NurbCurve2d Create(IntPtr unmanagedPointer, bool autoDelete)
		{
			return new NurbCurve2d(unmanagedPointer, autoDelete);
		}

		public bool DeleteFitPointAt(int index)
		{
			return true;
		}

		public void ElevateDegree(int plusDegree)
		{
		}

		public bool EvalMode
		{
			get
			{
				return false;
			}
		}

		public Point2d GetFitPointAt(int index)
		{
			Point2d value = new Point2d();
			return value;
		}

		public Vector2d[] GetFitTangents()
		{
			return null;
		}

		internal unsafe OdGeNurbCurve2d* GetImpObj()
		{
			return (OdGeNurbCurve2d*)UnmanagedObject.ToPointer();
		}

		public unsafe bool PurgeFitData()
		{
			// Passes the native curve pointer straight to the native purge routine and returns
			// that routine's bool result.
			return Module1.OdGeNurbCurve2d_purgeFitData(this.GetImpObj());
		}

		public void SetEvaluateMode(bool evaluateMode)
		{
		}

		public bool SetFitPointAt(int index, Point2d point)
		{
			return true;
		}

		public bool SetFitTangents(Vector2d startTangent, Vector2d endTangent)
		{
			return true;
		}
	}

	/// <summary>
	/// Represents a general two-dimensional curve type that is defined in the 
	/// external library.
	/// </summary>

	[Wrapper("OdGeExternalCurve2d")]

	public sealed class ExternalCurve2d : Curve2d
	{
		internal unsafe OdGeExternalCurve2d* GetImpObj()
		{
			return (OdGeExternalCurve2d*)UnmanagedObject.ToPointer();
		}

		private ExternalCurve2d(IntPtr unmanagedPointer, bool autoDelete)
			: base(unmanagedPointer, autoDelete)
		{
		}

		static public ExternalCurve2d Create(IntPtr unmanagedPointer, bool autoDelete)
		{
			return new ExternalCurve2d(unmanagedPointer, autoDelete);
		}
	}

	[Wrapper("OdGeEllipArc2d")]

	public sealed partial class EllipticalArc2d : Curve2d
	{
		internal unsafe OdGeEllipArc2d* GetImpObj()
		{
			return (OdGeEllipArc2d*)UnmanagedObject.ToPointer();
		}

		private EllipticalArc2d(IntPtr unmanagedPointer, bool autoDelete)
			: base(unmanagedPointer, autoDelete)
		{
		}

		static public EllipticalArc2d Create(IntPtr unmanagedPointer, bool autoDelete)
		{
			return new EllipticalArc2d(unmanagedPointer, autoDelete);
		}

		public Point2d[] IntersectWith(LinearEntity2d line)
		{
			// Tolerance.Global is read at each call, so a change to it applies to every later call
			// of these short overloads.
			Tolerance t = Tolerance.Global;
			return IntersectWith(line, t);
		}

		public bool IsCircular()
		{
			Tolerance t = Tolerance.Global;
			return IsCircular(t);
		}

		public bool IsInside(Point2d point)
		{
			Tolerance t = Tolerance.Global;
			return IsInside(point, t);
		}
	}

	[Wrapper("OdGeOffsetCurve2d")]

	public sealed class OffsetCurve2d : Curve2d
	{
		protected internal OffsetCurve2d(IntPtr unmanagedPointer, bool autoDelete)
			: base(unmanagedPointer, autoDelete)
		{
			// this class cannot be created
			try
			{
				throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
			}
			catch (Teigha.Runtime.Exception)
			{
				// The base constructor has already taken the pointer, so Dispose is called on the
				// partly built wrapper. The bare throw then rethrows the same exception with its
				// stack trace, and the caller never receives the object.
				this.Dispose();
				throw;
			}
		}

		static public OffsetCurve2d Create(IntPtr unmanagedPointer, bool autoDelete)
		{
			// this class cannot be created
			throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
		}

		internal unsafe OdGeOffsetCurve2d* GetImpObj()
		{
			// this class cannot be created
			throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
		}
	}

	public sealed partial class Curve2dCollection : Teigha.Runtime.DisposableWrapper, System.Collections.IList
	{
		internal unsafe OdGeCurve2dCollection* GetImpObj()
		{
			return (OdGeCurve2dCollection*)UnmanagedObject.ToPointer();
		}

		internal Curve2dCollection(System.IntPtr unamanagedPointer, bool autoDelete)
			: base(unamanagedPointer, autoDelete)
		{
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			return new Curve2dCollectionEnumerator(this);
		}

		int System.Collections.IList.Add(object value)
		{
			// The cast throws InvalidCastException for any other type, while null passes through
			// unchanged.
			return Add((Curve2d)value);
		}

		bool System.Collections.IList.Contains(object value)
		{
			return Contains((Curve2d)value);
		}

		int System.Collections.IList.IndexOf(object value)
		{
			return IndexOf((Curve2d)value);
		}

		void System.Collections.IList.Insert(int index, object value)
		{
			Insert(index, (Curve2d)value);
		}

		void System.Collections.IList.Remove(object value)
		{
			Remove((Curve2d)value);
		}

		/// <summary>
		/// Reports false here and in IsReadOnly because Add, Insert and Remove may change both size
		/// and contents.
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

		object System.Collections.IList.this[int index]
		{
			get
			{
				return this[index];
			}
			set
			{
				this[index] = (Curve2d)value;
			}
		}

		/// <summary>
		/// No lock object is offered and IsSynchronized is false, so callers coordinate shared
		/// access themselves.
		/// </summary>
		object System.Collections.ICollection.SyncRoot
		{
			get
			{
				return null;
			}
		}
	}

	class Curve2dCollectionEnumerator : System.Collections.IEnumerator
	{
		private Curve2dCollection m_col;
		/// <summary>
		/// Starts at -1, before the first element; only MoveNext advances it and only Reset puts it
		/// back.
		/// </summary>
		private int m_i;
		protected internal Curve2dCollectionEnumerator(Curve2dCollection collection)
		{
			this.m_col = collection;
			this.m_i = -1;
		}

		public virtual bool MoveNext()
		{
			this.m_i++;
			// Count is reread on each step, so changes to the collection during a walk move the
			// end. With Count 3 the calls give 0, 1 and 2 true, then 3 false.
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
				// Outside 0 to Count-1, that is before the first MoveNext or past the end,
				// InvalidOperationException is thrown. This also keeps the uint cast off negative
				// values.
				if ((this.m_i >= 0) && (this.m_i < this.m_col.Count))
				{
					IntPtr ptr_Curve2d;
					OdGeCurve2d** ppCurve1 = Module1.OdGeCurve2dCollection_at(this.m_col.GetImpObj(), (uint)this.m_i);
					// The slot is read at native pointer width; the
					// address is copied rather than the curve.
					ptr_Curve2d = new System.IntPtr(*ppCurve1);
					// Two reads of Current give two distinct wrapper objects over one native
					// curve, each made with autoDelete false.
					return Curve2d.Create(ptr_Curve2d, false);
				}
				else
					throw new System.InvalidOperationException();
			}
		}
	}
}

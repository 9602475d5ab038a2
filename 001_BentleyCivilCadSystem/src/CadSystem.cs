using System;
using Bentley.Civil.CadSystem;
using Bentley.Geometry;
using Bentley.Civil.Graphics;
using Bentley.Civil.Objects;

namespace Bentley.Civil.CadSystem
{
    #region SnapDescriptor Class
    /// <summary>
    /// Defines snap descriptor used to specify the type of snapping in Civil.
    /// </summary>
    /// <remarks>A <c>SnapDescriptor</c> must always contain a snap point and snap mode, but may optionally 
    /// contain other snap properties, such as a the snapped to element and a snap divisor.
    /// In addition the user has the ability to place a Civil Point via CAD when snapping to an object.
    /// The user can also do the same thing in CAD.  This is known as a
    /// Civil based snap.  Civil based snaps contain properties that specify what specific things were snapped to on the
    /// object, such as an axis, profile station, or section.  <see cref="ConstraintInfo"/> for an explanation of 
	/// these constraints and <see cref="HitPath"/> for more information on the HitPath senstivities.
    /// </remarks>
    /// <seealso cref="ConstraintInfo"/>
    public class SnapDescriptor
    {
        #region Private Members

        private IHitPath  m_element1HitPath; // Primary Element
        private IHitPath  m_element2HitPath; // Secondary Element
        private SnapType m_snapMode;
        private DPoint3d m_snapPoint;
        /// <summary>
        /// The initializer of 2 applies only to the Accudraw constructor, which does not set the
        /// divisor. The hit-path constructor overwrites it with the value passed in.
        /// </summary>
        private int m_snapDivisor = 2;
		private IViewport m_snapViewport;

		private bool              m_isCivilAccudrawSnap;
		private ConstraintInfo[]  m_constraintInfo;
		private ObjectKey         m_geometricSpaceKey;
		#endregion

		#region Constructors
        /// <summary>
        /// <i>Not intended to be called directly</i>
        /// </summary>
        /// <remarks>
        /// A <c>SnapDescriptor</c> is created and returned from MicroStation Get Snapped Element.
        /// </remarks>
        /// <param name="element1HitPath">The <see cref="IHitPath"/> reference to the snap source element hit path.</param>
        /// <param name="element2HitPath">The <see cref="IHitPath"/> reference to the snap target element hit path.</param>
        /// <param name="snapPoint">A <see cref="DPoint3d"/> that specifies the snap point.</param>
        /// <param name="snapMode">A <see cref="SnapType"/> that specifies the snap mode.</param>
        /// <param name="snapDivisor">This is a <b>int</b> value that specifies the divisor for equal length divisions.</param>
		internal SnapDescriptor( IHitPath element1HitPath, IHitPath element2HitPath, DPoint3d snapPoint, SnapType snapMode, int snapDivisor, IViewport snapViewport, ObjectKey geometricSpaceKey )
		{
			 m_element1HitPath = element1HitPath;
             m_element2HitPath = element2HitPath;
             m_snapPoint = snapPoint;
             m_snapMode = snapMode;
             // The divisor is stored without validation, so zero or a negative number is kept as
             // given.
             m_snapDivisor = snapDivisor;
             m_snapViewport = snapViewport;
			 m_geometricSpaceKey = geometricSpaceKey;
		}

        /// <summary>
        /// <i>Not intended to be called directly</i>
        /// </summary>
        /// <remarks>
        /// A <c>SnapDescriptor</c> is created and returned from Civil Accudraw.
        /// </remarks>
        /// <param name="snapPoint">A <see cref="DPoint3d"/> that specifies the snap point.</param>
        /// <param name="snapMode">A <see cref="SnapType"/> that specifies the snap mode.</param>
		/// <param name="constraintInfo">A <see cref="ConstraintInfo"/> is array that specifies the snap constraint information.</param>
        internal SnapDescriptor( DPoint3d snapPoint, SnapType snapMode, ConstraintInfo[] constraintInfo, IViewport snapViewport, ObjectKey geometricSpaceKey )
		{
			m_snapPoint = snapPoint;
			m_snapMode = snapMode;
			// Only this constructor sets the Accudraw flag. The hit-path constructor leaves the
			// flag false and the constraint array null, so ConstraintCount is 0 there.
			m_isCivilAccudrawSnap = true;
			// The caller's array is stored as is, not copied. ConstraintInfo hands out the same
			// array.
			m_constraintInfo = constraintInfo;
			m_snapViewport = snapViewport;
			m_geometricSpaceKey = geometricSpaceKey;
		}
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the source element <see cref="ObjectKey"/> associated with the <c>SnapDescriptor</c>.
        /// </summary>
        public ObjectKey ElementObjectKey
        {
            get
            {
                // A snap built by Accudraw has no hit paths, so this returns null for it.
                if (null != m_element1HitPath)
                    return m_element1HitPath.ObjectKey;
                return null;
            }
        }

        /// <summary>
        /// Gets the source element hit path associated with the <c>SnapDescriptor</c>.
        /// </summary>
        public IHitPath ElementHitPath
        {
            get
            {
                return m_element1HitPath;
            }
        }

        /// <summary>
        /// Gets the target element object key associated with the <c>SnapDescriptor</c>.
        /// </summary>
        public ObjectKey AuxiliaryElementObjectKey
        {
            get
            {
                if (null != m_element2HitPath)
                    return m_element2HitPath.ObjectKey;
                return null;
            }
        }

        /// <summary>
        /// Gets the target element hit path associated with the <c>SnapDescriptor</c>.
        /// </summary>
        public IHitPath AuxiliaryElementHitPath
        {
            get
            {
                return m_element2HitPath;
            }
        }

		/// <summary>
		///  returns the Geometric Space Key
		/// </summary>
		public ObjectKey GeometricSpaceKey
		{
			get
			{
				return m_geometricSpaceKey;
			}
		}

        /// <summary>
        /// Gets the snap point associated with the <c>SnapDescriptor</c>.
        /// </summary>
        public DPoint3d SnapPoint
        {
            get
            {
                return m_snapPoint;
            }
        }

        /// <summary>
        /// Gets the <see cref="SnapType"/> associated with the <c>SnapDescriptor</c>.
        /// </summary>
        public SnapType SnapMode
        {
            get
            {
                return m_snapMode;
            }
        }

        /// <summary>
        /// Gets theGet Snapped Element  "divisor" associated with the <c>SnapDescriptor</c>.
        /// </summary>
        public int SnapDivisor
        {
            get
            {
                return m_snapDivisor;
            }
        }

		/// <summary>
		/// Gets the viewport associated with the SnapDescriptor.
		/// </summary>
		public IViewport Viewport
		{
			get
			{
				return m_snapViewport;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the SnapDescriptor is the Civil Accudraw snap.
		/// </summary>
		public bool IsCivilAccudrawSnap
		{
			get
			{
				return m_isCivilAccudrawSnap;
			}
		}

		/// <summary>
		/// Gets a value indicating how many constraints are in the ConstraintInfo array.
		/// </summary>
		public int ConstraintCount
		{
			get
			{
				if ( null != m_constraintInfo )
				{
					// A null array is reported as a count of 0, so callers can test the count
					// without a null check.
					return m_constraintInfo.Length;
				}
				return 0;
			}
		}

		/// <summary>
		///  Gets the ConstraintInfo array
		/// </summary>
		public ConstraintInfo[] ConstraintInfo
		{
			get
			{
				return m_constraintInfo;
			}
		}

		/// <summary>
		/// This function returns a value representing the type 
		/// of snap constaraints determined by the SnapDescriptor.
		/// </summary>
		public ConstraintSnapType GetSnapConstraintsType( ModelType targetModelType )
		{
			// Only Accudraw snaps are classified by their constraints. A non-Accudraw snap is
			// reported as MicroStationSnap when it has a source element, and NoSnap otherwise.
			if ( IsCivilAccudrawSnap )
			{
				// A long-section snap needs exactly three constraints. The first must be a station
				// on the primary element, and the third picks the elevation kind. The middle
				// constraint is not examined.
				if ( ConstraintCount == 3 && targetModelType == ModelType.LongSection)
				{
					// This == is reference equality on the shared instances. Constraints whose
					// types came from FromString never match here.
					if ( m_constraintInfo[0].ConstraintType.ReferenceType == ReferenceType.PrimaryElement && m_constraintInfo[2].ConstraintType.ReferenceType == ReferenceType.None && m_constraintInfo[2].ConstraintType == ConstraintType.Z )
					{
						return ConstraintSnapType.ProfileStationElevation;
					}
					else if ( m_constraintInfo[0].ConstraintType.ReferenceType == ReferenceType.PrimaryElement && m_constraintInfo[2].ConstraintType.ReferenceType == ReferenceType.ZElement && m_constraintInfo[2].ConstraintType == ConstraintType.ProfileOffset )
					{
						return ConstraintSnapType.ProfileStationProfileOffset;
					}
					else if ( m_constraintInfo[0].ConstraintType.ReferenceType == ReferenceType.PrimaryElement  && m_constraintInfo[2].ConstraintType.ReferenceType == ReferenceType.ZPoint && m_constraintInfo[2].ConstraintType == ConstraintType.Slope )
					{
						return ConstraintSnapType.ProfileStationSlope;
					}
					else if ( m_constraintInfo[0].ConstraintType.ReferenceType == ReferenceType.PrimaryElement && m_constraintInfo[2].ConstraintType.ReferenceType ==  ReferenceType.ZPoint && m_constraintInfo[2].ConstraintType == ConstraintType.DeltaZ )
					{
						return ConstraintSnapType.ProfileStationDeltaElevation;
					}
				}
				else if ( ConstraintCount >= 2 )
				{
					// Computing plan plans related constraints...
					if ( targetModelType == ModelType.Plan )
					{
						// Two constraints on the same element, whether both primary or both
						// secondary, describe one linear element.
						if ( // for two linear elements, Constraints (Primary, Primary)
							( m_constraintInfo[0].ConstraintType.ReferenceType == ReferenceType.PrimaryElement 
							  && 
							  m_constraintInfo[1].ConstraintType.ReferenceType == ReferenceType.PrimaryElement )
							  ||
							  // for two linear elements, Constraints (Second, Second)
							  ( 
								m_constraintInfo[0].ConstraintType.ReferenceType == ReferenceType.SecondaryElement 
								&& 
								m_constraintInfo[1].ConstraintType.ReferenceType == ReferenceType.SecondaryElement
								)
						   )
						{
							return ConstraintSnapType.OneLinearElement;
						}
						else if ( // For two points, Constraints (Primary, Primary)
								  m_constraintInfo[0].ConstraintType.ReferenceType == ReferenceType.PrimaryPoint && 
								  m_constraintInfo[1].ConstraintType.ReferenceType == ReferenceType.PrimaryPoint )
						{
							return ConstraintSnapType.OnePoint;
						}
						else if ( // Distance ( Primary, Second )
								  m_constraintInfo[0].ConstraintType.ReferenceType == ReferenceType.PrimaryElement && 
								  m_constraintInfo[1].ConstraintType.ReferenceType == ReferenceType.SecondaryElement )
						{
							return ConstraintSnapType.TwoLinearElements;
						}
						else if ( // For two points, second, second
								  m_constraintInfo[0].ConstraintType.ReferenceType == ReferenceType.PrimaryPoint && 
								  m_constraintInfo[1].ConstraintType.ReferenceType == ReferenceType.SecondaryPoint )
						{
							return ConstraintSnapType.TwoPoints;
						}
						else if ( // Combination of a point and an element.
								  (
									m_constraintInfo[0].ConstraintType.ReferenceType == ReferenceType.PrimaryPoint && 
									(
									  m_constraintInfo[1].ConstraintType.ReferenceType == ReferenceType.SecondaryElement || 
									  m_constraintInfo[1].ConstraintType.ReferenceType == ReferenceType.PrimaryPointAndElement
									)
								  ) ||
								  (
									m_constraintInfo[0].ConstraintType.ReferenceType == ReferenceType.PrimaryElement && 
									(
									  m_constraintInfo[1].ConstraintType.ReferenceType == ReferenceType.SecondaryPoint || 
									  m_constraintInfo[1].ConstraintType.ReferenceType == ReferenceType.PrimaryPointAndElement
									)
								  ) ||
								  (
									m_constraintInfo[0].ConstraintType.ReferenceType == ReferenceType.PrimaryPointAndElement && 
									m_constraintInfo[1].ConstraintType.ReferenceType == ReferenceType.PrimaryPointAndElement
								  ) )
						{
							// This covers a point paired with an element in either order,
							// including constraints that already reference both a point and an
							// element.
							return ConstraintSnapType.OneLinearElementOnePoint;						
						}
					}
				}
			}
			else if ( null != ElementObjectKey )
			{
				return ConstraintSnapType.MicroStationSnap;
			}
			// This is also the result for Accudraw snaps that match no pattern, or that target a
			// model type other than Plan and LongSection.
			return ConstraintSnapType.NoSnap;
		}
		#endregion
	};
	#endregion


	#region ObjectKeyHitPath
	internal class ObjectKeyHitPath : IHitPath, ISelectionPath, IDisplayPath
	{
		#region Private Members

		private ObjectKey        m_objectKey;
		private DPoint3d         m_point;
		private IViewport        m_viewPort;
		private ObjectKey		 m_rootKey;

		#endregion

		#region Constructors
		/// <summary>
		/// <i>Not intended to be called directly</i>
		/// </summary>
		/// <remarks>
		/// A <c>ObjectKeyHitPath</c> allows CAD code to treat a ObjectKey like an IHitPath.
		/// </remarks>
		internal ObjectKeyHitPath( ObjectKey objectKey, DPoint3d point, IViewport viewport, ObjectKey rootKey )
		{
			m_objectKey = objectKey;
			m_point = point;
			m_viewPort = viewport;
			m_rootKey = rootKey;
		}
		#endregion

		#region IHitPath Members

		/// <summary>
		/// Not intended to be called directly
		/// </summary>
		public HitSource HitSource
		{
			get 
			{
				// There is no real hit behind this path, only an object key, so no hit source is
				// reported.
				return HitSource.None;
			}
		}

		/// <summary>
		/// Get the Hit Point as reported by the Tools event.
		/// </summary>
		public DPoint3d HitPoint
		{
			get 
			{
				return m_point;
			}
		}

		/// <summary>
		/// Get the Test point as reported by the Tools event.
		/// </summary>
		public DPoint3d TestPoint
		{
			get 
			{
				// HitPoint and TestPoint both return the single point that was stored.
				return m_point;
			}
		}

		/// <summary>
		/// Get the Viewport on which the reset event occured.
		/// </summary>
		public IViewport Viewport
		{
			get 
			{
				return m_viewPort;
			}
		}

		/// <summary>
		/// Not intended to be called directly
		/// </summary>
		public ObjectKey ObjectKey
		{
			get 
			{
				return m_objectKey;
			}
		}
		#endregion
		#region IDisplayPath Members

		ObjectKey IDisplayPath.KeyForObjectHandler
		{
			get
			{
				// Reading this member always throws.
				throw new System.Exception("The method or operation is not implemented.");
			}
		}
		#endregion

		#region ISelectionPath Members

		/// <summary>
		/// Not intended to be called directly
		/// </summary>
		public int CursorElementIndex
		{
			get
			{
				return 0;
			}
		}


		/// <summary>
		/// Not intended to be called directly
		/// </summary>
		public int Count
		{
			get
			{
				// The path always holds exactly one object, at index 0.
				return 1;
			}
		}

		/// <summary>
		/// Not intended to be called directly
		/// </summary>
		public ObjectKey GetObjectKeyByIndex(int index)
		{
			if ( 0 == index)
				return m_objectKey;
			// Any index other than 0 returns null, and no exception is thrown.
			return null;
		}

		/// <summary>
		/// Not intended to be called directly
		/// </summary>
		public ElementType CursorElementType
		{
			get
			{
				return ElementType.Unknown;
			}
		}


		/// <summary>
		/// Not intended to be called directly
		/// </summary>
		public ObjectKey GetRoot()
		{
			return m_rootKey;
		}

		/// <summary>
		/// Not intended to be called directly
		/// </summary>
		public bool InTransientModel
		{
			get
			{
				// Reading this always throws, as does InActiveModel, so callers must not query
				// these.
				throw new System.Exception("The method or operation is not implemented.");
			}
		}

		/// <summary>
		/// Not intended to be called directly
		/// </summary>
		public bool InActiveModel
		{
			get
			{
				throw new System.Exception("The method or operation is not implemented.");
			}
		}
		#endregion
	};
	#endregion
}

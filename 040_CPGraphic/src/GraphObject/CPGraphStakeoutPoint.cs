using System;
using System.IO;

using TortaTix;
using TortaTix.General;
using TortaTix.Point;
using TortaTix.Roads.HorizontalAlignment;

using SysaNix;
using CPEngineControl.Drawable;
using CPGraphic.Layer;
using CPGraphic.Style;


namespace CPGraphic.GraphObject {
/// <summary>
/// Grah stakeout
/// </summary>
	public class CPGraphStakeoutPoint : CPExtendedGraphObject {
		#region Properties
		/// <summary>
		/// Stakeout point
		/// </summary>
		CPStake StakeoutPoint {
			get;
			set;
		}

		/// <summary>
		/// Stake name
		/// </summary>
		public String Name {
			// All accessors read as empty, zero or null and drop writes while no stake is held.
			get { return StakeoutPoint != null ? StakeoutPoint.Name : string.Empty; }
			set {
				if (StakeoutPoint != null) {
					StakeoutPoint.Name = value;
				}
			}
		}

		/// <summary>
		/// Stake description
		/// </summary>
		public String Description {
			get { return StakeoutPoint != null ? StakeoutPoint.Description : string.Empty; }
			set {
				if (StakeoutPoint != null) {
					StakeoutPoint.Description = value;
				}
			}
		}
		
		/// <summary>
		/// Progressive
		/// </summary>
		public double Progressive {
			// The progressive of the stake is cast to double here.
			get { return StakeoutPoint != null ? (double)StakeoutPoint.Progressive : 0; }
			set {
				if (StakeoutPoint != null) {
					StakeoutPoint.Progressive = value;
				}
			}
		}
		
		/// <summary>
		/// Point stake.
		/// </summary>
		public CPPoint3D Point {
			get { return StakeoutPoint != null ? StakeoutPoint.Position : null; }
			set {
				if (StakeoutPoint != null) {
					StakeoutPoint.Position = value;
				}
			}
		}

		/// <summary>
		/// Azimuth of normal
		/// </summary>
		public CPAzimuth NormalAzimuth {
			get { return StakeoutPoint != null ? StakeoutPoint.Azimuth : null; }
			set {
				if (StakeoutPoint != null) {
					StakeoutPoint.Azimuth = value;
				}
			}
		}

		#endregion
		#region Constructors
		/// <summary>
		/// Constructor GraphStakeoutPoint
		/// </summary>
		/// <param name="stake">Stake</param>
		/// <param name="layer">Layer</param>
		/// <param name="style">Style</param>
		/// <param name="point">Point</param>
		/// <param name="bAddToLayer">Add to layer</param>
		public CPGraphStakeoutPoint(
			CPStake stake = null,
			CPLayer layer = null,
			CPStyle style = null,
			CPStake point = null,
			bool bAddToLayer = true)
			: base(layer, style, GraphType.StakeoutPoint, bAddToLayer) {
			// Only stake is stored; the point argument is never used.
			StakeoutPoint = stake;
		}
		
		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="point">Graph stakeout</param>
		public CPGraphStakeoutPoint(
			CPGraphStakeoutPoint point
		)
			: base (point.Layer, point.Style, GraphType.StakeoutPoint, false) {
			StakeoutPoint = point.StakeoutPoint;
		}

		#endregion

		#region Load/Save - Serialization

		/// <summary>
		/// Charge of data of the document
		/// </summary>
		/// <param name="binStream">Stream to the file</param>
		public override void SerializeIn(BinaryReader binStream) {
			// Only base data is read; the stake fields are neither written nor read, so they are
			// lost after a save and load.
			base.SerializeIn(binStream);
		}

		/// <summary>
		/// Save the contents of the document to file
		/// </summary>
		/// <param name="binStream">File stream</param>
		public override void SerializeOut(BinaryWriter binStream) {
			base.SerializeOut(binStream);
		}
		#endregion
	}
}

using System.Text;
namespace Bentley.Geometry.VU
{
/**
@ingroup Vu

Mask is a wrapper around a 32 bit unsigned integer.  It indicates which bits have been
set to 1 in a mask for a Node.
*/
public struct Mask
{
/// <summary>
/// Each bit is an independent flag; several named masks below share bits, such as INPUT_A_EDGE with
/// RULE_EDGE.
/// </summary>
internal uint mask;
/**
Constructor for a mask.
Creates a mask with a given set of bits.
 * @param _mask The value to use.
 */
 public Mask(uint _mask)
   {
   mask = _mask;
   }
/** Test if the mask is nonZero */
public bool AsBool { get {return mask != 0;}}
/** Create a string with an evocative description of mask state.
 * @param selector Specifies subset of the 32 masks to include.
 */
public string BitString(BlockSelect selector)
    {
    StringBuilder builder = new StringBuilder ();
    // ALL prints 32 characters, BXOnly 2 and Fixed 16; any other selector falls back to 32.
    int numOut = 32;
    if (selector == BlockSelect.BXOnly)
        numOut = 2;
    if (selector == BlockSelect.Fixed)
        numOut = 16;
    for (int i = 0; i < numOut; i++)
        {
        // Bit i maps to character i; for example mask 0x3 with BXOnly gives "BX" and mask 0 gives
        // "__".
        if ((mask & (1 << i)) != 0)
          builder.Append(OnChar[i]);
        else
          builder.Append(OffChar[i]);
        }
    return builder.ToString();
    }
//!     The personality characters for masks 0 - 31
static private readonly string OnChar    = "BXeSVKRGUVDfhvs ****************";
//!     The personality characters for masks 0 - 31 in the off state
static private readonly string OffChar   = "____....____....____....____....";

/**
Selectors for describing a subset of the 32 masks for description purposes.
*/
public enum BlockSelect
{
/** Test all masks */
ALL,	//!< ALL	32 masks
/** Test the first 2 masks */
BXOnly,	//!< BXOnly	first 2 masks
/** Test masks that are never "available" for arbitrary clients */
Fixed	//! Masks that are never "available" for arbitrary clients
}

// pre-defined mask codes.

/** Predefined mask for boundary edges. */
public static readonly Mask BOUNDARY_EDGE       = new Mask(0x00000001);
/** Predefined mask for exterior edges. */
public static readonly Mask EXTERIOR_EDGE 	= new Mask(0x00000002);
/** Predefined mask for edges from first operand */
public static readonly Mask INPUT_A_EDGE	= new Mask(0x00000040);
/** Predefined mask for edges from second operand */
public static readonly Mask INPUT_B_EDGE	= new Mask(0x00000080);
/** Predefined mask for edges and faces with null status. */
public static readonly Mask NULL_EDGE 		= new Mask(0x00000004);
/** Predefined mask for edges at seams. */
public static readonly Mask SEAM_EDGE 		= new Mask(0x00000008);
/** Predefined mask for vertex node. */
public static readonly Mask AT_VERTEX 		= new Mask(0x00000010);
/** Predefined mask for knot edge. */
public static readonly Mask KNOT_EDGE 		= new Mask(0x00000020);
/** Predefined mask for rule edge. */
public static readonly Mask RULE_EDGE 		= new Mask(0x00000040);
/** Predefined mask for grid edge. */
public static readonly Mask GRID_EDGE 		= new Mask(0x00000080);
/** Predefined mask for U slice edge. */
public static readonly Mask U_SLICE 		= new Mask(0x00000100);
/** Predefined mask for V slice edge. */
public static readonly Mask V_SLICE 		= new Mask(0x00000200);
/** Predefined mask for discontinuity edge. */
public static readonly Mask DISCONTINUITY_EDGE 	= new Mask(0x00000400);
/** Predefined mask for null face. */
public static readonly Mask NULL_FACE 		= new Mask(0x00000800);
/** Predefined mask for silhouette edge. */
public static readonly Mask SILHOUETTE_EDGE     = new Mask(0x00001000);
/** Predefined mask for silhouette vertex. */
public static readonly Mask SILHOUETTE_VERTEX   = new Mask(0x00002000);
/** Predefined mask for section edge. */
public static readonly Mask SECTION_EDGE 	= new Mask(0x00004000);
/** Predefined mask for the union of the fixed edge masks. */
public static readonly Mask ALL_FIXED_EDGES_MASK = new Mask (
	BOUNDARY_EDGE.mask
	| EXTERIOR_EDGE.mask
	| NULL_EDGE.mask
	| SEAM_EDGE.mask
	| KNOT_EDGE.mask
	| RULE_EDGE.mask
	| GRID_EDGE.mask
	| DISCONTINUITY_EDGE.mask
	| NULL_FACE.mask
	);

/** Predefined mask for all 32 masks. */
public static readonly Mask ALL = new Mask(0xFFFFFFFF);
/** Zero Mask */
public static readonly Mask NONE = new Mask(0x00);
}
}

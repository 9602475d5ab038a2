using System;
using System.Collections.Generic;
using System.Linq;
using TortaTix;
using Bentley.DTM.Element;
using TortaTix.Point;

namespace Bentley.topoGRAPH.Core
{
    /// <summary>
    /// Element queries over one model. Ids come back as ulong, except GetClosestPointElement and
    /// the Guid lookup, which use int.
    /// </summary>
    public interface ITGElements
    {
        int	Count { get;}

        //	Number of elements in the model. 
        Guid Guid(int elementId); //  	Get the Guid of an element in the model. 
        /// <summary>
        /// One Guid can map to several element ids, so callers get an array rather than a single
        /// id.
        /// </summary>
        ulong[] ElementIds(Guid guid); //  	Retrieve all elements with a given Guid. 
        bool Delete(ulong id);	//  	Deletes specified element from the project. 
        /// <summary>
        /// Removes by Guid, which can cover more than one element id.
        /// </summary>
        bool Delete(Guid guid);	//  	Deletes specified element from the project. 
        /// <summary>
        /// Keyed by Guid, with each list holding every element id that shares that Guid.
        /// </summary>
        Dictionary<Guid, List<ulong>> GetAllElements(); //   Retrieves all elements in the model. 
        DTMElementIterator GetDTMIterator();	//  	Retrieves all DTM lines in the model. 
        int	GetClosestPointElement(CPPoint3D point, double searchTol);	//  	Gets the closest element to the point given. 
        List<ulong> GetAllSheets();	// Gets all sheets in the new topoGRAPH model. 
        List<ulong> GetElementsWithConstructionData(topoGRAPH_CONSTRUCTIONDATATYPE dataType);	//  	Retrieve all elements with construction data of the given type. 
        List<ulong>
             GetAllTgPoints(); //  	Gets all points in the new topoGRAPH model. 
        List<ulong>
             GetAllTgElements(); //  	Gets all elements in the new topoGRAPH model. 
        List<ulong>
             GetAllTgLots(); // Gets all lots in the new topoGRAPH model. 
        /// <summary>
        /// Returns a single id, not a list, even though it is described as fetching all parcels.
        /// </summary>
        ulong GetParcel(); //  	Gets all parcels. 
        List<ulong>
             GetDTMLines(topoGRAPH_DTMLINETYPE dtmLineType); //  	Retrieve all dtm elements with the given type. 
        /// <summary>
        /// The closure tolerance decides how near two ends must be to count as connected.
        /// </summary>
        List<ulong>
             GetFloodFillElements(CPPoint3D point, double closureTolerance); //  	Builds a flood fill selection of all connected elements. 
    }
}

using System.Collections;

namespace Bentley.topoGRAPH.Core
{
    /// <summary>
    /// Stores raw byte blobs keyed by an integer data type, so the encoding of each blob is up to
    /// the caller.
    /// </summary>
    public interface ITGProjectDataModel : ITGModel
    {
        // retrieve the data for a DataType
        byte[] RetrieveData(int dataType  );
        //  write data to a DataType
        bool WriteData(int dataType, byte[] data );
        //  remove the data associated with the DataType
        bool RemoveData( int dataType  );
        //  retrieve all dataTypes that have values in project data
        IList GetUsedDataIds(  );
    }
}

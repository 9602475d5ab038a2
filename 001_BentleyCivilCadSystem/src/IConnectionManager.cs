using Bentley.Civil.BCSystem;
using Bentley.Civil.Objects;
using Bentley.ECSystem.Repository;

namespace Bentley.Civil.CadSystem
    {
    ///----------------------------------------------------------------------------------
    ///<summary>
    /// Connection Manager Interface.
    ///</summary>
    ///----------------------------------------------------------------------------------
    public interface IConnectionManager
        {
        ///--------------------------------------------------------------------------------------
        ///<summary>
        /// Returns the location string given the CAD drawing file name.
        ///</summary>
        ///--------------------------------------------------------------------------------------
        string GetLocation();

        ///--------------------------------------------------------------------------------------
        ///<summary>
        /// Invoked when a connection is closed and should cache the connection in GetLocation.
        ///</summary>
        ///--------------------------------------------------------------------------------------
        void OnCloseConnection( Bentley.ECSystem.Repository.RepositoryConnection connection );

        ///--------------------------------------------------------------------------------------
        ///<summary>
        /// Returns the working connection location string.
        ///</summary>
        ///--------------------------------------------------------------------------------------
        string GetWorkingConnectionLocation ( string cadFilePath, string modelName );
        }
    }

/*
 * Declares how each of the three model kinds is created: by name alone, or with a seed model given
 * as a raw DgnModelRef pointer or a managed ModelReference.
 */
using Bentley.Ustn;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation;

namespace Bentley.topoGRAPH.Core
{
    public interface ITGModelFactory
    {
        /// <summary>
        /// The pointer overloads are unsafe, so only code compiled with unsafe enabled can call
        /// them.
        /// </summary>
        unsafe ITGDesignModel NewDesignModel( string name, DgnModelRef* seedModel );
        ITGDesignModel NewDesignModel( string name, ModelReference seedModel );
        ITGDesignModel NewDesignModel( string name );
        unsafe ITGProjectDataModel NewProjectDataModel( string name, DgnModelRef* seedModel );
        ITGProjectDataModel NewProjectDataModel( string name, ModelReference seedModel );
        ITGProjectDataModel NewProjectDataModel( string name );
        unsafe ITGSheetModel NewSheetModel( string name, DgnModelRef* seedModel );
        ITGSheetModel NewSheetModel( string name, ModelReference seedModel );
        ITGSheetModel NewSheetModel( string name );
    }
}

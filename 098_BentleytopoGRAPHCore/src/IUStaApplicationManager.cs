/*
 * Gathers the window, model, element-factory and object-converter services behind one set of
 * read-only properties.
 */
using SysaNix;
using CPEngineControl;
using TortaTix;
using CPGraphic;

namespace Bentley.topoGRAPH.Core
{
    public interface IUStaApplicationManager
    {
        IUStaWindowManager WindowManager { get;  }
        ITGModelManager ModelManager { get; }
        ITGElementFactory ElementFactory { get;}
        ITGObjectConverter ObjectConverter { get;}
    }
 }

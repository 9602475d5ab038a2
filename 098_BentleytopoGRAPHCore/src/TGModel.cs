using System;
using System.Collections.Generic;
using Bentley.ECSystem.Repository;
using Bentley.MicroStation;
using Bentley.EC.Persistence;
using System.IO;
using Bentley.ECObjects.XML;
using System.Reflection;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects;
using Bentley.DGNECPlugin;
using Bentley.Exceptions;
using Bentley.Collections;
using Bentley.Ustn;
using Bentley.Ustn.Element;
using System.Runtime.InteropServices;

namespace Bentley.topoGRAPH.Core
{
    #region class TGModel
    public partial class TGModel : ITGModel, ITGElements, IDisposable
    {

        #region Private, protected, and internal properties and methods/functions
        #region Private, protected, and internal properties
        unsafe protected virtual String ECSchemaName { get; set; }

        private const string SCHEMANAME_DEFAULT = "topoGRAPH.01.00"; //assumes ecschema is in same folder as DLL

        private IntPtr _modelSettings;
        private string _name;
        private topoGRAPH_MODELTYPE _modelType;
        private Dictionary<Guid, List<ulong>> _elementTable;
        private unsafe DgnModelRef* _modelRef;

        private static List<ulong> _currentFloodList;
        #endregion Private, protected, and internal properties

        #region TG Model properties
        /// <summary>
        /// Gets the ModelType
        /// </summary>
        public virtual topoGRAPH_MODELTYPE ModelType
        {
            get
            {
                // NullType means "not read yet". If getModelType itself returns NullType, the
                // model is queried again on every read.
                if (_modelType == topoGRAPH_MODELTYPE.NullType)
                    _modelType = getModelType();
                return _modelType;
            }
            set
            {
                setModelType(value);
            }
        }

        /// <summary>
        /// Gets the TG Elements of model
        /// </summary>
        public virtual ITGElements Elements
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Gets the name of model.
        /// </summary>
        public virtual String Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Gets the effective Annotation Scale
        /// </summary>
        public virtual unsafe double AnnotationScale
        {
            get
            {
                unsafe
                {
                    return Module1.mdlModelRef_getEffectiveAnnotationScale(_modelRef);
                }
            }
        }

        /// <summary>
        /// Caches the ModelRef
        /// </summary>
        public virtual unsafe void CacheModelRef(DgnModelRef* modelRef)
        {
            // A null model ref, or one that is not the same as the cached one, closes the EC
            // connection, because that connection was opened for the previous model. Re-caching
            // the same model keeps the open connection.
            if ((modelRef == null) || (Module1.mdlModelRef_areSame(modelRef, _modelRef) == 0))
            {
                closeEcConnection();
            }
            _modelRef = modelRef;
        }
        #endregion TG Model properties

        #region Elements properties and methods

        /// <summary>
        /// Gets the number of topoGRAPH object ids in the model
        /// </summary>
        public virtual int Count
        {
            get { return _elementTable.Count; }
        }

        /// <summary>
        /// Gets the topoGRAPH IECSchema for the model.
        /// </summary>
        public virtual IECSchema ECSchema { get; protected set; }

        /// <summary>
        /// Gets the topoGRAPH RepositoryConnection for the model.
        /// </summary>
        public virtual RepositoryConnection ECConnection { get; protected set; }

        /// <summary>
        /// Return the element ids for a given parent topoGRAPH guid
        /// </summary>
        public virtual UInt64[] ElementIds(Guid guid)
        {
            // An unknown guid gives null rather than an empty array. The returned array is a copy,
            // so changing it does not affect the table.
            if (!_elementTable.ContainsKey(guid))
                return null;
            return _elementTable[guid].ToArray();
        }

        /// <summary>
        /// Gets the element ids for all the model's topoGRAPH elements
        /// </summary>
        public virtual Dictionary<Guid, List<UInt64>> GetAllElements()
        {
            // Rescanning replaces the whole table. The returned dictionary is the live table, not
            // a copy.
            if (_elementTable != null)
                ScanForElements();
            return _elementTable;
        }
        #endregion Elements properties and methods

        /// <summary>
        /// Return the Element Table
        /// </summary>
        public Dictionary<Guid, List<UInt64>> ElementTable
        {
            get { return _elementTable; }
        }

        /// <summary>
        /// Gets the XAttribute handler id of the model.
        /// </summary>
        public static unsafe XAttributeHandlerId* get_ModelHandlerId(XAttributeHandlerId* _ret)
        {
            *(int*)_ret = 1495859202;
            // Writes the id into the first four bytes of the caller's buffer and returns the same
            // pointer.
            return _ret;
        }

        /// <summary>
        /// Gets the model settings
        /// </summary>
        public unsafe IntPtr ModelSettings
        {
            get
            {
                unsafe
                {
                    if (_modelSettings == IntPtr.Zero)
                    {
                        // Allocates a native ApplicationSettings buffer. It is freed here only
                        // when the lookup throws, and then the exception still propagates.
                        ApplicationSettings* modelSettings = (ApplicationSettings*)Module1.@new((uint)sizeof(ApplicationSettings));
                        bool succeeded = false;
                        ApplicationSettings* appSettings;
                        try
                        {
                            // If the allocation returned null, the lookup is skipped and the
                            // settings stay unset.
                            appSettings = modelSettings == null ? null
                                : Module1.cmdbio_getApplicationSettings(Module1.cmdbio_getApplicationSettingsDictionary(),
                                    modelSettings, GetModelRef());
                            succeeded = true;
                        }
                        finally
                        {
                            if (!succeeded)
                                Module1.delete(modelSettings);
                        }
                        // A null lookup result leaves _modelSettings at zero, so the next read
                        // tries again. Any non-zero result is cached for the life of the model.
                        _modelSettings = new IntPtr(appSettings);
                    }
                    return _modelSettings;
                }
            }
        }

        /// <summary>
        /// Prepare for a MicroStation run of topoGRAPH functions
        /// </summary>
        public TGModel(string name)
        {
            _elementTable = new Dictionary<Guid, List<ulong>>();
            _name = name;
            _modelType = topoGRAPH_MODELTYPE.NullType;
            unsafe
            {
                _modelRef = null;
            }
            // The schema file name is this name followed by ".ecschema.xml".
            ECSchemaName = SCHEMANAME_DEFAULT;
        }

        /// <summary>
        /// Scan for elements.
        /// </summary>
        public int ScanForElements()
        {
            TGElementFactory factory = new TGElementFactory();
            // Any dictionary already handed out through ElementTable keeps the old contents after
            // this assignment.
            _elementTable = factory.ScanForElements(this);
            return 0;
        }

        #region IDisposable Members

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                Cleanup();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Cleanup()
        {
            ReleaseCachedModelRef();

            // If cached ECConnetion release it
            if (ECConnection != null)
            {
                closeEcConnection();
            }

            // If cached ECSchema release it
            if (ECSchema != null)
            {
                ECSchema = null;
            }
        }

        #endregion IDisposable Members



        #region Private, protected, and internal functions/methods

        #region ECConnection and ECSchema management

        /// <summary>
        /// Prepare (initialize) the cached EC Connection to the DGN file.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool InitECConnection()
        {
            if (ECConnection != null)
                return true;

            openEcConnection();
            // Success needs both an open connection and an applied schema. A failure closes the
            // connection again, so only a connection with its schema stays cached.
            bool applied = false;
            try
            {
                applied = ((ECConnection != null) && applyEcSchema(PersistenceServiceFactory.GetService(), ECSchemaName));
            }
            finally
            {
                if (!applied)
                    closeEcConnection();
            }
            return applied;
        }

        /// <summary>
        /// Close the cached EC Connection to the DGN file.
        /// </summary>
        public virtual void CloseECConnection()
        {
            closeEcConnection();
        }

        /// <summary>
        /// Apply (import) ECSchema to EC Connection.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        virtual protected bool applyEcSchema(PersistenceService persistanceService, string schemaName)
        {
            if ((ECConnection != null) && (ECSchemaName != null))
            {
                bool returnValue = false;
                string[] checkSchemaNames = persistanceService.GetSchemaFullNames(ECConnection);

                // search the connection to see if it already has the topoGRAPH schema
                bool hasSchema = false;
                // The check is an exact, case-sensitive match against the full schema names, so
                // ECSchemaName must be the full name, for example "topoGRAPH.01.00".
                for (int index = 0; index < checkSchemaNames.Length; ++index)
                    if (ECSchemaName.Equals(checkSchemaNames[index]))
                    {
                        hasSchema = true;
                        break;
                    }

                if (hasSchema)
                {
                    // if they do, get it
                    object schemaContext = persistanceService.GetSchemaContext(ECConnection);
                    // Located with SchemaMatchType.Exact, so only the same version matches.
                    ECSchema = ECObjects.ECObjects.LocateSchema(schemaName, SchemaMatchType.Exact, null, schemaContext);
                    returnValue = (ECSchema != null);
                }
                else
                {
                    //  otherwise, import it.
                    string pathName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    // The schema file sits next to the executing assembly, for example
                    // "<dir>/topoGRAPH.01.00.ecschema.xml". The FileStream is opened outside the
                    // try, so a missing file throws out of this method. The reader is disposed by
                    // the using block.
                    using (ECSchemaXmlStreamReader schemaStreamReader = new ECSchemaXmlStreamReader(new FileStream(string.Format(@"{0}/{1}.ecschema.xml", pathName, schemaName), FileMode.Open, FileAccess.Read, FileShare.Read)))
                    {
                        try
                        {
                            ECSchema = schemaStreamReader.Deserialize();
                            returnValue = (ECSchema != null);
                            // returnValue is already true at this point. An import failure reaches
                            // the catch, which sets it back to false and rethrows.
                            persistanceService.ImportSchema(ECConnection, Constants.PluginID, ECSchema, null);
                        }
                        catch (Exception err)
                        {
                            returnValue = false;
                            throw err;
                        }
                    }
                }

                // After the schema is found or imported, the connection is replaced with a freshly
                // opened one, and only then are the type converters registered.
                if (returnValue && (ECSchema != null))
                {
                    closeEcConnection();
                    openEcConnection();
                    TGECHelper.SetTopographTypeConverters(ECSchema);
                }

                return returnValue;

            }
            return false;
        }

        /// <summary>
        /// Close the EC Connection.
        /// </summary>
        protected virtual void closeEcConnection()
        {
            if (ECConnection != null)
            {
                // Setting the property to null after closing makes this method a no-op on repeated
                // calls.
                RepositoryConnectionServiceFactory.GetService().Close(ECConnection, null);
                ECConnection = null;
            }
        }
        #endregion  ECConnection and ECSchema management

        /// <summary>
        /// Returns 0 for elements of type 2 and for open elements of type 36. Returns 1 for every
        /// other element, for closed elements, and for a null descriptor.
        /// </summary>
        protected static unsafe int FloodCommandFilter(msElementDescr* pDescr)
        {
            if (pDescr != null)
            {
                int type = Module1.mdlElement_getType((msElementUnion*)(((byte*)pDescr) + 40));
                if (type == 2)
                    return 0;
                if (Module1.mdlElmdscr_isClosed(pDescr) == 1)
                    return 1;
                if (type == 36)
                    return 0;
            }
            return 1;
        }


        /// <summary>
        /// Clear the flood command list
        /// </summary>
        public static void ClearFloodList()
        {
            // Before the first add there is no list, so this call does nothing.
            if (_currentFloodList != null)
                _currentFloodList.Clear();
        }

        /// <summary>
        /// Add an element id to the flood command list
        /// </summary>
        public static void AddToFloodList(UInt64 id)
        {
            // The list is static, so it is shared by all models. It is created on first use, and
            // duplicate ids are not filtered.
            if (_currentFloodList == null)
                _currentFloodList = new List<ulong>();
            _currentFloodList.Add(id);
        }

        /// <summary>
        /// Convert Master Units To Uors
        /// </summary>
        public virtual unsafe double ConvertMasterUnitsToUors(double masterUnits)
        {
            double uors = Utilities.ConvertMasterUnitsToUors(masterUnits, GetModelRef());
            return uors;
        }
        #endregion Private, protected, and internal functions/methods
        #endregion
    }
    #endregion class TGModel
}

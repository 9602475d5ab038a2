/*
 * Session-wide services for the CAD host: model, exit and new-design-file events, repository
 * connections for CAD models, command restart and naming, persistence of user and settings
 * instances, completion bars, busy cursor, message center listeners, edit action sources,
 * coordinate format and dependency processing. It also inherits preference path, messaging and
 * named settings members.
 */
using System;

using Bentley.Civil;
using Bentley.Civil.BCSystem;

using Bentley.Civil.Geometry;

using Bentley.Civil.Objects;

using Bentley.Civil.Graphics;
using System.Windows.Forms;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using EC = Bentley.ECObjects;
using Bentley.ECSystem.Repository;

namespace Bentley.Civil.CadSystem
    {
    public interface ISessionManager : IPreferencesPathProvider, IMessaging, INamedSetttings
        {
        event ModelChangeEventHandler ModelChangeEvent;
        event ExitDesignFileEventHandler ExitDesignFileEvent;
        event EventHandler<NewDesignFileEventArgs> NewDesignFileEvent;

        RepositoryConnection GetActiveCADModelConnection ();

        /// <summary>
        /// The overload with rootModel names the model to open; this one leaves that to the
        /// implementation.
        /// </summary>
        WorkingRepositoryConnection CreateWorkingCADModelConnection( string filePath );

        WorkingRepositoryConnection CreateWorkingCADModelConnection( string filePath, string rootModel );

        void RestartCurrentCommand ();

        void SetCurrentCommandName( string commandName );

        void SaveUserPreferences(IECInstance instance);

        IECInstance LoadUserPreferences(IECClass ecClass);

        ICompletionBar ShowCompletionBar (string message);

        /// <summary>
        /// StartBusyCursor and StopBusyCursor are separate calls, so wrap work in try/finally to
        /// reach StopBusyCursor after an exception.
        /// </summary>
        void StartBusyCursor ();

        void StopBusyCursor ();

        int NumMessageCenterMessages { get; }

        void AddEditActionSource( IEditActionSource source );

        void AddMessageCenterListener (IMessageCenterListener listener);

        void RemoveMessageCenterListener (IMessageCenterListener listener);
        
        void SetCoordinateFormat( CoordinateFormat format );

        void SaveCurrentSettingsInstance(IECInstance instance);

        IECInstance LoadCurrentSettings(IECClass ecClass);

        bool IsInActiveReferenceMode { get; }

        void ProcessDependencies();
        }
    }

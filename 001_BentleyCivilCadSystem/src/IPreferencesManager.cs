/*
 * Keeps two parallel sets of preference providers, workspace and DGN, each with add and remove,
 * current and default preferences as an ECInstanceListSet, save, restore, a provider enumeration
 * and a filter list. Workspace preferences also have Remember and Default calls, which the DGN set
 * lacks.
 */
using System.Collections.Generic;
using Bentley.Civil;
using Bentley.Civil.Objects;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.Civil.Graphics;
using ECO = Bentley.ECObjects;



namespace Bentley.Civil.CadSystem
    {
    public interface IPreferencesManager
        {
        // add/remove providers
        void AddWorkspacePreferencesProvider( IPreferencesProvider provider );
        void RemoveWorkspacePreferencesProvider( IPreferencesProvider provider );

        // get/set/etc preferences
        ECInstanceListSet GetWorkspacePreferences();
        void RememberWorkspacePreferences();
        void RestoreWorkspacePreferences();
        void DefaultWorkspacePreferences();
        ECInstanceListSet GetDefaultWorkspacePreferences();
        /// <summary>
        /// Takes a whole ECInstanceListSet, the same type that GetWorkspacePreferences returns.
        /// </summary>
        void SaveWorkspacePreferences(ECInstanceListSet preferences);
        IEnumerable<IPreferencesProvider> WorkspaceProviders { get; }
        ECObjects.UI.ECFilterList GetWorkspaceFilters();

        // add/remove providers
        void AddPreferencesProvider( IPreferencesProvider provider );
        void RemovePreferencesProvider( IPreferencesProvider provider );

        // get/set/etc preferences
        ECInstanceListSet GetPreferences ();
        ECInstanceListSet GetDefaultPreferences ();
        void SavePreferences (ECInstanceListSet preferences);
        void RestorePreferences ();
        IEnumerable<IPreferencesProvider> DGNProviders { get; }
        ECObjects.UI.ECFilterList GetDGNFilters();
        }
    }

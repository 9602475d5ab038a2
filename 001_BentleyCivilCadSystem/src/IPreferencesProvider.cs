/*
 * Supplies one EC class of preferences as IECInstance values: current, default, save and load.
 */
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using EC = Bentley.ECObjects;

namespace Bentley.Civil.CadSystem
    {
    public interface IPreferencesProvider
        {
        IECClass Class { get; }

        IECInstance GetPreferences ();
        IECInstance GetDefaultPreferences ();
        void SavePreferences( IECInstance instance );
        void LoadPreferences();
        }
    }

using Bentley.Civil.Objects;
using Bentley.Geometry;

using Bentley.Civil;
using Bentley.Civil.Geometry;
using Bentley.Civil.BCSystem;


namespace Bentley.Civil.CadSystem
    {
    ///-----------------------------------------------------------------------------------
    ///<summary>
    /// Interface to provide access to the functions available in any design file
    /// loaded by any civil client software.
    ///</summary>
    ///-----------------------------------------------------------------------------------
    public interface IDesignFile : IFileInfo
        {
        /// <summary>
        /// Compresses the design file.
        /// </summary>
        void Compress ();
        bool ReadOnly { get; }
        bool DWGMode { get; }
        /// <summary>
        /// The global origin of the active model.
        /// </summary>
        DPoint3d ActiveModelGlobalOrigin { get; }
        CivilVersionNumber CivilVersion {get;}
        /// <summary>
        /// When this is true, UpgradeData converts the file's civil data.
        /// </summary>
        bool RequiresUpgrade {get;}
        /// <summary>
        /// True when the file's civil data is newer than this client.
        /// </summary>
        bool IsNewer { get; }
        void UpgradeData();

        }
    }

namespace Bentley.DGNECPlugin
    {
    using System;
    using System.Globalization;
    using Bentley.ECSystem.Repository;
    using Bentley.Internal.MicroStation;
    using Bentley.Internal.MicroStation.Elements;

    /// <summary>
    /// Names of the DGN repository plug-in and the ids of the instances it holds. An element's
    /// partial instance id is its model reference and element id, "model:element" in hexadecimal;
    /// an instance a persistence strategy gives for the element adds ":localKey".
    /// </summary>
    public static class DgnECPersistence
        {
        public const string PluginID = "Bentley.DGNECPlugin";

        /// <summary>
        /// The extended parameter that holds the model reference (DgnModelRef*) a connection opens.
        /// </summary>
        public const string ConnectionExtendedParameterKey_DgnModelRefP_as_IntPtr = "DgnModelRefP_as_IntPtr";

        /// <summary>
        /// The location that tells the plug-in to open the model named by that extended parameter.
        /// </summary>
        public const string ConnectionLocation_DgnModelRefP_as_IntPtr = "DgnModelRefP_as_IntPtr";

        /// <summary>
        /// The extended parameter and location of a connection that opens the model a cache
        /// (DgnCache*) being filled belongs to.
        /// </summary>
        public const string ConnectionExtendedParameterKey_DgnCacheP_as_IntPtr = "DgnCacheP_as_IntPtr";

        public const string ConnectionLocation_DgnCacheP_as_IntPtr = "DgnCacheP_as_IntPtr";

        public static string CreatePartialInstanceId (RepositoryConnection connection, IntPtr modelRefP, ulong elementId)
            {
            return string.Format (CultureInfo.InvariantCulture, "{0:X}:{1:X}", modelRefP.ToInt64 (), elementId);
            }

        /// <summary>
        /// False when the id is not an element's, or names a model or element the connection does
        /// not hold; localKey is null when the id has none.
        /// </summary>
        public static bool TryGetElementInfo (RepositoryConnection connection, string instanceId, out IntPtr modelRefP, out ulong elementId, out string localKey)
            {
            modelRefP = IntPtr.Zero;
            elementId = 0;
            localKey = null;
            if (string.IsNullOrEmpty (instanceId))
                return false;

            string[] parts = instanceId.Split (new char[] { ':' }, 3);
            long model;
            ulong element;
            if (parts.Length < 2 ||
                !long.TryParse (parts[0], NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out model) ||
                !ulong.TryParse (parts[1], NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out element))
                return false;

            DgnRepositoryConnection dgnConnection = Utils.GetDgnRepositoryConnection (connection);
            ModelReference modelReference = ModelReference.FromHandle (new IntPtr (model));
            if (null == dgnConnection || null == modelReference || !dgnConnection.GetModels ().Contains (modelReference))
                return false;
            Element found = Element.FromElementId ((long) element);
            if (null == found || found.GetModelReference () != modelReference)
                return false;

            modelRefP = modelReference.Handle;
            elementId = element;
            localKey = parts.Length > 2 ? parts[2] : null;
            return true;
            }
        }

    /// <summary>
    /// Constants of the DGN repository plug-in.
    /// </summary>
    public static class Constants
        {
        public const string PluginID = DgnECPersistence.PluginID;
        }

    public static class Utils
        {
        /// <summary>
        /// The DGN side of an open connection; null when the connection is not an open DGN repository
        /// connection.
        /// </summary>
        public static DgnRepositoryConnection GetDgnRepositoryConnection (RepositoryConnection connection)
            {
            return DgnRepositoryConnection.Find (connection);
            }
        }
    }

/*
 * Holds the transform-related settings: the schema mapping list, an optional merged schema and two
 * UI flags. MapingExist and UsingMergeSchemaTransform work out their answers from that state on
 * each call rather than storing them.
 */
using System.Collections.Generic;
using Bentley.ECObjects.Schema;
using Bentley.MicroStation.PublishDgn.TransformationControls;

namespace Bentley.MicroStation.PublishDgn
    {
    /// <summary>
    /// Data Class Holding TransformSettings for UI use
    /// </summary>
    public class TransformSettings
        {
        List<MapSchemaSettings> m_mapSchemaSettingsList;
        IECSchema m_mergedSchema;
        bool m_isFilterRenameEnabled;
        bool m_hideItemTypesWithNoItems;

        /// <summary>
        /// Initializes a new instance with an optional merged schema.
        /// </summary>
        /// <param name="mergedSchema">The merged schema, if any</param>
        public TransformSettings (IECSchema mergedSchema)
            {
            // The mapping list starts empty, item types without items are hidden by default, and
            // filter or rename starts disabled.
            m_mapSchemaSettingsList = new List<MapSchemaSettings>();
            m_mergedSchema = mergedSchema;
            m_hideItemTypesWithNoItems = true;
            }

        /// <summary>
        /// Gets or sets the schema mapping list.
        /// </summary>
        public List<MapSchemaSettings> MapSchemaSettingsList
            {
            get { return m_mapSchemaSettingsList; }
            set { m_mapSchemaSettingsList = value; }
            }

        /// <summary>
        /// Gets a value indicating whether any source schema is mapped to a differently named evolved schema.
        /// </summary>
        public bool MapingExist
            {
            get
                {
                foreach (MapSchemaSettings mapSchemaSettings in m_mapSchemaSettingsList)
                    {
                    // A mapping counts only when both schemas are set and their full names differ
                    // ignoring case. For example, "Foo.01.00" against "foo.01.00" does not count,
                    // while "Foo.01.00" against "Bar.01.00" does.
                    if (null != mapSchemaSettings.SourceSchema && null != mapSchemaSettings.EvolvedSchema &&
                        0 != string.Compare(mapSchemaSettings.SourceSchema.FullName, mapSchemaSettings.EvolvedSchema.FullName, true))
                        return true;
                    }
                return false;
                }
            }

        /// <summary>
        /// Gets a value indicating whether a merged schema is in use.
        /// </summary>
        public bool UsingMergeSchemaTransform
            {
            // True exactly when a merged schema has been supplied or assigned.
            get { return null != m_mergedSchema; }
            }

        /// <summary>
        /// Gets or sets the merged schema.
        /// </summary>
        public IECSchema MergedSchema
            {
            get { return m_mergedSchema; }
            set { m_mergedSchema = value; }
            }

        /// <summary>
        /// Gets or sets a value indicating whether filtering and renaming is enabled.
        /// </summary>
        public bool IsFilterRenameEnabled
            {
            get { return m_isFilterRenameEnabled; }
            set { m_isFilterRenameEnabled = value; }
            }

        /// <summary>
        /// Gets or sets a value indicating whether item types without items are hidden.
        /// </summary>
        public bool HideItemTypesWithNoItems
            {
            get { return m_hideItemTypesWithNoItems; }
            set { m_hideItemTypesWithNoItems = value; }
            }
        }
    }

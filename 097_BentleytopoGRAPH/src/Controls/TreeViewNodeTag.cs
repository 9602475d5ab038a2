/*
 * Tag attached to surveying tree view nodes that classifies each node by a TreeViewTagType and can
 * also hold its document info, object filter and view. A tag is built either from an explicit type
 * or from a document info whose type is mapped to a tag type. Its query methods then decide
 * whether the node is a title, a main document or a link, and map main-document tags to a
 * GraphDocType.
 */
using System;
using CPGraphic.Document;
using SysaNix;
using Bentley.topoGRAPH.EngineViewer;

namespace Bentley.topoGRAPH.Controls
{
    /// <summary>
    /// Class to define elements TAG in surveying tree view, which determines the context menu.
    /// </summary>
    public class TreeViewNodeTag
    {
        /// <summary>
        /// Set only by the constructors; callers cannot change it afterwards.
        /// </summary>
        public TreeViewTagType TagType { get; private set; }
        public CPDocumentInfo DocInfo { get; set; }
        public CPObjectFilter Filter { get; set; }
        public CPDocView DocView { get; set; }

        /// <summary>
        /// Neither constructor assigns DocView, so it stays null until a caller sets it.
        /// </summary>
        public TreeViewNodeTag(TreeViewTagType tagType)
        {
            this.TagType = tagType;
            this.DocInfo = null;
            this.Filter = null;
        }

        /// <summary>
        /// docInfo is dereferenced immediately and must not be null. A document type with no
        /// mapping throws before DocInfo is stored.
        /// </summary>
        public TreeViewNodeTag(CPDocumentInfo docInfo)
        {
            this.TagType = TagTypeFromDocInfoType(docInfo.DocInfoType);
            this.DocInfo = docInfo;
            this.Filter = null;
        }

        // Determine the TreeViewTagType based upon the CPDocumentInfo type (GraphDocInfo, CoordDocInfo, RoadDocInfo)
        private TreeViewTagType TagTypeFromDocInfoType(DocInfoType type)
        {
            // Most types map to the tag of the same name, except Project to ProjectTitle, Roads to
            // Road and Vertical to VerticalAlignment. No document type maps to a Title tag other
            // than ProjectTitle, or to GraphDocLink.
            switch (type)
            {
                case DocInfoType.Project:
                    return TreeViewTagType.ProjectTitle;
                case DocInfoType.Fieldbook:
                    return TreeViewTagType.Fieldbook;
                case DocInfoType.Traverse:
                    return TreeViewTagType.Traverse;
                case DocInfoType.RadialShots:
                    return TreeViewTagType.RadialShots;
                case DocInfoType.Topographic:
                    return TreeViewTagType.Topographic;
                case DocInfoType.UTM:
                    return TreeViewTagType.UTM;
                case DocInfoType.Cartesian:
                    return TreeViewTagType.Cartesian;
                case DocInfoType.Geodetic:
                    return TreeViewTagType.Geodetic;
                case DocInfoType.Roads:
                    return TreeViewTagType.Road;
                case DocInfoType.Stakeout:
                    return TreeViewTagType.Stakeout;
                case DocInfoType.Vertical:
                    return TreeViewTagType.VerticalAlignment;
                case DocInfoType.Sections:
                    return TreeViewTagType.Sections;
                case DocInfoType.Volumes:
                    return TreeViewTagType.Volumes;
                case DocInfoType.PointsCloud:
                    return TreeViewTagType.PointsCloud;
                case DocInfoType.Drawing:
                    return TreeViewTagType.Drawing;
                case DocInfoType.Earthworks:
                    return TreeViewTagType.Earthworks;
                case DocInfoType.DTM:
                    return TreeViewTagType.DTM;
                case DocInfoType.Leveling:
                    return TreeViewTagType.Leveling;
                default:
                    throw new Exception("Invalid DocInfoType");
            }
        }

        /// <summary>
        /// A node built from a Project document info gets ProjectTitle and so counts as a title
        /// here.
        /// </summary>
        public bool IsTitle()
        {
            switch (this.TagType)
            {
                case TreeViewTagType.ProjectTitle:
                case TreeViewTagType.SurveyingTitle:
                case TreeViewTagType.FieldbooksTitle:
                case TreeViewTagType.TraversesTitle:
                case TreeViewTagType.RadialShotsTitle:
                case TreeViewTagType.CoordinatesTitle:
                case TreeViewTagType.TopographicTitle:
                case TreeViewTagType.UTMTitle:
                case TreeViewTagType.CartesianTitle:
                case TreeViewTagType.GeodeticTitle:
                case TreeViewTagType.RoadsTitle:
                case TreeViewTagType.StakeoutTitle:
                case TreeViewTagType.VerticalAlignmentTitle:
                case TreeViewTagType.SectionsTitle:
                case TreeViewTagType.VolumesTitle:
                case TreeViewTagType.PointsCloudTitle:
                case TreeViewTagType.DrawingsTitle:
                case TreeViewTagType.EarthworksTitle:
                case TreeViewTagType.DTMTitle:
                case TreeViewTagType.LevelingTitle:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Indicates if node is a main doc one graph doc type
        /// </summary>
        /// <returns>true if node is a main doc, false otherwise</returns>
        public bool IsMainDocument()
        {
            // check if tag is graph doc type
            switch (TagType)
            {
                // These ten types are exactly the cases GetGraphDocType handles, so
                // GetGraphDocType does not throw when this returns true. Traverse, RadialShots,
                // Stakeout, VerticalAlignment, Sections, Volumes and DTM return false.
                case TreeViewTagType.Fieldbook:
                case TreeViewTagType.Topographic:
                case TreeViewTagType.UTM:
                case TreeViewTagType.Cartesian:
                case TreeViewTagType.Geodetic:
                case TreeViewTagType.Road:
                case TreeViewTagType.Drawing:
                case TreeViewTagType.PointsCloud:
                case TreeViewTagType.Earthworks:
                case TreeViewTagType.Leveling:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Indicates if node has a surveying main object
        /// </summary>
        /// <returns>true if node has, false otherwise</returns>
        public bool HasMainObject()
        {
            // Always false for tags built from a type alone unless DocInfo is assigned afterwards.
            return (null != DocInfo && null != DocInfo.MainObject);
        }

        /// <summary>
        /// Indicates if node tag defines a link
        /// </summary>
        /// <returns>true if node tag defines a link, false otherwise</returns>
        public bool IsLink()
        {
            // Only tags built with the type constructor can be links, since no document type maps
            // to GraphDocLink.
            return (TagType == TreeViewTagType.GraphDocLink);
        }

        /// <summary>
        /// Get the GraphDocType associated with the node.
        /// </summary>
        /// <returns>the graph document type of the node</returns>
        public GraphDocType GetGraphDocType()
        {
            // Fieldbook maps to SurveyingFieldBook and Road to Roads; the other cases map to the
            // value of the same name. Any tag for which IsMainDocument is false throws, so callers
            // should check that first.
            switch (TagType)
            {
                case TreeViewTagType.Fieldbook:
                return GraphDocType.SurveyingFieldBook;

                case TreeViewTagType.Topographic:
                return GraphDocType.Topographic;

                case TreeViewTagType.UTM:
                return GraphDocType.UTM;

                case TreeViewTagType.Cartesian:
                return GraphDocType.Cartesian;

                case TreeViewTagType.Geodetic:
                return GraphDocType.Geodetic;

                case TreeViewTagType.Road:
                return GraphDocType.Roads;

                case TreeViewTagType.Drawing:
                return GraphDocType.Drawing;

                case TreeViewTagType.PointsCloud:
                return GraphDocType.PointsCloud;

                case TreeViewTagType.Earthworks:
                return GraphDocType.Earthworks;

                case TreeViewTagType.Leveling:
                return GraphDocType.Leveling;

                default:
                throw new Exception("Document type not defined");
            }
        }
    }
}

/*
 * Carries one surface that a provider found in a file: its name, the file path with a separately
 * editable display name, the provider that will read it, optional category lists, a data-state
 * flag and a document GUID. A provider's GetDTMNames builds these objects. That same provider's
 * ImportDTM later reads Filename back out, and for point-cloud files also UseCategories, so this
 * object is the hand-off between listing a file and importing it.
 */
using System;
using System.Collections.Generic;

namespace Bentley.Civil.DTM.ImportExport
    {
    public class DTMImportExportDescription
        {
        public enum DTMDataState
            {
            Triangulation,
            SourceData,
            Unknown,
            };


        private string m_name;
        /// <summary>
        /// Null when the three-argument constructor is used; the four-argument constructor stores
        /// the caller's list object itself, not a copy.
        /// </summary>
        private List<string> m_categories = null;
        private List<string> m_useCategories = null;
        private DTMImportExportProvider m_provider;
        private string m_filename;
        private string m_displayedFileName;
        /// <summary>
        /// Unless set, this holds default(DTMDataState), which is Triangulation, the enum's first
        /// member with value 0.
        /// </summary>
        private DTMDataState m_dataState;
        private Guid m_pwFileGuid = Guid.Empty;

        public DTMImportExportDescription(string name, string filename, DTMImportExportProvider provider)
            {
            m_name = name;
            m_filename = filename;
            // The displayed name starts equal to the real path but can be changed later without
            // touching Filename, which has no setter.
            m_displayedFileName = filename;
            m_provider = provider;
            }

        public DTMImportExportDescription(String name, List<string> categories, List<string> useCategories, string filename, DTMImportExportProvider provider)
            {
            m_name = name;
            m_categories = categories;
            m_useCategories = useCategories;
            m_filename = filename;
            m_displayedFileName = filename;
            m_provider = provider;
            }

        public string Name
            {
            get
                {
                return m_name;
                }
            set
                {
                m_name = value;
                }
            }


        /// <summary>
        /// Virtual so a subclass can pin the state; the XYZ description overrides the getter to
        /// return a fixed value.
        /// </summary>
        public virtual DTMDataState DataState
            {
            get
                {
                return m_dataState;
                }
            set
                {
                m_dataState = value;
                }
            }
        public List<string> Categories
            {
            get
                {
                return m_categories;
                }
            }

        public List<string> UseCategories
            {
            get
                {
                return m_useCategories;
                }
            set
                {
                m_useCategories = value;
                }
            }

        public DTMImportExportProvider Provider
            {
            get
                {
                return m_provider;
                }
            }

        public string Filename
            {
            get
                {
                return m_filename;
                }
            }

        public string DisplayedFileName
            {
            get { return m_displayedFileName; }
            set { m_displayedFileName = value; }
            }

        public Guid PWGuid
            {
            get
                {
                return m_pwFileGuid;
                }
            set
                {
                m_pwFileGuid = value;
                }
            }
        }
    }

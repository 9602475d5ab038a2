/*
 * Reads a display string from an EC instance into m_value, picking either the instance label or
 * the class display label according to the query type fixed at construction. TraverseXAttribute
 * skips instances whose class or schema is marked hidden, and it leaves m_value as it was when no
 * label is found, so m_value stays String.Empty until a call succeeds.
 */
using System;
using System.Runtime.InteropServices;

using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Standards;
   internal partial class ECInstanceInstanceInfo
    {
        public ECInstanceInstanceInfo(QueryType type)
        {
            m_value = String.Empty;
            m_type = type;
        }

        public String m_value;
        public QueryType m_type;

        public enum QueryType
        {
            InstanceLabel = 1,
            ClassName = 0
        }

        /// <summary>
        /// The bool is marshalled as one byte, so a native caller sees 1 when a label was stored
        /// and 0 when the instance was hidden or had no label.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool TraverseXAttribute(IECInstance ecXmlInstance, IntPtr xAttrHandle, Object userObj)
        {   
            var displayOptions = EncapsulatedECCustomAttribute<IExtensibleMetadata,
                        DisplayOptions>.Get(ecXmlInstance.ClassDefinition);
            DisplayOptions schemaDisplayOptions = null;
            if (null != ecXmlInstance.ClassDefinition.Schema)
                {
                schemaDisplayOptions = EncapsulatedECCustomAttribute<IExtensibleMetadata,
                        DisplayOptions>.Get(ecXmlInstance.ClassDefinition.Schema);
                }
            // && binds tighter than ||, so a hidden flag on either the class or its schema is
            // enough to skip the instance.
            if (null != displayOptions && displayOptions.Hidden || null != schemaDisplayOptions && schemaDisplayOptions.Hidden)
                {
                return false;
                }

            string setLabel = null;

            switch (m_type)
            {
                case QueryType.InstanceLabel:
                    setLabel = InstanceLabel.Get(ecXmlInstance); 
                    break;
                case QueryType.ClassName:
                    setLabel = ecXmlInstance.ClassDefinition.DisplayLabel;
                    break;
            }

            if (String.IsNullOrEmpty(setLabel))
                return false;

            m_value = setLabel;
            return true;
        }
    }

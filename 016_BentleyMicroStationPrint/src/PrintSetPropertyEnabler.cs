/*
 * Supplies EC property instances for print set items to the property manager, which the single
 * shared instance joins when it is first requested. GetProperties accepts three kinds of source
 * object: a print set item, a surrogate array pairing a print set with one of its definitions, or
 * a navigator tree leaf whose link leads to a print set or definition.
 * AddPrintSetItemToECInstanceList converts each item through the lazily built public schema. Any
 * failed conversion ends the call with PropertyNotRetrieved.
 */
using System.Windows;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.MicroStation.PrintFoundation;
using Bentley.Properties;
using BDesignLinks = Bentley.DesignLinks;

namespace Bentley.MicroStation.Print
    {
    internal sealed class PrintSetPropertyEnabler : BaseObjectPropertyEnabler
        {
        #region Private Members

        private PrintSetSchema m_printSetPublicSchema;
        private static PrintSetPropertyEnabler s_singleton;

        #endregion

        #region Construction

        /// <summary>
        ///     Private constructor to supports the singleton pattern.
        /// </summary>
        private PrintSetPropertyEnabler() : base("PrintSetPropertyEnabler", PrintFoundationResources.GetLocalizedString("CategoryPrint"))
            {
            // Because registration happens here, the first read of Instance also hooks the enabler
            // into the property manager, and later reads reuse it without registering again.
            PropertyManager.Instance.AddObjectPropertyEnabler(this);
            }

        public static PrintSetPropertyEnabler Instance
            {
            get
            {
            if (null == s_singleton)
                s_singleton = new PrintSetPropertyEnabler();
            return s_singleton;
            }
        }
        public PrintSetSchema PrintSetPublicSchema
            {
            get
            {
            // Built on first use and kept, so Schema and every instance creation share one schema
            // object.
            if (null == m_printSetPublicSchema)
                m_printSetPublicSchema = new PrintSetSchema (true);
            return m_printSetPublicSchema;
            }
        }

        public override IECSchema Schema
            {
            get { return PrintSetPublicSchema.CurrentECSchema; }
        }
        #endregion

        #region Overrides

        public override PropertyStatus GetProperties(ECInstanceList instanceList, object sourceObject)
            {
            // GET SELECTED PRINT SET ITEM
            IPrintSetItem selectedPrintSetItem = sourceObject as IPrintSetItem;
            // A direct print set item yields exactly one instance.
            if (null != selectedPrintSetItem)
                {
                if (!AddPrintSetItemToECInstanceList (instanceList, selectedPrintSetItem))
                    return PropertyStatus.PropertyNotRetrieved;
                return PropertyStatus.Success;
                }
            // GET PRINT DEFINITION AND ITS PRINT SET
            PrintSetItemSurrogate[] printSetItemSurrogates = sourceObject as PrintSetItemSurrogate[];
            if (null != printSetItemSurrogates)
                {
                // Index 0 holds the parent print set and index 1 the definition, so the array
                // needs at least two elements; a null slot is skipped.
                IPrintSetItem parentPrintSet = printSetItemSurrogates[0];
                IPrintSetItem childDefinition = printSetItemSurrogates[1];

                // If the parent converts but the definition fails, the parent's instance stays in
                // the list even though the status reports failure.
                if (null != parentPrintSet && !AddPrintSetItemToECInstanceList (instanceList, parentPrintSet))
                    return PropertyStatus.PropertyNotRetrieved;
                if (null != childDefinition && !AddPrintSetItemToECInstanceList (instanceList, childDefinition))
                    return PropertyStatus.PropertyNotRetrieved;

                return PropertyStatus.Success;
                }
            // GET PRINT SET AND PRINT DEFINITION
            //Display from NavigatorProvider
            Bentley.DesignLinks.ILinkTreeLeaf treeLeaf = sourceObject as Bentley.DesignLinks.ILinkTreeLeaf;
            if (null != treeLeaf)
                {
                // A print set link is checked before a print definition link.
                BDesignLinks.IPrintSetLink printSetLink = treeLeaf.GetLink() as BDesignLinks.IPrintSetLink;
                if (null != printSetLink)
                    {
                    if (!AddPrintSetItemToECInstanceList (instanceList, printSetLink.PrintSet))
                        return PropertyStatus.PropertyNotRetrieved;
                    return PropertyStatus.Success;
                    }
                BDesignLinks.IPrintDefinitionLink printDefinitionLink = treeLeaf.GetLink() as BDesignLinks.IPrintDefinitionLink;
                if (null != printDefinitionLink)
                    {
                    if (!AddPrintSetItemToECInstanceList (instanceList, printDefinitionLink.PrintDefinition))
                        return PropertyStatus.PropertyNotRetrieved;
                    return PropertyStatus.Success;
                    }
                }

            // Reached for null, for unrecognized source types, and for tree leaves whose link is
            // neither a print set nor a print definition.
            return PropertyStatus.PropertyNotRetrieved;
            }

        public bool AddPrintSetItemToECInstanceList(ECInstanceList instanceList, IPrintSetItem printSetItem)
            {
            IECInstance instance = PrintSetPublicSchema.CreateECInstance (printSetItem);
            // A null instance means the schema could not convert the item, so the list is left
            // unchanged and the callers above report PropertyNotRetrieved.
            if (null == instance)
                {
                return false;
                }

            instanceList.Add(instance);
            return true;
            }
        #endregion
        }
    }

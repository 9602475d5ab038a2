namespace Bentley.MicroStation.Print
    {
    using System;

    /// <summary>
    ///  Internal Print Settings structures. <br/>
    /// </summary>
    public struct PrintStyleXmlTag
        {
        /// <summary>
        ///  The root node name of the settings file.
        /// </summary>
        public const string RootNodeName = "PrintStyle";
        
        /// <summary>
        ///  The attribute name for the settings name.
        /// </summary>
        public const string NameAttributeName = "Name";
        /// <summary> The settings section name. </summary>
        public const string SectionName = "Section";        

        /// <summary>
        ///  The global section name.
        /// </summary>
        public const string GlobalSectionName = "Global";

        /// <summary>
        ///  The Cad section name.
        /// </summary>
        public const string CadSectionName = "Cad";
        
        /// <summary>
        ///  The attribute name that indicates if the settings is the default one.
        /// </summary>
        public const string DefaultStyleAttributeName = "DefaultStyle";
        }

    /// <summary> The const defines of the print settings xml tag. </summary>
    public struct QueryPrintStyleSectionXmlTag
        {
        /// <summary>
        /// These are the child tag names of the Query section. The reader matches them ignoring
        /// case, and the writer emits them exactly as spelled here.
        /// </summary>
        public const string CustomProperties = "CustomProperties";
        public const string CustomProperty = "CustomProperty";
        public const string ModelName = "ModelName";
        /// <summary>
        /// Name, Value and Type are the children of each CustomProperty element.
        /// </summary>
        public const string Name = "Name";
        public const string Value = "Value";
        public const string PrintStyleName = "PrintStyleName";
        public const string Type = "Type";
        };
    }

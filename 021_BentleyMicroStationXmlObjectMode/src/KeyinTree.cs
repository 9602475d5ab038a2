namespace Bentley.MicroStation.XmlObjectModels.CommandTables {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.bentley.com/schemas/1.0/MicroStation/AddIn/KeyinTree.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.bentley.com/schemas/1.0/MicroStation/AddIn/KeyinTree.xsd", IsNullable=false)]
    public partial class KeyinTree {
        
        private KeyinTable rootKeyinTableField;
        
        private KeyinTable[] subKeyinTablesField;
        
        private KeyinHandler[] keyinHandlersField;

        public KeyinTable RootKeyinTable
    {
        get
        {
            return this.rootKeyinTableField;
        }
        set
        {
            this.rootKeyinTableField = value;
        }
    }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public KeyinTable[] SubKeyinTables
    {
        get
        {
            return this.subKeyinTablesField;
        }
        set
        {
            this.subKeyinTablesField = value;
        }
    }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public KeyinHandler[] KeyinHandlers
    {
        get
        {
            return this.keyinHandlersField;
        }
        set
        {
            this.keyinHandlersField = value;
        }
    }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.bentley.com/schemas/1.0/MicroStation/AddIn/KeyinTree.xsd")]
    public partial class KeyinTable {
        
        private Keyword[] keywordField;
        
        private string idField;


        [System.Xml.Serialization.XmlElementAttribute("Keyword")]
        public Keyword[] Keyword
    {
        get
        {
            return this.keywordField;
        }
        set
        {
            this.keywordField = value;
        }
    }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="ID")]
        public string ID
    {
        get
        {
            return this.idField;
        }
        set
        {
            this.idField = value;
        }
    }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.bentley.com/schemas/1.0/MicroStation/AddIn/KeyinTree.xsd")]
    public partial class Keyword {
        
        private KeywordOptions optionsField;
        
        private string subtableRefField;
        
        private KeywordCommandClass commandClassField;

        private string commandWordField;

        public Keyword() {
            this.commandClassField = KeywordCommandClass.Inherit;
        }

        public KeywordOptions Options
    {
        get
        {
            return this.optionsField;
        }
        set
        {
            this.optionsField = value;
        }
    }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="IDREF")]
        public string SubtableRef
    {
        get
        {
            return this.subtableRefField;
        }
        set
        {
            this.subtableRefField = value;
        }
    }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(KeywordCommandClass.Inherit)]
        public KeywordCommandClass CommandClass
    {
        get
        {
            return this.commandClassField;
        }
        set
        {
            this.commandClassField = value;
        }
    }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CommandWord
    {
        get
        {
            return this.commandWordField;
        }
        set
        {
            this.commandWordField = value;
        }
    }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.bentley.com/schemas/1.0/MicroStation/AddIn/KeyinTree.xsd")]
    public partial class KeywordOptions {
        
        private bool requiredField;
        
        private bool defaultField;
        
        private bool tryParseField;
        
        private bool hiddenField;
        
        private bool immediateField;

        private int cmdStringField;

        public KeywordOptions() {
            this.requiredField = false;
            this.defaultField = false;
            this.tryParseField = false;
            this.hiddenField = false;
            this.immediateField = false;
            this.cmdStringField = 0;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Required
    {
        get
        {
            return this.requiredField;
        }
        set
        {
            this.requiredField = value;
        }
    }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Default
    {
        get
        {
            return this.defaultField;
        }
        set
        {
            this.defaultField = value;
        }
    }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool TryParse
    {
        get
        {
            return this.tryParseField;
        }
        set
        {
            this.tryParseField = value;
        }
    }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Hidden
    {
        get
        {
            return this.hiddenField;
        }
        set
        {
            this.hiddenField = value;
        }
    }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Immediate
    {
        get
        {
            return this.immediateField;
        }
        set
        {
            this.immediateField = value;
        }
    }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(0)]
        public int CmdString
        {
            get
            {
                return this.cmdStringField;
            }
            set
            {
                this.cmdStringField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.bentley.com/schemas/1.0/MicroStation/AddIn/KeyinTree.xsd")]
    public partial class KeyinHandler {
        
        private string keyinField;

        private string functionField;


        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Keyin
        {
            get
            {
                return this.keyinField;
            }
            set
            {
                this.keyinField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Function
        {
            get
            {
                return this.functionField;
            }
            set
            {
                this.functionField = value;
            }
        }
    }
}

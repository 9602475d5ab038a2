using System;
using System.Collections;
using System.Collections.Specialized;
using System.Runtime.Serialization;
using System.Xml;
using Bentley.Exceptions;
using System.Runtime.CompilerServices;

namespace Bentley.EC.DBStructure
{
    /// <summary>
    /// Key class to hold columns. It is used for primary and foreign keys.
    /// </summary>
    [CLSCompliant(false)]
    public class Key: NamedObject, ITableChild
    {
        /// <summary>
        /// Tracks the owning table as well as the columns; the Table property reads the table from
        /// this collection.
        /// </summary>
        protected ColumnReferencesCollection _columns;

        public Key(Table table, string name)
            :
            base(name)
        {
            _columns = new ColumnReferencesCollection(table);
        }

        /// <summary>
        /// Table the index belogs to.
        /// </summary>
        public Table Table
        {
            get { return (_columns!=null)? _columns.Table: null; }
        }

        /// <summary>
        /// Column references are cleared when the table changes because they belong to the old
        /// table. If the table is the same, nothing is cleared and no event is raised.
        /// </summary>
        internal void SetTable(Table table)
        {
            if (table != this.Table)
            {
                _columns.Clear();
                _columns.SetTable(table);
                RaiseTableReferenceChanged();
            }
        }

        /// <summary>
        /// Columns collection of the idx.
        /// </summary>
        public ColumnReferencesCollection Columns
        {
            get { return _columns;}
        }

        #region Events

        /// <summary>
        /// Referenced table has changed for the index.
        /// </summary>
        public event TableEventHandler TableReferenceChanged;

        /// <summary>
        /// Notify outside world that the table reference has changed.
        /// </summary>
        internal void RaiseTableReferenceChanged()
        {
            if (TableReferenceChanged != null)
            {
                TableReferenceChanged(this, new TableEventArgs(this.Table));
            }
        }

        #endregion

        #region Xml Serialization

        private const string _ColumnRefTag = "ColumnReference";
        private const string _ColumnReferencesTag = "ColumnReferences";

        protected internal override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);

            if (Columns.Count > 0)
            {
                writer.WriteStartElement(_ColumnReferencesTag);

                foreach (Column col in Columns)
                {
                    writer.WriteStartElement(_ColumnRefTag);
                    writer.WriteAttributeString(_NameAttr, col.Name);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        private void ReadColumnReference(XmlReader reader)
        {
            string sActColumn = XmlHelper.GetAttribute(reader, _NameAttr, true);

            // The table must be set and its columns already loaded before column references are
            // read; an unknown column name throws.
            Column col = this.Table.Columns[sActColumn];
            if (col == null)
            {
                throw new Exception(string.Format(LocalizedStrings.Column0ReferencedInIndex1IsNotFound, sActColumn, this.Name));
            }

            this.Columns.Add(col);
            
            // do not skip child values - we did not read it anyway; go to next tag.
        }

        private void ReadColumnReferences(XmlReader reader)
        {
            XmlHelper.ReadConsecutiveOneNameTags(reader, _ColumnRefTag, new XmlHelper.ReadXmlDelegate(ReadColumnReference));
        }

        protected internal override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);

            // An empty element has no child tags, so there are no column references to read.
            if (reader.IsEmptyElement)
            {
                return;
            }

            // Moves past the element that holds the attributes so the reader is positioned at the
            // optional ColumnReferences child.
            XmlHelper.GoToNextTag(reader); // skip node with attributes.
            XmlHelper.ReadOptionalTag(reader, _ColumnReferencesTag, new XmlHelper.ReadXmlDelegate(ReadColumnReferences), true);
        }

        #endregion
    }

    /// <summary>
    /// ForeignKeyRule uswd by parent table update \ delete operations.
    /// </summary>
    [CLSCompliant(false)]
    public class ForeignKey: Key
    {
        private Key _parentKey;
        private ForeignKeyRule _updateRule;
        private ForeignKeyRule _deleteRule;

        public ForeignKey(Table parentTable, Table childTable, string name)
            :
            base(childTable, name)
        {
            // The parent side is kept as a separate Key named "<name>_PARENT" so that its columns
            // refer to the parent table.
            _parentKey = new Key(parentTable, name + "_PARENT");

            // New foreign keys start with RESTRICT for both update and delete.
            _updateRule	= ForeignKeyRule.RESTRICT;
            _deleteRule	= ForeignKeyRule.RESTRICT;
        }

        #region Parent Table & Columns

        /// <summary>
        /// Parent table.
        /// </summary>
        public Table ParentTable
        {
            get { return _parentKey.Table; }
            // A different parent table clears the parent columns, so set ParentTable before adding
            // ParentColumns.
            set { _parentKey.SetTable(value); }
        }

        /// <summary>
        /// Columns in the parent table that are parent part of link.
        /// </summary>
        public ColumnReferencesCollection ParentColumns
        {
            get { return _parentKey.Columns; }
        }

        /// <summary>
        /// Parent key that contain table info and columns.
        /// </summary>
        /// <remarks>
        /// This was added to support swapping columns within FK (quick-fix for DCom) and should be removed when that issue goes away.
        /// </remarks>
        public Key PrentKey
        {
            get { return _parentKey; }
        }

        #endregion

        #region Rules

        public ForeignKeyRule UpdateRule
        {
            get
            {
                return _updateRule;
            }
            set
            {
                _updateRule = value; 
                NotifyModified();
            }
        }

        public ForeignKeyRule DeleteRule
        {
            get
            {
                return _deleteRule; }
            set
            {
                _deleteRule = value; 
                NotifyModified();
            }
        }

        #endregion

        /// <summary>
        /// Changes are reported only after the key is attached to a table; before that they are not
        /// signaled.
        /// </summary>
        internal override void NotifyModified()
        {
            if (this.Table != null)
            {
                this.Table.RaiseForeignKeyChanged(this);
            }
        }

        #region IO

        private string _ParentColumnRefTag = "ParentColumnReference";
        private string _ParentColumnReferencesTag = "ParentColumnReferences";

        private string _RuleTag = "Rule";

        private string _ParentTableAttr = "parentTable";
        private string _ChildTableAttr = "childTable";
        private string _UpdateRuleAttr = "onUpdate";
        private string _DeleteRuleAttr = "onDelete";

        protected internal override void WriteXml(XmlWriter writer)
        {
            // The parent and child table attributes have to be written before the base writes
            // child elements, because XmlWriter does not accept attributes after content. A null
            // parent table throws here.
            writer.WriteAttributeString(_ParentTableAttr, ParentTable.Name);
            writer.WriteAttributeString(_ChildTableAttr, this.Table.Name);

            base.WriteXml (writer);

            if (this.ParentColumns.Count > 0)
            {
                writer.WriteStartElement(_ParentColumnReferencesTag);

                foreach (Column col in ParentColumns)
                {
                    writer.WriteStartElement(_ParentColumnRefTag);
                    writer.WriteAttributeString(_NameAttr, col.Name);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }

            writer.WriteStartElement(_RuleTag);
            writer.WriteAttributeString(_UpdateRuleAttr, UpdateRule.ToString());
            writer.WriteAttributeString(_DeleteRuleAttr, DeleteRule.ToString());
            writer.WriteEndElement();
        }

        private void ReadParentColumnReference(XmlReader reader)
        {
            _parentColumnNames.Add(XmlHelper.GetAttribute(reader, _NameAttr, true));
        }

        private void ReadParentColumnReferences(XmlReader reader)
        {
            XmlHelper.ReadConsecutiveOneNameTags(reader, this._ParentColumnRefTag, new XmlHelper.ReadXmlDelegate(ReadParentColumnReference));
        }

        protected internal override void ReadXml(XmlReader reader)
        {
            // Only the names are read here; the parent table may not be loaded yet, so
            // BuildParentReferences resolves them later.
            _parentTableName = XmlHelper.GetAttribute(reader, _ParentTableAttr, true);
            _parentColumnNames = new ArrayList(1);

            base.ReadXml (reader); // it sets all table columns; we need to remove the onesthat are not in the parent key.

            XmlHelper.ReadOptionalTag(reader, _ParentColumnReferencesTag, new XmlHelper.ReadXmlDelegate(ReadParentColumnReferences), true); 

            // The Rule tag is required, and each Enum.Parse call throws on an unknown rule name.
            XmlHelper.CheckNodeName(reader, _RuleTag);
            // Setting the properties raises ForeignKeyChanged while the key is being read if it is
            // already attached to a table.
            UpdateRule = (ForeignKeyRule)Enum.Parse(typeof(ForeignKeyRule), XmlHelper.GetAttribute(reader, _UpdateRuleAttr, true));
            DeleteRule = (ForeignKeyRule)Enum.Parse(typeof(ForeignKeyRule), XmlHelper.GetAttribute(reader, _DeleteRuleAttr, true));

            XmlHelper.GoToNextTag(reader); // skip tag with attribues
        }

        private string _parentTableName;
        private System.Collections.ArrayList _parentColumnNames;

        /// <summary>
        /// Call this once all tables are loaded. Every resolvable column is added before the call
        /// throws, so the key can be left partly filled.
        /// </summary>
        internal void BuildParentReferences()
        {
            // An unknown parent table name is not checked here; ParentTable.Columns will then fail
            // on it.
            ParentTable = this.Table.Database.Tables[_parentTableName];

            StringCollection brokenRefs = new StringCollection( );
            foreach (string columnName in _parentColumnNames)
            {
                if (ParentTable.Columns.Contains(columnName))
                {
                    ParentColumns.Add(ParentTable.Columns[columnName]);
                }
                else
                {
                    brokenRefs.Add(columnName);
                }
            }

            if (brokenRefs.Count > 0)
            {
                throw new ForeignKeyBrokenParentColumnReferenceException(this, brokenRefs);
            }
        }

        #endregion

        /// <summary>
        /// Validates that relation exists and is valid.
        /// </summary>
        /// <exception cref="ForeignKeyCollectionsDifferentSizeException">Exception on the index what contained the error and text explaining what's wrong.</exception>
        public void Validate()
        {
            ForeignKeyException exc;
            // Failures found in the first two branches are thrown after the if-chain; the later
            // checks throw straight away.
            if (_parentKey == null)
            {
                exc = new ForeignKeyException(this);
            }
            else if (this.ParentTable == null)
            {
                exc = new FKParentTalbeNotSetException(this);
            }
            else
            {
                // Child and parent columns are paired by position, so the counts must match before
                // types can be compared.
                if (this.Columns.Count != this.ParentColumns.Count)
                {
                    throw new ForeignKeyCollectionsDifferentSizeException(this);
                }
                
                ArrayList listTypeMismatchItems = new ArrayList();
                for (int i = 0; i < this.Columns.Count; ++i)
                {
                    if (!ColumnType.Compare(this.Columns[i].Type, this.ParentColumns[i].Type))
                    {
                        // The mismatching positions are stored so the exception can show which
                        // column pairs failed.
                        listTypeMismatchItems.Add(i);
                    }
                }

                if (listTypeMismatchItems.Count > 0)
                {
                    throw new ForeignKeyColumnTypeMismatchException(this, listTypeMismatchItems);
                }

                return;
            }

            throw exc;
        }

        /// <summary>
        /// Converts string to the corresponding enum ForeignKeyRule.
        /// </summary>
        /// <param name="sRule"></param>
        public static ForeignKeyRule String2Rule(string sRule)
        {
            // This is described in MSDN of ADOX.Caetalog.Tables
            // 
            // Update		Delete		On 
            // Cascade		Cascade		Updates or deletes involved rows in both the constraint table and in the related table.
            // Cascade		No Action	Updates involved rows in the constraint table and in the related table. When there are no rows in the related table affected by the operation, no action occurs. 
            // Cascade		Set Default	Values in the constraint table and in the related table involved in the constraint default to their default values when either is updated.
            // Cascade		Set Null	Values in the constraint table and in the related table involved in the constraint set to null when either is updated.
            // Set Default	Cascade		Constraint column values in affected child rows set to their default values when the corresponding parent key is updated and affected child rows are deleted.
            //												If no default value is defined, the value is set to NULL.
            // Set Default	No Action	Columns values in the constraint table and in the related table involved in the constraint default to their default values when the corresponding parent key is updated.
            //												Produces an error if a related value in the parent table is deleted.
            // Set Default	Set Default	Column values in the constraint table and in the parent table default when either is updated.
            // Set Default	_ Set Null	When the corresponding parent key is updated, constraint column values in affected child rows are automatically set to their default values.
            //												If no default value is defined, the value is set to NULL.
            //												When the referenced parent row is deleted, constraint column values in affected child rows are set to NULL.
            // Set Null	Cascade		Constraint column values in affected child rows set to NULL when the corresponding parent key is updated and affected child rows are deleted.
            // Set Null	No Action	Columns in the constraint table and in the related table involved in the constraint are set to NULL when the corresponding parent key is updated. Produces an error if a related row specified in the parent table is deleted.
            // Set Null	Set Default	When the value of the corresponding parent row is updated, constraint column values in affected child rows are automatically set to their default values.
            //												When the referenced parent row is deleted, constraint column values in affected child rows are set to NULL.
            // Set Null	Set Null	When the value of the corresponding parent row is updated, constraint column values in affected child rows are automatically set to NULL.
            //												When the referenced parent row is deleted, constraint column values in affected child rows are set to NULL.

            switch (sRule)
            {
                // The match is exact and case-sensitive, so anything other than these two strings,
                // including "NO ACTION", "SET DEFAULT" and null, becomes RESTRICT.
                case "SET NULL":
                    return ForeignKeyRule.SET_NULL;
                case "CASCADE":
                    return ForeignKeyRule.CASCADE;
                default:
                    return ForeignKeyRule.RESTRICT;
            }
        }
    }
    
    #region ForeignKey Exceptions

    /// <summary>
    /// Exception that's thrown if relation that is prsent in the XML file could not be pasred.
    /// </summary>
    [CLSCompliant(false)]
    [System.Serializable]
    public class ForeignKeyException: ProgrammerException
    {
        private ForeignKey _fk;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fk">Relation that is wrong.</param>
        public ForeignKeyException(ForeignKey fk)
            :
            this(fk, string.Format(LocalizedStrings.ForeignKey01, fk.Name, fk))
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fk">Relation that is wrong.</param>
        /// <param name="msg">Message.</param>
        public ForeignKeyException(ForeignKey fk, string msg)
            :
            base(msg)
        {
            _fk = fk;
        }

        public ForeignKeyException()
        {
        }

        public ForeignKeyException(string message)
            : base(message)
        {
        }

        public ForeignKeyException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected ForeignKeyException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
            // The foreign key is part of the serialized exception state, so it has to be
            // serializable for this round trip to work.
            _fk = (ForeignKey)serializationInfo.GetValue("_fk", typeof(ForeignKey));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("_fk", _fk);
            base.GetObjectData(info, context);
        }
        
        /// <summary>
        /// Access to the columns foriegn key beloinsg to.
        /// </summary>
        public ForeignKey ForeignKey
        {
            get { return _fk; }
        }
    }

    /// <summary>
    /// Exception thrown if a problem is found in relation.
    /// </summary>
    [CLSCompliant(false)]
    [System.Serializable]
    public class ForeignKeyColumnTypeMismatchException: ForeignKeyException
    {
        private ArrayList _badIndexes;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="fk"></param>
        /// <param name="badIndexes"></param>
        public ForeignKeyColumnTypeMismatchException(ForeignKey fk, ArrayList badIndexes)
            :
            base(fk, LocalizedStrings.SomeOfChildColumnsAreNotCompatibleWithTheCorrespondingParentOnes)
        {
            _badIndexes = badIndexes;
        }

        public ArrayList BadIndexes
        {
            get { return _badIndexes; }
        }

        public ForeignKeyColumnTypeMismatchException()
        {
        }

        public ForeignKeyColumnTypeMismatchException(string message)
            : base(message)
        {
        }

        public ForeignKeyColumnTypeMismatchException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected ForeignKeyColumnTypeMismatchException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
            this._badIndexes = (ArrayList) serializationInfo.GetValue("_badIndexes", typeof(ArrayList));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("_badIndexes", _badIndexes);
            base.GetObjectData(info, context);
        }
    }

    /// <summary>
    /// Exception thrown if a problem is found in relation.
    /// </summary>
    [CLSCompliant(false)]
    [System.Serializable]
    public class ForeignKeyBrokenParentColumnReferenceException : ForeignKeyException
    {
        private StringCollection _columnNames;
   
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="fk"></param>
        /// <param name="colNames"></param>
        public ForeignKeyBrokenParentColumnReferenceException(ForeignKey fk, StringCollection colNames)
            :
            base(fk, LocalizedStrings.SomeColumnsThatAreReferencedInTheForeignKeySerializationAreNotPresentInTheParentTable)
        {
            _columnNames = colNames;
        }

        public StringCollection BrokenReferences
        {
            get { return _columnNames; }
        }

        public ForeignKeyBrokenParentColumnReferenceException()
        {
        }

        public ForeignKeyBrokenParentColumnReferenceException(string message)
            : base(message)
        {
        }

        public ForeignKeyBrokenParentColumnReferenceException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected ForeignKeyBrokenParentColumnReferenceException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
            _columnNames = (StringCollection)serializationInfo.GetValue("_columnNames", typeof(StringCollection));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("_columnNames", _columnNames);
            base.GetObjectData(info, context);
        }
    }

    /// <summary>
    /// Exception thrown if a problem is found in relation.
    /// </summary>
    [CLSCompliant(false)]
    [System.Serializable]
    public class ForeignKeyCollectionsDifferentSizeException : ForeignKeyException
    {
        /// <summary>
        /// The message says whether the child list has more or fewer columns than the parent list;
        /// equal counts would read as fewer.
        /// </summary>
        public ForeignKeyCollectionsDifferentSizeException(ForeignKey fk)
            :
            base(fk, string.Format(LocalizedStrings.ChildColumnsListHave0ItemsThanTheParentOne, fk.Columns.Count > fk.ParentColumns.Count ? LocalizedStrings.More : LocalizedStrings.Less))
        {
        }

        public ForeignKeyCollectionsDifferentSizeException()
        {
        }

        public ForeignKeyCollectionsDifferentSizeException(string message)
            : base(message)
        {
        }

        public ForeignKeyCollectionsDifferentSizeException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected ForeignKeyCollectionsDifferentSizeException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
        }
    }

    /// <summary>
    /// Exception thrown if a problem is found in relation.
    /// </summary>
    [CLSCompliant(false)]
    [System.Serializable]
    public class FKParentTalbeNotSetException : ForeignKeyException
    {
        public FKParentTalbeNotSetException(ForeignKey fk)
            :
            base(fk, LocalizedStrings.ParentTableIsNotSet)
        {
        }

        public FKParentTalbeNotSetException()
        {
        }

        public FKParentTalbeNotSetException(string message)
            : base(message)
        {
        }

        public FKParentTalbeNotSetException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected FKParentTalbeNotSetException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
        }
    }

    #endregion

    #region Collections

    /// <summary>
    /// Base collection of the foreign keys.
    /// </summary>
    [CLSCompliant(false)]
    public class BaseForeignKeyCollection : NamedObjectCollection, ITableChild
    {
        private Table _table;

        internal BaseForeignKeyCollection()
            : base()
        {
            ElementType = typeof(ForeignKey);
        }

        internal BaseForeignKeyCollection(Table table)
            :
            this()
        {
            _table = table;
        }
        
        public Table Table
        {
            get
            {
                return _table;
            }
        }
        
        /// <summary>
        /// Adds foreign key to the list. Used from the base class sort and this.
        /// </summary>
        /// <param name="fk"></param>
        public virtual new void Add(ForeignKey fk)
        {
            base.Add(fk);
        }

        internal new ForeignKey Remove(string name)
        {
            return base.Remove(name) as ForeignKey;
        }

        /// <summary>
        /// Foreign key by index.
        /// </summary>
        public new ForeignKey this[int index]
        {
            get
            {
                return base[index] as ForeignKey;
            }
        }

        /// <summary>
        /// Foreign key by name
        /// </summary>
        public new ForeignKey this[string name]
        {
            get
            {
                return base[name] as ForeignKey;
            }
        }

        protected override NamedObject CreateObject()
        {
            // Used while reading XML. The parent table is null until BuildParentReferences sets it
            // from the stored name.
            return new ForeignKey(null, _table, string.Empty);
        }
    }

    /// <summary>
    /// The collection of the database foreign keys.
    /// </summary>
    [CLSCompliant(false)]
    public class ForeignKeyCollection : BaseForeignKeyCollection
    {
        internal ForeignKeyCollection()
            :
            base()
        {
        }

        internal ForeignKeyCollection(Table table)
            :
            base(table)
        {
        }

        /// <summary>
        /// Adds foreign key to the list. Used from the base class sort and this.
        /// </summary>
        /// <param name="fk"></param>
        public override void Add(ForeignKey fk)
        {
            // The key is added to this collection first and then attached, so the table is set
            // before registering it with the parent and raising the event.
            base.Add(fk);

            fk.SetTable(this.Table);

            if (fk.ParentTable != null)
            {
                // A foreign key is also registered with the parent table's ChildForeignKeys;
                // Remove undoes this under the key's name.
                fk.ParentTable.ChildForeignKeys.Add(fk);
            }
            
            this.Table.RaiseForeignKeyAdded(fk);
        }

        /// <summary>
        /// Adds and creates the new foreign key.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="parentTable"></param>
        /// <returns></returns>
        public ForeignKey Add(string name, string parentTable)
        {
            Table childTable = this.Table;

            Table parent;
            // A lookup exception counts as a missing parent. If the indexer returns null without
            // throwing, a key with no parent is created.
            try
            {
                parent = this.Table.Database.Tables[parentTable];
            }
            catch
            {
                // Parent table could not be found.
                return null;
            }

            ForeignKey fk = new ForeignKey(parent, childTable, name);
            this.Add(fk);

            return fk;
        }

        /// <summary>
        /// Remove foreign key by name.
        /// </summary>
        public new void Remove(string name)
        {
            // The name must exist: a null result from the base Remove causes a
            // NullReferenceException on the next line.
            ForeignKey fk = base.Remove(name);
            if (fk.ParentTable != null)
            {
                fk.ParentTable.ChildForeignKeys.Remove(fk.Name);
            }

            // Detaching clears the key's columns. The Removed event is raised on the collection's
            // table because the key no longer has a table.
            fk.SetTable(null);

            this.Table.RaiseForeignKeyRemoved(fk);
        }
    }

    #endregion
}

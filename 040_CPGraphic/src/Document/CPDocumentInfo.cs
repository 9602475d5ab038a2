using System;
using System.Collections.Generic;
using System.Linq;
using SysaNix;
using System.Xml;
using System.IO;
using CPGraphic;

namespace CPGraphic.Document
{
    /// <summary>
    /// Anagrafica generica di un documento, memorizzata in memoria e su databse
    /// </summary>
    public class CPDocumentInfo : CPObject
    {
        /// <summary>
        /// Tipo di elemento dell'anagrafica: topografico, Geodetico, fieldbook...
        /// Determina l'icona e il tipo di gestione del documento
        /// </summary>
        public DocInfoType DocInfoType { get; set; }

        /// <summary>
        /// Nome a lista del documento
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Descrizione del documento
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Autore del documento
        /// </summary>
        public string Author { get; set; }

        /// <summary>
        /// Area di lavoro del documento
        /// </summary>
        public string JobSite { get; set; }

        /// <summary>
        /// Data del documento
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// ID del GraphDocFile contenente l'oggetto salvato correlato al documento
        /// </summary>
        public int GraphDocFileID { get; set; }

        /// <summary>
        /// Titolo del documento (DocInfo che mantiene il titolo dalle personlizzazioni di impostazione documento)
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// Oggetto principale (File che imposta i dati)
        /// Contine il fieldbook per un documento di tipo FieldBook
        /// Contine il Trencid per un documento di tipo Topografico
        /// Null per un docinfo di tipo disegno
        /// </summary>
        public CPObject MainObject { get; set; }

        /// <summary>
        /// Indica se il documento è aperto in CP+ o no. Il suo corrispondente in database è nascosto
        /// </summary>
        public bool Opened { get; set; }

        /// <summary>
        /// Memorizza il TREE che contiene l'anagrafica del documento
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// Link al docinfo parent
        /// </summary>
        public CPDocumentInfo DocInfoParent
        {
            // The cast throws if Parent holds a CPObject that is not a CPDocumentInfo.
            get { return (CPDocumentInfo)this.Parent; }
            set { this.Parent = value; }
        }
        /// <summary>
        /// Memorizza qlisiasi elemento figlio dell'anagrafica
        /// </summary>
        public Dictionary<DocInfoType, Dictionary<Guid, CPDocumentInfo>> Items { get; private set; }

        /// <summary>
        /// Oggetti di tipo docInfo di partenza
        /// </summary>
        public CPDocumentInfo()
            : base(ObjectType.Undefined, 1)
        {
            this.Date = DateTime.Now;
            this.Title = "";
            this.MainObject = null;
            this.Opened = false;
            // The root of a tree has no parent; Add is the only place shown that sets one.
            this.DocInfoParent = null;

            this.Items = new Dictionary<DocInfoType, Dictionary<Guid, CPDocumentInfo>>();

            // -1 marks that no GraphDocFile is linked.
            this.GraphDocFileID = -1;
        }

        /// <summary>
        /// Costruttore dalla lettura del nodo XML
        /// </summary>
        /// <param name="node"></param>
        private CPDocumentInfo(XmlNode node)
            : this()
        {
            // A null node gives a default docinfo with an empty Guid from the base and no Tag,
            // which ReadXMLFromMemory uses for a file without a Document element.
            if (node != null)
            {
                // Every attribute read here is required: a missing one makes the indexer return
                // null and .Value throws, and a bad Guid, Date or InfoType also throws. The
                // exception is not caught here, so ReadXMLFromMemory fails rather than returning
                // null.
                this.Guid = new Guid(node.Attributes["Guid"].Value);
                this.Name = node.Attributes["Name"].Value;
                this.Description = node.Attributes["Description"].Value;
                this.Author = node.Attributes["Author"].Value;
                // Date is stored as DateTime ticks, not as a formatted date, so the attribute must
                // be a plain Int64 string; e.g. "638000000000000000" becomes a DateTime with that
                // many 100 ns ticks. The Kind of the result is Unspecified.
                this.Date = new DateTime(Convert.ToInt64(node.Attributes["Date"].Value));
                this.Title = node.Attributes["Title"].Value;
                this.DocInfoType = (DocInfoType)Enum.Parse(typeof(DocInfoType), node.Attributes["InfoType"].Value);

                // GraphDocFileID is optional in the XML, so it is searched for instead of indexed.
                // When it is absent the value set in the parameterless constructor, -1, stays.
                foreach (XmlAttribute att in node.Attributes)
                {
                    if (att.Name == "GraphDocFileID")
                    {
                        this.GraphDocFileID = Convert.ToInt32(att.Value);
                        break;
                    }
                }

                // The node is kept in Tag so that ReadXMLFromMemory can tell a parsed root from an
                // empty one and walk its children. ResetTag clears it again later.
                this.Tag = node;
            }
        }

        /// <summary>
        /// Aggiunge un nuovo figlio alla lista degli elementi ordinati per tipo
        /// </summary>
        /// <param name="item"></param>
        public void Add(CPDocumentInfo item)
        {
            // The inner dictionary for a type is created on first use, so Items holds only types
            // that have at least one child.
            if (!this.Items.ContainsKey(item.DocInfoType))
            {
                this.Items.Add(item.DocInfoType, new Dictionary<Guid, CPDocumentInfo>());
            }

            // The parent is set before the insert, so if the Guid already exists under this type,
            // Add throws ArgumentException but the item still points to this node as parent.
            item.DocInfoParent = this;
            this.Items[item.DocInfoType].Add(item.Guid, item);
        }

        /// <summary>
        /// Rimuove un elemento dalla sua lista
        /// </summary>
        /// <param name="guid"></param>
        public bool Remove(Guid guid)
        {
            // The search is depth first over the whole subtree. It removes only the first match
            // found and returns true; the removed node keeps its parent link and its own children.
            foreach (KeyValuePair<DocInfoType, Dictionary<Guid, CPDocumentInfo>> list in this.Items)
            {
                if (list.Value.ContainsKey(guid))
                {
                    list.Value.Remove(guid);
                    return true;
                }
                else
                {
                    // This recursion is reached only when the Guid is not a direct child in this
                    // type's list.
                    foreach (KeyValuePair<Guid, CPDocumentInfo> item in list.Value)
                    {
                        if (item.Value.Remove(guid))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Ricerca in tutto l'albero
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public CPDocumentInfo Find(Guid guid)
        {
            // The node itself is checked first, so Find on the root with its own Guid returns the
            // root.
            if (this.Guid == guid)
            {
                return this;
            }

            foreach (KeyValuePair<DocInfoType, Dictionary<Guid, CPDocumentInfo>> list in this.Items)
            {
                foreach (KeyValuePair<Guid, CPDocumentInfo> item in list.Value)
                {
                    CPDocumentInfo temp = item.Value.Find(guid);
                    if (temp != null)
                    {
                        return temp;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Resetta in tutti i figli eventuali oggetti mainObject (utlizzato ad esempio in canc documento corrente)
        /// </summary>
        public void ResetMainObject()
        {
            // The whole subtree is cleared, not only this node.
            this.MainObject = null;
            foreach (KeyValuePair<DocInfoType, Dictionary<Guid, CPDocumentInfo>> list in this.Items)
            {
                foreach (KeyValuePair<Guid, CPDocumentInfo> item in list.Value)
                {
                    item.Value.ResetMainObject();
                }
            }
        }

        /// <summary>
        /// Resetta in tutti i figli eventuali oggetti tag (utlizzato ad esempio in save file db come XML)
        /// </summary>
        public void ResetTag()
        {
            // The whole subtree is cleared, so the XmlNode references are released before the tree
            // is saved.
            this.Tag = null;
            foreach (KeyValuePair<DocInfoType, Dictionary<Guid, CPDocumentInfo>> list in this.Items)
            {
                foreach (KeyValuePair<Guid, CPDocumentInfo> item in list.Value)
                {
                    item.Value.ResetTag();
                }
            }
        }

        /// <summary>
        /// Trasforma tutto l'albero in un elenco
        /// </summary>
        /// <returns></returns>
        public List<CPDocumentInfo> ToList()
        {
            List<CPDocumentInfo> list = new List<CPDocumentInfo>();

            // The order is preorder: the node first, then each child's subtree, in dictionary
            // enumeration order.
            list.Add(this);

            foreach (KeyValuePair<DocInfoType, Dictionary<Guid, CPDocumentInfo>> itemsOfType in this.Items)
            {
                foreach (KeyValuePair<Guid, CPDocumentInfo> item in itemsOfType.Value)
                {
                    list.AddRange(item.Value.ToList());
                }
            }

            return list;
        }

        /// <summary>
        /// Estrae un elenco di oggetti figli di tipo specifico
        /// </summary>
        /// <param name="docInfoType"></param>
        /// <returns></returns>
        public List<CPDocumentInfo> Get(DocInfoType docInfoType)
        {
            List<CPDocumentInfo> list = new List<CPDocumentInfo>();

            // This node is included when it matches, so the result may contain the node the call
            // was made on.
            if (this.DocInfoType == docInfoType)
            {
                list.Add(this);
            }

            foreach (KeyValuePair<DocInfoType, Dictionary<Guid, CPDocumentInfo>> itemsOfType in this.Items)
            {
                foreach (KeyValuePair<Guid, CPDocumentInfo> item in itemsOfType.Value)
                {
                    list.AddRange(item.Value.Get(docInfoType));
                }
            }
            return list;
        }
        /// <summary>
        /// Legge il file XML da memoria e restituisce un docinfo
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static CPDocumentInfo ReadXMLFromMemory(byte[] data)
        {
            XmlDocument xmlDoc = ReadTreeStructureFromMemory(data);

            if (xmlDoc == null)
            {
                return null;
            }

            XmlNodeList docs = xmlDoc.GetElementsByTagName("Document");

            // Only the first Document element is used as the root; any further ones are ignored.
            // With none, the result is an empty docinfo, not null.
            CPDocumentInfo doc = new CPDocumentInfo(docs.Count == 0 ? null : docs[0]);

            // Tag is null only when no Document element was found, so the children are read only
            // for a real root.
            if (doc.Tag != null)
            {
                doc.ReadXML((XmlNode)doc.Tag);
            }

            return doc;
        }

        /// <summary>
        /// Legge la parte dati di un file CP e la restituisce come XmlDocument. Comprende le parti impegabili nell'anteprima: ad esempio la struttura ad albero ma
        /// non allega i dati geometrici
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private static XmlDocument ReadTreeStructureFromMemory(byte[] data)
        {
            try
            {
                MemoryStream ms = new MemoryStream(data);
                BinaryReader br = new BinaryReader(ms);

                // The data must start with a length-prefixed string as written by
                // BinaryWriter.Write(string); anything after that string is not read here.
                String XMLData = br.ReadString();

                br.Close();

                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, external DTDs and entities are not fetched while loading.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(XMLData);

                return xmlDoc;
            }

            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Legge la parte finale del file contenete la struttura ad albero della commessa e la inserisce in memoria
        /// </summary>
        /// <param name="node"></param>
        private void ReadXML(XmlNode node)
        {
            // Every child node becomes a docinfo, so the tree depth mirrors the XML nesting. The
            // child is added before its own children are read, so its parent link is already set
            // while they load.
            foreach (XmlNode n in node.ChildNodes)
            {
                CPDocumentInfo temp = new CPDocumentInfo(n);
                this.Add(temp);
                temp.ReadXML(n);
            }
        }
        /// <summary>
        /// Conversione del tipo GraphDocType
        /// </summary>
        /// <param name="docType"></param>
        /// <returns></returns>
        public static DocInfoType GraphDocTypeToDocInfoType(GraphDocType docType)
        {
            // Boring and Job have no GraphDocType source; any value not listed here throws.
            switch (docType)
            {
                case GraphDocType.SurveyingFieldBook:
                    return DocInfoType.Fieldbook;
                case GraphDocType.Topographic:
                    return DocInfoType.Topographic;
                case GraphDocType.UTM:
                    return DocInfoType.UTM;
                case GraphDocType.Cartesian:
                    return DocInfoType.Cartesian;
                case GraphDocType.Geodetic:
                    return DocInfoType.Geodetic;
                case GraphDocType.Roads:
                    return DocInfoType.Roads;
                case GraphDocType.Earthworks:
                    return DocInfoType.Earthworks;
                case GraphDocType.PointsCloud:
                    return DocInfoType.PointsCloud;
                case GraphDocType.Leveling:
                    return DocInfoType.Leveling;
                case GraphDocType.Base:
                case GraphDocType.Drawing:
                    return DocInfoType.Drawing;
                default:
                    throw new Exception("Type not defined");
            }
        }
    }
}

/*
 * Keeps a project as a tree of document-info entries rooted at Content, whose Guid equals the
 * project's own, and reports every change through events. Graph documents enter either as XML
 * blobs parsed by AddDocument(byte[]) or as live objects registered by AddDocument(CPGraphDoc) and
 * AddItem, and each attached entry raises ItemAdded once it is already in the tree. Raw model data
 * is not stored here: reads, writes and graph-document creation go to whoever subscribes to
 * ReadFromModel, WriteToModel and CreateNewGraphDoc. The project's own metadata, settings, default
 * drawing guid, grid column layouts and per-host license counters are written by SerializeOut and
 * read back by a version-checked SerializeIn.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SysaNix;
using TortaTix.General;
using TortaTix.Roads.VerticalAlignment;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Surveying;
using CPGraphic.Document.Settings;
using TortaTix.Roads.Sections;
using TortaTix.Roads.Sections.Volumes;
using CPControls;

namespace CPGraphic.Document
{
    public class CPProjectDoc : CPObject
    {
        /// <summary>Ids of the project's own records in the project data model (graph documents start at 10).</summary>
        public const int ID_PROJECT_DOC = 1;
        public const int ID_LIST_GRAPH_DOC = 2;

        #region Fields

            /// <summary>
            /// Raised by the methods below. ReadFromModel and WriteToModel need a subscriber or the
            /// model I/O methods throw, and CreateNewGraphDoc needs one that fills in the new graph
            /// document.
            /// </summary>
            public event ProjectDocEvent ProjectDocEvent;
            public event ItemAddedEventHandler ItemAdded;
            public event ItemRemovedEventHandler ItemRemoved;
            public event ItemRenamedEventHandler ItemRenamed;
            public event SelectItemEventHandler SelectItem;
            public event ReadFromModelHandler ReadFromModel;
            public event WriteToModelHandler WriteToModel;
            public event CreateGraphDocHandler CreateNewGraphDoc;

            private CPGraphDoc defaultDrawingDoc;
            /// <summary>
            /// Grid column layouts keyed by a string id. RemoveGridExColumnsProperties treats the
            /// text before the first underscore as a prefix shared by related keys. This block is
            /// persisted from format version 3 on.
            /// </summary>
            private Dictionary<string, CPGridExColumnPropertiesCollection> gridExColumnsPropertiesDictionary = new Dictionary<string, CPGridExColumnPropertiesCollection>();

            /// <summary>
            /// Three parallel lists: index i in each describes the same host (name, remaining days,
            /// date the count was recorded). Every add, remove and load touches all three together
            /// so the indexes stay aligned. Dates were added in format version 5.
            /// </summary>
            private List<String> tgLicenseHostnames = new List<string>();
            private List<int> tgLicenseDaysUntilDisabled = new List<int>();
            private List<DateTime> tgLicenseDates = new List<DateTime>();
        #endregion
        
        #region Properties

            /// <summary>
            /// Root of the item tree. The constructor gives it the project's Guid, so
            /// AddItem(this.Content.Guid, ...) attaches items at top level.
            /// </summary>
            public CPDocumentInfo Content
            { get; private set; }
            /// <summary>
            /// Name, Description, Author, JobSite and Date are stored on Content rather than on the
            /// project itself, so they travel with the root entry.
            /// </summary>
            public string Name
            {
                get { return Content.Name; }
                set { Content.Name = value; }
            }
            public string Description
            {
                get { return Content.Description; }
                set { Content.Description = value; }
            }
            public string Author
            {
                get { return Content.Author; }
                set { Content.Author = value; }
            }
            public string JobSite
            {
                get { return Content.JobSite; }
                set { Content.JobSite = value; }
            }
            public DateTime Date
            {
                get { return Content.Date; }
                set { Content.Date = value; }
            }
            public CPGraphDoc CurrentGraphDoc
            { get; set; }
            /// <summary>
            /// Can be assigned only once; the setter throws if a document is already set. It also
            /// records the document's Guid, which is what SerializeOut persists. After loading,
            /// only DefaultDrawingGuid is restored and this field is still null, so the matching
            /// document can then be assigned once.
            /// </summary>
            public CPGraphDoc DefaultDrawingDoc
            {
                get { return this.defaultDrawingDoc; }
                set
                {
                    if (this.defaultDrawingDoc != null) throw new Exception("DefaultDrawingDoc already set");
                    this.defaultDrawingDoc = value;
                    this.DefaultDrawingGuid = this.defaultDrawingDoc.Guid;
                }
            }
            public Guid DefaultDrawingGuid { get; private set; }
            public CPSettings Settings
            { get; set; }
            public string Folder
            { get; set; }
            public string Filename
            { get; set; }
            /// <summary>
            /// Joins Folder and Filename with a backslash; Folder "jobs" and Filename "road.prj"
            /// give "jobs\road.prj". Save writes to this path.
            /// </summary>
            public string PathFilename
            { get { return this.Folder + "\\" + this.Filename; } }
        
        #endregion

        #region Constructor
            
            //--------------------
            // Constructor methods
            //--------------------
            public CPProjectDoc(string name=null, string description=null, CPSettings settings=null)
                : base(ObjectType.ProjectDoc, 1)
            {
                // Init base object
                this.Content = new CPDocumentInfo();
                // The root entry is typed as a project and shares the project's Guid, which is the
                // anchor every top-level AddItem call looks up.
                this.Content.DocInfoType = DocInfoType.Project;
                this.Content.Guid = this.Guid;
                this.Content.Name = name;
                this.Content.Description = description;
                this.Author = "";
                this.JobSite = "";
                // Settings are built with a reference to this project plus the optional settings
                // argument.
                this.Settings = new CPSettings(this, settings);
                this.CurrentGraphDoc = null;
                this.defaultDrawingDoc = null;
                // No default drawing yet; Guid.Empty is what SerializeOut writes until
                // DefaultDrawingDoc is assigned.
                this.DefaultDrawingGuid = Guid.Empty;
            }

            
        
        #endregion
        
        #region Serializable Methods

                /// <summary>
                /// Parses each blob in turn. The dictionary keys are ignored and only the byte
                /// arrays are used; AddDocument skips blobs that do not parse.
                /// </summary>
                public void ScanFromMemory(Dictionary<int, byte[]> files)
                {
                    foreach (var file in files)
                    {
                        this.AddDocument(file.Value);
                    }
                }
                //--------------------
                // Add document
                //--------------------
                public void AddDocument(byte[] data)
                {
                    // A null result means the data did not parse as a document-info tree, and the
                    // method returns without touching the project.
                    CPDocumentInfo docInfo = CPDocumentInfo.ReadXMLFromMemory(data);
                    if (docInfo == null) return;
                    
                    // The parsed tree is attached under the root before any event fires, so
                    // handlers already find it in Content.
                    this.Content.Add(docInfo);

                    this.AddItemsToProject(docInfo);
                }
                /// <summary>
                /// Raises ItemAdded for the entry first and then, recursively, for each descendant,
                /// group by group, so a listener sees parents before their children. A road with
                /// one stakeout holding one vertical alignment raises three events in that order.
                /// </summary>
                private void AddItemsToProject(CPDocumentInfo docInfo)
                {
                    this.FireItemAddedEvent(docInfo);
                    foreach (var item in docInfo.Items)
                    {
                        foreach (var child in item.Value)
                        {
                            this.AddItemsToProject(child.Value);
                        }
                    }
                }
                //-------------------------
                // WriteDataToModel all project
                //-------------------------
                public void WriteDataToProjectModel(int id, byte[] data)
                {
                    // Storage belongs to the WriteToModel subscriber; without one this throws
                    // instead of silently dropping the data.
                    if (this.WriteToModel == null) throw new Exception("WriteToModel event not signed");
                    this.WriteToModel(this, new ModelIOEventArgs(id, data));
                }
                public byte[] ReadDataFromProjectModel(int id)
                {
                    if (this.ReadFromModel == null) throw new Exception("ReadFromModel event not signed");
                    // The handler is expected to fill args.Data; whatever it leaves there, null
                    // included, is returned.
                    ModelIOEventArgs args = new ModelIOEventArgs(id);
                    this.ReadFromModel(this, args);
                    return args.Data;
                }
                public List<string> GetExistingNames(GraphDocType docType)
                {
                    // Only direct children of the root with the matching type are checked, so
                    // names nested deeper are not returned. A type with no entries yields an empty
                    // list, never null.
                    DocInfoType t = CPDocumentInfo.GraphDocTypeToDocInfoType(docType);
                    List<string> names = new List<string>();
                    if(this.Content.Items.Keys.Contains(t))
                        foreach(var i in this.Content.Items[t].Values)
                            names.Add(i.Name);
                    return names;
                }
                //--------------------
                // Add items
                //--------------------
                public void AddDocument(CPGraphDoc doc)
                {
                    // The graph document always goes directly under the root; the switch then adds
                    // its inner objects beneath it. Other document types, such as drawings, get
                    // only their own entry.
                    CPDocumentInfo docInfo = this.AddItem(this.Content.Guid, doc);
                    switch (docInfo.DocInfoType)
                    {
                        case DocInfoType.Fieldbook:
                            AddFieldbook(docInfo, doc as CPGraphDocSurveyFieldBook);
                            break;
                        case DocInfoType.Roads:
                            AddRoad(docInfo, doc as CPGraphDocRoad);
                            break;
                        case DocInfoType.Earthworks:
                            AddEarthworks(docInfo, doc as CPGraphDocEarthworks);
                            break;
                    }
                }
                private void AddFieldbook(CPDocumentInfo fieldbookInfo, CPGraphDocSurveyFieldBook fieldbookDoc)
                {
                    // Traverses are added before radial shots, both directly under the fieldbook,
                    // which fixes the order of their ItemAdded events.
                    foreach (CPSurveyTraverse child in fieldbookDoc.Traverses)
                    {
                        this.AddItem(fieldbookDoc.Guid, child);
                    }
                    foreach (CPSurveyRadialShots child in fieldbookDoc.RadialShots)
                    {
                        this.AddItem(fieldbookDoc.Guid, child);
                    }
                }
                private void AddRoad(CPDocumentInfo roadInfo, CPGraphDocRoad roadDoc)
                {
                    // Builds three levels under the road: each stakeout, its vertical alignments,
                    // and a Sections entry under a vertical alignment only when it has sections.
                    foreach (var s in roadDoc.HAlignment.Stakeouts)
                    {
                        this.AddItem(roadDoc.Guid, s);
                        foreach (var va in s.VerticalAlignCollection)
                        {
                            this.AddItem(s.Guid, va);
                            if(va.Sections != null)
                                this.AddItem(va.Guid, va.Sections);
                        }
                    }
                }
                private void AddEarthworks(CPDocumentInfo earthworksInfo, CPGraphDocEarthworks earthworksDoc)
                {
                    // Only the first stakeout is read, so the earthworks document is expected to
                    // hold at least one. The sections of its first vertical alignment, if any, go
                    // directly under the earthworks entry, skipping the stakeout and vertical
                    // levels that AddRoad builds.
                    CPStakeout s = earthworksDoc.HAlignment.Stakeouts[0];
                    if (s.VerticalAlignCollection.Count > 0)
                    {
                        CPVAlignment va = s.VerticalAlignCollection[0];
                        if (va.Sections != null)
                            this.AddItem(earthworksDoc.Guid, va.Sections);
                    }
                }
                /// <summary>
                /// Turns a supported object into a tree entry, attaches it under the entry whose
                /// Guid is parentGuid and raises ItemAdded. The type tests run in order, so an
                /// object matching an earlier test never reaches a later branch; any other type
                /// throws.
                /// </summary>
                public CPDocumentInfo AddItem(Guid parentGuid, CPObject item)
                {
                    CPDocumentInfo docInfo = new CPDocumentInfo();
                    // A ready CPDocumentInfo is used as it is, but its Guid, Title and Tag are
                    // still reset further down.
                    if (item is CPDocumentInfo)
                        docInfo = item as CPDocumentInfo;
                    else if (item is CPGraphDoc)
                    {
                        CPGraphDoc df = item as CPGraphDoc;
                        docInfo.DocInfoType = CPDocumentInfo.GraphDocTypeToDocInfoType(df.GraphDocType);
                        docInfo.Name = df.Name;
                        docInfo.Description = df.Description;
                        docInfo.Author = df.Author;
                        // Rebuilding the DateTime from Ticks keeps the same clock value but yields
                        // a DateTime whose Kind is Unspecified.
                        docInfo.Date = new DateTime(df.Date.Ticks);
                        docInfo.MainObject = item;
                        // Only graph documents carry a GraphDocFileID; SaveGraphDocInfo writes it
                        // for each top-level entry.
                        docInfo.GraphDocFileID = df.GraphDocFileID;
                    }
                    else if (item is CPSurveyTraverse)
                    {
                        docInfo.DocInfoType = DocInfoType.Traverse;
                        docInfo.Name = (item as CPSurveyTraverse).Name;
                        docInfo.Description = (item as CPSurveyTraverse).Description;
                        docInfo.Author = (item as CPSurveyTraverse).Author;
                        docInfo.Date = new DateTime((item as CPSurveyTraverse).Date.Ticks);
                        docInfo.MainObject = item;
                    }
                    else if (item is CPSurveyRadialShots)
                    {
                        docInfo.DocInfoType = DocInfoType.RadialShots;
                        docInfo.Name = (item as CPSurveyRadialShots).Name;
                        docInfo.Description = (item as CPSurveyRadialShots).Description;
                        docInfo.Author = (item as CPSurveyRadialShots).Author;
                        docInfo.Date = new DateTime((item as CPSurveyRadialShots).Date.Ticks);
                        docInfo.MainObject = item;
                    }
                    else if (item is CPStakeout)
                    {
                        docInfo.DocInfoType = DocInfoType.Stakeout;
                        docInfo.Name = (item as CPStakeout).Name;
                        docInfo.Description = (item as CPStakeout).Description;
                        docInfo.Author = (item as CPStakeout).Author;
                        docInfo.Date = new DateTime((item as CPStakeout).Date.Ticks);
                        docInfo.MainObject = item;
                    }
                    else if (item is CPVAlignment)
                    {
                        docInfo.DocInfoType = DocInfoType.Vertical;
                        docInfo.Name = (item as CPVAlignment).Name;
                        docInfo.Description = (item as CPVAlignment).Description;
                        docInfo.Author = (item as CPVAlignment).Author;
                        docInfo.Date = new DateTime((item as CPVAlignment).Date.Ticks);
                        docInfo.MainObject = item;
                    }
                    else if (item is CPSections)
                    {
                        docInfo.DocInfoType = DocInfoType.Sections;
                        docInfo.Name = (item as CPSections).Name;
                        docInfo.Description = (item as CPSections).Description;
                        docInfo.Author = (item as CPSections).Author;
                        docInfo.Date = new DateTime((item as CPSections).Date.Ticks);
                        docInfo.MainObject = item;
                    }
                    else if (item is CPVolumes)
                    {
                        docInfo.DocInfoType = DocInfoType.Volumes;
                        docInfo.Name = (item as CPVolumes).Name;
                        docInfo.Description = (item as CPVolumes).Description;
                        docInfo.Author = (item as CPVolumes).Author;
                        docInfo.Date = new DateTime((item as CPVolumes).Date.Ticks);
                        docInfo.MainObject = item;
                    }
                    else if (item is CPDTM) {
                        docInfo.DocInfoType = DocInfoType.DTM;
                        docInfo.Name = (item as CPDTM).Name;
                        docInfo.Description = (item as CPDTM).Description;
                        docInfo.Author = (item as CPDTM).Author;
                        docInfo.Date = new DateTime((item as CPDTM).Date.Ticks);
                        docInfo.MainObject = item;
                    }
                    else
                        throw new Exception("item type is not valid.");
                    
                    // Every entry takes the Guid of its object, which is how Find, Remove,
                    // RenameItem and ReloadDocInfo locate it later.
                    docInfo.Guid = item.Guid;
                    docInfo.Title = "";
                    docInfo.Tag = null;

                    // The entry is attached before ItemAdded fires, so handlers can already walk
                    // from it to its parent.
                    CPDocumentInfo parent = this.Content.Find(parentGuid);
                    parent.Add(docInfo);

                    this.FireItemAddedEvent(docInfo);

                    return docInfo;
                }
                //--------------------
                // Remove items
                //--------------------
                public void Remove(Guid guid, bool selectParentGraphDocNode=false)
                {
                    // An unknown Guid is ignored. The entry is detached from its own parent rather
                    // than the root, so nested items can be removed too, and the flag reaches
                    // handlers as SelectParentGraphDocNode.
                    CPDocumentInfo docInfo = this.Content.Find(guid);
                    if (docInfo == null) return;

                    docInfo.DocInfoParent.Remove(guid);
                    this.FireItemRemovedEvent(docInfo, selectParentGraphDocNode);
                }
                //--------------------
                // Rename items
                //--------------------
                public void RenameItem(Guid guid, string newName)
                {
                    // Only the tree entry's Name changes here; the underlying object keeps its
                    // name, unlike in RenameDrawing.
                    CPDocumentInfo docInfo =  this.Content.Find(guid);
                    docInfo.Name = newName;

                    if (this.ItemRenamed != null)
                        this.ItemRenamed(this, new CPProjectItemRemovedEventArgs(docInfo));
                }
                //-------------------------------
                // Attributes for drawing methods
                //-------------------------------
                public CPGraphDoc GetDrawing(int modelID)
                {
                    // Drawings are looked up among the root's Drawing entries by the ModelID of
                    // their graph document. The Drawing group has to exist, since the dictionary
                    // indexer throws on a missing key. With no match FirstOrDefault returns a
                    // default pair whose Value is null, which the next check catches.
                    CPDocumentInfo item = this.Content.Items[DocInfoType.Drawing]
                        .FirstOrDefault(g => (g.Value.MainObject as CPGraphDoc).ModelID == modelID).Value;
                    if (item == null) return null;
                    return (item.MainObject as CPGraphDoc);
                }
                public void RenameDrawing(int modelID, string newName)
                {
                    // Same ModelID lookup as GetDrawing.
                    CPDocumentInfo item = this.Content.Items[DocInfoType.Drawing]
                        .FirstOrDefault(g => (g.Value.MainObject as CPGraphDoc).ModelID == modelID).Value;
                    if (item == null) return;

                    // The name changes on both the tree entry and the graph document, the event is
                    // raised, and the document is then saved so its stored copy carries the new
                    // name.
                    item.Name = newName;
                    (item.MainObject as CPGraphDoc).Name = newName;

                    if (this.ItemRenamed != null)
                        this.ItemRenamed(this, new CPProjectItemRemovedEventArgs(item));

                    (item.MainObject as CPGraphDoc).Save();
                }
                public void RemoveDrawing(int modelID)
                {
                    // Only raises ItemRemoved with no parent selection; unlike Remove, the entry
                    // is not detached from its parent here.
                    CPDocumentInfo item = this.Content.Items[DocInfoType.Drawing]
                        .FirstOrDefault(g => (g.Value.MainObject as CPGraphDoc).ModelID == modelID).Value;
                    if (item == null) return;
                    
                    this.FireItemRemovedEvent(item, false);
                }
                public void AddDrawing(int modelID, string name, string description)
                {
                    // Duplicates are judged by name with an exact, case-sensitive comparison; an
                    // existing drawing of that name makes the call do nothing, whatever its
                    // ModelID.
                    CPDocumentInfo item = this.Content.Items[DocInfoType.Drawing]
                        .FirstOrDefault(g => (g.Value.MainObject as CPGraphDoc).Name == name).Value;
                    if (item != null) return;

                    // The document is created through the CreateNewGraphDoc subscriber, gets its
                    // ModelID before Save, and is registered under the root last, so ItemAdded
                    // handlers see a saved document that ModelID lookups can match.
                    CPGraphDoc graphDoc = this.CreateGraphDoc(GraphDocType.Base, name, description);
                    graphDoc.ModelID = modelID;
                    graphDoc.Save();

                    this.AddItem(this.Content.Guid, graphDoc);
                }
                public void ActiveDrawing(int modelID)
                {
                    // Same ModelID lookup; when a drawing is found, SelectItem is raised with its
                    // entry.
                    CPDocumentInfo item = this.Content.Items[DocInfoType.Drawing]
                        .FirstOrDefault(g => (g.Value.MainObject as CPGraphDoc).ModelID == modelID).Value;
                    if (item == null) return;

                    if (this.SelectItem != null)
                        this.SelectItem(this, new CPProjectItemRemovedEventArgs(item));
                }
                
                public void Replace(Guid oldGuid, CPDocumentInfo docInfo)
                {
                    // Content.Remove reports whether oldGuid was present, and the new entry is
                    // added only then, so an unknown oldGuid leaves the tree unchanged.
                    if (this.Content.Remove(oldGuid))
                    {
                        this.Content.Add(docInfo);
                    }
                }
                /// <summary>
                /// Rebuilds a graph document's subtree from its copy in the project model, matching
                /// entries by Guid: entries missing from the stored copy are removed, surviving
                /// ones take its metadata, and new ones are attached. Existing entry objects are
                /// updated in place, so only the differences raise events.
                /// </summary>
                public void ReloadDocInfo(CPGraphDoc graphDoc)
                {
                    // Look for all children and remove them
                    CPDocumentInfo oldDocInfo = this.Content.Find(graphDoc.Guid);
                    List<CPDocumentInfo> oldList = oldDocInfo.ToList();

                    // Convert to docInfo
                    byte[] newData = this.ReadDataFromProjectModel(graphDoc.GraphDocFileID);
                    // If the stored data does not parse, nothing changes.
                    CPDocumentInfo newDocInfo = CPDocumentInfo.ReadXMLFromMemory(newData);
                    if (newDocInfo != null)
                    {
                        // Change the DocInfoParent to Project
                        newDocInfo.DocInfoParent = this.Content;
                        // Get all children
                        List<CPDocumentInfo> newList = newDocInfo.ToList();
                        // Check the documents that have been removed or changed
                        for(int i=oldList.Count-1; i>=0; i--) // Back order
                        {
                            // Walking from the end lets RemoveAt(i) drop the current item without
                            // shifting entries still to be visited.
                            CPDocumentInfo oldChild = oldList[i];
                            CPDocumentInfo dInfo = newDocInfo.Find(oldChild.Guid);
                            if (dInfo == null)
                            {
                                // Remove
                                oldList.RemoveAt(i);
                                // Each vanished entry is detached from its own parent, which may
                                // lie deeper than the reloaded document.
                                oldChild.DocInfoParent.Remove(oldChild.Guid);
                                this.FireItemRemovedEvent(oldChild,false);
                            }
                            else
                            {
                                // Change
                                oldChild.Name = dInfo.Name;
                                oldChild.Description = dInfo.Description;
                                oldChild.Author = dInfo.Author;
                                oldChild.JobSite = dInfo.JobSite;
                                oldChild.Date = new DateTime(dInfo.Date.Ticks);
                            }
                        }
                        // Identify what documents have been added
                        for (int i = 0; i < newList.Count; i++)
                        {
                            CPDocumentInfo newChild = newList[i];
                            // Presence is checked against the old subtree, which by now holds only
                            // survivors plus entries attached earlier in this loop.
                            CPDocumentInfo dInfo = oldDocInfo.Find(newChild.Guid);
                            if (dInfo == null)
                            {
                                // The new entry goes under the matching old parent. Its own
                                // children are cleared first, so its descendants are attached one
                                // by one when they come up in newList rather than arriving with
                                // it.
                                CPDocumentInfo newOldParent = oldDocInfo.Find(newChild.DocInfoParent.Guid);
                                newChild.Items.Clear();
                                newOldParent.Add(newChild);
                                this.FireItemAddedEvent(newChild);
                            }
                        }
                    }
                }
                
                public CPGraphDoc CreateGraphDoc(GraphDocType docType, string name, string description)
                {
                    // The subscriber builds the document and stores it in e.GraphDoc; whatever it
                    // leaves there is returned.
                    CreateGraphDocEventArgs e = new CreateGraphDocEventArgs(docType, name, description);
                    this.CreateNewGraphDoc(this, e);
                    return e.GraphDoc;
                }

                /// <summary>
                /// Lets other objects raise ProjectDocEvent through the project; with no subscriber
                /// nothing happens.
                /// </summary>
                public void FireEventFunction(Object o, ProjectDocEventArg e)
                {
                    if (this.ProjectDocEvent != null)
                        this.ProjectDocEvent(o, e);
                }

                private void FireItemAddedEvent(CPDocumentInfo docInfo)
                {
                    if (ItemAdded != null)
                        ItemAdded(this, new CPProjectItemAddedEventArgs(docInfo));
                }
                private void FireItemRemovedEvent(CPDocumentInfo docInfo, bool selectParentGraphDocNode)
                {
                    if (ItemRemoved != null)
                    {
                        // SelectParentGraphDocNode rides on the args object so handlers know
                        // whether to select the parent graph document node.
                        CPProjectItemRemovedEventArgs args = new CPProjectItemRemovedEventArgs(docInfo);
                        args.SelectParentGraphDocNode = selectParentGraphDocNode;
                        ItemRemoved(this, args);
                    }
                }

                /// <summary>
                /// Keeps one count per host name, compared case-insensitively through ToLower. For
                /// a known host both sides end with the smaller value: stored 30 and incoming 10
                /// stores 10, while stored 5 and incoming 10 writes 5 back into daysUntilDisabled.
                /// An unknown host is appended with the incoming count and the current time; later
                /// calls for the same host leave that date as it is.
                /// </summary>
                public void SetHostnameToTgLicense(String hostname, ref int daysUntilDisabled)
                {
                    for (int i = 0; i < tgLicenseHostnames.Count; i++)
                    {
                        if (tgLicenseHostnames[i].ToLower() == hostname.ToLower())
                        {
                            if (tgLicenseDaysUntilDisabled[i] > daysUntilDisabled)
                                tgLicenseDaysUntilDisabled[i] = daysUntilDisabled;
                            else
                                daysUntilDisabled = tgLicenseDaysUntilDisabled[i];
                            return;
                        }
                    }
                    tgLicenseHostnames.Add(hostname);
                    tgLicenseDaysUntilDisabled.Add(daysUntilDisabled);
                    tgLicenseDates.Add(DateTime.Now);
                }
                public void UpdateTgLicense()
                {
                    // For each host whose record date lies in the past and whose count is still
                    // positive, whole elapsed days are subtracted and the result is clamped at 0.
                    // With 10 days left, recorded 3.5 days ago, the count becomes 10 - 3 = 7,
                    // since the cast to int drops the fraction.
                    DateTime now = DateTime.Now;
                    for(int i=0; i<tgLicenseHostnames.Count; i++)
                    {
                        if (now > tgLicenseDates[i] && tgLicenseDaysUntilDisabled[i] > 0)
                        {
                            TimeSpan ts = now - tgLicenseDates[i];
                            tgLicenseDaysUntilDisabled[i] = tgLicenseDaysUntilDisabled[i] - (int)ts.TotalDays;
                            if (tgLicenseDaysUntilDisabled[i] < 0)
                                tgLicenseDaysUntilDisabled[i] = 0;
                        }
                    }
                }
                public void RemoveTgLicense(String hostname)
                {
                    // Removes the first case-insensitive match from all three lists at the same
                    // index; an unknown host changes nothing.
                    for (int i = 0; i < tgLicenseHostnames.Count; i++)
                    {
                        if (tgLicenseHostnames[i].ToLower() == hostname.ToLower())
                        {
                            tgLicenseHostnames.RemoveAt(i);
                            tgLicenseDaysUntilDisabled.RemoveAt(i);
                            tgLicenseDates.RemoveAt(i);
                            return;
                        }
                    }
                }

                /// <summary>
                /// Writes an Int32 count followed by an (Int32 GraphDocFileID, Int32 DocInfoType)
                /// pair per top-level entry, in the enumeration order of the root's groups; nested
                /// entries are not included. Two entries give 4 + 2 × 8 = 20 bytes.
                /// ReadGraphDocInfo reads this layout back.
                /// </summary>
                public byte[] SaveGraphDocInfo()
                {
                    MemoryStream ms = new MemoryStream();
                    BinaryWriter br = new BinaryWriter(ms);
                    List<CPDocumentInfo> drawingInfoItems = new List<CPDocumentInfo>();

                    foreach (KeyValuePair<DocInfoType, Dictionary<Guid, CPDocumentInfo>> item in this.Content.Items)
                    {
                        foreach (KeyValuePair<Guid, CPDocumentInfo> childItem in item.Value)
                        {
                            drawingInfoItems.Add(childItem.Value);
                        }
                    }

                    br.Write(drawingInfoItems.Count);
                    foreach (CPDocumentInfo documentInfo in drawingInfoItems)
                    {
                        br.Write(documentInfo.GraphDocFileID);
                        br.Write((int)documentInfo.DocInfoType);
                    }

                    // The stream is read back from the start into an array of its full length, so
                    // the result holds exactly what was written.
                    byte[] data = new byte[ms.Length];
                    ms.Seek(0, SeekOrigin.Begin);
                    ms.Read(data, 0, data.Length);
            
                    return data;
                }
                /// <summary>
                /// Rebuilds the GraphDocFileID to DocInfoType map. Dictionary.Add throws if the
                /// same id appears twice, and data shorter than its count promises ends in an
                /// EndOfStreamException from BinaryReader.
                /// </summary>
                public static Dictionary<int, DocInfoType> ReadGraphDocInfo(byte[] bytes)
                {
                    Dictionary<int, DocInfoType> docInfoTypes = new Dictionary<int, DocInfoType>();

                    MemoryStream ms = new MemoryStream(bytes);
                    using (BinaryReader br = new BinaryReader(ms))
                    {
                        int count = br.ReadInt32();
                        for (int i = 0; i < count; i++)
                        {
                            int id = br.ReadInt32();
                            DocInfoType docInfoType = (DocInfoType)br.ReadInt32();
                            docInfoTypes.Add(id, docInfoType);
                        }
                    }

                    return docInfoTypes;
                }

                //--------------------
                // Project Doc Methods
                //--------------------
                public bool Save()
                {
                    // Any exception, including one from opening the file, becomes a false result.
                    // StreamWriter creates the file or overwrites an existing one at PathFilename.
                    try
                    {
                        StreamWriter sr_file = new StreamWriter(this.PathFilename);
                        BinaryWriter bw_file = new BinaryWriter(sr_file.BaseStream);

                        SerializeOut(bw_file);
                        bw_file.Close();
                        return true;
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
                public static CPProjectDoc ReadFromMemory(byte[] binaryData, string filename)
                {
                    MemoryStream ms = new MemoryStream(binaryData);
                    // A fresh project supplies defaults and a Settings object for SerializeIn to
                    // fill.
                    CPProjectDoc projectDoc = new CPProjectDoc();
                    using (BinaryReader br = new BinaryReader(ms))
                    {
                        projectDoc.SerializeIn(br);

                        // Fill file variables
                        projectDoc.Filename = Path.GetFileName(filename);
                        projectDoc.Folder = Path.GetDirectoryName(filename);
                        projectDoc.Name = Path.GetFileNameWithoutExtension(filename);

                        br.Close();
                    }
                    return projectDoc;
                }

                public byte[] SaveToMemory()
                {
                    // Same format as Save, written into memory; the bytes are copied out before
                    // the writer is closed.
                    MemoryStream ms = new MemoryStream();
                    BinaryWriter br = new BinaryWriter(ms);

                    SerializeOut(br);

                    byte[] data = new byte[ms.Length];
                    ms.Seek(0, SeekOrigin.Begin);
                    ms.Read(data, 0, data.Length);
                    br.Close();
            
                    return data;
                }

                //------------------------
                // GridEx Columns Methods
                //------------------------
                public void SaveGridExColumnsProperties(String guid, CPGridExColumnPropertiesCollection columns)
                {
                    // A null collection is ignored; otherwise any existing entry for the key is
                    // replaced.
                    if (columns != null)
                    {                        
                        if (this.gridExColumnsPropertiesDictionary.ContainsKey(guid))
                            this.gridExColumnsPropertiesDictionary[guid] = columns;
                        else
                            this.gridExColumnsPropertiesDictionary.Add(guid, columns);
                    }
                }
                public CPGridExColumnPropertiesCollection LoadGridExColumnsProperties(String guid)
                {
                    // A null or empty key gives null, and so does a key with no entry, because
                    // TryGetValue sets cols to its default when the key is missing.
                    if (String.IsNullOrEmpty(guid)) return null;
                    CPGridExColumnPropertiesCollection cols = new CPGridExColumnPropertiesCollection();
                    this.gridExColumnsPropertiesDictionary.TryGetValue(guid, out cols);
                    return cols;
                }
                public void RemoveGridExColumnsProperties(string guid)
                {
                    // Every key that contains the text before the first underscore of guid is
                    // removed, not just guid itself: "abc_2" removes "abc_1", "abc_2" and also
                    // "xabc_9". Matches are first copied into a separate dictionary so the source
                    // is not changed while the Where query enumerates it.
                    var filteredGridExcolumnsPropertiesDictionary = gridExColumnsPropertiesDictionary.Where(x => 
                        x.Key.Contains(guid.Split('_')[0])).ToDictionary(x => x.Key, x => x.Value);
                    foreach (var kvp in filteredGridExcolumnsPropertiesDictionary)
                    {
                        gridExColumnsPropertiesDictionary.Remove(kvp.Key);
                    }
                }

                
        #endregion

        #region Local Serializable Methods

                    /// <summary>
                    /// Must mirror SerializeOut field by field. Data whose base Version is below
                    /// 100 carries no format byte and is read as format 2, so grid layouts and
                    /// license data stay as they were. From 100 on, a format byte follows the base
                    /// data and each later block is read only when that byte is high enough.
                    /// </summary>
                    public override void SerializeIn(BinaryReader binStream)
                    {
                        base.SerializeIn(binStream);
                        byte version = 2;
                        if (this.Version >= 100) version = binStream.ReadByte();
                    
                        if (version >= 1)
                        {
                            Description = binStream.ReadString();
                            Author = binStream.ReadString();
                            JobSite = binStream.ReadString();
                            long dateTicks = binStream.ReadInt64();
                            Date = new DateTime(dateTicks);

                            this.Settings.SerializeIn(binStream);

                            if (version >= 2)
                            {
                                // DefaultDrawingGuid is restored from its string form;
                                // DefaultDrawingDoc itself is not, so it remains to be assigned.
                                this.DefaultDrawingGuid = new Guid(binStream.ReadString());
                            }

                            if (version >= 3)
                            {
                                // Cleared first so that loading into an object that already holds
                                // layouts replaces them instead of adding duplicate keys, which
                                // Add would reject.
                                this.gridExColumnsPropertiesDictionary.Clear();
                                int count = binStream.ReadInt32();
                                for (int i = 0; i < count; i++)
                                {
                                    string guid = binStream.ReadString();

                                    CPGridExColumnPropertiesCollection cols =
                                        new CPGridExColumnPropertiesCollection();
                                    cols.SerializeIn(binStream);

                                    this.gridExColumnsPropertiesDictionary.Add(guid, cols);
                                }
                            }

                            if (version >= 4)
                            {
                                tgLicenseHostnames.Clear();
                                tgLicenseDaysUntilDisabled.Clear();
                                tgLicenseDates.Clear();
                                int count = binStream.ReadInt32();
                                for (int i = 0; i < count; i++)
                                {
                                    tgLicenseHostnames.Add(binStream.ReadString());
                                    tgLicenseDaysUntilDisabled.Add(binStream.ReadInt32());
                                    // Format 4 stored no dates, so those hosts are stamped with
                                    // the load time and UpdateTgLicense counts days from that
                                    // moment.
                                    if (version >= 5)
                                    {
                                        tgLicenseDates.Add(new DateTime(binStream.ReadInt64()));
                                    }
                                    else
                                    {
                                        tgLicenseDates.Add(DateTime.Now);
                                    }
                                }
                            }
                        }
                    }

                    public override void SerializeOut(BinaryWriter binStream)
                    {
                        // Setting Version to 0x64 before base.SerializeOut makes SerializeIn see
                        // Version >= 100 and read the format byte written next; that byte is 5, so
                        // every block SerializeIn knows follows.
                        Version = 0x64;
                        base.SerializeOut(binStream);
                        binStream.Write((byte)5);
                        binStream.Write(Description);
                        binStream.Write(Author);
                        binStream.Write(JobSite);
                        binStream.Write(Date.Ticks);

                        this.Settings.SerializeOut(binStream);
                        binStream.Write(this.DefaultDrawingGuid.ToString());

                        // Count first, then each key with its collection, matching the version 3
                        // block of SerializeIn.
                        binStream.Write(this.gridExColumnsPropertiesDictionary.Count);
                        foreach (KeyValuePair<string, CPGridExColumnPropertiesCollection> kvp in gridExColumnsPropertiesDictionary)
                        {
                            binStream.Write(kvp.Key);
                            kvp.Value.SerializeOut(binStream);
                        }

                        // Each host writes name, count and date ticks in that order, the version 5
                        // layout SerializeIn expects.
                        binStream.Write(tgLicenseHostnames.Count);
                        for (int i = 0; i < tgLicenseHostnames.Count; i++)
                        {
                            binStream.Write(tgLicenseHostnames[i]);
                            binStream.Write(tgLicenseDaysUntilDisabled[i]);
                            binStream.Write(tgLicenseDates[i].Ticks);
                        }
                    }
        #endregion
    }
}

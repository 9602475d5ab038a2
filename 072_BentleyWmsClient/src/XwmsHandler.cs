/*
 * Loads an XWMS map definition file into a MapSpecification. LoadXwmsSpecification parses the XML,
 * and TraverseTopLevel hands each BENTLEYWMSFILE element to TraverseBentleyWMSFile. That method
 * flattens the element's children into one Hashtable keyed by upper-cased element names, with
 * section names as prefixes. ExtractMapDefinition then reads those keys, checks the file version,
 * gets a Server through ExtractServerDefinition and fills in the map. Any exception along the way
 * becomes a warning message box and a null result.
 */
using System;
using System.Xml;
using System.Collections;
using Bentley.MicroStation;
using Bentley.MicroStation.WinForms;
using Bentley.Geometry;

namespace Bentley.WmsClient
    {
    internal class XwmsHandler
        {
       
        /// <summary>
        /// Adds each child of node to ht under childName plus the child's upper-cased name, so a
        /// VERSION child of a REQUEST section is stored as MAPREQUESTVERSION. Hashtable.Add throws
        /// on a duplicate key, so a repeated child element aborts the whole load.
        /// </summary>
        private static void TraverseChildData(String childName, XmlNode node, Hashtable ht)
            {
            XmlNode cn = node.FirstChild;

            if (null != cn)
                do
                    {
                    // Upper-casing makes element names match regardless of case, so Version and
                    // version both become VERSION.
                    String cnName = cn.Name.ToUpper();
                    ht.Add (childName + cnName, XmlHelper.ValueFromChild(cn));
                    cn = cn.NextSibling;
                    }
                while (null != cn);
            }

        /// <summary>
        /// The VERSION test stands outside the else-if chain below. A VERSION element is therefore
        /// stored twice: once as XWMSVERSION here and once as VERSION by the final else.
        /// </summary>
        private static void TraverseBentleyWMSFile(XmlNode node, Hashtable ht, ArrayList editActions)
            {
            XmlNode child = node.FirstChild;
            if (null != child)
                do
                    {
                    String childName = child.Name.ToUpper();
                    if (childName.Equals("VERSION"))
                        {
                        ht.Add ("XWMSVERSION", XmlHelper.ValueFromChild(child));
                        }
                    if (childName.Equals ("REQUEST"))
                        {
                        // The marker value only records that the REQUEST section exists, which
                        // ExtractMapDefinition checks before anything else. Its children are
                        // stored with the MAPREQUEST prefix.
                        ht.Add (childName, "__MARKER");
                        TraverseChildData("MAPREQUEST", child, ht);
                        }
                    else if (childName.Equals("CAPABILITIESREQUEST"))
                        {
                        // This section keeps its own name as the prefix, which produces the
                        // CAPABILITIESREQUESTURL and CAPABILITIESREQUESTVERSION keys read by
                        // ExtractServerDefinition.
                        ht.Add(childName, "__MARKER");
                        TraverseChildData("CAPABILITIESREQUEST", child, ht);
                        }
                    else if (childName.Equals("MAPEXTENT"))
                        {
                        TraverseChildData("MAPEXTENT", child, ht);
                        }
                    else if (childName.Equals("SERVICE"))
                        {
                        TraverseChildData("SERVICE", child, ht);
                        }
                    else if (childName.Equals("EDITORDATA"))
                        {
                        TraverseChildData("EDITORDATA", child, ht);
                        }
                    else
                        ht.Add (childName, XmlHelper.ValueFromChild(child));

                    
                    child = child.NextSibling;
                    }
                while (null != child);
            }       

        /// <summary>
        /// Called with the XmlDocument itself, so it scans the document's direct children and skips
        /// everything except BENTLEYWMSFILE elements.
        /// </summary>
        private static void TraverseTopLevel(XmlNode node, Hashtable ht, ArrayList editActions)
            {
            XmlNode child = node.FirstChild;
            if (null != child)
                do
                    {
                    if (child.Name.ToUpper().Equals("BENTLEYWMSFILE"))
                        TraverseBentleyWMSFile(child, ht, editActions);
                    child = child.NextSibling;
                    }
                while (null != child);
            }
        
        /// <summary>
        /// Values from the capabilities request take precedence. For example, a top-level URL
        /// element plus a CAPABILITIESREQUEST URL child results in the capabilities URL being used.
        /// The version follows the same rule.
        /// </summary>
        private static Server ExtractServerDefinition(Hashtable ht, String filePath)
            {
            String url = (String) ht["URL"];
            String capsVersion = null;
            String cUrl = (String)ht["CAPABILITIESREQUESTURL"];
            if (null != cUrl)
                {
                url = cUrl;
                }
            String requestVersion = (String) ht["MAPREQUESTVERSION"];
            String cVersion = (String)ht["CAPABILITIESREQUESTVERSION"];
            if (null != cVersion)
                {
                requestVersion = cVersion;
                }

            ServerSet serverSet = ServerSet.AllServers;
            Server theServer = serverSet.GetServer (url, requestVersion);
            // When the lookup reports that the shared server set has changed, the set is written
            // back to its own path so the change persists.
            if (serverSet.Changed)
                ServerUtilities.SaveServerSet(serverSet, serverSet.Path);

            return theServer;
            }

        /// <summary>
        /// Convert.ToInt32 returns 0 for a null string and throws FormatException for text that is
        /// not a number.
        /// </summary>
        private static int GetInt32(String number)
            {
            return Convert.ToInt32(number);
            }

        /// <summary>
        /// Builds the map from the flattened keys. Any missing mandatory value or unsupported
        /// version throws InvalidWmsFileException, which LoadXwmsSpecification catches.
        /// </summary>
        private static MapSpecification ExtractMapDefinition(Hashtable ht, String path)
            {
            String request = (String)ht["REQUEST"];
            if (request == null)
                {
                throw new InvalidWmsFileException(WmsClientLocalization.GetLocalizedString("NoRequestSection"));
                }
            String fileVersion = (String)ht["XWMSVERSION"];

            if (fileVersion == null)
                {
                throw new InvalidWmsFileException(WmsClientLocalization.GetLocalizedString("XWMSBadVersionNumber"));
                }                        

            // Only versions 1.1, 1.2 and 1.3 are accepted. Any other value reaches the throw at
            // the end of the method.
            if (fileVersion.Equals ("1.1") || fileVersion.Equals ("1.2") || fileVersion.Equals ("1.3")) 
                {
                String url;
                String useRange = null;
                String rangeMethod = null;
                String useCSRange = null;
                String useMap = null;
                String useExplicitSRS = null;
                String maxWidth = null;
                String maxHeight = null;
                String requiresLogin = null;
                String transparentValue = null;
                String srs = null;

                Server srv = ExtractServerDefinition (ht, path);

                // Versions 1.1 and 1.2 are both recorded as 1.2. For 1.3 the map keeps whatever
                // XWmsFileVersion MapSpecification sets.
                MapSpecification map = new MapSpecification (srv, path);
                /* Keep the file version so we keep write the xwms in the right format */
                if (fileVersion.Equals("1.1") || fileVersion.Equals("1.2"))
                    map.XWmsFileVersion = "1.2";

                // These defaults apply unless the EDITORDATA values read below override them.
                map.RangeIsCalculated = true;
                map.LayersRangeMethod = LayersRangeMethodValues.NotUsed;
                                                
                // The map takes its version from the map request section, even when
                // ExtractServerDefinition used the capabilities version to pick the server.
                map.Version = (String)ht["MAPREQUESTVERSION"];
                url = (String)ht["URL"];
                if (url == null)
                    throw new InvalidWmsFileException(WmsClientLocalization.GetLocalizedString("noURL"));
                map.GetMapRequestURL = url;            
                srv.GetMapRequestURL = url ;
                transparentValue = (String)ht["MAPREQUESTTRANSPARENT"];
                // This comparison is case-sensitive: TRUE gives true, but true gives false. The
                // login and editor flags below are upper-cased before they are compared.
                if (null != transparentValue)
                    map.Transparent = transparentValue.Equals("TRUE");           
                map.LayersString = (String)ht["MAPREQUESTLAYERS"];
                map.StylesString = (String)ht["MAPREQUESTSTYLES"];
                map.Format = (String)ht["MAPREQUESTFORMAT"];
                srs = (String)ht["MAPREQUESTSRS"];

                // A missing SRS becomes an empty string before the bounding box is set and the GCS
                // lookup runs. Version 1.1 files take the box from MAPREQUESTBBOX, and later
                // versions from MAPEXTENTBBOX.
                if (null == srs)
                    srs = "";

                /* In WMS version 1.1 the bounding polygon is defined as BBOX */
                if (fileVersion.Equals("1.1"))
                   map.SetEnglishBoundingBox((String)ht["MAPREQUESTBBOX"]);                
                else
                   map.SetEnglishBoundingBox((String)ht["MAPEXTENTBBOX"]);

                map.SetSRS(BaseGCSWrapper.GetGCSWrapper(srs), false, true);

 
                // The maximum width and height are passed on as the raw strings from the file.
                maxWidth = (String)ht["SERVICEMAXWIDTH"];
                if (null != maxWidth)
                    map.MaxPixelsWidth = maxWidth;
                maxHeight = (String)ht["SERVICEMAXHEIGHT"];
                if (null != maxHeight)
                    map.MaxPixelsHeight = maxHeight;
                requiresLogin = (String)ht["SERVICELOGINREQUIRED"];
                if (null != requiresLogin)
                    {
                        requiresLogin = requiresLogin.ToUpper();
                        map.RequiresLogin = requiresLogin.Equals("TRUE");
                    }

                // Values other than MANUAL or CALCULATED, in any case, leave RangeIsCalculated at
                // its default of true.
                rangeMethod = (String)ht["EDITORDATARANGEMETHOD"];
                if (null != rangeMethod)
                    {
                    rangeMethod = rangeMethod.ToUpper();
                    if (rangeMethod.Equals("MANUAL"))
                        map.RangeIsCalculated = false;
                    else if (rangeMethod.Equals("CALCULATED"))
                        map.RangeIsCalculated = true;
                    }

                // An unrecognised value leaves the NotUsed default set above.
                useRange = (String)ht["EDITORDATALAYERRANGE"];
                if (null != useRange)
                    {
                    useRange = useRange.ToUpper();
                    if (useRange.Equals("NOTUSED"))
                        map.LayersRangeMethod = LayersRangeMethodValues.NotUsed;
                    if (useRange.Equals("INTERSECTION"))
                        map.LayersRangeMethod = LayersRangeMethodValues.Intersection;
                    if (useRange.Equals("UNION"))
                        map.LayersRangeMethod = LayersRangeMethodValues.Union;
                    }

                useCSRange = (String)ht["EDITORDATAUSEMODELCOORDSYSUSEFULRANGE"];
                if (null != useCSRange)
                    {
                    useCSRange = useCSRange.ToUpper();
                    map.UseModelCoordSysUsefulRange = useCSRange.Equals("TRUE");
                    }

                useMap = (String)ht["EDITORDATAUSEMAPCOORDSYSUSEFULRANGE"];
                if (null != useMap)
                    {
                    useMap = useMap.ToUpper();
                    map.UseMapCoordSysUsefulRange = useMap.Equals("TRUE");
                    }

                useExplicitSRS = (String)ht["EDITORDATAEXPLICITSRS"];
                if (null != useExplicitSRS)
                    {
                    useExplicitSRS = useExplicitSRS.ToUpper();
                    map.HaveExplicitSRS = useExplicitSRS.Equals("TRUE");
                    }

                // Clearing IsDirty after all the setters have run keeps a freshly loaded map from
                // counting as modified.
                map.IsDirty = false;

                return map;
                }

            throw new InvalidWmsFileException(WmsClientLocalization.GetLocalizedString("XWMSBadVersionNumber"));
            }

           
        /// <summary>
        /// Returns the loaded map, or null after showing a warning. Callers must check for null and
        /// receive no exception.
        /// </summary>
        internal static MapSpecification LoadXwmsSpecification(System.String path)
            {
            XmlDocument  docTopLevel = new XmlDocument();
            // With no resolver, external DTDs or entities referenced by the file are not fetched
            // while the file is parsed.
            docTopLevel.XmlResolver = null;
            Hashtable ht = null;
            MapSpecification map = null;
            String errorMessage = String.Empty;
            Exception localizedException = null;
            ArrayList editActions = null;

            using (docTopLevel as IDisposable)
                {
                try 
                    {                                       
                    ht = new Hashtable();
                    editActions = new ArrayList();

                    // Load throws if the file is missing or the XML is malformed. Like every other
                    // exception in this block, that is caught below.
                    docTopLevel.Load (path);
                    TraverseTopLevel (docTopLevel, ht, editActions);                    
                    map = ExtractMapDefinition(ht, path);                 
                    }
                catch (Exception e)
                    {                   
                    // Only the message is kept, and it is inserted into the localized
                    // UnableToLoadMap text.
                    localizedException = e;
                    errorMessage = localizedException.Message;
                    }
                }
            
            map = map;
            // A null map means some step failed. The warning box is shown with the MicroStation
            // window as its owner.
            if (null == map)
                {
                String localizedErrorMessage = string.Format 
                    (WmsClientLocalization.GetLocalizedString ("UnableToLoadMap"), errorMessage);
                System.Windows.Forms.MessageBox.Show (new MicroStationWin32(), localizedErrorMessage, WmsClientLocalization.GetLocalizedString("WMSMapDef"), 
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return null;
                }                
            return map;
            }
        }    
    }

/*
 * Keeps per-document application choices and a few other settings in one XML file under the user's
 * APPDATA folder. GetXmlDoc is the single way the file is loaded: it creates the folder, writes a
 * skeleton document when the file is missing, and retries other load failures. SaveSettings goes
 * through AppendXmlFile to add or remove a Document element keyed by its docLocation attribute,
 * and RetrieveSettings reads one back through ParseSettings. GetDebuggerInfo and GetCustomAppsInfo
 * read CLRApp/Debug attributes and Product elements from the same file. Every call that reads or
 * writes settings loads the file anew, so no document is kept between calls.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Text;

using System.Collections.Generic;
using System.Threading;
using Bentley.Logging;
using System.Diagnostics;

namespace Bentley
{
	/// <summary>
	/// Plain data holder for which application to start and how. It is filled either from a
	/// Document element through ParseSettings or from a Product element through GetCustomAppsInfo,
	/// and both use 9999 as the Priority when none can be read.
	/// </summary>
	public class ApplicationStartInfo
	{
		public 	string ApplicationKey;
		public  string DisplayName;
		public 	string  ExecutablePath;   
		public 	string  CommandLineArguments;
		public	string  Group;
		public  int Priority;
		public  DisplayLevel DisplayLevel;

		public ApplicationStartInfo(string applicationKey,
									string displayName,
									string executablePath,
									string commandLineArguments,
									string group,
									int priority,
									DisplayLevel displayLevel)
		{
			this.ApplicationKey = applicationKey;
			this.DisplayName = displayName;
			this.ExecutablePath = executablePath;
			this.CommandLineArguments = commandLineArguments;
			this.Group = group;
			this.Priority = priority;
			this.DisplayLevel = displayLevel;
		}

	}

	/// <summary>
	/// GetDebuggerInfo builds one only when the run attribute is exactly "TRUE", so Run is true on
	/// every instance it returns.
	/// </summary>
	public class DebuggerInfo
	{
		public bool     Run;
		public string     StartDebugger;    
		public string   Argument;
 
		public DebuggerInfo(bool run, string startdebugger, string argument)
			{
				this.Run = run;
				this.StartDebugger = startdebugger;
				this.Argument = argument;
		}

	}


	public class SettingFileService
	{
		const int maxsize = 30000;
		/// <summary>
		/// The leading and trailing backslashes let this sit directly between APPDATA and a file
		/// name; with APPDATA set to C:\Data, FilePath is
		/// C:\Data\Bentley\OpenDocuments\OpenDocumentsConfig.xml.
		/// </summary>
		public const string SettingDir = "\\Bentley\\OpenDocuments\\";
		private const string XmlFileName = "OpenDocumentsConfig.xml";
		private const string LogFileName = "OpenDocuments.log.xml";
		private string xmlFile;
		private string settingDir;        
		ILogger logger;

		public SettingFileService()
		{
			// settingDir is taken from FilePath, so GetXmlDoc creates exactly the folder that
			// holds the XML file. Both paths are fixed for the life of this instance.
			this.settingDir = Path.GetDirectoryName(FilePath);
			this.xmlFile = FilePath;
			this.logger = LoggerFactory.createLogger("Bentley.SettingFileService");

		}      

		public static string FilePath
		{
			get {
				return Environment.GetEnvironmentVariable("APPDATA") + SettingDir + XmlFileName;
			}
		}

		/// <summary>
		/// Same folder as FilePath, with a different file name.
		/// </summary>
		public static string LogFilePath
		{
			get {
				return Environment.GetEnvironmentVariable("APPDATA") + SettingDir + LogFileName;
			}

		}

		//Create the XML file
		public XmlDocument GetXmlDoc()
		{
			try 
			{
				// The folder must exist before loading, because the missing-file branch below
				// writes the new file into it. A failure is rethrown with the original exception
				// kept as the inner exception.
				if( !Directory.Exists( this.settingDir ) )
				{
					Directory.CreateDirectory(this.settingDir);
				}
				
			}
			catch(Exception e)
			{
				throw new Exception("Can't create working directory: " + e.Message, e);
			}

			XmlDocument doc = new XmlDocument();

			bool bSucceeded = false;

			// Loops until the file loads. Only a missing file, a parse error or denied access ends
			// the loop another way. Any other failure, such as the file being locked by another process,
			// retries every 10 ms and pumps the Windows message queue so the UI stays responsive
			// while waiting.
			while(!bSucceeded)
			{
				try
				{
					doc.Load(xmlFile);
					bSucceeded = true;
				}

				catch(FileNotFoundException)
				{
					// Create a writer and open the file
					XmlTextWriter writer = new XmlTextWriter(xmlFile, System.Text.Encoding.UTF8);
					
					//Setting Formatting
					writer.Formatting = Formatting.Indented;

					//Writing document
					writer.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
					// The skeleton has an OpenDocumentsConfig root, a Version element with major=1
					// and minor=1, and an empty Documents element. AppendXmlFile and ParseSettings
					// both take the first Documents element, so a newly created file always
					// satisfies them.
					writer.WriteStartElement("OpenDocumentsConfig");
					writer.WriteStartElement("Version");
					writer.WriteAttributeString("major", "1");
					writer.WriteAttributeString("minor", "1");
					writer.WriteEndElement();
					writer.WriteStartElement("Documents");
					writer.WriteEndElement();					

					writer.WriteEndElement();

					//Write the XML to file and close the writer
					writer.Close();	
					// Reloads the file just written so doc holds the skeleton. An exception here
					// escapes the catch block and is not retried by the loop.
					doc.Load(xmlFile);
					bSucceeded = true;
				}
				catch (System.Xml.XmlException)
				{	
					// A parse error is reported and thrown rather than handled like a missing
					// file, so a malformed file is left in place and is not replaced by the
					// skeleton.
					MessageBox.Show("Xml parse error in no-nag setting");
					throw new Exception("Xml parse error in no-nag setting");
				}
				catch (UnauthorizedAccessException)
				{
					// Rethrown so that a file the process can never open ends the loop instead of
					// being retried forever.
					throw;
				}
				catch (System.Exception )
				{
					Thread.Sleep(10);
					System.Windows.Forms.Application.DoEvents();
				}

			}

			return doc;
        
		}		

		/// <summary>
		/// Adds or removes the Document entry for filename, depending on saveSettings. Found and
		/// false removes the first matching entry and saves. Found and true returns without
		/// changes. Not found and false returns. Not found and true appends a new entry and saves.
		/// Because an existing entry is never updated, changing it takes a call with false and then
		/// a call with true.
		/// </summary>
		private void AppendXmlFile( string filename , ApplicationStartInfo applStartInfo,  bool saveSettings)
		{

			XmlDocument doc = GetXmlDoc();

			XmlNodeList docNodes = doc.GetElementsByTagName(  "Documents" );
			XmlNodeList currDocNodes = docNodes[0].ChildNodes;
			XmlNode foundDocElement = null;
			if( currDocNodes != null && currDocNodes.Count > 0 )
			{
				IEnumerator nodeEnum = currDocNodes.GetEnumerator();
				while( nodeEnum.MoveNext() )
				{
					XmlNode node = (XmlNode)nodeEnum.Current;
					// The comparison is an exact, case-sensitive string match, so C:\A.dgn and
					// c:\a.dgn are kept as separate entries.
					if (filename == node.Attributes["docLocation"].Value)
					{
						foundDocElement = node;
						break;
					}
				}

				// If the document has been found and settins are set to be cleared.
				// Clear the corresponding document node.
				if (foundDocElement != null && saveSettings == false)
				{
					XmlNode rootDocsNode = docNodes[0];
					rootDocsNode.RemoveChild(foundDocElement);


					try
					{
						// Saving retries every 10 ms while the file is busy, for the same reason as the
						// load loop in GetXmlDoc.
						bool bSucceeded = false;
						while(!bSucceeded)
						{
							try
							{
								doc.Save(this.xmlFile);
								bSucceeded = true;
							}
							catch(UnauthorizedAccessException)
							{
								throw;
							}
							catch(System.Exception )
							{
								Thread.Sleep(10);
								System.Windows.Forms.Application.DoEvents();
							}
						}
					}

					finally{
						if (doc != null)
							doc = null;
					}


					return;
				}

				if (foundDocElement != null)
				{
					if (saveSettings == true)
					{
						return;
					}
				}
			}

			if (foundDocElement == null && saveSettings == false)
			{
				return ; // no need to save
			}

			// Build new XML node if the document is not in the list and settings are marked to saved.
			// Write document name, location and selected executable file, command line to the based on the 
			// settings target flag and write to either represent document only, static list or both.
			// Static list includes always all executables
			// Document only all exes from the static list and executables applicable for
			// this document only.
           
			XmlElement documentElement = doc.CreateElement("Document");
			// The new element goes at the end of Documents. Priority and DisplayLevel are not
			// written, so a later RetrieveSettings for this entry gets priority 9999 and
			// NODISPLAY.
			XmlNode rootDocsNode1 = docNodes[0];
			rootDocsNode1.AppendChild(documentElement);
			documentElement.SetAttribute("docLocation", filename);
			documentElement.SetAttribute("applicationKey", applStartInfo.ApplicationKey);
			documentElement.SetAttribute("displayName", applStartInfo.DisplayName);

            
			documentElement.SetAttribute("executablePath", applStartInfo.ExecutablePath);
			documentElement.SetAttribute("commandLineArguments", applStartInfo.CommandLineArguments);
			documentElement.SetAttribute("group", applStartInfo.Group);

			try
			{
				bool bSucceeded = false;
				while(!bSucceeded)
				{
					try
					{
						doc.Save(this.xmlFile);
						bSucceeded = true;
					}
					catch(UnauthorizedAccessException)
					{
						throw;
					}
					catch(System.Exception )
					{
						Thread.Sleep(10);
						System.Windows.Forms.Application.DoEvents();
					}
				}
			}

			finally{
				if (doc != null)
					doc = null;
			}
		}

		/// <summary>
		/// Returns null when no Document element matches bsrDocumentLocation or the file cannot be
		/// read. Otherwise it copies the parsed values into a new ApplicationStartInfo.
		/// </summary>
		public ApplicationStartInfo RetrieveSettings(
										string bsrDocumentLocation,
										string settingpath 
										)
		{

		
			string    applicationKey;
			string    displayName;
			string    commandLine;
			string    commandLineArguments;
			string    group;
			string    executablePath;
			int       priority;
			DisplayLevel displayLevel;

			ApplicationStartInfo applstinfo = null;

			if (false == ParseSettings(settingpath,
				bsrDocumentLocation,
				out applicationKey,
				out displayName,
				out commandLine, 
				out commandLineArguments, 
				out group,
				out executablePath,
				out priority,
				out displayLevel))
				return (null);

			applstinfo = new ApplicationStartInfo(applicationKey, displayName, executablePath, commandLineArguments, 
				group, priority, displayLevel);

			return(applstinfo);
				
		}

		/// <summary>
		/// The out values start as empty strings, 9999 and NODISPLAY. It returns true on the first
		/// Document whose docLocation matches, filling in only the attributes that are present.
		/// displayLevel is never read from the file, and commandLine and executablePath both come
		/// from the executablePath attribute.
		/// </summary>
		bool ParseSettings(
			string settingfilepath, 
			string docLocation,
			out string applicationKey,
			out string displayName,
			out string commandLine, 
			out string commandLineArguments, 
			out string group,
			out string executablePath,
			out int priority, 
			out DisplayLevel displayLevel)
		{
			applicationKey = "";
			displayName = "";
			commandLine = "";
			commandLineArguments = "";
			group = "";
			executablePath = "";
			priority = 9999;
			displayLevel = DisplayLevel.NODISPLAY;
			XmlDocument doc = GetXmlDoc();

			XmlNodeList ndList = null;
			try
			{
				ndList = doc.GetElementsByTagName("Documents");
			}
			catch(Exception ex)
			{
				this.logger.error("Error in loading the setting file: " + ex.Message);
				return false;
			}
			XmlNodeList docNodes = null;

			try
			{
				docNodes = ndList[0].ChildNodes;
			}
			catch(Exception ex)
			{
				this.logger.error("Error in reading the setting file: " + ex.Message);
				return false;
			}

			// An empty Documents element returns false without logging anything.
			if (docNodes == null || docNodes.Count < 1)
				return false;
			try
			{
				IEnumerator nodeEnum = docNodes.GetEnumerator();
				while(nodeEnum.MoveNext() )
				{
					// The value is reset for each node. Because the method returns on the first
					// match, only the matching node's priority counts.
					priority = 9999;
					XmlNode node = (XmlNode)nodeEnum.Current;
					if (docLocation == node.Attributes["docLocation"].Value)
					{
						if (node.Attributes["applicationKey"] != null)
							applicationKey = node.Attributes["applicationKey"].Value;
						if (node.Attributes["displayName"] != null)
							displayName = node.Attributes["displayName"].Value;
						if (node.Attributes["executablePath"] != null)
							commandLine = node.Attributes["executablePath"].Value;
						if (node.Attributes["commandLineArguments"] != null)
							commandLineArguments = node.Attributes["commandLineArguments"].Value;
						if (node.Attributes["group"] != null)
							group = node.Attributes["group"].Value;
						if (node.Attributes["executablePath"] != null)
							executablePath = node.Attributes["executablePath"].Value;
						if (node.Attributes["priority"] != null)
						{
							try
							{
								// A value that is not a number, such as "high", or one too large
								// for Int32, such as "99999999999", falls back to 9999.
								priority = System.Int32.Parse(node.Attributes["priority"].Value);
							}
							catch
							{
								priority = 9999;
							}
						}
						return true;
					}
				}
			}
			catch(Exception ex)
			{
				// If an exception is thrown while reading a node, the out values may already be
				// partly filled. RetrieveSettings ignores them because the result is false.
				logger.error("Error in reading the setting file: " + ex.Message);
			}
            
			return false;
		}

		/// <summary>
		/// Any failure, including denied access, is rethrown as one exception that names the file
		/// path and keeps the original as the inner exception.
		/// </summary>
		public void SaveSettings( string filename, ApplicationStartInfo appSelectInfo, bool saveSettings)
		{
			try
			{
				AppendXmlFile( filename , appSelectInfo , saveSettings);                  
			}
			catch( Exception ex )
			{
				throw new Exception("Can not write to file: " + XMLFilepath + "\nReason:  " + ex.Message, ex );
			}
		}

		#region Utility

		public string XMLFilepath
		{
			get
			{
				return this.xmlFile;
			}
		}

		#endregion

		/// <summary>
		/// Reads the first Debug element under the first CLRApp element. The run check is
		/// case-sensitive, so "true" gives null. Each GetXmlInfo call reloads the file, so a
		/// positive result costs three loads. startDebugger and argument are null when their
		/// attributes are missing.
		/// </summary>
		public DebuggerInfo GetDebuggerInfo()
		{
            
			string nodeName ="CLRApp";
			string childnodeName = "Debug";
			string attributeName = "run";
			string strRun = GetXmlInfo(nodeName, childnodeName, attributeName);

			if ("TRUE" != strRun)
				return null;

			bool run = true;                

			string startdebugger = GetXmlInfo(nodeName, childnodeName, "startDebugger");

			string argument = GetXmlInfo(nodeName, childnodeName, "argument");            

			return new DebuggerInfo(run, startdebugger, argument);
		}

		// Get the setting from an element.attribute
		private string GetXmlInfo(string nodeName, string childnodeName, string attributeName)
		{
			XmlDocument doc = GetXmlDoc();
			try
			{
				// GetElementsByTagName searches all descendants in document order. Its indexer
				// returns null when nothing matches, so a missing element gives null here rather
				// than an exception.
				XmlElement productNode = ((XmlElement)(doc.GetElementsByTagName(nodeName)[0]));

				if (productNode != null)
				{
					XmlElement debugNode = ((XmlElement)(productNode.GetElementsByTagName(childnodeName)[0]));
                    
					if (debugNode != null)
					{
						if (debugNode.Attributes[attributeName] != null)
							return debugNode.Attributes[attributeName].Value;
					}
				}
			}
			catch (Exception ex)
			{
				logger.error(ex.Message);
			}

			return null;
        
		}

		/// <summary>
		/// Builds one ApplicationStartInfo for each Product element anywhere in the file, in
		/// document order. It returns an empty list when there are none, and null when any
		/// exception occurs, which discards any entries already built.
		/// </summary>
		public List<ApplicationStartInfo> GetCustomAppsInfo(Action action)
		{
			// These locals live outside the loop and are reset for each Product, so a missing
			// attribute gives an empty string. applicationKey and
			// displayLevel are never read from the file.
			string applicationKey ="";
			string displayName = "";
			string commandLine = "";
			string commandLineArguments = "";
			string group = "";
			string executablePath = "";            
			DisplayLevel displayLevel = DisplayLevel.NODISPLAY;

			List<ApplicationStartInfo> appInfoList = new List<ApplicationStartInfo>();

			XmlDocument doc = GetXmlDoc();
           
			try
			{
				XmlNodeList ndList = doc.GetElementsByTagName("Product");
				IEnumerator prodEnum = ndList.GetEnumerator();
				XmlNode ndApplKey = null;
				ApplicationStartInfo info = null;
				while(prodEnum.MoveNext() )
				{
					ndApplKey = (XmlNode)prodEnum.Current;

					// Priority is reset to 9999 for each Product. commandLineArguments is not
					// reset, but it is always overwritten below before it is used.
					int priority = 9999;
					displayName = "";
					commandLine = "";
					group = "";
					executablePath = "";
					if (ndApplKey.Attributes["displayName"] != null)
						displayName = ndApplKey.Attributes["displayName"].Value;

					if (ndApplKey.Attributes["commandLine"] != null)
						commandLine = ndApplKey.Attributes["commandLine"].Value;

					if (ndApplKey.Attributes["group"] != null)
						group = ndApplKey.Attributes["group"].Value;

					if (ndApplKey.Attributes["executablePath"] != null)
						executablePath  = ndApplKey.Attributes["executablePath"].Value;

					if (ndApplKey.Attributes["priority"] != null)
					{
						try
						{
							priority = System.Int32.Parse(ndApplKey.Attributes["priority"].Value);
						}
						catch
						{
							priority = 9999;
						}
					}
                    
					// Product elements store a commandLine attribute, and the arguments are built
					// from it together with group and action. Document elements, by contrast,
					// store commandLineArguments directly.
					commandLineArguments = RegistryService.BuildCustomCommandLineArguments(group, action, commandLine);
					info = new ApplicationStartInfo(applicationKey, displayName, executablePath, commandLineArguments, group, priority, displayLevel);

					appInfoList.Add(info);
				}
                
				return appInfoList;

			}
			catch(Exception ex)
			{
				// After an error is logged the method returns null, so callers must handle both a
				// null result and an empty list.
				logger.error(ex.Message);
			}
            
			return null;
		}
	}
}

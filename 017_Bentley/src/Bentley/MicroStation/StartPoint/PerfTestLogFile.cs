/*
 * Records the timing of download and upload performance test runs in an XML log file on disk.
 * Initialize asks MSSession whether each kind of test is running and, if either is, loads the log
 * or creates its folder and a stub document. Each method that loads, creates or records returns
 * false when its test flag is off. A run goes Start, then any number of AddTimeStamp calls, then
 * Stop, all keyed by the same filename against one current element per kind. Each step writes
 * attributes on that element and saves the whole document to FullFilename. All state is static and
 * shared, so one download run and one upload run can be tracked at a time.
 */
using System;
using System.Xml;
using System.IO;
using Bentley.MicroStation;
using Bentley.General.Switchboard;

namespace Bentley.MicroStation.StartPoint
{
    public class PerfTestLogFile
    {
        /// <summary>
        /// Null until Directory is first read, which then fills it with the local user application
        /// data path; a value set earlier is kept instead.
        /// </summary>
        private static string m_directory;
        /// <summary>
        /// Null until BaseFilename is first read, which then fills it with the default log name.
        /// </summary>
        private static string m_baseFilename;
        private static string m_fullFilename;
        /// <summary>
        /// Set only by Initialize; it stays false otherwise, so every download method returns false
        /// until Initialize has run.
        /// </summary>
        private static bool m_bRunningDownloadTest = false;
        private static bool m_bRunningUploadTest = false;
        /// <summary>
        /// Shared DOM. Each LoadExistingFile call replaces it with a fresh document, and it is set
        /// to null when creating the folder or the stub fails.
        /// </summary>
        private static XmlDocument m_XmlDom;
        /// <summary>
        /// Element of the download run in progress. Each StartDownloadTest replaces it, so later
        /// stamps and Stop go only to the newest run.
        /// </summary>
        private static XmlElement m_currentDownloadElement;
        private static XmlElement m_currentUploadElement;

        #region external accessors
        public static string Directory
        {
            get
            {
                if (m_directory == null)
                {
                    m_directory = StandardFileLocations.LocalUserApplicationDataPath;
                }
                return m_directory;
            }
            set
            {
                m_directory = value;
            }
        }

        public static string BaseFilename
        {
            get
            {
                if (m_baseFilename == null)
                {
                    m_baseFilename = "StartPointPerformanceTest.xml";
                }
                return m_baseFilename;
            }
            set
            {
                m_baseFilename = value;
            }
        }

        /// <summary>
        /// Built again on every read, so setting Directory or BaseFilename later changes where
        /// later saves go. For example, Directory "C:\Data" with the default name gives
        /// "C:\Data\StartPointPerformanceTest.xml".
        /// </summary>
        public static string FullFilename
        {
            get
            {
                return Path.Combine(Directory, BaseFilename);
            }
        }

        /// <summary>
        /// Null before any load, and after a failed folder or stub creation.
        /// </summary>
        public static XmlDocument XmlDocument
        {
            get
            {
                if (m_XmlDom == null) return null;
                return m_XmlDom;
            }
        }

        public static XmlElement CurrentDownloadElement
        {
            get
            {
                if (m_currentDownloadElement == null) return null;
                return m_currentDownloadElement;
            }
        }

        public static XmlElement CurrentUploadElement
        {
            get
            {
                if (m_currentUploadElement == null) return null;
                return m_currentUploadElement;
            }
        }
        #endregion

        #region methods
        /// <summary>
        /// Must run before any other method, because the test flags it sets gate all of them.
        /// </summary>
        public static void Initialize()
        {
            m_bRunningDownloadTest = MSSession.RunningDownloadPerformanceTest();
            m_bRunningUploadTest = MSSession.RunningUploadPerformanceTest();

            if (m_bRunningDownloadTest || m_bRunningUploadTest)
            {
                LoadExistingFile();
            }

            return;
        }

        /// <summary>
        /// If the file exists it is parsed into a new DOM: a parse error is rethrown as a general
        /// Exception with a localized message, and any other read error is logged and gives false.
        /// If the file is missing, the folder and a stub are created instead.
        /// </summary>
        public static bool LoadExistingFile()
        {
            Exception Ex = null;
            XmlException Ex2 = null;
            bool bSuccess = false;

            if (!m_bRunningDownloadTest && !m_bRunningUploadTest)
                return false;

            // Created before either branch, because CreateStubFile writes into this same DOM.
            m_XmlDom = new XmlDocument();

            if (File.Exists(FullFilename))
            {
                // try to load it into the DOM obj
                try
                {
                    m_XmlDom.Load(FullFilename);
                    bSuccess = true;
                }
                catch (XmlException ex)
                {
                    Ex2 = ex;
                    // The localized format receives the file path and then the parser message.
                    throw new Exception(String.Format(Utilities.GetLocalizedString("Error_XMLParse"),FullFilename,Ex2.Message));
                }
                catch (Exception ex)
                {
                    Ex = ex;
                    // The DOM stays empty here, so a later Start call finds no tests node and
                    // returns false.
                    Log.DisplayMessage("PerformanceTest file is not available: " + Ex.Message);
                    bSuccess = false;
                }
            }
            else
            {
                Log.DisplayMessage("PerformanceTest file does not exist yet, creating ...");
                if (!CreateTargetDirectoryIfNeeded())
                {
                    // With the DOM null, a later Start call throws inside its try, which its
                    // general catch logs before returning false.
                    m_XmlDom = null;
                    return false;
                }

                if (!CreateStubFile())
                {
                    m_XmlDom = null;
                    return false;
                }
                bSuccess = true;
            }
            return bSuccess;
        }

        /// <summary>
        /// The folder comes from FullFilename rather than from Directory, so a BaseFilename that
        /// holds a subfolder also gets that subfolder created.
        /// </summary>
        public static bool CreateTargetDirectoryIfNeeded()
        {
            string TargetDirectory = null;
            Exception Ex = null;

            if (!m_bRunningDownloadTest && !m_bRunningUploadTest)
                return false;

            try
            {
                TargetDirectory = Path.GetDirectoryName(FullFilename);
                if (!System.IO.Directory.Exists(TargetDirectory))
                {
                    System.IO.Directory.CreateDirectory(TargetDirectory);
                }
                return true;
            }
            catch (Exception ex)
            {
                Ex = ex;
                Log.DisplayMessage("Can't create working directory: " + Ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Needs m_XmlDom to be non-null, which LoadExistingFile arranges before calling here.
        /// </summary>
        public static bool CreateStubFile()
        {
            Exception Ex = null;

            if (!m_bRunningDownloadTest && !m_bRunningUploadTest)
                return false;

            try
            {
                // The declaration is created before LoadXml but attached only after it, because
                // LoadXml replaces the document's whole content.
                XmlDeclaration XmlDecl = m_XmlDom.CreateXmlDeclaration("1.0", "utf-8", null);

                string stube =
                   "<PerformanceTests>" +
                        "<DownloadTests></DownloadTests>" +
                        "<UploadTests></UploadTests>" +
                    "</PerformanceTests>";

                m_XmlDom.LoadXml(stube);

                // Placed ahead of the root, so the saved file begins with the utf-8 declaration.
                m_XmlDom.InsertBefore(XmlDecl, m_XmlDom.DocumentElement);
                // save it to disk
                m_XmlDom.Save(FullFilename);
            }
            catch (Exception ex)
            {
                Ex = ex;
                Log.DisplayMessage("Error creating stub of Performance Log file: " + Ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Appends a new DownloadTest element under DownloadTests, stamps the date and start time,
        /// and saves at once, so the start is on disk before the timed work begins. It returns
        /// false if the log has no DownloadTests node.
        /// </summary>
        public static bool StartDownloadTest(string filename)
        {
            XmlElement PerfTestsElement = null;
            Exception Ex = null;
            XmlException Ex2 = null;

            if (!m_bRunningDownloadTest)
                return false;

            try
            {
                PerfTestsElement = (XmlElement)m_XmlDom.SelectSingleNode("/PerformanceTests/DownloadTests");

                if (PerfTestsElement == null)
                {
                    return false;
                }

                m_currentDownloadElement = m_XmlDom.CreateElement("DownloadTest");
                PerfTestsElement.AppendChild(m_currentDownloadElement);
                m_currentDownloadElement.SetAttribute("filename", filename);
                m_currentDownloadElement.SetAttribute("date", DateTime.Now.ToString("yyyy-MM-dd"));
                // Time of day to hundredths of a second, for example "14:05:09.37".
                // StopDownloadTest later parses this text back.
                m_currentDownloadElement.SetAttribute("start", DateTime.Now.ToString("HH:mm:ss.ff"));

                m_XmlDom.Save(FullFilename);
            }
            catch (XmlException ex)
            {
                Ex2 = ex;
                throw new Exception(String.Format(Utilities.GetLocalizedString("Error_XMLParse"), FullFilename, Ex2.Message));
            }
            catch (Exception ex)
            {
                Ex = ex;
                Log.DisplayMessage("PerformanceTest Exception: " + Ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets an attribute named by the caller to the current time on the current download
        /// element, then saves. A repeated name overwrites the earlier stamp, and passing "start"
        /// would change the interval that Stop computes.
        /// </summary>
        public static bool AddDownloadTimeStamp(string filename, string attributeName)
        {
            Exception Ex = null;
            XmlException Ex2 = null;

            if (!m_bRunningDownloadTest)
                return false;

            try
            {
                if (m_currentDownloadElement == null) return false;
                // The case-sensitive comparison must match the name given to StartDownloadTest,
                // otherwise nothing is stamped. The attribute always exists because Start sets it.
                if (String.Compare(filename, m_currentDownloadElement.Attributes.GetNamedItem("filename").Value) != 0) return false;
                m_currentDownloadElement.SetAttribute(attributeName, DateTime.Now.ToString("HH:mm:ss.ff"));
                m_XmlDom.Save(FullFilename);
                return true;
            }
            catch (XmlException ex)
            {
                Ex2 = ex;
                throw new Exception(String.Format(Utilities.GetLocalizedString("Error_XMLParse"), FullFilename, Ex2.Message));
            }
            catch (Exception ex)
            {
                Ex = ex;
                Log.DisplayMessage("PerformanceTest Exception: " + Ex.Message);
                return false;
            }
        }

        /// <summary>
        /// These checks run outside the try, so a call with no current run or with a different
        /// filename returns false without touching the DOM.
        /// </summary>
        public static bool StopDownloadTest(string filename)
        {
            Exception Ex = null;
            XmlException Ex2 = null;

            if (!m_bRunningDownloadTest)
                return false;

            if (m_currentDownloadElement == null) return false;
            if (String.Compare(filename, m_currentDownloadElement.Attributes.GetNamedItem("filename").Value) != 0) return false;

            try
            {
                DateTime StartTime, StopTime;

                StopTime = DateTime.Now;
                m_currentDownloadElement.SetAttribute("stop", StopTime.ToString("HH:mm:ss.ff"));

                // compute the time interval
                StartTime = Convert.ToDateTime(m_currentDownloadElement.Attributes.GetNamedItem("start").Value);
                // Start was stored as time-of-day text, so Convert.ToDateTime parses it onto the
                // current date. Stop keeps full precision while start is cut to hundredths.
                TimeSpan TheInterval = StopTime - StartTime;
                Double TotalSeconds = TheInterval.TotalSeconds;
                Double TotalSeconds2 = TotalSeconds;
                // For example, start "10:00:00.25" and stop at 10:00:03.50 give 3.25 and "3.25".
                // The format adds no leading zero, so 0.5 seconds is written as ".50".
                m_currentDownloadElement.SetAttribute("interval", TotalSeconds2.ToString("####.00"));

                m_XmlDom.Save(FullFilename);
            }
            catch (XmlException ex)
            {
                Ex2 = ex;
                throw new Exception(String.Format(Utilities.GetLocalizedString("Error_XMLParse"), FullFilename, Ex2.Message));
            }
            catch (Exception ex)
            {
                Ex = ex;
                Log.DisplayMessage("PerformanceTest Exception: " + Ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Works like StartDownloadTest but appends an UploadTest element under UploadTests and
        /// sets the current upload element.
        /// </summary>
        public static bool StartUploadTest(string filename)
        {
            XmlElement PerfTestsElement = null;
            Exception Ex = null;
            XmlException Ex2 = null;

            if (!m_bRunningUploadTest)
                return false;

            try
            {
                PerfTestsElement = (XmlElement)m_XmlDom.SelectSingleNode("/PerformanceTests/UploadTests");

                if (PerfTestsElement == null)
                {
                    return false;
                }

                m_currentUploadElement = m_XmlDom.CreateElement("UploadTest");
                PerfTestsElement.AppendChild(m_currentUploadElement);
                m_currentUploadElement.SetAttribute("filename", filename);
                m_currentUploadElement.SetAttribute("date", DateTime.Now.ToString("yyyy-MM-dd"));
                m_currentUploadElement.SetAttribute("start", DateTime.Now.ToString("HH:mm:ss.ff"));
                m_XmlDom.Save(FullFilename);
            }
            catch (XmlException ex)
            {
                Ex2 = ex;
                throw new Exception(String.Format(Utilities.GetLocalizedString("Error_XMLParse"), FullFilename, Ex2.Message));
            }
            catch (Exception ex)
            {
                Ex = ex;
                Log.DisplayMessage("PerformanceTest Exception: " + Ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// StopUploadTest reads the "beforeDialog" and "afterDialog" attributes, so both must be
        /// stamped through this method before Stop is called.
        /// </summary>
        public static bool AddUploadTimeStamp(string filename, string attributeName)
        {
            Exception Ex = null;
            XmlException Ex2 = null;

            if (!m_bRunningUploadTest)
                return false;

            try
            {
                if (m_currentUploadElement == null) return false;
                if (String.Compare(filename, m_currentUploadElement.Attributes.GetNamedItem("filename").Value) != 0) return false;
                m_currentUploadElement.SetAttribute(attributeName, DateTime.Now.ToString("HH:mm:ss.ff"));
                m_XmlDom.Save(FullFilename);
                return true;
            }
            catch (XmlException ex)
            {
                Ex2 = ex;
                throw new Exception(String.Format(Utilities.GetLocalizedString("Error_XMLParse"), FullFilename, Ex2.Message));
            }
            catch (Exception ex)
            {
                Ex = ex;
                Log.DisplayMessage("PerformanceTest Exception: " + Ex.Message);
                return false;
            }
        }

        /// <summary>
        /// The interval written is the whole run minus the time between the two dialog stamps. If
        /// either stamp is missing, reading its Value throws, and the general catch logs and
        /// returns false. The stop attribute is then set in memory but not saved.
        /// </summary>
        public static bool StopUploadTest(string filename)
        {
            Exception Ex = null;
            XmlException Ex2 = null;

            if (!m_bRunningUploadTest)
                return false;

            if (m_currentUploadElement == null) return false;
            if (String.Compare(filename, m_currentUploadElement.Attributes.GetNamedItem("filename").Value) != 0) return false;

            try
            {
                DateTime StartTime, BeforeDialogTime, AfterDialogTime, StopTime;

                StopTime = DateTime.Now;
                m_currentUploadElement.SetAttribute("stop", StopTime.ToString("HH:mm:ss.ff"));

                // compute the time spent in the save dialog
                BeforeDialogTime = Convert.ToDateTime(m_currentUploadElement.Attributes.GetNamedItem("beforeDialog").Value);
                AfterDialogTime = Convert.ToDateTime(m_currentUploadElement.Attributes.GetNamedItem("afterDialog").Value);
                TimeSpan DialogTimeSpan = AfterDialogTime - BeforeDialogTime;
                Double DTotalSeconds = DialogTimeSpan.TotalSeconds;

                StartTime = Convert.ToDateTime(m_currentUploadElement.Attributes.GetNamedItem("start").Value);
                TimeSpan TheInterval = StopTime - StartTime;

                Double TotalSeconds = TheInterval.TotalSeconds;
                // For example, start 10:00:00.00, beforeDialog 10:00:02.00, afterDialog
                // 10:00:07.50 and stop 10:00:12.00 give 12 − 5.5 = 6.5, written as "6.50".
                Double TotalSeconds2 = TotalSeconds - DTotalSeconds;
                m_currentUploadElement.SetAttribute("interval", TotalSeconds2.ToString("####.00"));

                m_XmlDom.Save(FullFilename);
            }
            catch (XmlException ex)
            {
                Ex2 = ex;
                throw new Exception(String.Format(Utilities.GetLocalizedString("Error_XMLParse"), FullFilename, Ex2.Message));
            }
            catch (Exception ex)
            {
                Ex = ex;
                Log.DisplayMessage("PerformanceTest Exception: " + Ex.Message);
                return false;
            }
            return true;
        }
        #endregion
    }
}

using System;
using System.Runtime.InteropServices;
using System.Threading;
using Bentley.ECObjects.UI;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.Geometry;
using System.Resources;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.IO;
using Microsoft.VisualC;
using Microsoft.Win32;


namespace Bentley.GlobalPosition
    {
    /// <summary>
    /// Implementation of a Garmin USB GPS device. This class handles all device I/O, including fetching
    /// data from the device and sending GPSManager's rawGPSDataAvailable and positionReportAvailable events.
    /// </summary>
    public partial class GarminUSBDevice : IGPSDevice
        {
        GPSManager          m_manager;
        Int32               m_samplingInterval;
        GPSPosition         m_currentGPSPosition;
        Boolean             m_tracking;
        unsafe void*        m_USBDeviceHandle;
        UInt16              m_USBPacketSize;
        ResourceManager     m_stringResourceManager;
        Thread              m_readGPSThread;
        Boolean             m_signalStopThread;

        RawGPSDataHandler   m_rawGPSDataAvailable;

        [DllImport ("kernel32.dll", SetLastError = true)]
        static extern unsafe bool CloseHandle (void* handle);

        [DllImport ("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern unsafe void free (void* memory);

        /*-----------------------------------------------------------------------------------
        *  This is the default constructor
        +----------------+---------------+---------------+---------------+---------------+----*/
        internal GarminUSBDevice (IGPSStatusReporter statusReporter, ResourceManager stringResourceManager, bool initialize)
            {
            m_stringResourceManager = stringResourceManager;
            m_rawGPSDataAvailable		= null;
            if (initialize)
                {
                InitializeUSB (statusReporter);
                }
            }
        /*-----------------------------------------------------------------------------------
        *  Start tracking data for this device
        +----------------+---------------+---------------+---------------+---------------+----*/
        public virtual void StartTracking (int samplingInterval, GPSManager manager)
            {
            m_manager           = manager;
            m_samplingInterval  = samplingInterval;
            m_currentGPSPosition = new GPSPosition ();
            m_tracking          = true;
            StartDevice ();
        }
        /*-----------------------------------------------------------------------------------
        *  Reopen the USB device and start the read thread. This is necessary when the device is
        *  reselected or when playback is stopped, because in these conditions the device resources
        *  are closed.
        *  (StopTracking is called by GPSManager if the device is changes, which closes the USB device handle)
        +----------------+---------------+---------------+---------------+---------------+----*/
        internal virtual unsafe void StartDevice ()
            {
            // A handle value of -1 means closed; StopTracking sets it back to -1, so restarting
            // reopens the device here.
            if (-1 == (int)m_USBDeviceHandle)
                {
                try
                    {
                    InitializeUSB (m_manager.StatusReporter);
                    }
                catch (Exception)     // No GPS present
                    {
                    // Without a device the method returns quietly, leaving tracking on but with no
                    // read thread running.
                    return;
                    }
                }
            // A read thread is started only once; StopTracking nulls it so a later start creates a
            // new one.
            if (null == m_readGPSThread)
                {
                m_signalStopThread  = false;
                m_readGPSThread = new Thread (new ThreadStart (this.ReadUSBAndSendEvents));
                m_readGPSThread.Name = "GarminUSBRead";
                // The read thread takes the caller's cultures so localized strings and number
                // formats used during dispatch match the UI thread.
                m_readGPSThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
                m_readGPSThread.CurrentCulture   = Thread.CurrentThread.CurrentCulture;
                m_readGPSThread.Start ();
                }
            }
        /*-----------------------------------------------------------------------------------
        *  This is a GPSManager event 
        +----------------+---------------+---------------+---------------+---------------+----*/
        public virtual event RawGPSDataHandler RawGPSDataAvailable
            {
            add    { m_rawGPSDataAvailable = (RawGPSDataHandler)System.Delegate.Combine (m_rawGPSDataAvailable, value); }				
            remove { m_rawGPSDataAvailable = (RawGPSDataHandler)System.Delegate.Remove (m_rawGPSDataAvailable, value); }
            }

        /*-----------------------------------------------------------------------------------
        *  This method fires a GPSManager event  
        +----------------+---------------+---------------+---------------+---------------+----*/
        public virtual void raise_RawGPSDataAvailable (object sender, RawGPSDataEventArgs args)
            {
            if (null != m_rawGPSDataAvailable)
			    m_rawGPSDataAvailable (sender, args);
            }
        /*-----------------------------------------------------------------------------------
        *  Stop tracking data for this device.
        +----------------+---------------+---------------+---------------+---------------+----*/
        public virtual unsafe void StopTracking ()
            {
            m_tracking = false;
            // Only an open handle is torn down, so calling this twice or on a playback device that
            // never opened USB does nothing here.
            if (-1 != (int)m_USBDeviceHandle)
                {
                Thread grt = m_readGPSThread;
                if (null != grt)
                    {
                    // The loop checks this flag between packets; if GetOnePacket blocks for more
                    // than two seconds, the thread is aborted instead.
                    m_signalStopThread = true;
                    if (!grt.Join (2000))
                        m_readGPSThread.Abort ();
                    m_readGPSThread = null;
                    }
                // The handle is closed only after the read thread has stopped, so the thread never
                // reads from a closed handle.
                CloseHandle (m_USBDeviceHandle);
                m_USBDeviceHandle = (void*)(-1);
                }
            }
        /*-----------------------------------------------------------------------------------
        *  Return GPS file filter string.
        +----------------+---------------+---------------+---------------+---------------+----*/
        public virtual String RecordFileFilter
            {
            get { return GetLocalizedString ("GarminUSBFileFilter"); }
            }
        /*-----------------------------------------------------------------------------------
        *  Return GPS file extension.
        +----------------+---------------+---------------+---------------+---------------+----*/
        public virtual String RecordFileExtension
            {
            get { return ".gusb"; }
            }
        /*-----------------------------------------------------------------------------------
        *  Format a Pause Record.
        +----------------+---------------+---------------+---------------+---------------+----*/
        public virtual bool FormatPauseRecord (out string stringData, out byte []data, DateTime utcTime)
            {
            stringData  = null;
            data        = FormatBentleyPauseResumePacket (true, utcTime);
            return true;
            }
        /*-----------------------------------------------------------------------------------
        *  Format a Resume Record.
        +----------------+---------------+---------------+---------------+---------------+----*/
        public virtual bool FormatResumeRecord (out string stringData, out byte []data, DateTime utcTime)
            {
            stringData  = null;
            data        = FormatBentleyPauseResumePacket (false, utcTime);
            return true;
            }
        /*-----------------------------------------------------------------------------------
        *  Get a string resource by key. Use the resource manager supplied by GPSFactory.
        +----------------+---------------+---------------+---------------+---------------+----*/
        internal String GetLocalizedString (String key)
            {
            String str;
            ResourceManager rm = m_stringResourceManager;
            if (null != rm)
                {
                str = rm.GetString (key);
                if (null == str)    // resource strings didn't get loaded for some reason!?
                    str = String.Format ("XX-{0}-XX", key);
                }
            else
                str = String.Format ("XX-{0}-XX", key);
            return str;
            }
        /*-----------------------------------------------------------------------------------
        *  Convert a Garmin USB packet into a byte array
        +----------------+---------------+---------------+---------------+---------------+----*/
        private unsafe byte [] SerializePacket (USBPacket *readPacket)
            {
            USBPacket *sourcePacket = readPacket;
            // The serialized form widens each 16-bit header field to 4 bytes, giving a 12-byte
            // header followed by dataSize payload bytes; a 20-byte payload yields a 32-byte array.
            int totalPacketSize = sourcePacket->dataSize + 12;
            byte [] destPacket  = new byte[totalPacketSize];
            destPacket[0] = (byte)sourcePacket->type;
            // The high byte is read through a byte pointer, so the output is in the machine's byte
            // order rather than a fixed one.
            destPacket[1] = *((byte *)&sourcePacket->type + 1);
            destPacket[2] = 0;
            destPacket[3] = 0;
            destPacket[4] = (byte)sourcePacket->commandID;
            destPacket[5] = *((byte *)&sourcePacket->commandID + 1);
            destPacket[6] = 0;
            destPacket[7] = 0;
            destPacket[8] = (byte)sourcePacket->dataSize;
            destPacket[9] = *((byte *)&sourcePacket->dataSize + 1);
            destPacket[10] = 0;
            destPacket[11] = 0;
            // A zero dataSize skips the copy, and only the 12-byte header is returned; the
            // do-while would otherwise write one byte past the end.
            if (0 < sourcePacket->dataSize)
                {
                int j = 12;
                do
                    {
                    // Payload bytes are copied from the same offsets in the native packet, so this
                    // assumes USBPacket lays out its data immediately after a 12-byte header.
                    destPacket[j] = *((byte *)sourcePacket + j);
                    j = j + 1;
                    }  while (j - 12 < sourcePacket->dataSize);
                }
            return destPacket;
            }
        /*-----------------------------------------------------------------------------------
        *  This method fires a GPSManager event
        +----------------+---------------+---------------+---------------+---------------+----*/
        internal virtual void DispatchPositionReport (GPSPosition positionReport)
            {
            m_manager.SendPositionReport (positionReport);
            }
        /*-----------------------------------------------------------------------------------
        *  Interpret a packet read from a Garmin USB GPS.
        +----------------+---------------+---------------+---------------+---------------+----*/
        internal unsafe void InterpretPacket (USBPacket *readPacket)
            {
            // Packets are ignored unless tracking is on and the type is 20; StopTracking clears
            // m_tracking first, so late packets from the read thread are dropped.
            if (m_tracking && 20 == readPacket->type)
                {
                // Serializing is skipped when no raw-data listener is attached, so an idle
                // recorder costs nothing.
                if (null != m_rawGPSDataAvailable)
                    {
                    byte [] destPacket = SerializePacket(readPacket);
                    raise_RawGPSDataAvailable (this, new RawGPSDataEventArgs (destPacket));
                    }
                ushort cmd = readPacket->commandID;
                if (51 == cmd)          // position, velocity and time
                    {
                    HandlePvtData ((PositionVelocityTimeData *)&readPacket->data);
                    // A position report is sent only on a PVT packet; satellite data received
                    // earlier is attached to the same report, and a fresh GPSPosition is started
                    // so the next report never carries stale satellite lists.
                    DispatchPositionReport (m_currentGPSPosition);
                    m_currentGPSPosition = new GPSPosition ();
                    }
                else if (114 == cmd)    // satellite data
                    {
                    HandleSatelliteData ((SatelliteData *)&readPacket->data);
                    }
                }
            }
        /*-----------------------------------------------------------------------------------
        *  While the device is actively reporting GPS coordinates, this thread loop runs pulling
        *  in data from the GPS and translating it into GPSPosition structures.
        +----------------+---------------+---------------+---------------+---------------+----*/
        private unsafe void ReadUSBAndSendEvents ()
            {
            try
                {
                // PVT output is requested before the loop so the device starts streaming position
                // packets.
                SendCommandPacket (GarminCmdType.StartPvtData);
                while (true)
                    {
                    // This thread spins as fast as it can. We don't want to do a
                    // sleep here because the Garmin GPS has a limited buffer and 
                    // if it wraps around on us then we get out of sync with it!
                    if (m_signalStopThread)
                        break;
                    USBPacket *readPacket = GetOnePacket ();     // next packet
                    if (null != readPacket)
                        {
                        InterpretPacket (readPacket);
                        // Packets from GetOnePacket are released with the C runtime free, after
                        // InterpretPacket has finished using them.
                        free (readPacket);
                        }
                    }
                }
            catch (Exception ) { }
            }

        /*-----------------------------------------------------------------------------------
        *  Convert a double from radians to degrees
        +----------------+---------------+---------------+---------------+---------------+----*/
        static double DegreesFromRadians (double radians)
            {
            const double DEG_PER_RAD = 180.0 / Math.PI;
            return radians * DEG_PER_RAD;
            }
        /*-----------------------------------------------------------------------------------
        *  Handle new Garmin PVT data packet and save it in the current position report.
        +----------------+---------------+---------------+---------------+---------------+----*/
        unsafe void HandlePvtData (PositionVelocityTimeData *pvt)
            {
            m_currentGPSPosition.Longitude	= DegreesFromRadians (pvt->posLon);
            m_currentGPSPosition.Latitude		= DegreesFromRadians (pvt->posLat);
            m_currentGPSPosition.Elevation	= pvt->altitude;

            // Garmin's PVT doesn't provide access to the ellipsoidal height above MSL; this is the next
            // closest thing (a negative sign makes them correspond)
            m_currentGPSPosition.Height		= -1.0 * pvt->undulation;

            //Calculate velocity & heading
            double xVelocity = pvt->velEast;
            double yVelocity = pvt->velNorth;
            double linearSpeed = Math.Sqrt(xVelocity * xVelocity + yVelocity * yVelocity);	// Meters per second
            // Atan2 takes east then north, so the angle is measured clockwise from north; due east
            // (1, 0) gives 90 and due west gives -90, which becomes 270.
            double headingAngle = Math.Atan2 (pvt->velEast, pvt->velNorth) * 180 / Math.PI;
            if (headingAngle < 0)
                headingAngle += 360;
            m_currentGPSPosition.Velocity = linearSpeed;
            m_currentGPSPosition.Heading = headingAngle;

            // Update fix mode
            switch (pvt->fixType)
                {
                case 0:     // unusable
                case 1:     // invalid
                    {
			        m_currentGPSPosition.FixType				= FixType.Unknown;
			        m_currentGPSPosition.FixDimension			= 0;
                    break;
		            }
		        case 2:     // 2D
                    {
			        m_currentGPSPosition.FixType				= FixType.Autonomous;
			        m_currentGPSPosition.FixDimension			= 2;
                    break;
		            }
                case 3:     // 3D
                    {
			        m_currentGPSPosition.FixType				= FixType.Autonomous;
			        m_currentGPSPosition.FixDimension			= 3;
                    break;
		            }
                case 4:     // differential 2D
                    {
			        m_currentGPSPosition.FixType				= FixType.Differential;
			        m_currentGPSPosition.FixDimension			= 2;
                    break;
		            }
                case 5:     // differential 3D
                    {
			        m_currentGPSPosition.FixType				= FixType.Differential;
			        m_currentGPSPosition.FixDimension			= 3;
                    break;
		            }
	            }

            // Store sigmas/standard dev. for all dims
            m_currentGPSPosition.SigmaLongitude	        = pvt->northError;
            // Both horizontal sigmas are set from northError.
            m_currentGPSPosition.SigmaLatitude		     = pvt->northError;
            m_currentGPSPosition.SigmaElevation		  = pvt->upError;

            //Time of fix update. UTC Time
            DateTime utcTime = new DateTime (1989, 12, 31, 0, 0, 0, DateTimeKind.Utc);
            utcTime = utcTime.AddDays (pvt->day);
            DateTime finalUtcTime = utcTime.AddSeconds(pvt->timeOfWeek - pvt->utcOffset);
            m_currentGPSPosition.UTCTime = finalUtcTime;
            }
        /*-----------------------------------------------------------------------------------
        *  Handle new Garmin satellite data packet and save it in the current position report.
        +----------------+---------------+---------------+---------------+---------------+----*/
        unsafe void HandleSatelliteData (SatelliteData *satData)
            {
            List<int> satellitesUsed = new List<int>();
            List<GPSSatelliteInfo> satellitesInView = new List<GPSSatelliteInfo>();
			unsafe
			{
				// Twelve satellite records are always walked, and records with PRN 0 are skipped.
				for (uint i = 12; i > 0; i--)
				{
					byte prn = satData->prn;	// 0 == unused
					if (prn > 0)
					{
						int snr;
						short elev = satData->elev;
						// An elevation of -1 is treated as no data and becomes 0; otherwise it is
						// divided by 100 with integer truncation, so 4550 becomes 45.
						if (-1 == elev)
							snr = 0;
						else
							snr = elev / 100;
						GPSSatelliteInfo satInfo = new GPSSatelliteInfo (prn, satData->azmth, satData->snr, snr);
						satellitesInView.Add (satInfo);
						// Only satellites whose status has bit 0x04 set are counted as used; all
						// nonzero PRNs go into the in-view list.
						if (0 != (satData->status & 0x04))	// is valid PRN
							satellitesUsed.Add (satData->prn);
					}
					satData++;
				}
			}
            m_currentGPSPosition.SatellitesUsed = satellitesUsed;
            m_currentGPSPosition.SatellitesInView = satellitesInView;	// For SkyView
            }
        /*-----------------------------------------------------------------------------------
        *  This is boilerplate IDispose code.
        +----------------+---------------+---------------+---------------+---------------+----*/
        protected virtual void Dispose (bool disposing)
            {
            if (disposing)
                StopTracking ();
			}

        /*-----------------------------------------------------------------------------------
        *  Standard Dispose method.
        +----------------+---------------+---------------+---------------+---------------+----*/
        public void Dispose ()
            {
            Dispose (true);
			GC.SuppressFinalize (this);
            }
        } // class GarminUSBDevice

    /// <summary>
    /// Playback device class. Extends GarminUSBDevice to override the device I/O methods with ones
    /// that read position reports out of a file. This has no dependency on actual present of a GPS,
    /// so the file can be played back without a GPS attached.
    /// </summary>
    public partial class GarminUSBPlaybackDevice : GarminUSBDevice, IGPSPlaybackDevice
        {
        GPSFileReader   m_playbackReader;
        DateTime        m_pauseStartTime;
                
        /*-----------------------------------------------------------------------------------
        Constructor. Creates a GarminUSBPlaybackDevice which plays back out of the file specified
        by fileName, and at the specified ratio. No actual GPS hardware is required to playback file
        data.
        Sends an informational message by calling IGPSStatusReporter::ShowStatus.
        +----------------+---------------+---------------+---------------+---------------+----*/
        public GarminUSBPlaybackDevice (string fileName, double playbackRatio, 
                                        IGPSStatusReporter statusReporter, ResourceManager stringResourceManager)
                : base (statusReporter, stringResourceManager, false)   // Base class doesn't initialize USB for playback 
            {
            bool bSuccess = false;
            try
                {
                try
                    {
                    m_playbackReader = new GarminBinaryFileReader(fileName, playbackRatio);
                    m_playbackReader.RawGPSDataFromFile +=
                        new RawGPSDataHandler (this.SimulatedGPSDataAvailable);	// Listen to simulated GPS data
                    if (null != statusReporter)
                        statusReporter.ShowStatus (string.Format (GetLocalizedString ("GarminBinaryPlayback"), fileName));
                    }
                catch (Exception e)
                    {
                    // Any reader setup failure is rethrown as a GPSException carrying the file
                    // name and the original message.
                    throw new GPSException (String.Format (GetLocalizedString ("PlaybackError"), fileName, e.Message));
                    }
                bSuccess = true;
                }
            finally
                {
                // On failure the base is disposed before the exception leaves the constructor,
                // because the caller never receives an object to dispose.
                if (!bSuccess)
                    base.Dispose (true);
                }
            }

        /*-----------------------------------------------------------------------------------
        *  Stop tracking and release the playback reader.
        +----------------+---------------+---------------+---------------+---------------+----*/
		void _cleanup ()
            {
            StopTracking ();
            GPSFileReader reader = m_playbackReader;
            if (null != reader)
                {
                ((IDisposable)reader).Dispose ();
                m_playbackReader = null;
                }
            }

        /*-----------------------------------------------------------------------------------
        *  GPSManager expects each device to implement StartDevice to connect to device when
        *  it is not already reporting GPS data. This is a no-op in playback mode.
        +----------------+---------------+---------------+---------------+---------------+----*/
        internal override void StartDevice ()
            {
            }
        /*-------------------------------------------------------------------------------------
        * These methods are used by the host application to control playback.
        +----------------+---------------+---------------+---------------+---------------+----*/
        public virtual void Start ()
            {
            GPSFileReader reader = m_playbackReader;
            if (null != reader)
                {
                // A paused reader is resumed in place; otherwise reading starts from the file,
                // which opens a new stream and thread.
                if (reader.Paused)
                    {
			        reader.Paused = false;
				    }
			    else
                    m_playbackReader.StartReading ();
				}
			}
        /*-------------------------------------------------------------------------------------
        * These methods are used by the host application to control playback.
        +----------------+---------------+---------------+---------------+---------------+----*/
        public virtual void Pause ()
            {
            GPSFileReader reader = m_playbackReader;
            if (null != reader)
                {
			    reader.Paused = true;
				}
			}
        /*-------------------------------------------------------------------------------------
        * These methods are used by the host application to control playback.
        +----------------+---------------+---------------+---------------+---------------+----*/
        public virtual void ToBeginning ()
            {
            GPSFileReader reader = m_playbackReader;
            if (null != reader)
                m_playbackReader.ToBeginning ();
			}
        /*-------------------------------------------------------------------------------------
        * These methods are used by the host application to control playback.
        +----------------+---------------+---------------+---------------+---------------+----*/
        public virtual void Stop ()
            {
            }
        /*-------------------------------------------------------------------------------------
        * These methods are used by the host application to control playback.
        +----------------+---------------+---------------+---------------+---------------+----*/
        public virtual void MultiplySpeedBy (double factor)
            {
            }
        /*-------------------------------------------------------------------------------------
        * This property is set by the GPSFactory class when the playback speed setting changes.
        +----------------+---------------+---------------+---------------+---------------+----*/
        internal double PlaybackRatio
            {
            get { 
                GPSFileReader reader = m_playbackReader;
                if (null != reader)
                    return reader.PlaybackRatio;
                return 1.0;
                }
            set
                {
                GPSFileReader reader = m_playbackReader;
                if (null != reader)
                    reader.PlaybackRatio = value;
                }
            }
        /*-------------------------------------------------------------------------------------
        * Overide of the base class method, sends the position reports through the file reader.
        +----------------+---------------+---------------+---------------+---------------+----*/
        internal override void DispatchPositionReport (GPSPosition positionReport)
            {
            GPSFileReader reader = m_playbackReader;
            // In playback, position reports go through the reader so it can pace them against the
            // recording's timestamps.
            if (null != reader)
                m_playbackReader.SendPositionReports (positionReport);
            }
        /*-----------------------------------------------------------------------------------
        * Dispose and finalize.
        +----------------+---------------+---------------+---------------+---------------+----*/
        protected override void Dispose (bool disposing)
            {
            if (disposing)
                {
                try
                    {
                    _cleanup ();
                    }
                finally
                    {
                    // Base disposal runs even if cleanup throws.
                    base.Dispose (true);
                    }
                }
            else 
			    base.Dispose (false);
			}
        } // class GarminUSBPlaybackDevice

    /// <summary>
    /// GPSFactory specialization for Garmin USB GPS device. Like all GPS factories, is automatically
    /// instantiated when the dll is loaded, registers itself with GPSManager and exposes its settings
    /// for configuration.
    /// </summary>
    [InstanceOnLoadAttribute()]
    public class GarminUSBGPSFactory : IGPSFactory, IECPresentationFilter
        {
        IECInstance         m_ecSettings;
        ECSchema            m_schema;
        ECClass             m_settingsClass;
        GPSSettingsIO       m_settingsIO;
        ResourceManager     m_stringResourceManager;
        Boolean             m_allowFilePlayback;

        /*-----------------------------------------------------------------------------------
        * Default constructor. Registers the factory with GPSManager.
        +----------------+---------------+---------------+---------------+---------------+----*/
        public GarminUSBGPSFactory ()
            {
            GPSManager.Instance.AddFactory (this);  //register automatically
            m_allowFilePlayback = true;	            // Reinstate playback to default if not taken from file
            m_stringResourceManager = GPSManager.Instance.StringResourceManager;
            }
        /*-----------------------------------------------------------------------------------
        * Constructor. Registers the factory with GPSManager. File playback and the settings
        * are only available if 'allowFilePlayback' is true.
        +----------------+---------------+---------------+---------------+---------------+----*/
        public GarminUSBGPSFactory (bool allowFilePlayback)
            {
            GPSManager.Instance.AddFactory (this);  //register automatically
            m_allowFilePlayback = allowFilePlayback;
            m_stringResourceManager = GPSManager.Instance.StringResourceManager;
            }
        /*-----------------------------------------------------------------------------------
        * Create a GPS device subclass using the passed in arguments.
        +----------------+---------------+---------------+---------------+---------------+----*/
        public virtual IGPSDevice CreateDevice (String[] args, IGPSStatusReporter statusReporter)
            {
            IGPSDevice	device = null;
            try
                {
                if (null != args && args.Length > 0)  // Check if playing back a GPS data file
                    {
                    // Only exact "FILE:" or "file:" prefixes select playback; the five characters
                    // are stripped to leave the path.
                    if (args[0].StartsWith ("FILE:") || args[0].StartsWith ("file:")) // playback mode
                        {
                        if (!m_allowFilePlayback)
                            {
                            if (null != statusReporter)
                                statusReporter.ShowStatus ("Playback not allowed in this mode");
                            return null;
                            }
                        // File name, Playback Speed | X
                        string filename = args[0].Substring (5);	// Get file relative path info
                        double playbackRatio = 1;
                        if (args.Length > 1)
                            playbackRatio = double.Parse (args [1]);
                        device = new GarminUSBPlaybackDevice (filename, playbackRatio, statusReporter, m_stringResourceManager);
                        return device;
                        }
                    }
                // No file argument passed, so load device selection 
                if (!m_allowFilePlayback)
                    {
                    device = new GarminUSBDevice (statusReporter, m_stringResourceManager, true);
                    }
                else
                    {
                    IECInstance instance = ECSettings;
                    // Source 0 means the USB device and 1 means a file, matching the values given
                    // to the property pane.
                    int source = instance["Source"].IntValue;
                    if (0 == source)
                        device = new GarminUSBDevice (statusReporter, m_stringResourceManager, true);    //USB device (try)
                    else if (!instance["Source"].IsNull && 1 == source)
                        {
                        // Run playback from external data source file
                        string GPSFile = "GPSFile.gps";     // This is just generated internally, as we're not giving
                                                            // the user the option to set it
                        string GPSSource = instance["PlaybackFile"].IsNull ? GPSFile : instance["PlaybackFile"].StringValue;
                        // Missing playback file or speed values fall back to the internal file
                        // name and a ratio of 1.0.
                        double playbackRatio = instance["PlaybackSpeed"].IsNull ? 1.0 : instance["PlaybackSpeed"].DoubleValue;
                        device = new GarminUSBPlaybackDevice (GPSSource, playbackRatio, statusReporter, m_stringResourceManager);
                        }
                    }
                }
            catch (Exception e)
                {
                // Creation errors are reported as status text and the method returns null rather
                // than throwing.
                if (null != statusReporter)
                    statusReporter.ShowStatus (e.Message);
                }
            return device;
            }

        /*-----------------------------------------------------------------------------------
        * These properties are required for a GPS subclass to be enumerated through the UI.
        +----------------+---------------+---------------+---------------+---------------+----*/
        public virtual String DeviceName
            {
            get { return GetLocalizedString ("GarminUSB"); }
            }

        public virtual String DeviceDriverName
            {
            get { return "GarminUSB"; }
            }

        public virtual int DeviceId
            {
            get { return 6335; }
            }

        /*-----------------------------------------------------------------------------------
        * These properties are required only to expose settings via ECPropertyPane.
        +----------------+---------------+---------------+---------------+---------------+----*/
        public virtual ECInstanceList GetSettings()
        {
            // With playback disallowed no settings are exposed, and the settings instance holds no
            // defaults.
            if (!m_allowFilePlayback)   // Settings are only exposed when file playback is allowed
                return null;
            ECInstanceList instanceList;
            instanceList = new ECInstanceList();
            instanceList.Add (ECSettings);
            return instanceList;
        }

        public virtual PresentationFilterReturnValue FilterProperty
            (
            String requestor,                   //  [in] name of app requesting the filter
            String controlType,                 //  [in] name of UI component 
            String propertyEnabler,             //  [in] name of dll registering this filter
            String category,                    //  [in] category name of the property being filtered
            String stateFileName,               //  [in] name of the file where the InstanceList is saved
            IECPropertyValue propertyValue,      //  [in] property that there is a filter question for
            ECInstanceListSet instanceListSet     //  [in] the rest of the list
            )
            {
            // Only properties of this factory's settings class are filtered; others are left
            // as they are by this filter.
            if (null == m_ecSettings)
                return PresentationFilterReturnValue.Unknown;
            if (propertyValue.Instance.ClassDefinition != m_settingsClass)
                return PresentationFilterReturnValue.Unknown;
            // Playback file and speed are shown only while Source is 1; with Source 0 both
            // get eSHOW_NONE.
            if (0 == m_ecSettings["Source"].IntValue)
                {
                // USB device selected: filter the file playback properties
                if (propertyValue.AccessString.Equals ("PlaybackFile") ||
                    propertyValue.AccessString.Equals ("PlaybackSpeed"))
                    return PresentationFilterReturnValue.Hide;
                }
            return PresentationFilterReturnValue.Unknown;
            }

        /*-----------------------------------------------------------------------------------
        * Identical function to that in the GPSFactory base. Get a string resource by key,
        * using the resource manager supplied by GPSManager.
        +----------------+---------------+---------------+---------------+---------------+----*/
        private String GetLocalizedString (String key)
            {
            String str;
            ResourceManager rm = m_stringResourceManager;
            if (null != rm)
                {
                str = rm.GetString (key);
                if (null == str)    // resource strings didn't get loaded for some reason!?
                    str = String.Format ("XX-{0}-XX", key);
                }
            else
                str = String.Format ("XX-{0}-XX", key);
            return str;
            }
        /*-----------------------------------------------------------------------------------
        * Create a 'pickable' ECProperty object using the passed in strings.
        +----------------+---------------+---------------+---------------+---------------+----*/
        private ECProperty CreateProperty (String propertyName, IECType propertyType)
            {
            ECProperty	property = new ECProperty (propertyName, propertyType);
            property.DisplayLabel = GetLocalizedString (propertyName);
            return property;
            }
		/*-----------------------------------------------------------------------------------
        *  The settings ECClass is created here on demand, with the presentation of its
        *  properties in the ECPropertyPane.
        +----------------+---------------+---------------+---------------+---------------+----*/
		private ECClass SettingsClass
			{
			get
				{
                ECClass settingsClass = m_settingsClass;
				if (null != settingsClass)
					return settingsClass;
                // The class is cached before its properties are added, so a reentrant call reaches
                // the same instance.
                settingsClass = new ECClass ("GarminUSBSettings");
				m_settingsClass = settingsClass;

                if (m_allowFilePlayback)  // Settings properties only when file playback is allowed
                    {
                    IECInstance categoryInstance =
                        ECPropertyPane.CreateCategory ("Garmin USB", "Garmin USB Settings", null, 200000, true);
                    IECInstance filePickerType = ECPropertyPane.CreateExtendedType ("GPSFileType");            
					ECPropertyPane.SetExtendedTypeWinFormUIEditor (filePickerType, typeof (ECFilePickerEditor));

                    int[] gpsDevices = {0, 1};
                    String[] gpsNames = { GetLocalizedString("USBDevice"), GetLocalizedString("File") };

                    ECProperty Source = CreateProperty ("Source", ECObjects.ECObjects.IntegerType);
                    ECPropertyPane.SetCategory (Source, categoryInstance);
                    ECPropertyPane.SetPriority (Source, 1000);
                    ECPropertyPane.SetStandardIntValues (Source, true, gpsNames, gpsDevices);
                    // Changing the source needs a reload because it switches which device kind
                    // gets created.
                    ECPropertyPane.SetRequiresReload (Source);
					settingsClass.Add (Source);

					ECProperty Filename = CreateProperty ("PlaybackFile", ECObjects.ECObjects.StringType);
					ECPropertyPane.SetCategory (Filename, categoryInstance);
					ECPropertyPane.SetPriority (Filename, 700);
                    String filter = GetLocalizedString ("GarminUSBFileFilter");
                    String[] filterArray = { filter };
                    String filePath = System.Environment.GetFolderPath (System.Environment.SpecialFolder.Personal);
					ECPropertyPane.SetFilePickerInfo (Filename, GetLocalizedString("OpenGarminUSBFile"), filterArray, 0, filePath, false, false, false, false);
					ECPropertyPane.SetExtendedType (Filename, filePickerType);
					settingsClass.Add (Filename);

					ECProperty Speed = CreateProperty ("PlaybackSpeed", ECObjects.ECObjects.DoubleType);
					ECPropertyPane.SetCategory (Speed, categoryInstance);
					ECPropertyPane.SetPriority (Speed, 600);
					settingsClass.Add (Speed);
                    }
                return settingsClass;
				}
			}
        /*-----------------------------------------------------------------------------------
        *  Creates a new schema if it hasn't yet been created, and adds a new settings class
        *  on demand. (USB device driver specific).
       +----------------+---------------+---------------+---------------+---------------+----*/
        private ECSchema SettingsSchema
            {
            get
                {
                ECSchema schema = m_schema;
                if (null != schema)
                    return schema;
                // The schema includes the settings class so that GPSSettingsIO can read and write
                // instances of it.
                m_schema = new ECSchema ("GarminUSBSchema", 1, 0, "GarminUSB");
                m_schema.AddClass (SettingsClass);
                return m_schema;
                }
            }
        /*-----------------------------------------------------------------------------------
        *  Method to return the direct settings object.
       +----------------+---------------+---------------+---------------+---------------+----*/
        private IECInstance ECSettings
            {
            get
                {
                IECInstance ecSettings = m_ecSettings;
                if (null != ecSettings)
                    return ecSettings;
                ecSettings = SettingsIO.ReadSettings ();
                m_ecSettings = ecSettings;
                // Both read and newly created instances subscribe to changes so every edit is
                // persisted.
                if (null != ecSettings)
                    m_ecSettings.ECPropertyValueChanged += this.ECSettingsChanged;
                if (null == m_ecSettings)
                    {
                    IECInstance instance = SettingsSchema.GetClass ("GarminUSBSettings").CreateInstance ();
                    m_ecSettings = instance;
                    if (m_allowFilePlayback)
                        {
                        // Default settings
                        instance["Source"].IntValue = 0;
                        // New settings default to the USB source and a playback speed of 4.0.
                        m_ecSettings["PlaybackSpeed"].DoubleValue = 4.0;
                        }
                    m_ecSettings.ECPropertyValueChanged += this.ECSettingsChanged;
                    }
                return m_ecSettings;
                }
            }
        /*-----------------------------------------------------------------------------------
        *  Method to create a Settings IO object; for writing to user state area.
       +----------------+---------------+---------------+---------------+---------------+----*/
        private GPSSettingsIO SettingsIO
            {
            get
                {
                if (null == m_settingsIO)
                    m_settingsIO = new GPSSettingsIO ("GUSBGPSSettings", SettingsSchema);
                return m_settingsIO;
                }
            }

        /*-----------------------------------------------------------------------------------
        *  Event handler, registered with m_ecSettings. Writes settings out using the 
        *  GPSSettingsIO class.
       +----------------+---------------+---------------+---------------+---------------+----*/
        private void ECSettingsChanged (Object sender, ECPropertyValueChangedEventArgs args) 
            {
            IECPropertyValue pv = args.PropertyValue;
            if (null != pv)
                {
                // A speed change is applied to the active playback device directly, and any other
                // change restarts the GPS.
                if (pv.AccessString.Equals ("PlaybackSpeed"))
                    {
                    //special case: the playback speed is applied to a playing device without a restart
                    GarminUSBPlaybackDevice dev = GPSManager.Instance.ActiveGPS as GarminUSBPlaybackDevice; 
                    if (null != dev)
                        dev.PlaybackRatio = pv.DoubleValue;
                    }
                else
                    GPSManager.Instance.RestartGPS ();
                }
            // Settings are written after every change, including when no property value came with
            // the event.
            SettingsIO.WriteSettings (m_ecSettings);
            }
        }
    /*-----------------------------------------------------------------------------------
    *  Class used to report binary data contained in a Garmin GPS Binary file
    +----------------+---------------+---------------+---------------+---------------+----*/
    partial class GarminBinaryFileReader : GPSFileReader
        {
        FileStream  m_fileStream;
        BinaryReader m_binaryReader;
        Thread      m_playbackThread;
        bool        m_disposed;
        string      m_fileName;

        /*-----------------------------------------------------------------------------------
        *  Constructor for the file reader.
        +----------------+---------------+---------------+---------------+---------------+----*/
        public GarminBinaryFileReader(string fileName, double playbackRatio) : base (playbackRatio)
            {
            bool bSuccess = false;
            try
                {
                m_fileName = fileName;
                bSuccess = true;
                }
            finally
                {
                if (!bSuccess)
                    base.Dispose (true);
                }
            }

        /*-----------------------------------------------------------------------------------
        *  Internal cleanup method 
        +----------------+---------------+---------------+---------------+---------------+----*/
        void _cleanup ()
            {
            if (null != m_fileStream)
                {
                FileStream fileStream = m_fileStream;
                ((IDisposable)fileStream).Dispose ();
                m_fileStream = null;
                }
            if (null != m_playbackThread)
                {
                // Aborting the thread makes it close its own reader and stream in its exit path.
                m_playbackThread.Abort ();
                m_playbackThread = null;
                }
            }
        /*-----------------------------------------------------------------------------------
        *  Opens the file and starts the playback thread.
        +----------------+---------------+---------------+---------------+---------------+----*/
        public override void StartReading ()
            {
            // A missing file throws here, into the caller of Start.
            FileStream stream   = new FileStream(m_fileName, FileMode.Open);
            m_fileStream        = stream;
            m_binaryReader      = new BinaryReader(stream);
            m_playbackThread    = new Thread (new ThreadStart(ReadFileAndSendEvents));
            m_playbackThread.Name = "GUSBPlayback";
            m_playbackThread.Start ();
            }
        /*-----------------------------------------------------------------------------------
        *  Determines whether the playback thread is active. 
        +----------------+---------------+---------------+---------------+---------------+----*/
        public override bool NowReading ()
            {
            return null != m_playbackThread;
            }
        /*-----------------------------------------------------------------------------------
        *  Helper function for the file data reader, returns the UTC time of a PVT packet.
        +----------------+---------------+---------------+---------------+---------------+----*/
        unsafe DateTime TimeFromPacket (USBPacket *packet)
            {
            if (51 == packet->commandID)
                {
                DateTime utcTime = new DateTime (1989, 12, 31, 0, 0, 0, DateTimeKind.Utc);
                utcTime = utcTime.AddDays (packet->data.pvtData.day);
                return utcTime.AddSeconds (packet->data.pvtData.timeOfWeek - packet->data.pvtData.utcOffset);
                }
            return DateTime.MinValue;
            }
        /*-----------------------------------------------------------------------------------
        *  Reads the file, if it can using our private data member m_binaryReader. Returns
        * an array of bytes which can be translated into a GPS position record.
        +----------------+---------------+---------------+---------------+---------------+----*/
        private byte[] GetPacketFromFile ()
            {
            // Each record is a 32-bit length followed by that many bytes; reading at end of file
            // throws, and that ends playback.
            int packetSize  = m_binaryReader.ReadInt32 ();
            return m_binaryReader.ReadBytes (packetSize); 
            }
        /*-----------------------------------------------------------------------------------
        *  Playback thread function, responsible for forwarding data at the appropriate rate.
        +----------------+---------------+---------------+---------------+---------------+----*/
        void ReadFileAndSendEvents ()
            {
            try
                {
                DateTime recordingStartTime;
                DateTime playbackStartTime;
                TimeSpan pauseTime;
                recordingStartTime = FindFirstTime ();
                base.RecordingStartTime = recordingStartTime;
                playbackStartTime = DateTime.Now;
                base.PlaybackStartTime = playbackStartTime;
                while (true)
                    {
                    byte[] packet = GetPacketFromFile ();
                    if (null == packet)
                        break;
                    // On restart the file is reopened and the start times are reset, so pacing
                    // restarts from the first record.
                    if (RestartFlag)
                        {
                        RestartFlag = false;
                        m_binaryReader.Close ();
                        m_fileStream.Close ();
                        FileStream stream = new FileStream (m_fileName, FileMode.Open);
                        m_fileStream = stream;
                        m_binaryReader = new BinaryReader (stream);
                        recordingStartTime = FindFirstTime ();
                        base.RecordingStartTime = recordingStartTime;
                        playbackStartTime = DateTime.Now;
                        base.PlaybackStartTime = playbackStartTime;
                        //Back to cumulative = 0;
                        pauseTime = new TimeSpan (0);
                        // Accumulated pause time is cleared so pauses before the restart do not
                        // shift the new timing.
                        base.CumulativePauseTime = pauseTime;
                        continue;
                        }
                    OnRawGPSDataFromFile (packet);
                    }
                }
            catch (Exception) { }
            // This runs on every exit, including the end of the file, so the reader ends with no
            // stream and no thread.
            BinaryReader binaryReader = m_binaryReader;
            if (null != binaryReader)
                binaryReader.Close ();
            m_binaryReader = null;
            FileStream fileStream = m_fileStream;
            if (null != fileStream)
                fileStream.Close ();
            m_fileStream = null;
            m_playbackThread = null;
            }
 
        /*-----------------------------------------------------------------------------------
        *  Dispose and finalize.
        +----------------+---------------+---------------+---------------+---------------+----*/
        protected override void Dispose (bool disposing)
            {
            if (disposing)
                {
                try
                    {
                    _cleanup ();
                    }
                finally
                    {
                    base.Dispose (true);
                    }
                }
            else 
			    base.Dispose (false);
            }
        } //class GarminBinaryFileReader 
    } // namespace GlobalPosition

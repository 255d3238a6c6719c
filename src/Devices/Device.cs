/*
 * Wraps one capture device found through a moniker. The constructor reads the device's names and
 * CLSID from the moniker's property bag, binds the moniker to a capture filter, and asks that
 * filter for a device interface plus transport, timecode reader, generator and display interfaces.
 * Each of those four optional interfaces that the filter supports is wrapped in its own disposable
 * helper, which the To methods and static op_ accessors hand out. A helper field stays null where
 * the filter lacks that interface. Dispose runs Cleanup, which tears down the helpers, the filter,
 * the device pointer and the moniker in that order, clearing each field.
 */
using System;
using System.Runtime.InteropServices;

namespace Garleza.Devices
{
    public partial class Device
    {
        #region Defines

        #region DeviceCapabilitiesChangeFlags

        /// <summary>
        /// Capability codes. These and the tTypes, tPowerModes, tRates, tSyncAccuracy and
        /// tSeekingAccuracy codes come from one 0x1000-based numbering with no value shared between
        /// them, so a raw code matches at most one member across these enums.
        /// </summary>
        [Flags]
        public enum tCapabilities
        {
            CanRecord = 0x1001,
            CanRecordStrobe = 0x1002,
            HasAudio = 0x1003,
            HasVideo = 0x1004,
            UsesFiles = 0x1005,
            CanSave = 0x1006,
            TimecodeRead = 0x1019,
            TimecodeWrite = 0x101a,
            CtltrkRead = 0x101b,
            IndexRead = 0x101c,
            CanPreview = 0x1028,
            CanMonitorSources = 0x1029,
            VideoInputs = 0x102b,
            AudioInputs = 0x102c,
            NeedsCalibrating = 0x102d,
        };

        #endregion DeviceCapabilitiesChangeFlags

        #region DeviceTypeFlags

        /// <summary>
        /// Device type codes: the first sixteen run from 0x1008 to 0x1017 without a gap, while
        /// Camera, DHVS and Unknown sit apart, from 0x1384 up.
        /// </summary>
        [Flags]
        public enum tTypes
        {
            VCR = 0x1008,
            LaserDisk = 0x1009,
            ATR = 0x100a,
            DDR = 0x100b,
            ROUTER = 0x100c,
            KEYER = 0x100d,
            MIXER_VIDEO = 0x100e,
            DVE = 0x100f,
            WIPEGEN = 0x1010,
            MixerAudio = 0x1011,
            CG = 0x1012,
            TBC = 0x1013,
            TCG = 0x1014,
            GPI = 0x1015,
            Joystick = 0x1016,
            Keyboard = 0x1017,
            Camera = 0x1384,
            DHVS = 0x1386,
            Unknown = 0x1387,
        };

        #endregion DeviceTypeFlags

        #region DevicePowerModeFlags

        [Flags]
        public enum tPowerModes
        {
            DevPowerOn = 0x1032,
            DevPowerOff = 0x1033,
            DevPowerStandby = 0x1034,
        };

        #endregion DevicePowerModeFlags

        #region RateFlags

        [Flags]
        public enum tRates
        {
            Rate24 = 0x1024,
            Rate25 = 0x1025,
            Rate2997 = 0x1026,
            Rate30 = 0x1027,
        };

        #endregion RateFlags

        #region SyncAccuracyFlags

        [Flags]
        public enum tSyncAccuracy
        {
            SynAccPrecise = 0x1020,
            SynAccFrame = 0x1021,
            SynAccRough = 0x1022,
        };

        #endregion SyncAccuracyFlags

        #region SeekingAccuracyFlags

        [Flags]
        public enum tSeekingAccuracy
        {
            SeekPerfect = 0x102f,
            SeekFast = 0x1030,
            SeekSlow = 0x1031,
        };

        #endregion SeekingAccuracyFlags

        #region DevicePortFlags

        /// <summary>
        /// Port codes run 1 through 9 in order, in a small range of their own, apart from the
        /// 0x1000-based codes above.
        /// </summary>
        [Flags]
        public enum tPorts
        {
            DevPortSim = 0x0001,
            DevPortCOM1 = 0x0002,
            DevPortCOM2 = 0x0003,
            DevPortCOM3 = 0x0004,
            DevPortCOM4 = 0x0005,
            DevPortDiaq = 0x0006,
            DevPortARTI = 0x0007,
            DevPort1394 = 0x0008,
            DevPortUSB = 0x0009,
        };

        #endregion DevicePortFlags

        #endregion Defines

        #region Members

        #region Interfaces

        /// <summary>
        /// Moniker this device was built from; the constructor adds a reference to it, and Cleanup
        /// releases that reference.
        /// </summary>
        private unsafe IMoniker* m_pMoniker;
        /// <summary>
        /// Device-control interface queried from the capture filter, or null if the filter lacks
        /// it; kept as a raw pointer, not wrapped, and released in Cleanup.
        /// </summary>
        private unsafe IAMExtDevice* m_pDevice;

        #endregion Interfaces

        #region Strings

        /// <summary>
        /// Filled from the moniker itself by GetDisplayName, not from the property bag.
        /// </summary>
        private String m_pDisplayName;
        /// <summary>
        /// Read from the property bag; stays null if the read fails or the value is not a string.
        /// </summary>
        private String m_pFriendlyName;
        private String m_pDevicePath;

        #endregion Strings

        #region GUIDs

        /// <summary>
        /// Stays Guid.Empty when the CLSID property cannot be read.
        /// </summary>
        private Guid m_DeviceClsid;

        #endregion GUIDs

        #region Creators

        /// <summary>
        /// Helper wrappers, each null when the filter lacks the matching interface, and null again
        /// after Cleanup.
        /// </summary>
        protected ExtTransport m_pExtTransport;
        protected TimecodeReader m_pTimecodeReader;
        protected TimecodeGenerator m_pTimecodeGenerator;
        protected TimecodeDisplay m_pTimecodeDisplay;

        #endregion Creators

        /// <summary>
        /// Wrapper around the bound filter; all interface queries in the constructor go through it.
        /// </summary>
        private Garleza.Utilities.Filter captureFilter;

        #endregion Members

        #region Operators

        /// <summary>
        /// Static accessors that return the same objects as the matching To methods: null where the
        /// interface is absent or after Dispose.
        /// </summary>
        public static ExtTransport op_ExtTransport(Device device)
        {
            return device.m_pExtTransport;
        }

        public static TimecodeReader op_TimecodeReader(Device device)
        {
            return device.m_pTimecodeReader;
        }

        public static TimecodeGenerator op_TimecodeGenerator(Device device)
        {
            return device.m_pTimecodeGenerator;
        }

        public static TimecodeDisplay op_TimecodeDisplay(Device device)
        {
            return device.m_pTimecodeDisplay;
        }

        #endregion Operators

        #region Methods

        #region Conversion

        #region To<Type>()

        /// <summary>
        /// Returns the helper this Device holds, not a new one; Cleanup disposes and drops it, so a
        /// reference kept past Dispose points to a wrapper whose native pointer is null.
        /// </summary>
        public ExtTransport ToExtTransport()
        {
            return m_pExtTransport;
        }

        public TimecodeReader ToTimecodeReader()
        {
            return m_pTimecodeReader;
        }

        public TimecodeGenerator ToTimecodeGenerator()
        {
            return m_pTimecodeGenerator;
        }

        public TimecodeDisplay ToTimecodeDisplay()
        {
            return m_pTimecodeDisplay;
        }

        #endregion To<Type>()

        #endregion Conversion

        #region IDisposable Members

        /// <summary>
        /// Cleanup clears each field after releasing it, so a second Dispose releases nothing
        /// twice.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
            Cleanup();
        }

        #endregion

        #endregion Methods

        #region Properties

        public String DisplayName
        {
            get
            {
                return m_pDisplayName;
            }
        }

        public String FriendlyName
        {
            get
            {
                return m_pFriendlyName;
            }
        }

        public String DevicePath
        {
            get
            {
                return m_pDevicePath;
            }
        }

        public Guid CLSID
        {
            get
            {
                return m_DeviceClsid;
            }
        }

        #endregion Properties

        #region Construction

        /// <summary>
        /// Reads the device's names and CLSID from its moniker's property bag, binds its
        /// capture filter, and gets the filter's device, transport and timecode interfaces,
        /// each null where the filter lacks it.
        /// </summary>
        /// <param name="pMoniker">The device's moniker</param>
        public unsafe Device(IMoniker* pMoniker)
        {
            IPropertyBag* pPropertyBag;
            IBaseFilter* pBaseFilter = null;
            Guid iid = typeof(IPropertyBag).GUID;
            object value;

            // Reads the identity strings first; if this bind fails, hr stays negative, the filter
            // bind is skipped, and the throw below reports this error code.
            int hr = pMoniker->BindToStorage(null, null, ref iid, (void**)&pPropertyBag);
            if (hr >= 0)
            {
                // Each read stands alone: a failed read leaves its field at its default, and
                // construction goes on.
                if (pPropertyBag->Read("FriendlyName", out value, null) >= 0)
                    m_pFriendlyName = value as String;
                if (pPropertyBag->Read("DevicePath", out value, null) >= 0)
                    m_pDevicePath = value as String;
                if (pPropertyBag->Read("CLSID", out value, null) >= 0)
                    m_DeviceClsid = new Guid(value as String);
                // The bag is released before the filter is bound, so it is not held if that bind
                // fails and the constructor throws.
                pPropertyBag->Release();

                iid = typeof(IBaseFilter).GUID;
                hr = pMoniker->BindToObject(null, null, ref iid, (void**)&pBaseFilter);
            }
            // Checks whichever bind ran last; a negative HRESULT is a failure. Example: hr =
            // unchecked((int)0x80004005) formats with {0:X} as "0x80004005". Nothing has been
            // added to the moniker yet, so the throw leaves no reference to undo.
            if (hr < 0)
            {
                throw new ApplicationException(string.Format(
                    "ERROR: Device cannot be constructed.\n Error code is 0x{0:X}", hr));
            }

            // The local reference from BindToObject is dropped once the wrapper exists; from here
            // on, the filter is reached only through captureFilter.
            captureFilter = new Garleza.Utilities.Filter(pBaseFilter);
            pBaseFilter->Release();
            // Stores the caller's moniker with an added reference, so the caller still owns and
            // releases its own; Cleanup releases this one.
            m_pMoniker = pMoniker;
            m_pMoniker->AddRef();
            m_pMoniker->GetDisplayName(null, null, out m_pDisplayName);

            m_pDevice = (IAMExtDevice*)captureFilter.QueryInterface(typeof(IAMExtDevice));

            // Each optional interface goes through the same steps: query, wrap if non-null (the
            // wrapper's constructor adds its own reference), then release the reference the query
            // returned.
            IAMExtTransport* pExtTransport = (IAMExtTransport*)captureFilter.QueryInterface(typeof(IAMExtTransport));
            if (pExtTransport != null)
            {
                m_pExtTransport = new ExtTransport(pExtTransport);
                pExtTransport->Release();
            }

            IAMTimecodeReader* pTimecodeReader = (IAMTimecodeReader*)captureFilter.QueryInterface(typeof(IAMTimecodeReader));
            if (pTimecodeReader != null)
            {
                m_pTimecodeReader = new TimecodeReader(pTimecodeReader);
                pTimecodeReader->Release();
            }

            IAMTimecodeGenerator* pTimecodeGenerator = (IAMTimecodeGenerator*)captureFilter.QueryInterface(typeof(IAMTimecodeGenerator));
            if (pTimecodeGenerator != null)
            {
                m_pTimecodeGenerator = new TimecodeGenerator(pTimecodeGenerator);
                pTimecodeGenerator->Release();
            }

            IAMTimecodeDisplay* pTimecodeDisplay = (IAMTimecodeDisplay*)captureFilter.QueryInterface(typeof(IAMTimecodeDisplay));
            if (pTimecodeDisplay != null)
            {
                m_pTimecodeDisplay = new TimecodeDisplay(pTimecodeDisplay);
                pTimecodeDisplay->Release();
            }
        }

        /// <summary>
        /// Disposes the helpers and the capture filter and releases the native pointers;
        /// each is cleared, so a second call does nothing.
        /// </summary>
        private unsafe void Cleanup()
        {
            // Helpers go first, then the filter they were queried from, then the device pointer,
            // and the moniker last.
            if (m_pExtTransport != null)
            {
                m_pExtTransport.Dispose();
                m_pExtTransport = null;
            }
            if (m_pTimecodeReader != null)
            {
                m_pTimecodeReader.Dispose();
                m_pTimecodeReader = null;
            }
            if (m_pTimecodeGenerator != null)
            {
                m_pTimecodeGenerator.Dispose();
                m_pTimecodeGenerator = null;
            }
            if (m_pTimecodeDisplay != null)
            {
                m_pTimecodeDisplay.Dispose();
                m_pTimecodeDisplay = null;
            }
            if (captureFilter != null)
            {
                captureFilter.Dispose();
                captureFilter = null;
            }
            if (m_pDevice != null)
            {
                // Released, then nulled, so a repeat Cleanup skips it.
                m_pDevice->Release();
                m_pDevice = null;
            }
            if (m_pMoniker != null)
            {
                m_pMoniker->Release();
                m_pMoniker = null;
            }
        }

        #endregion Construction
    }
}

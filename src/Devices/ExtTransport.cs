/*
 * Owns one reference to a native external-transport interface and hands out the raw pointer
 * through an implicit conversion. The constructor adds a reference to the pointer it is given, so
 * the caller still releases its own. Dispose, through Cleanup, releases that added reference once
 * and clears the pointer. The nested enums hold the transport's capability, media-state, mode,
 * output, audio, record-format, signal, speed, step and time codes.
 */
using System;

namespace Garleza.Devices
{
    public sealed partial class ExtTransport : IDisposable
    {
        #region Defines

        #region CapsChangeFlags

        /// <summary>
        /// Capability codes: most lie in the 0x1064–0x107b run, while IsMaster (0x1327) and
        /// MultipleEdits (0x1326) sit outside it; the listing is not in numeric order.
        /// </summary>
        [Flags]
        public enum tCapabilities
        {
            HasClock = 0x107b,
            HasTimer = 0x107a,
            HasTuner = 0x1079,
            CanFreeze = 0x1078,
            CanDetectLength = 0x1077,
            CanInsert = 0x1073,
            CanAssemble = 0x1074,
            FieldStep = 0x1075,
            NeedsCueing = 0x1072,
            NeedsTbc = 0x1071,
            CanSetEE = 0x1067,
            CanSetPB = 0x1068,
            CanDelayVideoIn = 0x1069,
            CanDelayVideoOut = 0x106a,
            CanDelayAudioIn = 0x106b,
            CanDelayAudioOut = 0x106c,
            CanEject = 0x1064,
            CanBumpPlay = 0x1065,
            CanPlayBackwards = 0x1066,
            IsMaster = 0x1327,
            MultipleEdits = 0x1326
        };

        #endregion CapsChangeFlags

        #region MediaStateFlags

        [Flags]
        public enum tMediaStates
        {
            MediaSpinUp = 0x1082,
            MediaSpinDown = 0x1083,
            MediaUnload = 0x1084
        };

        #endregion MediaStateFlags

        #region ModeFlags

        /// <summary>
        /// Most mode codes run from 0x10c8 to 0x10d2. DevLinkOn/Off, RecordFreeze, StepRev and the
        /// PlayFastest/PlaySlowest codes lie in other ranges, and PlaySlowestFwdMode (0x13a6) falls
        /// between the two PlayFastest values.
        /// </summary>
        [Flags]
        public enum tModes
        {
            PlayMode = 0x10c8,
            StopMode = 0x10c9,
            FreezeMode = 0x10ca,
            ThawMode = 0x10cb,
            FFMode = 0x10cc,
            RewMode = 0x10cd,
            RecordMode = 0x10ce,
            RecordStrobeMode = 0x10cf,
            RecordFreezeMode = 0x1328,
            StepFwdMode = 0x10d0,
            StepRevMode = 0x1329,
            ShuttleMode = 0x10d1,
            DevEditCueMode = 0x10d2,
            DevLinkOnMode = 0x1118,
            DevLinkOffMode = 0x1119,
            PlayFastestFwdMode = 0x13a5,
            PlayFastestRevMode = 0x13a7,
            PlaySlowestFwdMode = 0x13a6,
            PlaySlowestRevMode = 0x13a8,
        };

        #endregion ModeFlags

        #region OutputModeFlags

        [Flags]
        public enum tOutputModes
        {
            E2E = 0x1277,
            Playback = 0x1278,
            Off = 0x1279,
        };

        #endregion OutputModeFlags

        #region AudioChannelsFlags

        /// <summary>
        /// The one enum in this file whose channel members are single bits: Audio1 to Audio24 take
        /// bits 0 to 23, so channels combine with |, e.g. Audio1 | Audio3 = 0x5. AudioALL is bit 28
        /// on its own, not the union of the 24 channel bits (0x00FFFFFF).
        /// </summary>
        [Flags]
        public enum tAudioChannels
        {
            Audio1 = 0x00000001,
            Audio2 = 0x00000002,
            Audio3 = 0x00000004,
            Audio4 = 0x00000008,
            Audio5 = 0x00000010,
            Audio6 = 0x00000020,
            Audio7 = 0x00000040,
            Audio8 = 0x00000080,
            Audio9 = 0x00000100,
            Audio10 = 0x00000200,
            Audio11 = 0x00000400,
            Audio12 = 0x00000800,
            Audio13 = 0x00001000,
            Audio14 = 0x00002000,
            Audio15 = 0x00004000,
            Audio16 = 0x00008000,
            Audio17 = 0x00010000,
            Audio18 = 0x00020000,
            Audio19 = 0x00040000,
            Audio20 = 0x00080000,
            Audio21 = 0x00100000,
            Audio22 = 0x00200000,
            Audio23 = 0x00400000,
            Audio24 = 0x00800000,
            AudioALL = 0x10000000,
        };

        #endregion AudioChannelsFlags

        #region AudioParamFlags

        [Flags]
        public enum tAudioParams
        {
            TransAudioEnableOutput = 0x1280,
            TransAudioEnableRecord = 0x1282,
            TransAudioEnableSelsync = 0x1283,
            TransAudioSetMonitor = 0x1285,
            TransAudioSetSource = 0x1284,
        };

        #endregion AudioParamFlags

        #region RecordFormatFlags

        [Flags]
        public enum tRecordFormats
        {
            SP = 0x122c,
            LP = 0x122d,
            EP = 0x122e,
        };

        #endregion RecordFormatFlags

        #region SignalFlags

        [Flags]
        public enum tSignals
        {
            Signal_525_60_SD = 0x13ae,
            Signal_525_60_SDL = 0x13af,
            Signal_625_50_SD = 0x13b0,
            Signal_625_50_SDL = 0x13b1,
            Signal_MPEG2TS = 0x13b2,
        };

        #endregion SignalFlags

        #region SpeedFlags

        /// <summary>
        /// Forward and reverse, variable and shuttle speeds each have separate Max and Min codes;
        /// the Min values lie in 0x1320–0x1325, apart from the first two Max values.
        /// </summary>
        [Flags]
        public enum tSpeedFlags
        {
            FwdVariableMax = 0x106d,
            FwdVariableMin = 0x1320,
            RevVariableMax = 0x106e,
            RevVariableMin = 0x1321,
            FwdShuttleMax = 0x1322,
            FwdShuttleMin = 0x1323,
            RevShuttleMax = 0x1324,
            RevShuttleMin = 0x1325,
        };

        #endregion SpeedFlags

        #region StepUnitFlags

        [Flags]
        public enum tStepUnits
        {
            StepField = 0x1231,
            StepFrame = 0x1232,
            Step3_2Pulldown = 0x1233,
        };

        #endregion StepUnitFlags

        #region TimeFormatFlags

        [Flags]
        public enum tTimeFormats
        {
            MillisecondsFormat = 0x121d,
            FramesFormat = 0x121e,
            ReferenceTimeFormat = 0x121f,
            HMSFFormat = 0x1223,
            TMSFFormat = 0x1224,
        };

        #endregion TimeFormatFlags

        #region TimeRefFlags

        [Flags]
        public enum tTimeRefs
        {
            Timecode = 0x1226,
            ControlTrack = 0x1227,
            Index = 0x1228,
            ATN = 0x13be,
        };

        #endregion TimeRefFlags
        #endregion Defines

        #region Members

        /// <summary>
        /// Set once Cleanup has released the pointer, so a repeat call does not release it again.
        /// </summary>
        private bool bDisposed;

        /// <summary>
        /// Native transport; null after Dispose.
        /// </summary>
        private unsafe IAMExtTransport* m_pExtTransport;

        #endregion Members

        #region Operators

        /// <summary>
        /// Returns the raw pointer without adding a reference, so the result is usable only while
        /// this wrapper is undisposed; after Dispose, it is null.
        /// </summary>
        public static unsafe implicit operator IAMExtTransport*(ExtTransport extTransport)
        {
            return extTransport.m_pExtTransport;
        }

        #endregion Operators

        #region IDisposable Members

        /// <summary>
        /// Suppresses finalization, then releases; a repeat call finds bDisposed set and does
        /// nothing.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
            Cleanup();
        }

        #endregion

        #region Construction

        /// <summary>
        /// Wraps a native transport and adds a reference to it.
        /// </summary>
        /// <param name="pExtTransport">Native transport</param>
        public unsafe ExtTransport(IAMExtTransport* pExtTransport)
        {
            m_pExtTransport = pExtTransport;
            // Adds a reference so the wrapper owns one apart from the caller's; Device releases
            // its own right after constructing this.
            m_pExtTransport->AddRef();
        }

        /// <summary>
        /// Releases the native transport once.
        /// </summary>
        private unsafe void Cleanup()
        {
            if (!bDisposed)
            {
                // This single Release matches the AddRef in the constructor.
                m_pExtTransport->Release();
                m_pExtTransport = null;
                bDisposed = true;
            }
        }

        #endregion Construction
    }
}

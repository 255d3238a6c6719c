/*
 * Owns one reference to a native timecode-generator interface, added in the constructor and
 * released once by Dispose through Cleanup. Its implicit conversion hands out the raw pointer. The
 * enums give timecode type, sync source and reference source codes.
 */
using System;

namespace Garleza.Devices
{
    public sealed partial class TimecodeGenerator : IDisposable
    {
        #region Defines

        #region TimecodeTypeFlags

        [Flags]
        public enum tTimecodeTypes
        {
            SMPTE_LTC = 0x1191,
            SMPTE_VITC = 0x1192,
            MidiQF = 0x1193,
            MidiFull = 0x1194,
        };

        #endregion TimecodeTypeFlags

        #region SyncSourceFlags

        [Flags]
        public enum tSyncSources
        {
            Video = 0x119b,
            Reader = 0x119c,
            Free = 0x119d,
        };

        #endregion SyncSourceFlags

        #region ReferenceSourceFlags

        /// <summary>
        /// Reader and Free carry the same values as in tSyncSources (0x119c, 0x119d), so a cast
        /// between the two enums keeps those members; Video has no counterpart here.
        /// </summary>
        [Flags]
        public enum tReferenceSources
        {
            Reader = 0x119c,
            Free = 0x119d,
        };

        #endregion ReferenceSourceFlags

        #endregion Defines

        #region Members

        private bool bDisposed;

        private unsafe IAMTimecodeGenerator* m_pTimecodeGenerator;

        #endregion Members

        #region Operators

        /// <summary>
        /// Raw pointer without an added reference; null once disposed.
        /// </summary>
        public static unsafe implicit operator IAMTimecodeGenerator*(TimecodeGenerator timecodeGenerator)
        {
            return timecodeGenerator.m_pTimecodeGenerator;
        }

        #endregion Operators

        #region IDisposable Members

        public void Dispose()
        {
            GC.SuppressFinalize(this);
            Cleanup();
        }

        #endregion

        #region Construction

        /// <summary>
        /// Wraps a native timecode generator and adds a reference to it.
        /// </summary>
        /// <param name="pTimecodeGenerator">Native timecode generator</param>
        public unsafe TimecodeGenerator(IAMTimecodeGenerator* pTimecodeGenerator)
        {
            m_pTimecodeGenerator = pTimecodeGenerator;
            // Matched by the single Release in Cleanup; the caller's reference is untouched.
            m_pTimecodeGenerator->AddRef();
        }

        /// <summary>
        /// Releases the native timecode generator once.
        /// </summary>
        private unsafe void Cleanup()
        {
            if (!bDisposed)
            {
                // Guarded by bDisposed, so repeated Dispose calls release once.
                m_pTimecodeGenerator->Release();
                m_pTimecodeGenerator = null;
                bDisposed = true;
            }
        }

        #endregion Construction
    }
}

/*
 * Owns one reference to a native timecode-reader interface, added in the constructor and released
 * once by Dispose through Cleanup. Its implicit conversion hands out the raw pointer, and tSources
 * lists the reader's source codes.
 */
using System;

namespace Garleza.Devices
{
    public sealed partial class TimecodeReader : IDisposable
    {
        #region Defines

        #region SourceStringFlags

        [Flags]
        public enum tSources
        {
            LTC = 0x11a1,
            VITC = 0x11a2,
            CT = 0x11a3,
            LastValue = 0x11a5,
        };

        #endregion SourceStringFlags

        #endregion Defines

        #region Members

        private bool bDisposed;

        private unsafe IAMTimecodeReader* m_pTimecodeReader;

        #endregion Members

        #region Operators

        /// <summary>
        /// Raw pointer without an added reference; null once disposed.
        /// </summary>
        public static unsafe implicit operator IAMTimecodeReader*(TimecodeReader timecodeReader)
        {
            return timecodeReader.m_pTimecodeReader;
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
        /// Wraps a native timecode reader and adds a reference to it.
        /// </summary>
        /// <param name="pTimecodeReader">Native timecode reader</param>
        public unsafe TimecodeReader(IAMTimecodeReader* pTimecodeReader)
        {
            m_pTimecodeReader = pTimecodeReader;
            // Matched by the single Release in Cleanup.
            m_pTimecodeReader->AddRef();
        }

        /// <summary>
        /// Releases the native timecode reader once.
        /// </summary>
        private unsafe void Cleanup()
        {
            if (!bDisposed)
            {
                // bDisposed makes repeat calls skip this.
                m_pTimecodeReader->Release();
                m_pTimecodeReader = null;
                bDisposed = true;
            }
        }

        #endregion Construction
    }
}

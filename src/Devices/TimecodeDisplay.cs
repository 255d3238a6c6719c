/*
 * Owns one reference to a native timecode-display interface, added in the constructor and released
 * once by Dispose through Cleanup. Its implicit conversion hands out the raw pointer. The enums
 * give the display's source, position, intensity and size codes.
 */
using System;

namespace Garleza.Devices
{
    public sealed partial class TimecodeDisplay : IDisposable
    {
        #region Defines

        #region SourceFlags

        [Flags]
        public enum tSources
        {
            TCR = 0x11a7,
            TCG = 0x11a8,
        };

        #endregion SourceFlags

        #region PositionFlags

        /// <summary>
        /// Positions are single bits, vertical in the low byte and horizontal in the next, so one
        /// of each combines: Top | Left = 0x0101, Bottom | Right = 0x0404.
        /// </summary>
        [Flags]
        public enum tPositions
        {
            Top = 0x0001,
            Middle = 0x0002,
            Bottom = 0x0004,
            Center = 0x0200,
            Left = 0x0100,
            Right = 0x0400,
        };

        #endregion PositionFlags

        #region IntensityFlags

        [Flags]
        public enum tIntensity
        {
            High = 0x11b5,
            Low = 0x11b6,
        };

        #endregion IntensityFlags

        #region SizeFlags

        [Flags]
        public enum tSizes
        {
            Small = 0x11aa,
            Medium = 0x11ab,
            Large = 0x11ac,
        };

        #endregion SizeFlags

        #endregion Defines

        #region Members

        private bool bDisposed;

        private unsafe IAMTimecodeDisplay* m_pTimecodeDisplay;

        #endregion Members

        #region Operators

        /// <summary>
        /// Raw pointer without an added reference; null once disposed.
        /// </summary>
        public static unsafe implicit operator IAMTimecodeDisplay*(TimecodeDisplay timecodeDisplay)
        {
            return timecodeDisplay.m_pTimecodeDisplay;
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
        /// Wraps a native timecode display and adds a reference to it.
        /// </summary>
        /// <param name="pTimecodeDisplay">Native timecode display</param>
        public unsafe TimecodeDisplay(IAMTimecodeDisplay* pTimecodeDisplay)
        {
            m_pTimecodeDisplay = pTimecodeDisplay;
            // This reference is the one Cleanup releases; the caller keeps its own.
            m_pTimecodeDisplay->AddRef();
        }

        /// <summary>
        /// Releases the native timecode display once.
        /// </summary>
        private unsafe void Cleanup()
        {
            if (!bDisposed)
            {
                // Runs once only: bDisposed blocks a second Release after the pointer has been
                // nulled.
                m_pTimecodeDisplay->Release();
                m_pTimecodeDisplay = null;
                bDisposed = true;
            }
        }

        #endregion Construction
    }
}

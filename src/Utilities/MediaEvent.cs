using System;
using Garleza.Win32;
using DShowNET;

namespace Garleza.Utilities
{
	/// <summary>
	/// IMediaEventEx object helper.
	/// </summary>
	public sealed class MediaEvent : IDisposable
	{
		[System.Flags]
		public enum tEventNotification
		{
			/// <summary>
			/// Note the inverted sense: 1 disables notifications and 0 enables them.
			/// </summary>
			EventNotificationDisabled	= 0x00000001,
			EventNotificationEnabled	= 0x00000000
		};

		private bool bDisposed;
		unsafe private IMediaEventEx* m_pMediaEvent;

		/// <summary>
		/// Converts to IMediaEventEx*.
		/// </summary>
		/// <param name="mediaEvent">MediaEvent object to be converted</param>
		public static unsafe implicit operator IMediaEventEx*(MediaEvent mediaEvent)
		{
			// Returns the native pointer without adding a reference.
			return mediaEvent.m_pMediaEvent;
		}

		/// <summary>
		/// Constructor: wraps a native IMediaEventEx* and adds a reference to it.
		/// </summary>
		/// <param name="pMediaEvent">Native interface</param>
		public unsafe MediaEvent(IMediaEventEx* pMediaEvent)
		{
			bDisposed = false;
			m_pMediaEvent = pMediaEvent;
			m_pMediaEvent->AddRef();
		}

		/// <summary>
		/// Allows clean up resources.
		/// </summary>
		public unsafe void Dispose()
		{
			if(!bDisposed)
			{
				if(m_pMediaEvent != null)
				{
					m_pMediaEvent->Release();
					m_pMediaEvent = null;
				}
				bDisposed = true;
			}
		}
	}
}

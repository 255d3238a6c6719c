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
		unsafe protected IMediaEventEx* m_pMediaEvent;

		/// <summary>
		/// Converts to IMediaEventEx*.
		/// </summary>
		/// <param name="mediaEvent">MediaEvent object to be converted</param>
		public static unsafe implicit operator IMediaEventEx*(MediaEvent mediaEvent)
		{
			// Returns the native pointer without adding a reference.
			return mediaEvent.m_pMediaEvent;
		}
	}
}

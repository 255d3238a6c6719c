using System;
using DShowNET;

namespace Garleza.Utilities
{
	/// <summary>
	/// IMediaSeeking object help.
	/// </summary>
	public sealed class MediaSeeking : IDisposable
	{
		#region Enums
		/// <summary>
		/// These flags can be combined; each bit is one seeking capability.
		/// </summary>
		[System.Flags]
		public enum tSeekingCapabilities
		{
			CanDoSegments		= 0x00000080,
			CanPlayBackwards	= 0x00000040,
			CanGetDuration		= 0x00000020,
			CanGetStopPos		= 0x00000010,
			CanGetCurrentPos	= 0x00000008,
			CanSeekBackwards	= 0x00000004,
			CanSeekForwards		= 0x00000002,
			CanSeekAbsolute		= 0x00000001,
			Source				= 0x00000100
		}

		[System.Flags]
		public enum tPositioningMode
		{
			NoFlush							= 0x00000020,
			Segment							= 0x00000010,
			ReturnTime						= 0x00000008,
			SeekToKeyFrame					= 0x00000004,
			/// <summary>
			/// IncrementalPositioning is 3, which overlaps both the absolute and the relative bits,
			/// so test for it by equality rather than by bit.
			/// </summary>
			IncrementalPositioning			= 0x00000003,
			RelativePositioning				= 0x00000002,
			AbsolutePositioning				= 0x00000001,
			/// <summary>
			/// The lower two bits pick the positioning mode and the higher bits are modifiers.
			/// </summary>
			NoPositioning					= 0x00000000
		}

		#endregion
			
		private bool bDisposed;
		unsafe private IMediaSeeking* m_pMediaSeeking;

		/// <summary>
		/// Converts to IMediaSeeking*.
		/// </summary>
		/// <param name="mediaSeeking">Object to be converted</param>
		public static unsafe implicit operator IMediaSeeking*(MediaSeeking mediaSeeking)
		{
			return mediaSeeking.m_pMediaSeeking;
		}

		/// <summary>
		/// Constructor: wraps a native IMediaSeeking* and adds a reference to it.
		/// </summary>
		/// <param name="pMediaSeeking">Native interface</param>
		public unsafe MediaSeeking(IMediaSeeking* pMediaSeeking)
		{
			bDisposed = false;
			m_pMediaSeeking = pMediaSeeking;
			m_pMediaSeeking->AddRef();
		}

		/// <summary>
		/// Allows clean up resources.
		/// </summary>
		public unsafe void Dispose()
		{
			if(!bDisposed)
			{
				if(m_pMediaSeeking != null)
				{
					m_pMediaSeeking->Release();
					m_pMediaSeeking = null;
				}
				bDisposed = true;
			}
		}
	}
}

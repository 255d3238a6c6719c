using System;

namespace Garleza.Utilities
{
	/// <summary>
	/// IMediaControl object helper.
	/// </summary>
	public sealed class MediaControl : IDisposable
	{
		private bool bDisposed;
		unsafe private IMediaControl* m_pMediaControl;

		/// <summary>
		/// Converts to IMediaControl*.
		/// </summary>
		/// <param name="mediaControl">MediaControl object to be converted</param>
		public static unsafe implicit operator IMediaControl*(MediaControl mediaControl)
		{
			// Returns the native pointer directly; it becomes invalid once this wrapper releases
			// it.
			return mediaControl.m_pMediaControl;
		}

		/// <summary>
		/// Constructor: wraps a native IMediaControl* and adds a reference to it.
		/// </summary>
		/// <param name="pMediaControl">Native interface</param>
		public unsafe MediaControl(IMediaControl* pMediaControl)
		{
			bDisposed = false;
			m_pMediaControl = pMediaControl;
			m_pMediaControl->AddRef();
		}

		/// <summary>
		/// Allows clean up resources.
		/// </summary>
		public unsafe void Dispose()
		{
			if(!bDisposed)
			{
				if(m_pMediaControl != null)
				{
					m_pMediaControl->Release();
					m_pMediaControl = null;
				}
				bDisposed = true;
			}
		}

		/// <summary>
		/// Waits until specified time and gets the state of the Filter Graph Manager.
		/// </summary>
		/// <param name="timeout">Time-out value, in milliseconds</param>
		/// <returns>
		/// <b>graphState</b> - graphIntermediate while a state change is pending,
		/// graphPausedButCannotCueData for a paused live graph, graphError on failure.
		/// </returns>
		public unsafe tGraphState GetState(int timeout)
		{
			const int VFW_S_STATE_INTERMEDIATE = 0x00040237;
			const int VFW_S_CANT_CUE = 0x00040268;
			int state;

			int hr = m_pMediaControl->GetState(timeout, &state);
			if( hr < 0 )
				return tGraphState.graphError;
			if( hr == VFW_S_STATE_INTERMEDIATE )
				return tGraphState.graphIntermediate;
			if( hr == VFW_S_CANT_CUE )
				return tGraphState.graphPausedButCannotCueData;
			return (tGraphState)state;
		}
	}
}

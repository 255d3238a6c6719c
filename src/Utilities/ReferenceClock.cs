using System;
using DShowNET;

namespace Garleza.Utilities
{
	/// <summary>
	/// Reference clock helper.
	/// </summary>
	public abstract class ReferenceClock
	{
		/// <summary>
		/// Allows clean up resources.
		/// </summary>
		public abstract void Dispose();

		/// <summary>
		/// Gets the reference clock time.
		/// </summary>
		/// <returns>
		/// The reference time.
		/// </returns>
		public abstract long GetTime();

		/// <summary>
		/// Advises the reference clock time.
		/// </summary>
		public abstract ulong AdviseTime(long rtBaseTime, long rtStreamTime, IntPtr eventHandle);

		/// <summary>
		/// Advises the reference clock periodic time.
		/// </summary>
		/// <param name="rtStartTime">The start periodic time</param>
		/// <param name="rtPeriodTime">The period for periodic time</param>
		/// <param name="semaphoreHandle">The semaphore handle to use on timer event</param>
		public abstract ulong AdvisePeriodic(long rtStartTime, long rtPeriodTime, IntPtr semaphoreHandle);

		/// <summary>
		/// Cancels an advise request using the token returned by AdviseTime or AdvisePeriodic.
		/// </summary>
		public abstract void Unadvise(ulong adviseToken);
	}

	/// <summary>
	/// Wraps a native reference clock pointer.
	/// </summary>
	internal class InternalReferenceClock : ReferenceClock
	{
		unsafe private IReferenceClock* m_pReferenceClock;
		private bool bDisposed;

		/// <summary>
		/// Returns the stored pointer without adding a reference.
		/// </summary>
		public static unsafe implicit operator IReferenceClock*( InternalReferenceClock referenceClock )
		{
			return referenceClock.m_pReferenceClock;
		}

		/// <summary>
		/// Constructor: wraps a native reference clock and adds a reference to it.
		/// </summary>
		/// <param name="pReferenceClock">Native reference clock</param>
		public unsafe InternalReferenceClock( IReferenceClock* pReferenceClock )
		{
			bDisposed = false;
			m_pReferenceClock = pReferenceClock;
			m_pReferenceClock->AddRef();
		}

		public override unsafe void Dispose()
		{
			if(!bDisposed)
			{
				if(m_pReferenceClock != null)
				{
					m_pReferenceClock->Release();
					m_pReferenceClock = null;
				}
				bDisposed = true;
			}
		}

		/// <summary>
		/// Gets the reference clock time, in 100 ns units.
		/// </summary>
		public override unsafe long GetTime()
		{
			long time;
			int hr = m_pReferenceClock->GetTime( &time );
			if( hr < 0 )
				throw new ApplicationException( string.Format("ERROR: ReferenceClock::GetTime failure.\n Error code is 0x{0:X}", hr ));
			return time;
		}

		/// <summary>
		/// Sets the event once the clock reaches rtBaseTime + rtStreamTime.
		/// </summary>
		/// <returns>The advise token.</returns>
		public override unsafe ulong AdviseTime( long rtBaseTime, long rtStreamTime, IntPtr eventHandle )
		{
			ulong adviseToken;
			int hr = m_pReferenceClock->AdviseTime( rtBaseTime, rtStreamTime, (void*)eventHandle, &adviseToken );
			if( hr < 0 )
				throw new ApplicationException( string.Format("ERROR: ReferenceClock::AdviseTime failure.\n Error code is 0x{0:X}", hr ));
			return adviseToken;
		}

		/// <summary>
		/// Releases the semaphore once each period from rtStartTime on.
		/// </summary>
		/// <returns>The advise token.</returns>
		public override unsafe ulong AdvisePeriodic( long rtStartTime, long rtPeriodTime, IntPtr semaphoreHandle )
		{
			ulong adviseToken;
			int hr = m_pReferenceClock->AdvisePeriodic( rtStartTime, rtPeriodTime, (void*)semaphoreHandle, &adviseToken );
			if( hr < 0 )
				throw new ApplicationException( string.Format("ERROR: ReferenceClock::AdvisePeriodic failure.\n Error code is 0x{0:X}", hr ));
			return adviseToken;
		}

		public override unsafe void Unadvise( ulong adviseToken )
		{
			int hr = m_pReferenceClock->Unadvise( adviseToken );
			if( hr < 0 )
				throw new ApplicationException( string.Format("ERROR: ReferenceClock::Unadvise failure.\n Error code is 0x{0:X}", hr ));
		}
	}
}

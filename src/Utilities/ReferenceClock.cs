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
		public static unsafe implicit operator IReferenceClock*( InternalReferenceClock imc )
		{
			return imc.m_pReferenceClock;
		}
	}
}

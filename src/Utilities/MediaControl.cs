using System;

namespace Garleza.Utilities
{
	/// <summary>
	/// IMediaControl object helper.
	/// </summary>
	public sealed class MediaControl : IDisposable
	{
		private bool bDisposed;
		unsafe protected IMediaControl* m_pMediaControl;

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
	}
}

using System;
using System.Threading;
using System.Collections;

namespace Garleza.Utilities
{
	/// <summary>
	/// Use this to get asynchronously notified about monitored parameters changes.
	/// </summary>
	public partial class ModuleCallbackNotify : IDisposable
	{		///<param name="guids">List of GUIDs of changed parameters</param>	
		/// <summary>
		/// Receives the GUIDs of the parameters reported as changed in one notification.
		/// </summary>
		public delegate void ModuleNotifyEventHandler(ArrayList guids);

		unsafe private ModuleCallback* m_pModuleCallback;
		private Thread workerThread;
		unsafe private void* m_hCallbackEvent;

		bool bDisposed;
		bool bStopThreadProc;

		/// <summary>
		/// Allows clean up resources.
		/// </summary>
		public virtual unsafe void Dispose()
		{
			ModuleCallback* temp;
			if(!bDisposed)
			{
				// stop NotifyThreadProc
				Thread thread = workerThread;
				if(thread != null)
				{
					// Signals the worker loop to exit; the flag must be set before Join or the
					// thread has no reason to stop.
					bStopThreadProc = true;
					// Waits at most 100 ms, so disposal continues even if the worker has not
					// finished yet.
					thread.Join(100);
				}

				temp = m_pModuleCallback;
				if(temp != null)
				{
					// The native callback is torn down before the event handle is closed below, so
					// it cannot signal a closed handle.
					ModuleCallback* mc = temp;
					ModuleCallback_ModuleCallback(mc);
					delete(mc);
					// Cleared so a second pass through this code never deletes the same callback
					// twice.
					m_pModuleCallback = null;
				}
				
				Win32.CloseHandle(m_hCallbackEvent);

				// Set last, so any repeated Dispose call after this point does nothing.
				bDisposed = true;
			}
		}

		/// <summary>
		/// Exposes the native callback pointer for registration with a module; it is null after
		/// Dispose.
		/// </summary>
		public static unsafe implicit operator void*(ModuleCallbackNotify callbackNotify)
		{
			return callbackNotify.m_pModuleCallback;
		}

		public virtual event ModuleNotifyEventHandler ModuleNotify;
		protected virtual void raise_ModuleNotify(ArrayList guids)
		{
			// Copies the delegate first so a handler removed on another thread between the check
			// and the call cannot cause a null invoke.
			ModuleNotifyEventHandler moduleNotify = ModuleNotify;
			if(moduleNotify != null)
			{
				moduleNotify(guids);
			}
		}
	}
}

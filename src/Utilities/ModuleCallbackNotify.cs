using System;
using System.Threading;
using System.Collections;
using Garleza.Win32;

namespace Garleza.Utilities
{
	/// <summary>
	/// Use this to get asynchronously notified about monitored parameters changes.
	/// </summary>
	public partial class ModuleCallbackNotify : IDisposable
	{
		/// <summary>
		/// Receives the GUIDs of the parameters reported as changed in one notification.
		/// </summary>
		/// <param name="guids">List of GUIDs of changed parameters</param>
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
			if(!bDisposed)
			{
				// stop NotifyThreadProc
				if(workerThread != null)
				{
					// Signals the worker loop to exit; the flag must be set before Join or the
					// thread has no reason to stop.
					bStopThreadProc = true;
					// Waits at most 100 ms, so disposal continues even if the worker has not
					// finished yet.
					workerThread.Join(100);
				}

				if(m_pModuleCallback != null)
				{
					// The native callback is torn down before the event handle is closed below, so
					// it cannot signal a closed handle.
					DetachModuleCallback(m_pModuleCallback);
					ReleaseModuleCallback(m_pModuleCallback);
					// Cleared so a second pass through this code never releases the same callback
					// twice.
					m_pModuleCallback = null;
				}
				
				Kernel32.CloseHandle(m_hCallbackEvent);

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

		/// <summary>
		/// Constructor: creates the callback event, the native callback that signals
		/// it, and the worker thread that raises ModuleNotify.
		/// </summary>
		public unsafe ModuleCallbackNotify()
		{
			bDisposed = false;
			bStopThreadProc = false;
			m_hCallbackEvent = Kernel32.CreateEvent(null, false, false, null);
			m_pModuleCallback = (ModuleCallback*)new ModuleCallbackSink(m_hCallbackEvent).Pointer;

			workerThread = new Thread(new ThreadStart(NotifyThreadProc));
			workerThread.IsBackground = true;
			workerThread.Start();
		}

		/// <summary>
		/// Waits on the callback event in 20 ms slices, well under the 100 ms that
		/// Dispose waits, and raises ModuleNotify once for each notification.
		/// </summary>
		private unsafe void NotifyThreadProc()
		{
			ArrayList guids;
			while(!bStopThreadProc)
			{
				if(Kernel32.WaitForSingleObject(m_hCallbackEvent, 20) != Kernel32.WAIT_OBJECT_0)
					continue;

				ModuleCallback* mc = m_pModuleCallback;
				while(mc != null && (guids = Sink(mc).Dequeue()) != null)
				{
					raise_ModuleNotify(guids);
				}
			}
		}

		private static unsafe ModuleCallbackSink Sink(ModuleCallback* mc)
		{
			return (ModuleCallbackSink)ComObject.FromPointer(mc);
		}

		/// <summary>
		/// Detaches the native callback: it stops signalling the event, and what it
		/// still holds is dropped.
		/// </summary>
		private static unsafe void DetachModuleCallback(ModuleCallback* mc)
		{
			Sink(mc).Detach();
		}

		/// <summary>
		/// Releases this object's reference to the native callback; it is freed
		/// once no module holds it.
		/// </summary>
		private static unsafe void ReleaseModuleCallback(ModuleCallback* mc)
		{
			Sink(mc).Release();
		}
	}
}

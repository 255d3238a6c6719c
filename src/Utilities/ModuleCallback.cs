using System;
using System.Collections;
using Garleza.Win32;

namespace Garleza.Utilities
{
	/// <summary>
	/// Native module callback: a pointer to it is the cell of a ModuleCallbackSink,
	/// which is the IModuleCallback* that a module is given.
	/// </summary>
	internal struct ModuleCallback
	{
	}

	/// <summary>
	/// IModuleCallback implementation: queues the GUIDs of each notification and
	/// signals the callback event.
	/// </summary>
	internal unsafe class ModuleCallbackSink : ComObject, IModuleCallback.Methods
	{
		private readonly Queue notifications = new Queue();
		private void* m_hCallbackEvent;

		public ModuleCallbackSink(void* hCallbackEvent)
		{
			m_hCallbackEvent = hCallbackEvent;
		}

		/// <summary>
		/// Called by the module with the GUIDs of the changed parameters.
		/// </summary>
		public int OnModuleNotify(int count, Guid* paramIDs)
		{
			ArrayList guids = new ArrayList();
			for(int i=0; i<count; i++)
			{
				guids.Add(paramIDs[i]);
			}

			lock(notifications)
			{
				// Once detached, notifications are dropped.
				if(m_hCallbackEvent != null)
				{
					notifications.Enqueue(guids);
					Kernel32.SetEvent(m_hCallbackEvent);
				}
			}
			return 0;
		}

		/// <summary>
		/// Gets the oldest pending notification, or null if there is none.
		/// </summary>
		public ArrayList Dequeue()
		{
			lock(notifications)
			{
				return notifications.Count > 0 ? (ArrayList)notifications.Dequeue() : null;
			}
		}

		/// <summary>
		/// Stops signalling the event and drops the pending notifications.
		/// </summary>
		public void Detach()
		{
			lock(notifications)
			{
				m_hCallbackEvent = null;
				notifications.Clear();
			}
		}
	}
}

// Stand-in for the Windows calls the library makes: ole32's object creation and task memory, the
// CLSID parser of the DShowNET interop library, and kernel32's event, semaphore and sleep calls over
// managed wait handles.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

namespace DShowNET
{
	public static unsafe class Ole32
	{
		/// <summary>
		/// The classes CoCreateInstance can make, by CLSID.
		/// </summary>
		static readonly Dictionary<Guid, Func<ComObject>> classes = new Dictionary<Guid, Func<ComObject>>
		{
			{ SampleFilters.CLSID_FilterGraph, () => new FilterGraph() },
			{ SampleFilters.CLSID_SystemDeviceEnum, () => new SystemDeviceEnum() },
			{ SampleFilters.CLSID_Source, () => new SampleFilter(false, new Guid[0], SampleFilters.MEDIATYPE_Video, SampleFilters.MEDIATYPE_Audio) },
			{ SampleFilters.CLSID_LiveSource, () => new SampleFilter(true, new Guid[0], SampleFilters.MEDIATYPE_Video) },
			{ SampleFilters.CLSID_VideoRenderer, () => new VideoRenderer() },
			{ SampleFilters.CLSID_AudioRenderer, () => new SampleFilter(false, new[] { SampleFilters.MEDIATYPE_Audio }) },
			{ SampleFilters.CLSID_Encoder, () => new SampleEncoder() },
		};

		/// <summary>
		/// The outer object and context arguments are ignored in this stub, so it never aggregates,
		/// whereas ole32 uses them for aggregation and to choose the server kind.
		/// </summary>
		public static int CoCreateInstance(ref Guid clsid, void* outer, int context, ref Guid iid, void** ppv)
		{
			Func<ComObject> create;
			if(!classes.TryGetValue(clsid, out create))
			{
				*ppv = null;
				return HResult.REGDB_E_CLASSNOTREG;
			}
			ComObject obj = create();
			int hr = obj.QueryInterface(ref iid, ppv);
			obj.Release();
			return hr;
		}

		public static IntPtr CoTaskMemAlloc(int size)
		{
			return Marshal.AllocCoTaskMem(size);
		}

		public static void CoTaskMemFree(IntPtr ptr)
		{
			Marshal.FreeCoTaskMem(ptr);
		}
	}

	public static unsafe class MediaTypes
	{
		/// <summary>
		/// Parses a braced GUID string into the structure; CO_E_CLASSSTRING when it is not one.
		/// </summary>
		public static int CLSIDFromString(char* str, _GUID* clsid)
		{
			Guid guid;
			if(!Guid.TryParse(new string(str), out guid))
				return unchecked((int)0x800401F3);
			*(Guid*)clsid = guid;
			return HResult.S_OK;
		}
	}
}

namespace Garleza.Win32
{
	/// <summary>
	/// Handles are numbers standing for managed wait handles; a closed or unknown handle fails.
	/// </summary>
	public static unsafe class Kernel32
	{
		public const uint WAIT_OBJECT_0 = 0;
		public const uint WAIT_TIMEOUT = 0x102;
		public const uint WAIT_FAILED = 0xFFFFFFFF;
		public const uint INFINITE = 0xFFFFFFFF;

		static readonly Dictionary<IntPtr, WaitHandle> handles = new Dictionary<IntPtr, WaitHandle>();
		static long lastHandle;

		static void* Add(WaitHandle waitHandle)
		{
			lock(handles)
			{
				IntPtr handle = new IntPtr(++lastHandle * 4);
				handles.Add(handle, waitHandle);
				return (void*)handle;
			}
		}

		static WaitHandle Get(void* handle)
		{
			lock(handles)
			{
				WaitHandle waitHandle;
				handles.TryGetValue((IntPtr)handle, out waitHandle);
				return waitHandle;
			}
		}

		public static void* CreateEvent(void* attributes, bool manualReset, bool initialState, string name)
		{
			// The attributes and name are ignored, so each call makes a new unnamed event; the
			// kernel32 CreateEvent opens the existing object when the name is already in use.
			// CreateSemaphore below ignores its name in the same way.
			return Add(new EventWaitHandle(initialState, manualReset ? EventResetMode.ManualReset : EventResetMode.AutoReset));
		}

		public static int SetEvent(void* handle)
		{
			EventWaitHandle waitHandle = Get(handle) as EventWaitHandle;
			return waitHandle != null && waitHandle.Set() ? 1 : 0;
		}

		public static void* CreateSemaphore(void* attributes, int initialCount, int maximumCount, string name)
		{
			return Add(new Semaphore(initialCount, maximumCount));
		}

		public static int ReleaseSemaphore(void* handle, int releaseCount, int* previousCount)
		{
			Semaphore semaphore = Get(handle) as Semaphore;
			if(semaphore == null)
				return 0;
			try
			{
				int previous = semaphore.Release(releaseCount);
				if(previousCount != null)
					*previousCount = previous;
				return 1;
			}
			catch(SemaphoreFullException)
			{
				return 0;
			}
		}

		public static uint WaitForSingleObject(void* handle, uint milliseconds)
		{
			WaitHandle waitHandle = Get(handle);
			try
			{
				if(waitHandle == null)
					return WAIT_FAILED;
				return waitHandle.WaitOne(milliseconds == INFINITE ? -1 : (int)milliseconds) ? WAIT_OBJECT_0 : WAIT_TIMEOUT;
			}
			catch(ObjectDisposedException)
			{
				return WAIT_FAILED;
			}
		}

		public static int CloseHandle(void* handle)
		{
			WaitHandle waitHandle;
			lock(handles)
			{
				if(!handles.TryGetValue((IntPtr)handle, out waitHandle))
					return 0;
				handles.Remove((IntPtr)handle);
			}
			waitHandle.Dispose();
			return 1;
		}

		public static void Sleep(int milliseconds)
		{
			Thread.Sleep(milliseconds);
		}
	}
}

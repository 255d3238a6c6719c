// Stand-in for the DirectShow runtime and the filters a real system would have installed: the
// filter graph manager, a few sample filters with pins, and the video renderer's reference clock.
// They keep real state (connections, graph state with a cue time, clock advises) but process no
// media.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Garleza.Win32;

/// <summary>
/// CLSIDs and media types of the stand-in: the system classes with their Windows values, the sample
/// filters with the stand-in's own.
/// </summary>
public static class SampleFilters
{
	public static readonly Guid CLSID_FilterGraph = new Guid("e436ebb3-524f-11ce-9f53-0020af0ba770");
	public static readonly Guid CLSID_SystemDeviceEnum = new Guid("62be5d10-60eb-11d0-bd3b-00a0c911ce86");
	public static readonly Guid CLSID_VideoInputDeviceCategory = new Guid("860bb310-5d01-11d0-bd3b-00a0c911ce86");
	public static readonly Guid MEDIATYPE_Video = new Guid("73646976-0000-0010-8000-00aa00389b71");
	public static readonly Guid MEDIATYPE_Audio = new Guid("73647561-0000-0010-8000-00aa00389b71");

	/// <summary>A source with a video and an audio output pin.</summary>
	public static readonly Guid CLSID_Source = new Guid("6c35eaeb-1c7f-442d-99d9-3ccecaad1683");
	/// <summary>A live source with one video output pin: it cannot cue data when paused.</summary>
	public static readonly Guid CLSID_LiveSource = new Guid("89b3e117-2621-4d45-a405-24ba0bbcfa18");
	/// <summary>A video renderer with one video input pin; it is also a reference clock.</summary>
	public static readonly Guid CLSID_VideoRenderer = new Guid("077e101b-40e6-44d9-9768-4e5ddf346800");
	/// <summary>An audio renderer with one audio input pin.</summary>
	public static readonly Guid CLSID_AudioRenderer = new Guid("836d07da-24e1-45c9-8b35-3b6d20f0f55a");
	/// <summary>An encoder with a video input and a video output pin and a parameter table.</summary>
	public static readonly Guid CLSID_Encoder = new Guid("947c51c9-256e-44de-a2ae-d7f79f8c687a");
	/// <summary>The filter of the sample VCR device.</summary>
	public static readonly Guid CLSID_Vcr = new Guid("4baba86c-ec49-450b-a293-3cb044b1f75c");
}

/// <summary>
/// Enumerates a snapshot of objects, holding a reference on each; serves IEnumFilters, IEnumPins and
/// IEnumMoniker.
/// </summary>
public unsafe class Enumerator : ComObject, IEnumFilters.Methods, IEnumPins.Methods, IEnumMoniker.Methods
{
	private readonly List<ComObject> items;
	private int position;

	private Enumerator(IEnumerable<ComObject> items)
	{
		this.items = new List<ComObject>(items);
		this.items.ForEach(item => item.AddRef());
	}

	public static int Hand(IEnumerable<ComObject> items, void** ppv)
	{
		Enumerator enumerator = new Enumerator(items);
		int hr = enumerator.Hand(ppv);
		enumerator.Release();
		return hr;
	}

	private int Next(int count, void** items, int* fetched)
	{
		int n = 0;
		while(n < count && position < this.items.Count)
			this.items[position++].Hand(&items[n++]);
		if(fetched != null)
			*fetched = n;
		return n == count ? HResult.S_OK : HResult.S_FALSE;
	}

	int IEnumFilters.Methods.Next(int count, IBaseFilter** filters, int* fetched) => Next(count, (void**)filters, fetched);
	int IEnumPins.Methods.Next(int count, IPin** pins, int* fetched) => Next(count, (void**)pins, fetched);
	int IEnumMoniker.Methods.Next(int count, IMoniker** monikers, int* fetched) => Next(count, (void**)monikers, fetched);

	protected override void FinalRelease()
	{
		items.ForEach(item => item.Release());
	}
}

public unsafe class SamplePin : ComObject, IPin.Methods
{
	public const int Input = 0;
	public const int Output = 1;

	public readonly int Direction;
	public readonly Guid MajorType;
	public SamplePin Connected;

	public SamplePin(int direction, Guid majorType)
	{
		Direction = direction;
		MajorType = majorType;
	}

	public int QueryDirection(int* direction)
	{
		*direction = Direction;
		return HResult.S_OK;
	}

	public int ConnectedTo(IPin** pin)
	{
		if(Connected == null)
		{
			*pin = null;
			return HResult.VFW_E_NOT_CONNECTED;
		}
		return Connected.Hand((void**)pin);
	}

	public void Disconnect()
	{
		if(Connected != null)
			Connected.Connected = null;
		Connected = null;
	}
}

public unsafe class SampleFilter : ComObject, IBaseFilter.Methods
{
	public readonly bool Live;
	public readonly List<SamplePin> Pins = new List<SamplePin>();

	public SampleFilter(bool live, Guid[] inputTypes, params Guid[] outputTypes)
	{
		Live = live;
		foreach(Guid type in inputTypes)
			Pins.Add(new SamplePin(SamplePin.Input, type));
		foreach(Guid type in outputTypes)
			Pins.Add(new SamplePin(SamplePin.Output, type));
	}

	public int EnumPins(IEnumPins** enumPins)
	{
		return Enumerator.Hand(Pins, (void**)enumPins);
	}

	protected override void FinalRelease()
	{
		Pins.ForEach(pin => pin.Release());
	}
}

/// <summary>
/// The filter graph manager. Connect joins an unconnected output pin to an unconnected input pin of
/// the same major type. Run and Pause reach their state after CueTime; Stop is at once.
/// </summary>
public unsafe class FilterGraph : ComObject, IGraphBuilder.Methods, IMediaControl.Methods, IMediaSeeking.Methods, IMediaEventEx.Methods
{
	public const int CueTime = 300;

	private readonly List<SampleFilter> filters = new List<SampleFilter>();
	private readonly Stopwatch clock = Stopwatch.StartNew();
	private int state;
	private long pendingUntil;

	public int AddFilter(IBaseFilter* filter, string name)
	{
		if(filter == null)
			return HResult.E_POINTER;
		SampleFilter sampleFilter = (SampleFilter)FromPointer(filter);
		sampleFilter.AddRef();
		filters.Add(sampleFilter);
		return HResult.S_OK;
	}

	public int RemoveFilter(IBaseFilter* filter)
	{
		SampleFilter sampleFilter = (SampleFilter)FromPointer(filter);
		if(!filters.Remove(sampleFilter))
			return HResult.VFW_E_NOT_FOUND;
		sampleFilter.Pins.ForEach(pin => pin.Disconnect());
		sampleFilter.Release();
		return HResult.S_OK;
	}

	public int EnumFilters(IEnumFilters** enumFilters)
	{
		return Enumerator.Hand(filters, (void**)enumFilters);
	}

	public int Connect(IPin* pinOut, IPin* pinIn)
	{
		SamplePin output = (SamplePin)FromPointer(pinOut);
		SamplePin input = (SamplePin)FromPointer(pinIn);
		if(output.Direction != SamplePin.Output || input.Direction != SamplePin.Input
			|| output.Connected != null || input.Connected != null || output.MajorType != input.MajorType)
			return HResult.VFW_E_CANNOT_CONNECT;
		output.Connected = input;
		input.Connected = output;
		return HResult.S_OK;
	}

	public int Run()
	{
		return Change(2);
	}

	public int Pause()
	{
		return Change(1);
	}

	public int Stop()
	{
		state = 0;
		pendingUntil = 0;
		return HResult.S_OK;
	}

	private int Change(int target)
	{
		state = target;
		pendingUntil = clock.ElapsedMilliseconds + CueTime;
		return HResult.S_FALSE;
	}

	public int GetState(int timeout, int* state)
	{
		long remaining = pendingUntil - clock.ElapsedMilliseconds;
		if(remaining > 0)
			Thread.Sleep((int)Math.Min(timeout, remaining));
		*state = this.state;
		if(pendingUntil > clock.ElapsedMilliseconds)
			return HResult.VFW_S_STATE_INTERMEDIATE;
		if(this.state == 1 && filters.Exists(filter => filter.Live))
			return HResult.VFW_S_CANT_CUE;
		return HResult.S_OK;
	}

	protected override void FinalRelease()
	{
		foreach(SampleFilter filter in filters)
		{
			filter.Pins.ForEach(pin => pin.Disconnect());
			filter.Release();
		}
		filters.Clear();
	}
}

/// <summary>
/// The video renderer, which is also a reference clock: time runs from a monotonic counter in 100 ns
/// units, and each advise is a timer that sets its event or releases its semaphore.
/// </summary>
public unsafe class VideoRenderer : SampleFilter, IReferenceClock.Methods
{
	private readonly Dictionary<ulong, Timer> advises = new Dictionary<ulong, Timer>();
	private ulong lastCookie;

	public VideoRenderer() : base(false, new[] { SampleFilters.MEDIATYPE_Video })
	{
	}

	private static long Now
	{
		get { return (long)(Stopwatch.GetTimestamp() * (10000000.0 / Stopwatch.Frequency)); }
	}

	public int GetTime(long* time)
	{
		*time = Now;
		return HResult.S_OK;
	}

	public int AdviseTime(long baseTime, long streamTime, void* hEvent, ulong* adviseCookie)
	{
		IntPtr handle = (IntPtr)hEvent;
		if(hEvent == null)
			return HResult.E_INVALIDARG;
		return Advise(baseTime + streamTime, 0, () => Kernel32.SetEvent((void*)handle), adviseCookie);
	}

	public int AdvisePeriodic(long startTime, long periodTime, void* hSemaphore, ulong* adviseCookie)
	{
		IntPtr handle = (IntPtr)hSemaphore;
		if(hSemaphore == null || periodTime <= 0)
			return HResult.E_INVALIDARG;
		return Advise(startTime, periodTime, () => Kernel32.ReleaseSemaphore((void*)handle, 1, null), adviseCookie);
	}

	/// <summary>
	/// Starts a timer due at the given clock time (rounded up to whole milliseconds), repeating each
	/// period when it is positive; the action runs only while the advise is in place.
	/// </summary>
	private int Advise(long time, long period, Action action, ulong* adviseCookie)
	{
		lock(advises)
		{
			ulong cookie = ++lastCookie;
			TimerCallback fire = _ => { lock(advises) { if(advises.ContainsKey(cookie)) action(); } };
			advises.Add(cookie, new Timer(fire, null, Math.Max(0, (time - Now + 9999) / 10000), period > 0 ? (period + 9999) / 10000 : Timeout.Infinite));
			*adviseCookie = cookie;
		}
		return HResult.S_OK;
	}

	public int Unadvise(ulong adviseCookie)
	{
		Timer timer;
		lock(advises)
		{
			if(!advises.TryGetValue(adviseCookie, out timer))
				return HResult.S_FALSE;
			advises.Remove(adviseCookie);
		}
		timer.Dispose();
		return HResult.S_OK;
	}

	protected override void FinalRelease()
	{
		lock(advises)
		{
			foreach(Timer timer in advises.Values)
				timer.Dispose();
			advises.Clear();
		}
		base.FinalRelease();
	}
}

// Stand-in for DirectShow's native interfaces and data structures, as Windows' headers would supply
// them. Each interface struct carries its real IID and forwards the calls the library makes to the
// Methods of the stand-in object behind it (see Com.cs). Data structs hold only the fields the
// library reads, in their Windows order.
using System;
using System.Runtime.InteropServices;

/// <summary>
/// IGraphBuilder here has only four calls, while Windows' version also has Render, RenderFile,
/// Disconnect and the rest of IFilterGraph.
/// </summary>
[Guid("56a868a9-0ad4-11ce-b03a-0020af0ba770")]
public unsafe struct IGraphBuilder : IUnknown
{
	private IntPtr handle;
	public IntPtr Handle => handle;
	private Methods Target => (Methods)ComObject.FromHandle(handle);

	public interface Methods
	{
		int AddFilter(IBaseFilter* filter, string name);
		int RemoveFilter(IBaseFilter* filter);
		int EnumFilters(IEnumFilters** enumFilters);
		int Connect(IPin* pinOut, IPin* pinIn);
	}

	public int AddFilter(IBaseFilter* filter, string name) => Target.AddFilter(filter, name);
	public int RemoveFilter(IBaseFilter* filter) => Target.RemoveFilter(filter);
	public int EnumFilters(IEnumFilters** enumFilters) => Target.EnumFilters(enumFilters);
	public int Connect(IPin* pinOut, IPin* pinIn) => Target.Connect(pinOut, pinIn);
}

[Guid("56a868b1-0ad4-11ce-b03a-0020af0ba770")]
public unsafe struct IMediaControl : IUnknown
{
	private IntPtr handle;
	public IntPtr Handle => handle;
	private Methods Target => (Methods)ComObject.FromHandle(handle);

	public interface Methods
	{
		int Run();
		int Pause();
		int Stop();
		int GetState(int timeout, int* state);
	}

	public int Run() => Target.Run();
	public int Pause() => Target.Pause();
	public int Stop() => Target.Stop();
	public int GetState(int timeout, int* state) => Target.GetState(timeout, state);
}

/// <summary>
/// IMediaSeeking and IMediaEventEx expose no calls in this stub, unlike Windows', where both define
/// many methods.
/// </summary>
[Guid("36b73880-c2c8-11cf-8b46-00805f6cef60")]
public unsafe struct IMediaSeeking : IUnknown
{
	private IntPtr handle;
	public IntPtr Handle => handle;

	public interface Methods
	{
	}
}

[Guid("56a868c0-0ad4-11ce-b03a-0020af0ba770")]
public unsafe struct IMediaEventEx : IUnknown
{
	private IntPtr handle;
	public IntPtr Handle => handle;

	public interface Methods
	{
	}
}

[Guid("56a86895-0ad4-11ce-b03a-0020af0ba770")]
public unsafe struct IBaseFilter : IUnknown
{
	private IntPtr handle;
	public IntPtr Handle => handle;
	private Methods Target => (Methods)ComObject.FromHandle(handle);

	public interface Methods
	{
		int EnumPins(IEnumPins** enumPins);
	}

	public int EnumPins(IEnumPins** enumPins) => Target.EnumPins(enumPins);
}

[Guid("56a86893-0ad4-11ce-b03a-0020af0ba770")]
public unsafe struct IEnumFilters : IUnknown
{
	private IntPtr handle;
	public IntPtr Handle => handle;
	private Methods Target => (Methods)ComObject.FromHandle(handle);

	public interface Methods
	{
		int Next(int count, IBaseFilter** filters, int* fetched);
	}

	public int Next(int count, IBaseFilter** filters, int* fetched) => Target.Next(count, filters, fetched);
}

[Guid("56a86892-0ad4-11ce-b03a-0020af0ba770")]
public unsafe struct IEnumPins : IUnknown
{
	private IntPtr handle;
	public IntPtr Handle => handle;
	private Methods Target => (Methods)ComObject.FromHandle(handle);

	public interface Methods
	{
		int Next(int count, IPin** pins, int* fetched);
	}

	public int Next(int count, IPin** pins, int* fetched) => Target.Next(count, pins, fetched);
}

[Guid("56a86891-0ad4-11ce-b03a-0020af0ba770")]
public unsafe struct IPin : IUnknown
{
	private IntPtr handle;
	public IntPtr Handle => handle;
	private Methods Target => (Methods)ComObject.FromHandle(handle);

	public interface Methods
	{
		int QueryDirection(int* direction);
		int ConnectedTo(IPin** pin);
	}

	public int QueryDirection(int* direction) => Target.QueryDirection(direction);
	public int ConnectedTo(IPin** pin) => Target.ConnectedTo(pin);
}

[Guid("56a86897-0ad4-11ce-b03a-0020af0ba770")]
public unsafe struct IReferenceClock : IUnknown
{
	private IntPtr handle;
	public IntPtr Handle => handle;
	private Methods Target => (Methods)ComObject.FromHandle(handle);

	public interface Methods
	{
		int GetTime(long* time);
		int AdviseTime(long baseTime, long streamTime, void* hEvent, ulong* adviseCookie);
		int AdvisePeriodic(long startTime, long periodTime, void* hSemaphore, ulong* adviseCookie);
		int Unadvise(ulong adviseCookie);
	}

	public int GetTime(long* time) => Target.GetTime(time);
	public int AdviseTime(long baseTime, long streamTime, void* hEvent, ulong* adviseCookie) => Target.AdviseTime(baseTime, streamTime, hEvent, adviseCookie);
	public int AdvisePeriodic(long startTime, long periodTime, void* hSemaphore, ulong* adviseCookie) => Target.AdvisePeriodic(startTime, periodTime, hSemaphore, adviseCookie);
	public int Unadvise(ulong adviseCookie) => Target.Unadvise(adviseCookie);
}

[Guid("b196b28d-bab4-101a-b69c-00aa00341d07")]
public unsafe struct IPropertyPage : IUnknown
{
	private IntPtr handle;
	public IntPtr Handle => handle;
}

[Guid("b196b28c-bab4-101a-b69c-00aa00341d07")]
public unsafe struct IPropertyPageSite : IUnknown
{
	private IntPtr handle;
	public IntPtr Handle => handle;
}

public unsafe struct _GUID
{
	public uint Data1;
	public ushort Data2;
	public ushort Data3;
	public fixed byte Data4[8];
}

/// <summary>
/// Windows' AM_MEDIA_TYPE has a pUnk field between formattype and cbFormat, which this struct
/// leaves out, so the field offsets differ.
/// </summary>
public unsafe struct _AMMediaType
{
	public _GUID majortype;
	public _GUID subtype;
	public int fixedSizeSamples;
	public int temporalCompression;
	public int sampleSize;
	public _GUID formattype;
	public int formatSize;
	public void* formatPtr;
}

/// <summary>
/// Windows' WAVEFORMATEX also starts with wFormatTag and ends with cbSize, so this struct's layout
/// does not match it.
/// </summary>
public struct tWAVEFORMATEX
{
	public ushort nChannels;
	public int nSamplesPerSec;
	public int nAvgBytesPerSec;
	public ushort nBlockAlign;
	public ushort wBitsPerSample;
}

public struct tagBITMAPINFOHEADER
{
	public int biWidth;
	public int biHeight;
}

/// <summary>
/// Windows' VIDEOINFOHEADER holds rcSource, rcTarget, dwBitRate, dwBitErrorRate and AvgTimePerFrame
/// ahead of bmiHeader, which this stub drops.
/// </summary>
public struct tagVIDEOINFOHEADER
{
	public tagBITMAPINFOHEADER bmiHeader;
}

public struct tagVIDEOINFOHEADER2
{
	public uint dwPictAspectRatioX;
	public uint dwPictAspectRatioY;
}

public struct HINSTANCE__
{
	public int unused;
}

// Stand-in for the device interfaces Windows would supply: the system device enumerator, monikers,
// property bags and a device's transport and timecode interfaces (see Com.cs), and the index
// interfaces, which only need to exist as types.
using System;
using System.Runtime.InteropServices;

[Guid("29840822-5b84-11d0-bd3b-00a0c911ce86")]
public unsafe struct ICreateDevEnum : IUnknown
{
	private IntPtr handle;
	public IntPtr Handle => handle;
	private Methods Target => (Methods)ComObject.FromHandle(handle);

	public interface Methods
	{
		int CreateClassEnumerator(ref Guid category, IEnumMoniker** enumMoniker, int flags);
	}

	public int CreateClassEnumerator(ref Guid category, IEnumMoniker** enumMoniker, int flags) => Target.CreateClassEnumerator(ref category, enumMoniker, flags);
}

/// <summary>
/// IEnumMoniker here offers only Next, while Windows' interface also has Skip, Reset and Clone.
/// </summary>
[Guid("00000102-0000-0000-c000-000000000046")]
public unsafe struct IEnumMoniker : IUnknown
{
	private IntPtr handle;
	public IntPtr Handle => handle;
	private Methods Target => (Methods)ComObject.FromHandle(handle);

	public interface Methods
	{
		int Next(int count, IMoniker** monikers, int* fetched);
	}

	public int Next(int count, IMoniker** monikers, int* fetched) => Target.Next(count, monikers, fetched);
}

[Guid("0000000f-0000-0000-c000-000000000046")]
public unsafe struct IMoniker : IUnknown
{
	private IntPtr handle;
	public IntPtr Handle => handle;
	private Methods Target => (Methods)ComObject.FromHandle(handle);

	public interface Methods
	{
		int GetDisplayName(void* bindCtx, IMoniker* left, out string displayName);
		int BindToStorage(void* bindCtx, IMoniker* left, ref Guid iid, void** ppv);
		int BindToObject(void* bindCtx, IMoniker* left, ref Guid iid, void** ppv);
	}

	public int GetDisplayName(void* bindCtx, IMoniker* left, out string displayName) => Target.GetDisplayName(bindCtx, left, out displayName);
	public int BindToStorage(void* bindCtx, IMoniker* left, ref Guid iid, void** ppv) => Target.BindToStorage(bindCtx, left, ref iid, ppv);
	public int BindToObject(void* bindCtx, IMoniker* left, ref Guid iid, void** ppv) => Target.BindToObject(bindCtx, left, ref iid, ppv);
}

/// <summary>
/// Read hands back a plain object rather than a VARIANT, and IPropertyBag's Write is left out.
/// </summary>
[Guid("55272a00-42cb-11ce-8135-00aa004bb851")]
public unsafe struct IPropertyBag : IUnknown
{
	private IntPtr handle;
	public IntPtr Handle => handle;
	private Methods Target => (Methods)ComObject.FromHandle(handle);

	public interface Methods
	{
		int Read(string propName, out object value, void* errorLog);
	}

	public int Read(string propName, out object value, void* errorLog) => Target.Read(propName, out value, errorLog);
}

/// <summary>
/// The device, transport and timecode interfaces below carry no calls in this stub, unlike
/// Windows', where each defines many methods.
/// </summary>
[Guid("b5730a90-1a2c-11cf-8c23-00aa006b6814")]
public unsafe struct IAMExtDevice : IUnknown
{
	private IntPtr handle;
	public IntPtr Handle => handle;

	public interface Methods
	{
	}
}

[Guid("a03cd5f0-3045-11cf-8c44-00aa006b6814")]
public unsafe struct IAMExtTransport : IUnknown
{
	private IntPtr handle;
	public IntPtr Handle => handle;

	public interface Methods
	{
	}
}

[Guid("9b496ce1-811b-11cf-8c77-00aa006b6814")]
public unsafe struct IAMTimecodeReader : IUnknown
{
	private IntPtr handle;
	public IntPtr Handle => handle;

	public interface Methods
	{
	}
}

[Guid("9b496ce0-811b-11cf-8c77-00aa006b6814")]
public unsafe struct IAMTimecodeGenerator : IUnknown
{
	private IntPtr handle;
	public IntPtr Handle => handle;

	public interface Methods
	{
	}
}

[Guid("9b496ce2-811b-11cf-8c77-00aa006b6814")]
public unsafe struct IAMTimecodeDisplay : IUnknown
{
	private IntPtr handle;
	public IntPtr Handle => handle;

	public interface Methods
	{
	}
}

public unsafe struct IIndexEntry : IUnknown
{
	private IntPtr handle;
	public IntPtr Handle => handle;
}

public unsafe struct IIndexConfig : IUnknown
{
	private IntPtr handle;
	public IntPtr Handle => handle;
}


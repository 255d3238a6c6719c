// Stand-in for COM: what Windows' COM runtime would supply to the library. A stand-in object is a
// managed ComObject; each of its interface pointers is the address of one unmanaged cell that holds
// a GCHandle of the object, and each interface struct forwards its calls to the object's Methods.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

/// <summary>
/// HRESULT values with their Windows numbers.
/// </summary>
public static class HResult
{
	public const int S_OK = 0;
	public const int S_FALSE = 1;
	public const int E_NOINTERFACE = unchecked((int)0x80004002);
	public const int E_POINTER = unchecked((int)0x80004003);
	public const int E_INVALIDARG = unchecked((int)0x80070057);
	public const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);
	public const int VFW_E_NOT_CONNECTED = unchecked((int)0x80040209);
	public const int VFW_E_CANNOT_CONNECT = unchecked((int)0x80040217);
	public const int VFW_E_NOT_FOUND = unchecked((int)0x80040216);
	public const int VFW_S_STATE_INTERMEDIATE = 0x00040237;
	public const int VFW_S_CANT_CUE = 0x00040268;
}

/// <summary>
/// Marker of an interface struct: the one field it holds is the GCHandle of its object.
/// </summary>
public interface IUnknown
{
	IntPtr Handle { get; }
}

/// <summary>
/// IUnknown's three calls on every interface struct.
/// </summary>
public static unsafe class Unknown
{
	public static int QueryInterface<T>(ref this T itf, ref Guid iid, void** ppv) where T : struct, IUnknown
	{
		return ComObject.FromHandle(itf.Handle).QueryInterface(ref iid, ppv);
	}

	public static int AddRef<T>(ref this T itf) where T : struct, IUnknown
	{
		return ComObject.FromHandle(itf.Handle).AddRef();
	}

	public static int Release<T>(ref this T itf) where T : struct, IUnknown
	{
		return ComObject.FromHandle(itf.Handle).Release();
	}
}

/// <summary>
/// Base of every stand-in object: a reference count and the cell that all its interface pointers
/// point to. The creator holds the first reference; the last Release frees the cell.
/// </summary>
public abstract unsafe class ComObject
{
	static readonly Guid IID_IUnknown = new Guid("00000000-0000-0000-C000-000000000046");
	static readonly Dictionary<Guid, Type> interfaces = typeof(IUnknown).Assembly.GetTypes()
		.Where(t => t.IsValueType && typeof(IUnknown).IsAssignableFrom(t) && t.GetNestedType("Methods") != null)
		.ToDictionary(t => t.GUID, t => t.GetNestedType("Methods"));

	private int refCount = 1;
	private IntPtr cell;

	protected ComObject()
	{
		cell = Marshal.AllocHGlobal(IntPtr.Size);
		*(IntPtr*)cell = GCHandle.ToIntPtr(GCHandle.Alloc(this));
	}

	/// <summary>
	/// The address of the cell: every interface pointer of this object. No reference is added.
	/// </summary>
	public void* Pointer
	{
		get { return (void*)cell; }
	}

	public int RefCount
	{
		get { return refCount; }
	}

	public static ComObject FromPointer(void* p)
	{
		return FromHandle(*(IntPtr*)p);
	}

	internal static ComObject FromHandle(IntPtr handle)
	{
		return (ComObject)GCHandle.FromIntPtr(handle).Target;
	}

	/// <summary>
	/// Hands out an interface pointer of this object with a reference added.
	/// </summary>
	public int Hand(void** ppv)
	{
		if(ppv == null)
			return HResult.E_POINTER;
		*ppv = Pointer;
		AddRef();
		return HResult.S_OK;
	}

	public int QueryInterface(ref Guid iid, void** ppv)
	{
		Type methods;
		if(iid == IID_IUnknown || (interfaces.TryGetValue(iid, out methods) && methods.IsInstanceOfType(this)))
			return Hand(ppv);
		if(ppv != null)
			*ppv = null;
		return HResult.E_NOINTERFACE;
	}

	public int AddRef()
	{
		return Interlocked.Increment(ref refCount);
	}

	public int Release()
	{
		int count = Interlocked.Decrement(ref refCount);
		if(count == 0)
		{
			FinalRelease();
			GCHandle.FromIntPtr(*(IntPtr*)cell).Free();
			Marshal.FreeHGlobal(cell);
			cell = IntPtr.Zero;
		}
		return count;
	}

	/// <summary>
	/// Releases what the object holds once its last reference is gone.
	/// </summary>
	protected virtual void FinalRelease()
	{
	}
}

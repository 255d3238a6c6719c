// Stand-in for the system device enumerator and the capture device a real system would have: one
// sample VCR in the video input device category, with its moniker, its property bag and its filter,
// which exposes the device, transport and timecode interfaces (no tape is driven).
using System;
using System.Collections.Generic;

public unsafe class SystemDeviceEnum : ComObject, ICreateDevEnum.Methods
{
	/// <summary>
	/// Enumerates a new moniker for each device of the category; S_FALSE when it has none.
	/// </summary>
	public int CreateClassEnumerator(ref Guid category, IEnumMoniker** enumMoniker, int flags)
	{
		if(category != SampleFilters.CLSID_VideoInputDeviceCategory)
		{
			*enumMoniker = null;
			return HResult.S_FALSE;
		}
		DeviceMoniker moniker = new DeviceMoniker();
		int hr = Enumerator.Hand(new ComObject[] { moniker }, (void**)enumMoniker);
		moniker.Release();
		return hr;
	}
}

/// <summary>
/// The sample VCR's moniker: BindToStorage gives its property bag, BindToObject a new instance of its
/// filter.
/// </summary>
public unsafe class DeviceMoniker : ComObject, IMoniker.Methods
{
	public const string DisplayName = @"@device:pnp:\\?\stand-in#vcr#0#{860bb310-5d01-11d0-bd3b-00a0c911ce86}\sample";
	public const string FriendlyName = "Sample VCR";

	public int GetDisplayName(void* bindCtx, IMoniker* left, out string displayName)
	{
		displayName = DisplayName;
		return HResult.S_OK;
	}

	public int BindToStorage(void* bindCtx, IMoniker* left, ref Guid iid, void** ppv)
	{
		return Bind(new PropertyBag(new Dictionary<string, object>
		{
			{ "FriendlyName", FriendlyName },
			{ "DevicePath", DisplayName.Substring(DisplayName.IndexOf(@"\\")) },
			{ "CLSID", SampleFilters.CLSID_Vcr.ToString("B") },
		}), ref iid, ppv);
	}

	public int BindToObject(void* bindCtx, IMoniker* left, ref Guid iid, void** ppv)
	{
		return Bind(new SampleVcr(), ref iid, ppv);
	}

	private static int Bind(ComObject obj, ref Guid iid, void** ppv)
	{
		int hr = obj.QueryInterface(ref iid, ppv);
		obj.Release();
		return hr;
	}
}

public unsafe class PropertyBag : ComObject, IPropertyBag.Methods
{
	private readonly Dictionary<string, object> values;

	public PropertyBag(Dictionary<string, object> values)
	{
		this.values = values;
	}

	public int Read(string propName, out object value, void* errorLog)
	{
		return values.TryGetValue(propName, out value) ? HResult.S_OK : HResult.E_INVALIDARG;
	}
}

/// <summary>
/// The sample VCR's filter: one video output pin and the device's control interfaces.
/// </summary>
public class SampleVcr : SampleFilter, IAMExtDevice.Methods, IAMExtTransport.Methods,
	IAMTimecodeReader.Methods, IAMTimecodeGenerator.Methods, IAMTimecodeDisplay.Methods
{
	public SampleVcr() : base(false, new Guid[0], SampleFilters.MEDIATYPE_Video)
	{
	}
}

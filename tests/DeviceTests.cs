/*
 * Tests the Device wrapper over a video input device moniker. FirstVideoInputDevice takes the
 * first moniker that the system device enumerator lists for the video input category, and gives
 * that reference to the test. One test checks the names, path and CLSID that the device reports,
 * and that its four helper interfaces all come from one filter object. The other test checks that
 * Dispose drops only the device's own references, does so once, and leaves the caller's moniker
 * reference in place.
 */
using System;
using Garleza.Devices;
using Xunit;

public unsafe class DeviceTests
{
	/// <summary>
	/// The first moniker of the video input device category, as the system device enumerator gives it.
	/// </summary>
	static IMoniker* FirstVideoInputDevice()
	{
		ICreateDevEnum* devEnum = (ICreateDevEnum*)Native.Create(SampleFilters.CLSID_SystemDeviceEnum, typeof(ICreateDevEnum));
		Guid category = SampleFilters.CLSID_VideoInputDeviceCategory;
		IEnumMoniker* enumMoniker;
		IMoniker* moniker;
		Assert.Equal(0, devEnum->CreateClassEnumerator(ref category, &enumMoniker, 0));
		Assert.Equal(0, enumMoniker->Next(1, &moniker, null));
		enumMoniker->Release();
		devEnum->Release();
		return moniker;
	}

	[Fact]
	public void DeviceReportsItsNamesAndHelpers()
	{
		IMoniker* moniker = FirstVideoInputDevice();
		Device device = new Device(moniker);

		Assert.Equal(DeviceMoniker.DisplayName, device.DisplayName);
		Assert.Equal("Sample VCR", device.FriendlyName);
		Assert.StartsWith(@"\\?\stand-in#vcr", device.DevicePath);
		Assert.Equal(SampleFilters.CLSID_Vcr, device.CLSID);

		void*[] pointers =
		{
			(IAMExtTransport*)device.ToExtTransport(), (IAMTimecodeReader*)device.ToTimecodeReader(),
			(IAMTimecodeGenerator*)device.ToTimecodeGenerator(), (IAMTimecodeDisplay*)device.ToTimecodeDisplay(),
		};
		Type[] interfaces = { typeof(IAMExtTransport), typeof(IAMTimecodeReader), typeof(IAMTimecodeGenerator), typeof(IAMTimecodeDisplay) };
		ComObject filter = ComObject.FromPointer(pointers[0]);
		Assert.IsType<SampleVcr>(filter);
		for(int i = 0; i < pointers.Length; i++)
		{
			Guid iid = interfaces[i].GUID;
			void* p;
			// Each successful QueryInterface adds a reference, so the Release that follows keeps
			// the filter's count where the device left it.
			Assert.Equal(0, filter.QueryInterface(ref iid, &p));
			Assert.True(p == pointers[i]);
			filter.Release();
		}
		Assert.Same(device.ToExtTransport(), Device.op_ExtTransport(device));
		Assert.Same(device.ToTimecodeReader(), Device.op_TimecodeReader(device));
		Assert.Same(device.ToTimecodeGenerator(), Device.op_TimecodeGenerator(device));
		Assert.Same(device.ToTimecodeDisplay(), Device.op_TimecodeDisplay(device));

		device.Dispose();
		moniker->Release();
	}

	[Fact]
	public void DisposeReleasesEverythingOnce()
	{
		IMoniker* moniker = FirstVideoInputDevice();
		ComObject monikerObject = ComObject.FromPointer(moniker);
		Device device = new Device(moniker);
		ComObject filter = ComObject.FromPointer((IAMExtTransport*)device.ToExtTransport());

		device.Dispose();
		// The one remaining reference is the test's own from FirstVideoInputDevice. The filter
		// reaching zero shows that the device held all of its references.
		Assert.Equal(1, monikerObject.RefCount);
		Assert.Equal(0, filter.RefCount);
		Assert.Null(device.ToExtTransport());

		device.Dispose();
		Assert.Equal(1, monikerObject.RefCount);
		moniker->Release();
	}
}

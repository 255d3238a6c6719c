using System;
using DShowNET;
using Garleza.Utilities;
using Xunit;

/// <summary>
/// Makes stand-in objects by CLSID, as a caller of the library would on Windows.
/// </summary>
static unsafe class Native
{
	public static void* Create(Guid clsid, Type interfaceType)
	{
		Guid iid = interfaceType.GUID;
		void* p;
		Assert.Equal(0, Ole32.CoCreateInstance(ref clsid, null, 1, ref iid, &p));
		return p;
	}

	public static Filter CreateFilter(Guid clsid)
	{
		IBaseFilter* p = (IBaseFilter*)Create(clsid, typeof(IBaseFilter));
		Filter filter = new Filter(p);
		p->Release();
		return filter;
	}
}

/*
 * CreateFilter makes each COM object through Ole32.CoCreateInstance and wraps its IBaseFilter
 * pointer in a Filter. The nested using blocks dispose the three filters and then the graph, in
 * reverse order, when Main ends or throws. After connecting, Main lists and disposes the filters
 * that RemoveDisconnectedFilters kept, then reads the state through the graph before and after the
 * wait.
 */
using System;
using DShowNET;
using Garleza.Utilities;

/// <summary>
/// Builds a graph of a source and two renderers, connects the source to the video renderer, drops
/// the filter left unconnected, runs the graph and waits for it to be running.
/// </summary>
static unsafe class Program
{
	static Filter CreateFilter(Guid clsid)
	{
		Guid iid = typeof(IBaseFilter).GUID;
		IBaseFilter* pBaseFilter;
		// The null outer object means no aggregation, and 1 is CLSCTX_INPROC_SERVER, asking for an
		// in-process server.
		int hr = Ole32.CoCreateInstance(ref clsid, null, 1, ref iid, (void**)&pBaseFilter);
		// Only negative HRESULTs are failures: 0x80040154 reads as negative and throws, while
		// S_FALSE (1) passes.
		if(hr < 0)
			throw new ApplicationException(string.Format("CoCreateInstance failed: 0x{0:X}", hr));
		Filter filter = new Filter(pBaseFilter);
		pBaseFilter->Release();
		return filter;
	}

	static void PrintPins(string name, Filter filter)
	{
		Console.WriteLine("{0}: {1} input pin(s), {2} output pin(s)", name,
			filter.GetInputPinList().Count, filter.GetOutputPinList().Count);
	}

	static void Main()
	{
		using(Graph graph = new Graph())
		using(Filter source = CreateFilter(SampleFilters.CLSID_Source))
		using(Filter videoRenderer = CreateFilter(SampleFilters.CLSID_VideoRenderer))
		using(Filter audioRenderer = CreateFilter(SampleFilters.CLSID_AudioRenderer))
		{
			graph.AddFilter(source, "Source");
			graph.AddFilter(videoRenderer, "Video Renderer");
			graph.AddFilter(audioRenderer, "Audio Renderer");
			graph.Connect(source, videoRenderer);

			PrintPins("Source", source);
			PrintPins("Video Renderer", videoRenderer);
			PrintPins("Audio Renderer", audioRenderer);

			graph.RemoveDisconnectedFilters();
			System.Collections.ArrayList filters = new System.Collections.ArrayList();
			graph.GetFilterList(filters);
			Console.WriteLine("Filters left after RemoveDisconnectedFilters: {0}", filters.Count);
			foreach(Filter filter in filters)
				filter.Dispose();

			IMediaControl* mediaControl = graph.ToMediaControl();
			mediaControl->Run();
			// Printing the state both right after Run and after WaitForOperationCompleted shows
			// whether the graph reached running at once or needed the wait.
			Console.WriteLine("State right after Run: {0}", graph.GetGraphState(0));
			graph.WaitForOperationCompleted();
			Console.WriteLine("State after WaitForOperationCompleted: {0}", graph.GetGraphState(0));
		}
	}
}

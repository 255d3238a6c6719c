/*
 * Tests the Graph, Filter, Pin and CustomGraph wrappers against the sample filters. The graph
 * reaches Run and Pause only after a cue delay, and Stop at once, so state checks either wait for
 * completion or expect an intermediate state. Pin tests rely on the source listing its video
 * output pin before its audio output pin.
 */
using System;
using System.Collections;
using Garleza.Utilities;
using Xunit;

public unsafe class GraphTests
{
	/// <summary>
	/// Returns the graph's filters as raw IUnknown values in graph order. Each wrapper is disposed
	/// once its value is read, and the values are only compared with filters that the test still
	/// holds.
	/// </summary>
	static IntPtr[] Filters(Graph graph)
	{
		ArrayList filterList = new ArrayList();
		graph.GetFilterList(filterList);
		IntPtr[] result = new IntPtr[filterList.Count];
		for(int i = 0; i < result.Length; i++)
		{
			result[i] = ((Filter)filterList[i]).GetIUnknown;
			((Filter)filterList[i]).Dispose();
		}
		return result;
	}

	[Fact]
	public void ConnectedGraphKeepsConnectedFiltersAndRuns()
	{
		using(Graph graph = new Graph())
		using(Filter source = Native.CreateFilter(SampleFilters.CLSID_Source))
		using(Filter videoRenderer = Native.CreateFilter(SampleFilters.CLSID_VideoRenderer))
		using(Filter audioRenderer = Native.CreateFilter(SampleFilters.CLSID_AudioRenderer))
		{
			graph.AddFilter(source, "Source");
			graph.AddFilter(videoRenderer, "Video Renderer");
			graph.AddFilter(audioRenderer, "Audio Renderer");
			graph.Connect(source, videoRenderer);

			// Only the audio renderer has no connected pin, so the graph keeps just the source and
			// the video renderer, in the order they were added.
			graph.RemoveDisconnectedFilters();
			Assert.Equal(new[] { source.GetIUnknown, videoRenderer.GetIUnknown }, Filters(graph));

			IMediaControl* mediaControl = graph.ToMediaControl();
			mediaControl->Run();
			// Run only starts the change; without this wait, GetGraphState(0) inside the cue delay
			// would report an intermediate state instead of running.
			graph.WaitForOperationCompleted();
			Assert.Equal(tGraphState.graphRunning, graph.GetGraphState(0));
		}
	}

	[Fact]
	public void ConnectWithNoFittingPinPairThrows()
	{
		using(Graph graph = new Graph())
		using(Filter source = Native.CreateFilter(SampleFilters.CLSID_Source))
		using(Filter audioRenderer = Native.CreateFilter(SampleFilters.CLSID_AudioRenderer))
		using(Filter videoRenderer = Native.CreateFilter(SampleFilters.CLSID_VideoRenderer))
		{
			graph.AddFilter(source, "Source");
			graph.AddFilter(audioRenderer, "Audio Renderer");
			graph.AddFilter(videoRenderer, "Video Renderer");
			graph.Connect(source, audioRenderer);

			// Renderers have no output pins, and the source's audio pin is taken.
			Assert.Throws<ApplicationException>(() => graph.Connect(audioRenderer, videoRenderer));
			Assert.Throws<ApplicationException>(() => graph.Connect(source, audioRenderer));
		}
	}

	[Fact]
	public void PausedGraphReportsIntermediateThenCannotCueWithALiveSource()
	{
		using(Graph graph = new Graph())
		using(Filter liveSource = Native.CreateFilter(SampleFilters.CLSID_LiveSource))
		{
			graph.AddFilter(liveSource, "Live Source");
			IMediaControl* mediaControl = graph.ToMediaControl();

			mediaControl->Pause();
			// A timeout of 0 returns while the cue delay is still running, which gives the
			// intermediate state.
			Assert.Equal(tGraphState.graphIntermediate, graph.GetGraphState(0));
			graph.WaitForOperationCompleted();
			// Once the delay is over, a paused graph holding a live filter reports that it cannot
			// cue data; Stop then takes effect without waiting.
			Assert.Equal(tGraphState.graphPausedButCannotCueData, graph.GetGraphState(0));

			mediaControl->Stop();
			Assert.Equal(tGraphState.graphStopped, graph.GetGraphState(0));
		}
	}

	[Fact]
	public void PinListsSplitByDirectionAndAPinConnectsAsItself()
	{
		using(Graph graph = new Graph())
		using(Filter source = Native.CreateFilter(SampleFilters.CLSID_Source))
		using(Filter audioRenderer = Native.CreateFilter(SampleFilters.CLSID_AudioRenderer))
		using(Filter encoder = Native.CreateFilter(SampleFilters.CLSID_Encoder))
		using(Filter videoRenderer = Native.CreateFilter(SampleFilters.CLSID_VideoRenderer))
		{
			Assert.Empty(source.GetInputPinList());
			Assert.Single(audioRenderer.GetInputPinList());
			Assert.Empty(audioRenderer.GetOutputPinList());

			ArrayList outputs = source.GetOutputPinList();
			Assert.Equal(2, outputs.Count);
			Pin audioPin = (Pin)outputs[1];
			Assert.Equal(Pin.tPinDirection.OutputPin, audioPin.GetDirection());
			// A pin's own pin lists hold just the pin itself on its direction's side, which lets a
			// Pin stand in for a filter in Connect.
			Assert.Same(audioPin, audioPin.GetOutputPinList()[0]);
			Assert.Empty(audioPin.GetInputPinList());

			graph.AddFilter(source, "Source");
			graph.AddFilter(audioRenderer, "Audio Renderer");
			graph.Connect(audioPin, audioRenderer);
			Assert.True(audioPin.IsConnected);
			Assert.False(((Pin)outputs[0]).IsConnected);

			// A pin taken from an earlier list still works after the filter's next list call.
			Pin encoderInput = (Pin)encoder.GetInputPinList()[0];
			Pin encoderOutput = (Pin)encoder.GetOutputPinList()[0];
			graph.AddFilter(encoder, "Encoder");
			graph.AddFilter(videoRenderer, "Video Renderer");
			// The source's audio pin is already taken, so this connects the free video output pin
			// to the encoder's video input.
			graph.Connect(source, encoderInput);
			graph.Connect(encoderOutput, videoRenderer);
			Assert.True(encoderInput.IsConnected);
			// The next list call returns the same wrapper object, so pins are cached per filter
			// instead of being made anew.
			Assert.Same(encoderInput, encoder.GetInputPinList()[0]);
		}
	}

	class TestGraph : CustomGraph
	{
		public int Resets;
		public bool GraphHeldOnReset;

		protected override void CreateFilters() { }
		protected override void BuildGraph() { }
		protected override void QueryInterfaces() { }

		public override void ResetGraph()
		{
			Resets++;
			GraphHeldOnReset = GetIUnknown != IntPtr.Zero;
		}
	}

	[Fact]
	public void CustomGraphResetsBeforeTheGraphIsReleasedOnce()
	{
		// The graph is still held when ResetGraph runs, and a second Dispose neither resets nor
		// releases again.
		TestGraph graph = new TestGraph();
		graph.Dispose();
		graph.Dispose();

		Assert.Equal(1, graph.Resets);
		Assert.True(graph.GraphHeldOnReset);
		Assert.Equal(IntPtr.Zero, graph.GetIUnknown);
	}
}

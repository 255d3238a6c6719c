using System;
using System.Collections;
using Garleza.Win32;
using DShowNET;

namespace Garleza.Utilities
{
	/// <summary>
	/// DirectShow GraphBuilder object helper (start of each filter graph)
	/// <remarks>
	/// To use this you must have DirectX managed libraries.
	/// </remarks>
	/// <list type="example">
	/// <item> create instance of >this< object with... </item>
	/// <item> add filters by >AddFilter()< calls </item>
	/// <item> connect filters by >Connect()< calls </item>
	/// <item> <code>RemoveDisconnectedFilters()</code> from the graph </item>
	/// <item> call <code>WaitForOperationCompleted();</code> </item>
	/// <item> get media interfaces with >ToMediaSeeking()<,
	/// ToMediaControl()< and ToMediaEvent() calls </item>
	/// <item> destroy created iterfaces </item>
	/// <item> call >Dispose()< to release filter graph </item>
	/// </list>
	/// </remarks>
	/// </summary>
	public partial class Graph : IDisposable
	{
		private bool bDisposed;
		unsafe IGraphBuilder* m_pGraph;

		protected MediaSeeking m_pMediaSeeking;
		protected MediaControl m_pMediaControl;
		protected MediaEvent m_pMediaEvent;

		/// <summary>
		/// Can implicit convert this to IGraphBuilder*
		/// </summary>
		/// <param name="graph">Graph object to convert</param>
		public static unsafe implicit operator IGraphBuilder*(Graph graph)
		{
			// Returns the builder pointer without adding a reference.
			return graph.m_pGraph;
		}

		/// <summary>
		/// Can convert this to MediaSeeking*
		/// </summary>
		public static MediaSeeking op_MediaSeeking(Graph graph)
		{
			// The helper wrappers are shared with the graph, so callers must not dispose them
			// while the graph still uses them.
			return graph.m_pMediaSeeking;
		}

		/// <summary>
		/// Can convert this to MediaControl*
		/// </summary>
		public static MediaControl op_MediaControl(Graph graph)
		{
			return graph.m_pMediaControl;
		}

		/// <summary>
		/// Can convert this to MediaEvent
		/// </summary>
		public static MediaEvent op_MediaEvent(Graph graph)
		{
			return graph.m_pMediaEvent;
		}

		/// <summary>
		/// Gets IMediaSeeking* interface.
		/// </summary>
		/// <returns>
		/// <b>IMediaSeeking*.</b>
		/// </returns>
		public MediaSeeking ToMediaSeeking()
		{
			return m_pMediaSeeking;
		}

		/// <summary>
		/// Gets IMediaControl* interface.
		/// </summary>
		/// <returns>
		/// <b>IMediaControl*.</b>
		/// </returns>
		public MediaControl ToMediaControl()
		{
			return m_pMediaControl;
		}

		/// <summary>
		/// Gets IMediaEventEx* interface.
		/// </summary>
		/// <returns>
		/// <b>IMediaEventEx*.</b>
		/// </returns>
		public MediaEvent ToMediaEvent()
		{
			return m_pMediaEvent;
		}

		/// <summary>
		/// Waits until specified time and gets the state of 
		/// the Filter Graph Manager through the IMediaControl interface.
		/// </summary>
		/// <param name="timeout">Time-out value, in milliseconds</param>
		/// <returns>
		/// <b>graphState</b> - Current state of the Filter Graph Manager.
		/// </returns>
		public tGraphState GetGraphState(int timeout)
		{
			if(m_pMediaControl != null)  
				return m_pMediaControl.GetState(timeout);

			// Without a control interface the state is reported as graphNone instead of throwing.
			return tGraphState.graphNone;
		}

		/// <summary>
		/// Gets IUnknown* of the current graph (COM legacy).
		/// </summary>
		public unsafe IntPtr GetIUnknown
		{
			get
			{ 
				return new IntPtr(m_pGraph);
			}
		}

		/// <summary>
		/// Removes disconnected filters if any.
		/// </summary>
		public virtual void RemoveDisconnectedFilters()
		{
			ArrayList filterList = new ArrayList();				

			// Fills a fresh list with wrappers that each need disposing, which the loop does.
			GetFilterList(filterList);

			// Cycle through all filters
			for(int i=0; i < filterList.Count; i++)
			{
				// Get the IBaseFilter form filter list
				Filter filter = filterList[i] as Filter;

				// Get filter's pins
				ArrayList pinList = filter.GetPinList();
				// A filter with no pins is never removed.
				if(pinList.Count > 0)
				{
					// Pins counter
					int j = 0;
					// Cycle through all list items
					while(j<pinList.Count)
					{
						// exit while if any pin is connected
						if( (pinList[j] as Pin ).IsConnected )
						{							
							// One connected pin is enough to keep the filter.
							break;
						}

						j++;
					}

					// If counter is equal to pins list items count
					// remove the filter from the Filter Graph
					if( j == pinList.Count)
					{
						RemoveFilter( filter);
					}
				}
				// Release all object references
				filter.Dispose();
			}
		}

		/// <summary>
		/// Allows to wait until all Filter Graph Manager operations are completed.
		/// </summary>
		public virtual void WaitForOperationCompleted()
		{
			// Polls with a 100 ms timeout; it loops with no upper limit while the graph stays in
			// transition, and throws if no control interface exists.
			if( m_pMediaControl.GetState(100) == tGraphState.graphIntermediate)
			{
				do
				{
					Kernel32.Sleep(100);
				}while (m_pMediaControl.GetState(100) == tGraphState.graphIntermediate); 									
			}
		}

		/// <summary>
		/// Constructor: creates the filter graph and gets its media interfaces.
		/// </summary>
		public unsafe Graph()
		{
			Guid CLSID_FilterGraph = new Guid("e436ebb3-524f-11ce-9f53-0020af0ba770");
			Guid iid = typeof(IGraphBuilder).GUID;
			IGraphBuilder* pGraph;
			IMediaSeeking* pMediaSeeking;
			IMediaControl* pMediaControl;
			IMediaEventEx* pMediaEvent;

			bDisposed = false;
			int hr = Ole32.CoCreateInstance(ref CLSID_FilterGraph, null, 1, ref iid, (void**)&pGraph);
			if( hr < 0 )
				throw new ApplicationException( string.Format( 
					"ERROR: Graph cannot be constructed.\n Error code is 0x{0:X}", hr ) );
			m_pGraph = pGraph;

			// A missing interface leaves its helper null.
			iid = typeof(IMediaSeeking).GUID;
			if( m_pGraph->QueryInterface(ref iid, (void**)&pMediaSeeking) >= 0 )
			{
				m_pMediaSeeking = new MediaSeeking(pMediaSeeking);
				pMediaSeeking->Release();
			}

			iid = typeof(IMediaControl).GUID;
			if( m_pGraph->QueryInterface(ref iid, (void**)&pMediaControl) >= 0 )
			{
				m_pMediaControl = new MediaControl(pMediaControl);
				pMediaControl->Release();
			}

			iid = typeof(IMediaEventEx).GUID;
			if( m_pGraph->QueryInterface(ref iid, (void**)&pMediaEvent) >= 0 )
			{
				m_pMediaEvent = new MediaEvent(pMediaEvent);
				pMediaEvent->Release();
			}
		}

		/// <summary>
		/// Releases the media interfaces helpers and the filter graph.
		/// </summary>
		public virtual unsafe void Dispose()
		{
			if(!bDisposed)
			{
				if(m_pMediaSeeking != null)
				{
					m_pMediaSeeking.Dispose();
					m_pMediaSeeking = null;
				}
				if(m_pMediaControl != null)
				{
					m_pMediaControl.Dispose();
					m_pMediaControl = null;
				}
				if(m_pMediaEvent != null)
				{
					m_pMediaEvent.Dispose();
					m_pMediaEvent = null;
				}
				if(m_pGraph != null)
				{
					m_pGraph->Release();
					m_pGraph = null;
				}
				bDisposed = true;
			}
		}

		/// <summary>
		/// Adds a filter to the graph.
		/// </summary>
		/// <param name="filter">Filter to add</param>
		/// <param name="name">Name of the filter in the graph</param>
		public unsafe void AddFilter(Filter filter, string name)
		{
			int hr = m_pGraph->AddFilter(filter, name);
			if(hr < 0)
			{
				throw 
					new ApplicationException( string.Format("ERROR: Graph::AddFilter failure.\n Error code is 0x{0:X}", hr ));
			}
		}

		/// <summary>
		/// Connects the first unconnected output pin of the source that accepts
		/// an unconnected input pin of the destination.
		/// </summary>
		/// <param name="source">Filter or pin to connect from</param>
		/// <param name="destination">Filter or pin to connect to</param>
		public unsafe void Connect(IConnectable source, IConnectable destination)
		{
			ArrayList outputPinList = source.GetOutputPinList();
			ArrayList inputPinList = destination.GetInputPinList();
			// E_FAIL is reported when no pair of unconnected pins could be tried.
			int hr = unchecked((int)0x80004005);

			for(int i=0; i<outputPinList.Count; i++)
			{
				Pin outputPin = outputPinList[i] as Pin;
				if(outputPin.IsConnected)
					continue;

				for(int j=0; j<inputPinList.Count; j++)
				{
					Pin inputPin = inputPinList[j] as Pin;
					if(!inputPin.IsConnected)
					{
						hr = m_pGraph->Connect(outputPin, inputPin);
						if(hr >= 0)
							return;
					}
				}
			}

			throw 
				new ApplicationException( string.Format("ERROR: Graph::Connect failure.\n Error code is 0x{0:X}", hr ));
		}

		/// <summary>
		/// Fills the list with a Filter object for each filter in the graph.
		/// </summary>
		/// <param name="filterList">List to fill; the caller disposes its filters</param>
		public unsafe void GetFilterList(ArrayList filterList)
		{
			IEnumFilters* pEnumFilters;
			IBaseFilter* pBaseFilter;

			int hr = m_pGraph->EnumFilters(&pEnumFilters);
			if(hr < 0)
			{
				throw 
					new ApplicationException( string.Format("ERROR: Graph::GetFilterList failure.\n Error code is 0x{0:X}", hr ));
			}

			while(pEnumFilters->Next(1, &pBaseFilter, null) == 0)
			{
				filterList.Add( new Filter(pBaseFilter) );
				pBaseFilter->Release();
			}
			pEnumFilters->Release();
		}

		/// <summary>
		/// Removes a filter from the graph.
		/// </summary>
		/// <param name="filter">Filter to remove</param>
		public unsafe void RemoveFilter(Filter filter)
		{
			int hr = m_pGraph->RemoveFilter(filter);
			if(hr < 0)
			{
				throw 
					new ApplicationException( string.Format("ERROR: Graph::RemoveFilter failure.\n Error code is 0x{0:X}", hr ));
			}
		}
	}
}

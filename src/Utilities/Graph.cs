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
				IntPtr iunk = new IntPtr((void*)m_pGraph);
				return iunk;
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
	}
}

using System;
using System.Collections;
using Garleza.Win32;
using DShowNET;

namespace Garleza.Utilities
{
	/// <summary>
	/// IBaseFilter object helper.
	/// <remarks>
	/// To use this you must have DirectX managed libraries.
	/// </remarks>
	/// <list type="example">
	/// <item> attach Graph attribute </item>
	/// <item> find filter in device category </item>
	/// <item> call Load() with filter name </item>
	/// </list>
	/// </remarks>
	/// </summary>
	public partial class Filter : IConnectable, IDisposable
	{
		private bool bDisposed;
		private ArrayList m_pPinList;

		private unsafe HINSTANCE__* m_hModule;
		unsafe protected HINSTANCE__* Module
		{
			get { return m_hModule; }
			set {m_hModule = value; }
		}

		unsafe protected IBaseFilter* m_pBaseFilter;

		/// <summary>
		/// IBaseFilter interface wrapper.
		/// </summary>
		/// <param name="fltr">Filter object to convert</param>
		public static unsafe implicit operator IBaseFilter*(Filter fltr)
		{
			return fltr.m_pBaseFilter;
		}

		/// <summary>
		/// Gets this filter's IPin* array.
		/// </summary>
		/// <returns>
		/// <list type="bullet">
		/// <item> Pin* list if success, or </item>
		/// <item> ApplicationException thrown if failure </item>
		/// </list>
		/// </returns>
		public ArrayList GetPinList()
		{
			// The pin list is rebuilt on each call, so earlier lists may hold stale entries.
			int hr = UpdatePins();
			if(hr < 0)
			{
				// Unlike the input and output lists, failure here throws instead of returning an
				// empty list.
				throw 
					new ApplicationException( string.Format("ERROR: Filter::GetPinList failure.\n Error code is 0x{0:X}", hr ));
			}

			return m_pPinList;
		}
		
		/// <summary>
		/// Gets this filter's IPin* array of input pins type.
		/// </summary>
		/// <returns>
		/// <list type="bullet">
		/// <item> Pin* list if success, or </item>
		/// <item> empty list if no input pins </item>
		/// </list>
		/// </returns>
		public override ArrayList GetInputPinList()
		{
			ArrayList inputPinList = new ArrayList();

			// On failure an empty list is returned, so an error looks the same as a filter with no
			// input pins.
			if( UpdatePins()>=0 )
			{
				for(int i=0; i<m_pPinList.Count; i++)
				{
					Pin pin = m_pPinList[i] as Pin;

					if( pin.GetDirection() == Pin.tPinDirection.InputPin)
						inputPinList.Add( pin );
				}
			}
			
			return inputPinList;
		}
		
		/// <summary>
		/// Gets this filter's IPin* array of output pins type.
		/// </summary>
		/// <returns>
		/// <list type="bullet">
		/// <item> Pin* list if success, or </item>
		/// <item> empty list if no output pins </item>
		/// </list>
		/// </returns>
		public override ArrayList GetOutputPinList()
		{
			ArrayList outputPinList = new ArrayList();

			// As with the input list, an error returns an empty list.
			if ( UpdatePins()>=0 )
			{
				for( int i = 0; i<m_pPinList.Count; i++)
				{
					Pin pin =  m_pPinList[i] as Pin;

					if( pin.GetDirection() == Pin.tPinDirection.OutputPin)
						outputPinList.Add( pin );
				}
			}
			return outputPinList;
		}

		/// <summary>
		/// Gets IUnknown* of this filter (COM legacy).
		/// </summary>
		public unsafe IntPtr GetIUnknown
		{
			get
			{ 
				return new IntPtr(m_pBaseFilter);
			}
		}

		/// <summary>
		/// Constructor: wraps a native filter and adds a reference to it.
		/// </summary>
		/// <param name="pBaseFilter">Native filter</param>
		public unsafe Filter(IBaseFilter* pBaseFilter)
		{
			bDisposed = false;
			m_pPinList = new ArrayList();
			m_pBaseFilter = pBaseFilter;
			m_pBaseFilter->AddRef();
		}

		/// <summary>
		/// Allows clean up resources.
		/// </summary>
		public virtual unsafe void Dispose()
		{
			if(!bDisposed)
			{
				DisposePins(new ArrayList());
				if(m_pBaseFilter != null)
				{
					m_pBaseFilter->Release();
					m_pBaseFilter = null;
				}
				bDisposed = true;
			}
		}

		/// <summary>
		/// Rebuilds the pin list from the filter's pins; a pin already wrapped
		/// keeps its Pin object, and only the Pins of pins the filter no longer
		/// has are disposed.
		/// </summary>
		/// <returns>
		/// HRESULT of the pins enumeration.
		/// </returns>
		private unsafe int UpdatePins()
		{
			IEnumPins* pEnumPins;
			IPin* pPin;
			ArrayList pinList = new ArrayList();

			int hr = m_pBaseFilter->EnumPins(&pEnumPins);
			if(hr < 0)
				return hr;

			while(pEnumPins->Next(1, &pPin, null) == 0)
			{
				Pin pin = null;
				for(int i=0; i<m_pPinList.Count; i++)
				{
					if( (m_pPinList[i] as Pin).GetIUnknown == new IntPtr(pPin) )
						pin = m_pPinList[i] as Pin;
				}
				pinList.Add( pin != null ? pin : new Pin(pPin) );
				pPin->Release();
			}
			pEnumPins->Release();

			DisposePins(pinList);
			m_pPinList = pinList;
			return hr;
		}

		/// <summary>
		/// Disposes the Pins of the current list that the kept list does not hold.
		/// </summary>
		private void DisposePins(ArrayList keptPinList)
		{
			for(int i=0; i<m_pPinList.Count; i++)
			{
				if( !keptPinList.Contains(m_pPinList[i]) )
					(m_pPinList[i] as Pin).Dispose();
			}
		}

		/// <summary>
		/// Queries the filter for the interface of the given struct type.
		/// </summary>
		/// <returns>
		/// The interface pointer with a reference added, or null.
		/// </returns>
		internal unsafe void* QueryInterface(Type interfaceType)
		{
			Guid iid = interfaceType.GUID;
			void* pInterface;

			if( m_pBaseFilter->QueryInterface(ref iid, &pInterface) < 0 )
				return null;
			return pInterface;
		}

		/// <summary>
		/// Gets the filter's module configuration.
		/// </summary>
		/// <returns>
		/// <b>ModuleConfig</b>, or null if the filter has none.
		/// </returns>
		public unsafe ModuleConfig ToModuleConfig()
		{
			IModuleConfig* pModuleConfig = (IModuleConfig*)QueryInterface(typeof(IModuleConfig));
			if( pModuleConfig == null )
				return null;

			ModuleConfig moduleConfig = new InternalModuleConfig(pModuleConfig);
			pModuleConfig->Release();
			return moduleConfig;
		}

		/// <summary>
		/// Gets the filter's reference clock.
		/// </summary>
		/// <returns>
		/// <b>ReferenceClock</b>, or null if the filter has none.
		/// </returns>
		public unsafe ReferenceClock ToReferenceClock()
		{
			IReferenceClock* pReferenceClock = (IReferenceClock*)QueryInterface(typeof(IReferenceClock));
			if( pReferenceClock == null )
				return null;

			ReferenceClock referenceClock = new InternalReferenceClock(pReferenceClock);
			pReferenceClock->Release();
			return referenceClock;
		}
	}
}

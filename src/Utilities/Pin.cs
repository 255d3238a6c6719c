using System;
using System.Collections;

namespace Garleza.Utilities
{
	/// <summary>
	/// Pin object helper.
	/// </summary>
	public class Pin : IConnectable, IDisposable
	{
		/// <summary>
		/// Values 0 and 1 follow the native pin direction values; -1 is used when the direction is
		/// not known.
		/// </summary>
		public enum tPinDirection				
		{
			OutputPin	= 1,
			InputPin	= 0,
			Undefined	= -1
		};
			
		private bool bDisposed;
		unsafe protected IPin* m_pPin;
		unsafe protected HINSTANCE__* m_hParentModule;

		/// <summary>
		/// Converts to IPin*
		/// </summary>
		/// <param name="pin">Pin wich should be converted</param>
		public static unsafe implicit operator IPin*(Pin pin)
		{
			// Returns the raw pin pointer without adding a reference.
			return pin.m_pPin;
		}

		/// <summary>
		/// Gets IUnknown* of this object (COM legacy)
		/// </summary>
		public unsafe IntPtr GetIUnknown
		{
			get
			{ 
				// Gives the same address as the IPin pointer, used where an IUnknown is expected.
				return new IntPtr(m_pPin);
			}
		}

		/// <summary>
		/// Constructor: wraps a native pin and adds a reference to it.
		/// </summary>
		/// <param name="pPin">Native pin</param>
		public unsafe Pin(IPin* pPin)
		{
			bDisposed = false;
			m_pPin = pPin;
			m_pPin->AddRef();
		}

		/// <summary>
		/// Allows clean up resources.
		/// </summary>
		public virtual unsafe void Dispose()
		{
			if(!bDisposed)
			{
				if(m_pPin != null)
				{
					m_pPin->Release();
					m_pPin = null;
				}
				bDisposed = true;
			}
		}

		/// <summary>
		/// Gets the pin's direction.
		/// </summary>
		/// <returns>
		/// <b>tPinDirection</b>, Undefined on failure.
		/// </returns>
		public unsafe tPinDirection GetDirection()
		{
			int direction;
			if( m_pPin->QueryDirection(&direction) < 0 )
				return tPinDirection.Undefined;
			return (tPinDirection)direction;
		}

		/// <summary>
		/// Checks whether the pin is connected to another pin.
		/// </summary>
		public unsafe bool IsConnected
		{
			get
			{
				IPin* pConnectedPin;
				if( m_pPin->ConnectedTo(&pConnectedPin) < 0 )
					return false;
				pConnectedPin->Release();
				return true;
			}
		}

		/// <summary>
		/// Gets a list holding this pin if it is an input pin, else an empty list.
		/// </summary>
		public override ArrayList GetInputPinList()
		{
			ArrayList inputPinList = new ArrayList();
			if( GetDirection() == tPinDirection.InputPin )
				inputPinList.Add( this );
			return inputPinList;
		}

		/// <summary>
		/// Gets a list holding this pin if it is an output pin, else an empty list.
		/// </summary>
		public override ArrayList GetOutputPinList()
		{
			ArrayList outputPinList = new ArrayList();
			if( GetDirection() == tPinDirection.OutputPin )
				outputPinList.Add( this );
			return outputPinList;
		}
	}
}

using System;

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
				IntPtr iunk = new IntPtr((void*)m_pPin);
				return iunk;
			}
		}
	}
}

using System;
using System.Runtime.InteropServices;
using DShowNET;

namespace Garleza.Utilities
{
	/// <summary>
	/// Media type helper.
	/// <remarks>
	/// To use this you must have DirectX managed libraries.
	/// </remarks>
	/// </summary>
	public partial class MediaType : IDisposable
	{
		private bool bDisposed;

		unsafe private _AMMediaType* m_pMediaType;
		/// <summary>
		/// Frees the format block first and then the structure itself; reversing the order would
		/// read freed memory.
		/// </summary>
		unsafe private void InternalDeleteMediaType()
		{
			if( m_pMediaType != null)
			{
				InternalFreeMediaType();
				Ole32.CoTaskMemFree( (IntPtr)m_pMediaType);
				m_pMediaType = null;
			}
		}

		public MediaType()
		{
			bDisposed = false;
			InternalInitMediaType();
		}

		unsafe public MediaType( MediaType mediaType )
		{
			bDisposed = false;
			InternalInitMediaType();
			// The copy runs after initialisation, so the target structure is valid even if the
			// copy fails.
			int hr = InternalCopyMediaType( mediaType.m_pMediaType );
			// A negative HRESULT signals failure; the message shows it in hex, for example
			// 0x80004005.
			if( hr < 0 )
				throw new ApplicationException( string.Format( 
					"ERROR: MediaType cannot be constructed.\n Error code is 0x{0:X}", hr ) );
		}

		unsafe public MediaType( _AMMediaType *mt )
		{
			bDisposed = false;
			InternalInitMediaType();
			int hr = InternalCopyMediaType( mt );
			if( hr < 0 )
				throw new ApplicationException( string.Format( 
					"ERROR: MediaType cannot be constructed.\n Error code is 0x{0:X}", hr ) );
		}

		/// <summary>
		/// Allows clean up resources.
		/// </summary>
		public virtual unsafe void Dispose()
		{
			if(!bDisposed)
			{
				if( m_pMediaType != null)
				{
					InternalFreeMediaType();
					Ole32.CoTaskMemFree( (IntPtr)m_pMediaType);
					m_pMediaType = null;
				}
				bDisposed = true;
			}
		}

		/// <summary>
		/// A null wrapper converts to a null pointer instead of throwing.
		/// </summary>
		public static unsafe implicit operator _AMMediaType*( MediaType mediaType )
		{
			if( mediaType != null)
				return mediaType.m_pMediaType;
			else
				return null;
		}

		/// <summary>
		/// Gets/sets major media type
		/// </summary>
		public unsafe Guid MajorType
		{
			get
			{
				// Reads the GUID directly from the native structure; the struct must still be
				// allocated, so do not call this after Dispose.
				return *(Guid*)&m_pMediaType->majortype;
			}
			set
			{
				// The GUID travels as a braced string such as
				// {73647561-0000-0010-8000-00AA00389B71} and is parsed back into the structure.
				IntPtr guid_ptr = Marshal.StringToCoTaskMemUni( value.ToString("B"));
				// Writes to the start of the structure, which is where majortype lies.
				MediaTypes.CLSIDFromString( (char*)guid_ptr.ToPointer(), (_GUID*)m_pMediaType);
				Marshal.FreeCoTaskMem(guid_ptr);
			}
		}

		/// <summary>
		/// Gets/Sets media subtype
		/// </summary>
		public unsafe Guid SubType
		{
			get
			{
				return *(Guid*)&m_pMediaType->subtype;
			}
			set
			{
				IntPtr guid_ptr = Marshal.StringToCoTaskMemUni( value.ToString("B") );
				MediaTypes.CLSIDFromString((char*)guid_ptr.ToPointer(), &m_pMediaType->subtype);
				Marshal.FreeCoTaskMem(guid_ptr);
			}
		}

		/// <summary>
		/// Gets/sets Format type
		/// </summary>
		public unsafe Guid FormatType
		{
			get
			{
				return *(Guid*)&m_pMediaType->formattype;
			}
			set
			{
				IntPtr guid_ptr = Marshal.StringToCoTaskMemUni( value.ToString("B"));
				MediaTypes.CLSIDFromString((char*)guid_ptr.ToPointer(), &m_pMediaType->formattype);
				Marshal.FreeCoTaskMem(guid_ptr);
			}
		}

		/// <summary>
		/// Gets pointer to the buffer containing format
		/// specific data
		/// </summary>
		public unsafe IntPtr FormatBuffer
		{
			get
			{
				return new IntPtr(m_pMediaType->formatPtr);
			}
		}

		/// <summary>
		/// Gets/Sets the size of the format specific data
		/// </summary>
		public unsafe int FormatSize
		{
			// Changing only the size does not reallocate the buffer that FormatBuffer points to.
			get {  return m_pMediaType->formatSize;  }
			set {  m_pMediaType->formatSize = value; }
		}

		/// <summary>
		/// Gets/sets the size of each sample in bytes
		/// </summary>
		public unsafe int SampleSize
		{
			get {  return m_pMediaType->sampleSize;  }
			set {  m_pMediaType->sampleSize = value; }
		}

		/// <summary>
		/// Indicates whether samples are compressed
		/// </summary>
		/// <remarks>
		/// use this property to determine whether data is compressed
		/// <br>
		/// temporally
		/// </br>
		/// </remarks>
		public unsafe bool IsTemporalCompressed
		{
			// Any non-zero native value counts as true.
			get {  return (m_pMediaType->temporalCompression != 0);  }
			set{ m_pMediaType->temporalCompression = value? 1 : 0; }
		}

		/// <summary>
		/// Indicates whether samples are fixed size 
		/// </summary>
		public unsafe bool IsFixedSize
		{
			get {  return (m_pMediaType->fixedSizeSamples != 0);  }
			set { m_pMediaType->fixedSizeSamples = value? 1 : 0; }
		}

		/// <summary>
		/// Allocates a zeroed native structure from the task allocator.
		/// </summary>
		unsafe private void InternalInitMediaType()
		{
			m_pMediaType = (_AMMediaType*)Ole32.CoTaskMemAlloc( sizeof(_AMMediaType) );
			*m_pMediaType = new _AMMediaType();
		}

		/// <summary>
		/// Copies the structure, and its format block into new task memory,
		/// so this object owns its own format block.
		/// </summary>
		/// <returns>
		/// HRESULT, E_POINTER for a null source.
		/// </returns>
		unsafe private int InternalCopyMediaType( _AMMediaType* mt )
		{
			if( mt == null )
				return unchecked((int)0x80004003);

			InternalFreeMediaType();
			*m_pMediaType = *mt;
			m_pMediaType->formatPtr = null;
			if( mt->formatSize > 0 )
			{
				m_pMediaType->formatPtr = (void*)Ole32.CoTaskMemAlloc( mt->formatSize );
				Buffer.MemoryCopy( mt->formatPtr, m_pMediaType->formatPtr, mt->formatSize, mt->formatSize );
			}
			return 0;
		}

		/// <summary>
		/// Frees the format block; the structure itself stays.
		/// </summary>
		unsafe private void InternalFreeMediaType()
		{
			if( m_pMediaType->formatPtr != null )
			{
				Ole32.CoTaskMemFree( (IntPtr)m_pMediaType->formatPtr );
				m_pMediaType->formatPtr = null;
			}
			m_pMediaType->formatSize = 0;
		}
	}
}

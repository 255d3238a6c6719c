using System;
using System.Runtime.InteropServices;
using DShowNET;

namespace Garleza.Utilities
{
	/// <summary>
	/// Audio Media Type helper.
	/// </summary>
	public partial class AudioStreamInfo : IDisposable
	{
		private bool bDisposed;
		private string streamType;

		unsafe private tWAVEFORMATEX *m_pWaveFormat;

		public static AudioStreamInfo CreateAudioStreamInfo(MediaType mt)
		{
			// Only audio major types get an AudioStreamInfo; every other type yields null.
			Guid MEDIATYPE_Audio = new Guid("73647561-0000-0010-8000-00AA00389B71");

			if( mt.MajorType.Equals(MEDIATYPE_Audio) )
			{
				return new AudioStreamInfo(mt);
			}

			return null;
		}

		/// <summary>
		/// Release internal structures.
		/// </summary>
		public virtual unsafe void Dispose()
		{
			if(!bDisposed)
			{
				if(m_pWaveFormat != null)
				{
					// The wave format block is task-allocator memory and must be freed with
					// CoTaskMemFree.
					Ole32.CoTaskMemFree((IntPtr)m_pWaveFormat);
					m_pWaveFormat = null;
				}
				bDisposed = true;
			}
		}

		public string StreamType
		{
			get{ return streamType;}
			set{ streamType = value;}
		}

		/// <summary>
		/// Gets or sets the number of bits per sample of mono data.
		/// wBitsPerSample should be zero if the format does not
		/// employ a fixed number of bits per sample.
		/// </summary>
		public unsafe ushort BitPerSample
		{
			get{ return m_pWaveFormat->wBitsPerSample; }
			set{ m_pWaveFormat->wBitsPerSample = value; }
		}

		/// <summary>
		/// Gets or sets the average rate.
		/// </summary>
		public unsafe uint AvgBitPerSec
		{
			// Despite the name, this is the byte rate nAvgBytesPerSec, for example 192000 for 48
			// kHz 16-bit stereo.
			get{ return (uint)m_pWaveFormat->nAvgBytesPerSec; }
			// Values above int.MaxValue wrap to negative when cast.
			set{ m_pWaveFormat->nAvgBytesPerSec = (int)value; }
		}

		/// <summary>
		/// Gets or sets the sample rate; this value is in samples per second.
		/// </summary>
		public unsafe uint SampleRate
		{
			get{ return (uint)m_pWaveFormat->nSamplesPerSec; }
			set{ m_pWaveFormat->nSamplesPerSec = (int)value; }
		}


		/// <summary>
		/// Gets or sets the block alignment. The block alignment is
		/// the minimum atomic unit of data.
		/// </summary>
		public unsafe ushort BlockAlign
		{
			get{ return m_pWaveFormat->nBlockAlign; }
			set{ m_pWaveFormat->nBlockAlign = value; }
		}


		/// <summary>
		/// Gets or sets the number of Channels.
		/// </summary>
		public unsafe ushort Channels
		{
			get{ return m_pWaveFormat->nChannels; }
			set{ m_pWaveFormat->nChannels = value; }
		}

		/// <summary>
		/// Constructor: keeps its own task-memory copy of the media type's
		/// WAVEFORMATEX block.
		/// </summary>
		private unsafe AudioStreamInfo(MediaType mt)
		{
			bDisposed = false;
			m_pWaveFormat = (tWAVEFORMATEX*)Ole32.CoTaskMemAlloc( sizeof(tWAVEFORMATEX) );
			*m_pWaveFormat = new tWAVEFORMATEX();
			Buffer.MemoryCopy( (void*)mt.FormatBuffer, m_pWaveFormat, sizeof(tWAVEFORMATEX), Math.Min( mt.FormatSize, sizeof(tWAVEFORMATEX) ) );
		}
	}
}

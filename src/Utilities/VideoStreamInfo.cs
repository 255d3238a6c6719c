/*
 * Wraps a video media type and reports its picture aspect ratio. CreateVideoStreamInfo accepts
 * only media types whose major type is video and returns null for any other. The private
 * constructor keeps its own copy of the given MediaType, including the format block, so the caller
 * can dispose theirs. AspectRatio reads that copied format block in the layout picked by its
 * format type GUID, and Dispose frees the copy.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using DShowNET;

namespace Garleza.Utilities
{
	/// <summary>
	/// Gets DirectShow video stream information.
	/// </summary>
	public class VideoStreamInfo : IDisposable
	{
		private bool bDisposed;

		private MediaType mediaType;

		/// <summary>
		/// Constructor
		/// </summary>
		private VideoStreamInfo(MediaType mt)
		{
			bDisposed = false;
			// The MediaType copy constructor allocates new task memory for the format block, so
			// this object's memory does not depend on mt.
			mediaType = new MediaType(mt);
		}

		public static VideoStreamInfo CreateVideoStreamInfo(MediaType mt)
		{
			Guid MEDIATYPE_Video = new Guid("73646976-0000-0010-8000-00AA00389B71");

			// Any other major type yields null rather than an exception.
			if( mt.MajorType.Equals(MEDIATYPE_Video) )
			{
				return new VideoStreamInfo(mt);
			}

			return null;
		}

		/// <summary>
		/// Allows clean up resources.
		/// </summary>
		public virtual void Dispose()
		{
			if(!bDisposed)
			{
				if(mediaType != null)
				{
					mediaType.Dispose();
					mediaType = null;
				}
				bDisposed = true;
			}
		}

		/// <summary>
		/// Image aspect ratio
		/// </summary>
		public virtual unsafe double AspectRatio
		{
			get 
			{ 
				_AMMediaType* mediaTypePtr = (_AMMediaType*)mediaType;
				Guid formatType;
				Guid FORMAT_VideoInfo = new Guid( 0x05589f80, 0xc356, 0x11ce, 0xbf, 0x01, 0x00, 0xaa, 0x00, 0x55, 0x59, 0x5a );
				Guid FORMAT_VideoInfo2 = new Guid(0xf72a76a0, 0xeb0a, 0x11d0, 0xac, 0xe4, 0x00, 0x00, 0xc0, 0xcc, 0x16, 0xba       );
				Guid FORMAT_MPEGVideo = new Guid( 0x05589f82, 0xc356, 0x11ce, 0xbf, 0x01, 0x00, 0xaa, 0x00, 0x55, 0x59, 0x5a       );
				Guid FORMAT_MPEG2_VIDEO = new Guid(0xe06d80e3, 0xdb46, 0x11cf, 0xb4, 0xd1, 0x00, 0x80, 0x5f, 0x6c, 0xbb, 0xea       );

				formatType = mediaType.FormatType;

				// VIDEOINFOHEADER and MPEG video format blocks are read for the bitmap width and
				// height. VIDEOINFOHEADER2 and MPEG-2 blocks are read for their declared picture
				// aspect ratio.
				if( formatType.Equals(FORMAT_VideoInfo) )
				{
					tagVIDEOINFOHEADER *videoInfoHeader;

					videoInfoHeader = (tagVIDEOINFOHEADER*)mediaTypePtr->formatPtr;
					// For VIDEOINFOHEADER formats the ratio is taken from the picture width and
					// height, for example 640x480 gives 1.33; a top-down image has a negative height.
					long aspectY = Math.Abs((long)videoInfoHeader->bmiHeader.biHeight);
					long aspectX = videoInfoHeader->bmiHeader.biWidth;
		            
					if(aspectX != 0 && aspectY != 0)
					{
						double aspect = (double)aspectX/aspectY;
						return Math.Round(aspect, 2);
					}
				}
				else if( formatType.Equals(FORMAT_VideoInfo2) )
				{
					tagVIDEOINFOHEADER2 *videoInfoHeader2;

					videoInfoHeader2 = ((tagVIDEOINFOHEADER2*) mediaTypePtr->formatPtr);
					// The declared ratio is used instead of the pixel size. For example, 16 and 9
					// give 1.78 even for a 720x576 picture.
					long aspectY = videoInfoHeader2->dwPictAspectRatioY;
					long aspectX = videoInfoHeader2->dwPictAspectRatioX;
					if(aspectX != 0 && aspectY != 0)
					{
						double aspect = (double)aspectX/aspectY;
						return Math.Round(aspect, 2);
					}
				}
				else if( formatType.Equals(FORMAT_MPEGVideo) )
				{
					tagVIDEOINFOHEADER *videoInfoHeader;
					        
					videoInfoHeader = (tagVIDEOINFOHEADER*)mediaTypePtr->formatPtr;
					long aspectY = Math.Abs((long)videoInfoHeader->bmiHeader.biHeight);
					long aspectX = videoInfoHeader->bmiHeader.biWidth;
					if(aspectX != 0 && aspectY != 0)
					{
						double aspect = (double)aspectX/aspectY;
						return Math.Round(aspect, 2);
					}
				}
				else if( formatType.Equals(FORMAT_MPEG2_VIDEO) )
				{
					tagVIDEOINFOHEADER2 *videoInfoHeader2;
					        
					videoInfoHeader2 = ((tagVIDEOINFOHEADER2*) mediaTypePtr->formatPtr);
					long aspectY = videoInfoHeader2->dwPictAspectRatioY;
					long aspectX = videoInfoHeader2->dwPictAspectRatioX;
					if(aspectX != 0 && aspectY != 0)
					{
						double aspect = (double)aspectX/aspectY;
						return Math.Round(aspect, 2);
					}
				}
	            
				// Zero is returned for an unrecognised format type, or when either dimension or
				// ratio component is zero.
				return 0;
			}
		}
	}
}

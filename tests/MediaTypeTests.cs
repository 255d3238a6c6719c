/*
 * Tests MediaType copying and property access, and the video and audio stream info read from
 * format blocks. Make builds a native media type on the stack whose format pointer targets a local
 * copy of the block. The tests read formats after Make returns, so they rely on the MediaType
 * constructor copying the block.
 */
using System;
using System.Runtime.InteropServices;
using Garleza.Utilities;
using Xunit;

public unsafe class MediaTypeTests
{
	static readonly Guid FORMAT_VideoInfo = new Guid("05589f80-c356-11ce-bf01-00aa0055595a");
	static readonly Guid FORMAT_VideoInfo2 = new Guid("f72a76a0-eb0a-11d0-ace4-0000c0cc16ba");
	static readonly Guid FORMAT_MPEGVideo = new Guid("05589f82-c356-11ce-bf01-00aa0055595a");
	static readonly Guid FORMAT_WaveFormatEx = new Guid("05589f81-c356-11ce-bf01-00aa0055595a");

	/// <summary>
	/// A MediaType copied from a native structure whose format block is the given struct.
	/// </summary>
	static MediaType Make<T>(Guid majorType, Guid formatType, T block) where T : unmanaged
	{
		_AMMediaType mt = new _AMMediaType();
		*(Guid*)&mt.majortype = majorType;
		*(Guid*)&mt.formattype = formatType;
		mt.formatSize = sizeof(T);
		mt.formatPtr = &block;
		return new MediaType(&mt);
	}

	[Fact]
	public void GuidsSetThroughPropertiesReadBack()
	{
		using(MediaType mt = new MediaType())
		{
			mt.MajorType = SampleFilters.MEDIATYPE_Video;
			mt.SubType = FORMAT_WaveFormatEx;
			mt.FormatType = FORMAT_VideoInfo2;

			Assert.Equal(SampleFilters.MEDIATYPE_Video, mt.MajorType);
			Assert.Equal(FORMAT_WaveFormatEx, mt.SubType);
			Assert.Equal(FORMAT_VideoInfo2, mt.FormatType);
		}
	}

	[Fact]
	public void CopyKeepsItsOwnFormatBlockAfterTheSourceIsDisposed()
	{
		MediaType source = Make(SampleFilters.MEDIATYPE_Video, FORMAT_VideoInfo2, new tagVIDEOINFOHEADER2 { dwPictAspectRatioX = 16, dwPictAspectRatioY = 9 });
		MediaType copy = new MediaType(source);
		IntPtr sourceBlock = source.FormatBuffer;
		source.Dispose();

		// The copy owns a separate buffer, so disposing the source leaves the copy's size and
		// contents readable.
		Assert.NotEqual(sourceBlock, copy.FormatBuffer);
		Assert.Equal(sizeof(tagVIDEOINFOHEADER2), copy.FormatSize);
		Assert.Equal(16u, ((tagVIDEOINFOHEADER2*)copy.FormatBuffer)->dwPictAspectRatioX);
		Assert.Equal(FORMAT_VideoInfo2, copy.FormatType);
		copy.Dispose();

		// A null native pointer throws instead of producing an empty media type.
		Assert.Throws<ApplicationException>(() => new MediaType((_AMMediaType*)null));
	}

	[Fact]
	public void VideoStreamInfoReadsTheAspectRatioOfEachHeader()
	{
		using(MediaType mt = Make(SampleFilters.MEDIATYPE_Video, FORMAT_VideoInfo2, new tagVIDEOINFOHEADER2 { dwPictAspectRatioX = 16, dwPictAspectRatioY = 9 }))
			Assert.Equal(1.78, VideoStreamInfo.CreateVideoStreamInfo(mt).AspectRatio);

		tagVIDEOINFOHEADER header = new tagVIDEOINFOHEADER();
		header.bmiHeader.biWidth = 640;
		header.bmiHeader.biHeight = -480;
		// 640 by 480 gives 1.33; the negative height of a top-down image is treated by its size,
		// not its sign.
		using(MediaType mt = Make(SampleFilters.MEDIATYPE_Video, FORMAT_VideoInfo, header))
			Assert.Equal(1.33, VideoStreamInfo.CreateVideoStreamInfo(mt).AspectRatio);

		header.bmiHeader.biWidth = 720;
		header.bmiHeader.biHeight = 576;
		// An MPEG video format is read through the same header here: 720 by 576 gives 1.25.
		using(MediaType mt = Make(SampleFilters.MEDIATYPE_Video, FORMAT_MPEGVideo, header))
			Assert.Equal(1.25, VideoStreamInfo.CreateVideoStreamInfo(mt).AspectRatio);

		// A zero aspect Y gives 0 instead of a division by zero.
		using(MediaType mt = Make(SampleFilters.MEDIATYPE_Video, FORMAT_VideoInfo2, new tagVIDEOINFOHEADER2 { dwPictAspectRatioX = 16 }))
			Assert.Equal(0, VideoStreamInfo.CreateVideoStreamInfo(mt).AspectRatio);
	}

	[Fact]
	public void AudioStreamInfoReadsTheWaveFormat()
	{
		tWAVEFORMATEX wave = new tWAVEFORMATEX { nChannels = 2, nSamplesPerSec = 48000, nAvgBytesPerSec = 192000, nBlockAlign = 4, wBitsPerSample = 16 };
		using(MediaType mt = Make(SampleFilters.MEDIATYPE_Audio, FORMAT_WaveFormatEx, wave))
		{
			AudioStreamInfo info = AudioStreamInfo.CreateAudioStreamInfo(mt);
			// The info is read after the media type is disposed, so it holds its own copy of the
			// wave format.
			mt.Dispose();

			Assert.Equal(48000u, info.SampleRate);
			Assert.Equal((ushort)2, info.Channels);
			Assert.Equal((ushort)16, info.BitPerSample);
			Assert.Equal(192000u, info.AvgBitPerSec);
			Assert.Equal((ushort)4, info.BlockAlign);
			info.Dispose();
		}
	}

	[Fact]
	public void StreamInfoIsNullForTheOtherMajorType()
	{
		using(MediaType audio = Make(SampleFilters.MEDIATYPE_Audio, FORMAT_WaveFormatEx, new tWAVEFORMATEX()))
		using(MediaType video = Make(SampleFilters.MEDIATYPE_Video, FORMAT_VideoInfo2, new tagVIDEOINFOHEADER2()))
		{
			// Each factory checks the major type and returns null for the other kind instead of
			// throwing.
			Assert.Null(VideoStreamInfo.CreateVideoStreamInfo(audio));
			Assert.Null(AudioStreamInfo.CreateAudioStreamInfo(video));
		}
	}
}

/*
 * Plain data holders that pair a timecode value with the tick and flags of one sample.
 */
using System;

namespace Garleza.Devices
{
	public class TIMECODE
	{
		public tFrameRates frameRate;
		public Int16 frameFract;
		public Int32 frames;
	}

	public class TimecodeSample
	{
		public tTimecodeFlags flags;
		public Int64 tick;
		public TIMECODE timecode;
		
		public Int32 user;
	}
}

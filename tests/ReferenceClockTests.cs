/*
 * Tests the reference clock taken from a video renderer filter; xUnit builds a fresh renderer and
 * clock for each test and disposes them afterwards, clock first. The tests cover time tracking,
 * one-shot and periodic advice on kernel handles, bad arguments, and a filter with no clock.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Garleza.Utilities;
using Garleza.Win32;
using Xunit;

public unsafe class ReferenceClockTests : IDisposable
{
	readonly Filter renderer = Native.CreateFilter(SampleFilters.CLSID_VideoRenderer);
	readonly ReferenceClock clock;

	public ReferenceClockTests()
	{
		clock = renderer.ToReferenceClock();
	}

	public void Dispose()
	{
		clock.Dispose();
		renderer.Dispose();
	}

	[Fact]
	public void TimeAdvancesByTheTimeSlept()
	{
		Stopwatch slept = Stopwatch.StartNew();
		long start = clock.GetTime();
		Thread.Sleep(300);
		long end = clock.GetTime();
		slept.Stop();

		// Clock units are compared at 10,000 per millisecond, so a 300 ms sleep should give about
		// 3,000,000 units and a ratio near 1.
		double ratio = (end - start) / (slept.Elapsed.TotalMilliseconds * 10000);
		Assert.InRange(ratio, 0.7, 1.05);
	}

	[Fact]
	public void AdviseTimeSetsTheEventOnceItsTimeHasCome()
	{
		void* hEvent = Kernel32.CreateEvent(null, false, false, null);
		long baseTime = clock.GetTime();
		// At that scale 2000000 units is 200 ms, so the event must not be set at once.
		clock.AdviseTime(baseTime, 2000000, (IntPtr)hEvent);

		Assert.Equal(Kernel32.WAIT_TIMEOUT, Kernel32.WaitForSingleObject(hEvent, 0));
		Assert.Equal(Kernel32.WAIT_OBJECT_0, Kernel32.WaitForSingleObject(hEvent, 2000));
		Assert.True(clock.GetTime() >= baseTime + 2000000);
		Kernel32.CloseHandle(hEvent);
	}

	[Fact]
	public void AdvisePeriodicReleasesEachPeriodUntilUnadvised()
	{
		void* hSemaphore = Kernel32.CreateSemaphore(null, 0, 1000, null);
		// Each 500000-unit period (50 ms) releases the semaphore, whose maximum of 1000 leaves
		// room for releases not yet waited on.
		ulong token = clock.AdvisePeriodic(clock.GetTime(), 500000, (IntPtr)hSemaphore);

		Assert.Equal(Kernel32.WAIT_OBJECT_0, Kernel32.WaitForSingleObject(hSemaphore, 2000));
		Assert.Equal(Kernel32.WAIT_OBJECT_0, Kernel32.WaitForSingleObject(hSemaphore, 2000));

		clock.Unadvise(token);
		// Drains releases queued before Unadvise, so the 300 ms wait sees only new ones.
		while(Kernel32.WaitForSingleObject(hSemaphore, 0) == Kernel32.WAIT_OBJECT_0) { }
		Assert.Equal(Kernel32.WAIT_TIMEOUT, Kernel32.WaitForSingleObject(hSemaphore, 300));
		Kernel32.CloseHandle(hSemaphore);
	}

	[Fact]
	public void AdviseWithAnInvalidArgumentThrows()
	{
		void* hSemaphore = Kernel32.CreateSemaphore(null, 0, 1, null);
		Assert.Throws<ApplicationException>(() => clock.AdviseTime(clock.GetTime(), 1000, IntPtr.Zero));
		Assert.Throws<ApplicationException>(() => clock.AdvisePeriodic(clock.GetTime(), 0, (IntPtr)hSemaphore));
		Kernel32.CloseHandle(hSemaphore);
	}

	[Fact]
	public void FilterWithNoClockGivesNull()
	{
		using(Filter source = Native.CreateFilter(SampleFilters.CLSID_Source))
			Assert.Null(source.ToReferenceClock());
	}
}

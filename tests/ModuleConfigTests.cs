/*
 * Tests ModuleConfig and ParamConfig against the sample encoder's parameter table. xUnit builds a
 * fresh instance for each test, so each test starts from the encoder's defaults with its own
 * filter and config, and both are released in Dispose. Set values stay pending until committed.
 * ParamValue reads the pending value and GetParamValue reads the committed one. Notifications are
 * delivered on a worker thread of ModuleCallbackNotify.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Threading;
using Garleza.Utilities;
using Microsoft.Win32;
using Xunit;

public class ModuleConfigTests : IDisposable
{
	/// <summary>
	/// These are plain fields rather than readonly because the config methods take parameter ids by
	/// ref.
	/// </summary>
	Guid bitrate = SampleEncoder.Bitrate;
	Guid rateControl = SampleEncoder.RateControl;
	Guid version = SampleEncoder.Version;
	readonly Filter encoder = Native.CreateFilter(SampleFilters.CLSID_Encoder);
	readonly ModuleConfig config;

	public ModuleConfigTests()
	{
		config = encoder.ToModuleConfig();
	}

	public void Dispose()
	{
		config.Dispose();
		encoder.Dispose();
	}

	[Fact]
	public void PendingValuesShowOnlyOnceCommitted()
	{
		Assert.True(config.SetParamValue(ref bitrate, 2000000));
		Assert.Equal(2000000, config.ParamValue(ref bitrate, -1));
		// 2000000 is only pending, so the committed value is still the default of 4000000.
		Assert.Equal(4000000, config.GetParamValue(ref bitrate, -1));

		Assert.True(config.CommitChanges());
		Assert.Equal(2000000, config.GetParamValue(ref bitrate, -1));

		config.SetParamValue(ref rateControl, 2);
		Assert.True(config.DeclineChanges());
		// Declining drops the pending 2, so rate control reads its default of 0.
		Assert.Equal(0, config.ParamValue(ref rateControl, -1));

		Assert.True(config.SetDefState());
		Assert.Equal(4000000, config.GetParamValue(ref bitrate, -1));
	}

	[Fact]
	public void ModuleRefusesWhatItDoesNotSupport()
	{
		Guid unknown = Guid.NewGuid();
		Assert.Equal(new ArrayList { bitrate, rateControl, version }, config.EnumParams());
		Assert.True(config.IsParamSupported(ref version));
		Assert.False(config.IsParamSupported(ref unknown));
		// An unknown parameter gives back the supplied fallback, -1, from both readers.
		Assert.Equal(-1, config.ParamValue(ref unknown, -1));
		Assert.Equal(-1, config.GetParamValue(ref unknown, -1));
		Assert.Null(config.GetParamConfig(ref unknown));
		Assert.False(config.SetParamValue(ref version, 2));
		// Version is read-only, and 7 lies outside rate control's valid values 0 to 2, so both
		// sets fail.
		Assert.False(config.SetParamValue(ref rateControl, 7));
		// A filter without the module config interface gives null instead of a wrapper.
		Assert.Null(Native.CreateFilter(SampleFilters.CLSID_Source).ToModuleConfig());
	}

	[Fact]
	public void ParamConfigDescribesItsParameter()
	{
		ParamConfig paramConfig = config.GetParamConfig(ref rateControl);
		Assert.Equal("Rate control", paramConfig.GetName());
		Assert.Equal(rateControl, paramConfig.GetParamID());
		Assert.Equal(0, paramConfig.GetDefValue());
		Assert.False(paramConfig.IsReadOnly());
		Assert.True(config.GetParamConfig(ref version).IsReadOnly());

		int amount = 0;
		ArrayList values = new ArrayList(), names = new ArrayList();
		Assert.True(paramConfig.EnumValidValues(ref amount, values, names));
		Assert.Equal(3, amount);
		Assert.Equal(new ArrayList { 0, 1, 2 }, values);
		Assert.Equal("VBR", paramConfig.ValueToMeaning(1));
		Assert.Equal(1, paramConfig.MeaningToValue("VBR"));
		Assert.Throws<ApplicationException>(() => paramConfig.MeaningToValue("Lossless"));

		// The committed value reads 2 afterwards, so a set with true reaches the committed value
		// without CommitChanges.
		Assert.True(paramConfig.SetValue(2, true));
		Assert.Equal(2, paramConfig.GetValue(true));
		Assert.Equal(2, config.GetParamValue(ref rateControl, -1));

		Assert.True(paramConfig.SetVisible(false));
		Assert.False(paramConfig.IsVisible());
	}

	[Fact]
	public void RegistryLoadRestoresSavedValues()
	{
		// A random subkey under HKCU keeps runs apart, and the finally block deletes it even when
		// an assertion fails.
		string keyName = @"Software\GarlezaTests\" + Guid.NewGuid().ToString("N");
		try
		{
			config.SetParamValue(ref bitrate, 1500000);
			config.SetParamValue(ref rateControl, 1);
			config.CommitChanges();
			Assert.True(config.SaveToRegistry(Registry.CurrentUser, keyName, true));

			config.SetDefState();
			Assert.True(config.LoadFromRegistry(Registry.CurrentUser, keyName, true));
			Assert.Equal(1500000, config.GetParamValue(ref bitrate, -1));
			Assert.Equal(1, config.GetParamValue(ref rateControl, -1));
			// A key that was never saved makes the load fail instead of applying defaults.
			Assert.False(config.LoadFromRegistry(Registry.CurrentUser, keyName + "-missing", true));
		}
		finally
		{
			Registry.CurrentUser.DeleteSubKeyTree(keyName, false);
		}
	}

	[Fact]
	public void CommitRaisesModuleNotifyWithTheChangedGuidsUntilUnregistered()
	{
		ModuleCallbackNotify notify = new ModuleCallbackNotify();
		ArrayList notified = new ArrayList();
		AutoResetEvent raised = new AutoResetEvent(false);
		notify.ModuleNotify += guids => { notified.Add(guids); raised.Set(); };

		Assert.True(config.RegisterForNotifies(notify));
		config.SetParamValue(ref bitrate, 3000000);
		config.SetParamValue(ref rateControl, 0);
		config.CommitChanges();
		Assert.True(raised.WaitOne(2000));
		// Rate control was committed at its unchanged default of 0, so only bitrate is reported.
		Assert.Equal(new ArrayList { bitrate }, notified[0]);

		Assert.True(config.UnRegisterFromNotifies(notify));
		config.SetParamValue(ref bitrate, 2500000);
		config.CommitChanges();
		// After unregistering, no notification arrives within 300 ms and the list keeps one entry.
		Assert.False(raised.WaitOne(300));
		Assert.Single(notified);

		// The private worker thread is read by reflection so that the test can check Dispose stops
		// it.
		Thread worker = (Thread)typeof(ModuleCallbackNotify).GetField("workerThread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(notify);
		Assert.True(config.RegisterForNotifies(notify));
		notify.Dispose();
		Assert.False(worker.IsAlive);

		// The module still holds the disposed callback, which drops what it is told.
		config.SetParamValue(ref bitrate, 2000000);
		// The commit still succeeds while the disposed callback is registered, and nothing more is
		// added to the list.
		Assert.True(config.CommitChanges());
		Assert.Single(notified);
	}
}

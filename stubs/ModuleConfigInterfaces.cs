// Stand-in for the module configuration interfaces (IModuleConfig, IParamConfig, IModuleCallback)
// that a configurable filter would expose on Windows. Each forwards to the Methods of the object
// behind it (see Com.cs); VARIANT, BSTR and HKEY travel as object, string and RegistryKey.
using System;
using System.Collections;
using System.Runtime.InteropServices;
using Microsoft.Win32;

[Guid("486f726e-4d43-49b9-8a0c-c22a2b0524e8")]
public unsafe struct IModuleConfig : IUnknown
{
	private IntPtr handle;
	public IntPtr Handle => handle;
	private Methods Target => (Methods)ComObject.FromHandle(handle);

	public interface Methods
	{
		int SetValue(ref Guid paramID, object value);
		int GetValue(ref Guid paramID, out object value);
		int GetParamConfig(ref Guid paramID, IParamConfig** paramConfig);
		int IsSupported(ref Guid paramID);
		int SetDefState();
		int EnumParams(int* numParams, Guid* paramIDs);
		int CommitChanges();
		int DeclineChanges();
		int SaveToRegistry(RegistryKey keyRoot, string keyName, bool preferReadable);
		int LoadFromRegistry(RegistryKey keyRoot, string keyName, bool preferReadable);
		int RegisterForNotifies(IModuleCallback* moduleCallback);
		int UnregisterFromNotifies(IModuleCallback* moduleCallback);
	}

	public int SetValue(ref Guid paramID, object value) => Target.SetValue(ref paramID, value);
	public int GetValue(ref Guid paramID, out object value) => Target.GetValue(ref paramID, out value);
	public int GetParamConfig(ref Guid paramID, IParamConfig** paramConfig) => Target.GetParamConfig(ref paramID, paramConfig);
	public int IsSupported(ref Guid paramID) => Target.IsSupported(ref paramID);
	public int SetDefState() => Target.SetDefState();
	public int EnumParams(int* numParams, Guid* paramIDs) => Target.EnumParams(numParams, paramIDs);
	public int CommitChanges() => Target.CommitChanges();
	public int DeclineChanges() => Target.DeclineChanges();
	public int SaveToRegistry(RegistryKey keyRoot, string keyName, bool preferReadable) => Target.SaveToRegistry(keyRoot, keyName, preferReadable);
	public int LoadFromRegistry(RegistryKey keyRoot, string keyName, bool preferReadable) => Target.LoadFromRegistry(keyRoot, keyName, preferReadable);
	public int RegisterForNotifies(IModuleCallback* moduleCallback) => Target.RegisterForNotifies(moduleCallback);
	public int UnregisterFromNotifies(IModuleCallback* moduleCallback) => Target.UnregisterFromNotifies(moduleCallback);
}

[Guid("486f726e-5043-49b9-8a0c-c22a2b0524e8")]
public unsafe struct IParamConfig : IUnknown
{
	private IntPtr handle;
	public IntPtr Handle => handle;
	private Methods Target => (Methods)ComObject.FromHandle(handle);

	public interface Methods
	{
		int SetValue(object value, bool commit);
		int GetValue(out object value, bool committed);
		int SetVisible(bool visible);
		int GetVisible(bool* visible);
		int GetParamID(Guid* paramID);
		int GetName(out string name);
		int GetReadOnly(bool* readOnly);
		int GetDefValue(out object value);
		int EnumValidValues(int* count, ArrayList values, ArrayList names);
		int ValueToMeaning(object value, out string meaning);
		int MeaningToValue(string meaning, out object value);
	}

	public int SetValue(object value, bool commit) => Target.SetValue(value, commit);
	public int GetValue(out object value, bool committed) => Target.GetValue(out value, committed);
	public int SetVisible(bool visible) => Target.SetVisible(visible);
	public int GetVisible(bool* visible) => Target.GetVisible(visible);
	public int GetParamID(Guid* paramID) => Target.GetParamID(paramID);
	public int GetName(out string name) => Target.GetName(out name);
	public int GetReadOnly(bool* readOnly) => Target.GetReadOnly(readOnly);
	public int GetDefValue(out object value) => Target.GetDefValue(out value);
	public int EnumValidValues(int* count, ArrayList values, ArrayList names) => Target.EnumValidValues(count, values, names);
	public int ValueToMeaning(object value, out string meaning) => Target.ValueToMeaning(value, out meaning);
	public int MeaningToValue(string meaning, out object value) => Target.MeaningToValue(meaning, out value);
}

[Guid("486f726e-4d45-49b9-8a0c-c22a2b0524e8")]
public unsafe struct IModuleCallback : IUnknown
{
	private IntPtr handle;
	public IntPtr Handle => handle;
	private Methods Target => (Methods)ComObject.FromHandle(handle);

	public interface Methods
	{
		int OnModuleNotify(int count, Guid* paramIDs);
	}

	public int OnModuleNotify(int count, Guid* paramIDs) => Target.OnModuleNotify(count, paramIDs);
}


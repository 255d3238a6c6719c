// Stand-in for a configurable filter a real system would have: an encoder (one video input, one video
// output) that exposes IModuleConfig over a parameter table, one IParamConfig per parameter, notifies
// registered callbacks of committed changes, and saves its values to and loads them from the registry.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Win32;

public unsafe class SampleEncoder : SampleFilter, IModuleConfig.Methods
{
	/// <summary>A numeric parameter.</summary>
	public static readonly Guid Bitrate = new Guid("4baad459-40c9-4b74-bc18-30b6d9cb058b");
	/// <summary>A list parameter: 0 CBR, 1 VBR, 2 Quality.</summary>
	public static readonly Guid RateControl = new Guid("154abfa5-d648-4ae9-83f5-62eca1971fd9");
	/// <summary>A read-only parameter.</summary>
	public static readonly Guid Version = new Guid("8a606295-829d-40f1-90cf-919c4ef6cbd8");

	private readonly List<Parameter> parameters;
	private readonly List<IntPtr> callbacks = new List<IntPtr>();

	public SampleEncoder() : base(false, new[] { SampleFilters.MEDIATYPE_Video }, SampleFilters.MEDIATYPE_Video)
	{
		parameters = new List<Parameter>
		{
			new Parameter(this, Bitrate, "Bitrate", 4000000, false, null, null),
			new Parameter(this, RateControl, "Rate control", 0, false, new object[] { 0, 1, 2 }, new[] { "CBR", "VBR", "Quality" }),
			new Parameter(this, Version, "Version", 1, true, null, null),
		};
	}

	private Parameter Find(Guid paramID)
	{
		return parameters.Find(parameter => parameter.ID == paramID);
	}

	public int SetValue(ref Guid paramID, object value)
	{
		Parameter parameter = Find(paramID);
		return parameter == null ? HResult.E_INVALIDARG : parameter.SetValue(value, false);
	}

	public int GetValue(ref Guid paramID, out object value)
	{
		Parameter parameter = Find(paramID);
		value = parameter?.Pending;
		return parameter == null ? HResult.E_INVALIDARG : HResult.S_OK;
	}

	public int GetParamConfig(ref Guid paramID, IParamConfig** paramConfig)
	{
		Parameter parameter = Find(paramID);
		if(parameter == null)
		{
			*paramConfig = null;
			return HResult.E_INVALIDARG;
		}
		return parameter.Hand((void**)paramConfig);
	}

	public int IsSupported(ref Guid paramID)
	{
		return Find(paramID) != null ? HResult.S_OK : HResult.S_FALSE;
	}

	public int SetDefState()
	{
		parameters.ForEach(parameter => parameter.Pending = parameter.Committed = parameter.Default);
		return HResult.S_OK;
	}

	/// <summary>
	/// Gives the number of parameters and, when paramIDs is not null, fills up to numParams of them.
	/// </summary>
	public int EnumParams(int* numParams, Guid* paramIDs)
	{
		for(int i = 0; paramIDs != null && i < Math.Min(*numParams, parameters.Count); i++)
			paramIDs[i] = parameters[i].ID;
		*numParams = parameters.Count;
		return HResult.S_OK;
	}

	public int CommitChanges()
	{
		return Commit(parameters);
	}

	/// <summary>
	/// Makes the pending values current and notifies every registered callback of those that changed.
	/// </summary>
	internal int Commit(List<Parameter> which)
	{
		List<Guid> changed = new List<Guid>();
		foreach(Parameter parameter in which)
		{
			if(!Equals(parameter.Pending, parameter.Committed))
				changed.Add(parameter.ID);
			parameter.Committed = parameter.Pending;
		}
		Guid[] paramIDs = changed.ToArray();
		if(paramIDs.Length == 0)
			return HResult.S_OK;
		fixed(Guid* pParamIDs = paramIDs)
		{
			foreach(IntPtr callback in callbacks.ToArray())
				((IModuleCallback*)callback)->OnModuleNotify(paramIDs.Length, pParamIDs);
		}
		return HResult.S_OK;
	}

	public int DeclineChanges()
	{
		parameters.ForEach(parameter => parameter.Pending = parameter.Committed);
		return HResult.S_OK;
	}

	/// <summary>
	/// Writes each committed value under keyRoot\keyName, named by the parameter's GUID: its meaning
	/// when preferReadable, else the value itself.
	/// </summary>
	public int SaveToRegistry(RegistryKey keyRoot, string keyName, bool preferReadable)
	{
		using(RegistryKey key = keyRoot.CreateSubKey(keyName))
		{
			foreach(Parameter parameter in parameters)
			{
				string meaning;
				parameter.ValueToMeaning(parameter.Committed, out meaning);
				key.SetValue(parameter.ID.ToString("B"), preferReadable ? meaning : parameter.Committed);
			}
		}
		return HResult.S_OK;
	}

	/// <summary>
	/// Reads back the values of the writable parameters, as values or meanings, and commits them.
	/// </summary>
	public int LoadFromRegistry(RegistryKey keyRoot, string keyName, bool preferReadable)
	{
		using(RegistryKey key = keyRoot.OpenSubKey(keyName))
		{
			if(key == null)
				return unchecked((int)0x80070002);
			foreach(Parameter parameter in parameters)
			{
				object value = key.GetValue(parameter.ID.ToString("B"));
				if(value is string)
					parameter.MeaningToValue((string)value, out value);
				if(value != null && !parameter.ReadOnly)
					parameter.Pending = value;
			}
		}
		return CommitChanges();
	}

	public int RegisterForNotifies(IModuleCallback* moduleCallback)
	{
		if(moduleCallback == null)
			return HResult.E_POINTER;
		moduleCallback->AddRef();
		callbacks.Add((IntPtr)moduleCallback);
		return HResult.S_OK;
	}

	public int UnregisterFromNotifies(IModuleCallback* moduleCallback)
	{
		if(!callbacks.Remove((IntPtr)moduleCallback))
			return HResult.E_INVALIDARG;
		moduleCallback->Release();
		return HResult.S_OK;
	}

	protected override void FinalRelease()
	{
		callbacks.ForEach(callback => ((IModuleCallback*)callback)->Release());
		parameters.ForEach(parameter => parameter.Release());
		base.FinalRelease();
	}

	/// <summary>
	/// One parameter: its default, committed and pending values, flags, and for a list parameter its
	/// valid values and their names.
	/// </summary>
	public class Parameter : ComObject, IParamConfig.Methods
	{
		private readonly SampleEncoder module;
		public readonly Guid ID;
		public readonly string Name;
		public readonly object Default;
		public readonly bool ReadOnly;
		private readonly object[] values;
		private readonly string[] names;
		public object Committed;
		public object Pending;
		public bool Visible = true;

		public Parameter(SampleEncoder module, Guid id, string name, object defaultValue, bool readOnly, object[] values, string[] names)
		{
			this.module = module;
			ID = id;
			Name = name;
			Default = Committed = Pending = defaultValue;
			ReadOnly = readOnly;
			this.values = values;
			this.names = names;
		}

		public int SetValue(object value, bool commit)
		{
			if(ReadOnly || value == null || (values != null && Array.IndexOf(values, value) < 0))
				return HResult.E_INVALIDARG;
			Pending = value;
			return commit ? module.Commit(new List<Parameter> { this }) : HResult.S_OK;
		}

		public int GetValue(out object value, bool committed)
		{
			value = committed ? Committed : Pending;
			return HResult.S_OK;
		}

		public int SetVisible(bool visible)
		{
			Visible = visible;
			return HResult.S_OK;
		}

		public int GetVisible(bool* visible)
		{
			*visible = Visible;
			return HResult.S_OK;
		}

		public int GetParamID(Guid* paramID)
		{
			*paramID = ID;
			return HResult.S_OK;
		}

		public int GetName(out string name)
		{
			name = Name;
			return HResult.S_OK;
		}

		public int GetReadOnly(bool* readOnly)
		{
			*readOnly = ReadOnly;
			return HResult.S_OK;
		}

		public int GetDefValue(out object value)
		{
			value = Default;
			return HResult.S_OK;
		}

		public int EnumValidValues(int* count, ArrayList values, ArrayList names)
		{
			*count = this.values == null ? 0 : this.values.Length;
			if(this.values != null)
			{
				values?.AddRange(this.values);
				names?.AddRange(this.names);
			}
			return HResult.S_OK;
		}

		public int ValueToMeaning(object value, out string meaning)
		{
			int index = values == null ? -1 : Array.IndexOf(values, value);
			meaning = values == null ? Convert.ToString(value, CultureInfo.InvariantCulture) : index < 0 ? null : names[index];
			return meaning == null ? HResult.E_INVALIDARG : HResult.S_OK;
		}

		public int MeaningToValue(string meaning, out object value)
		{
			int number;
			int index = names == null ? -1 : Array.IndexOf(names, meaning);
			value = index >= 0 ? values[index] : names == null && int.TryParse(meaning, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) ? (object)number : null;
			return value == null ? HResult.E_INVALIDARG : HResult.S_OK;
		}
	}
}

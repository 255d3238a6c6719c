using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Garleza.Utilities
{
	/// <summary>
	/// Abstract configuration module's helper.
	/// </summary>
	public abstract class ModuleConfig : IDisposable
	{
		/// <summary>
		/// Allows clean up resources.
		/// </summary>
		public abstract void Dispose();

		/// <summary>
		/// Sets the pending parameter's value.
		/// </summary>
		/// <param name="paramID">The GUID of the parameter to set</param>
		/// <param name="value">The desired parameter's value</param>
		/// <returns>
		/// <b>true</b> - on success. Otherwise - failure.
		/// </returns>
		[return: MarshalAs( UnmanagedType.U1 )]
		public abstract bool SetParamValue(
			ref Guid paramID,
			Object value
		);

		/// <summary>
		/// Gets current parameter value.
		/// </summary>
		/// <param name="paramID">The GUID of the parameter to get</param>
		/// <param name="value">The current or default parameter's value</param>
		/// <returns>
		/// The current parameter's value.
		/// </returns>
		public abstract Object ParamValue(
			 ref Guid paramID,
			 Object value
		);

		/// <summary>
		/// Gets commited parameter's value.
		/// </summary>
		/// <param name="paramID">The GUID of the asked parameter</param>
		/// <param name="inValue">The default value to inialize</param>
		/// <returns>
		/// The current commited parameter's value
		/// </returns>
		public abstract Object GetParamValue(
			ref Guid paramID,
			Object inValue
		);

		/// <summary>
		/// Gets the configuration of the parameter.
		/// </summary>
		/// <param name="paramID">The GUID of the parameter's configuration</param>
		/// <returns>
		/// The parameter configuration.
		/// </returns>
		public abstract ParamConfig GetParamConfig(
			ref Guid paramID
		);

		/// <summary>
		/// Checks whether the parameter with the specified ID is supported by the module.
		/// </summary>
		/// <param name="paramID">The GUID of the asked parameter</param>
		/// <returns>
		/// <b>true</b> - supported. Otherwise - unsupported.
		/// </returns>
		[return: MarshalAs( UnmanagedType.U1 )]
		public abstract bool IsParamSupported(
			ref Guid paramID
		); 

		/// <summary>
		/// Resets the module's configuration to default state.
		/// </summary>
		/// <returns>
		/// <b>true</b> - on success. Otherwise - failure.
		/// </returns>
		[return: MarshalAs( UnmanagedType.U1 )]
		public abstract bool SetDefState(); 

		/// <summary>
		/// Gets the list of supported by the module parameters.
		/// </summary>
		/// <returns>
		/// The reference to the first element of the parameters list.
		/// </returns>
		public abstract ArrayList EnumParams(); 					

		/// <summary>
		/// Sets all pending parameters to current, except specified parameters.
		/// </summary>
		/// <returns>
		/// <b>true</b> - on success. Otherwise - failure.
		/// </returns>
		[return: MarshalAs( UnmanagedType.U1 )]
		public abstract bool CommitChanges();

		/// <summary>
		/// Resets all pending parameters to current.
		/// </summary>
		/// <returns>
		/// <b>true</b> - on success. Otherwise - failure.
		/// </returns>
		[return: MarshalAs( UnmanagedType.U1 )]
		public abstract bool DeclineChanges();

		/// <summary>
		/// Tells module to notify the client about asynchronous changes to monitored parameters.
		/// </summary>
		/// <param name="pModuleCallback">The pointer to the module callback</param>
		/// <returns>
		/// <b>true</b> - on success. Otherwise - failure.
		/// </returns>
		[return: MarshalAs( UnmanagedType.U1 )]
		public abstract bool RegisterForNotifies( ModuleCallbackNotify pModuleCallback );

		/// <summary>
		/// Forbid module to notify the client about asynchronous changes to monitored parameters.
		/// </summary>
		/// <param name="pModuleCallback">The pointer to the module callback</param>
		/// <returns>
		/// <b>true</b> - on success. Otherwise - failure.
		/// </returns>
		[return: MarshalAs( UnmanagedType.U1 )]
		public abstract bool UnRegisterFromNotifies( ModuleCallbackNotify pModuleCallback );


		/// <summary>
		/// Saves configuration in specified registry's key.
		/// </summary>
		/// <param name="keyRoot">The root registry key</param>
		/// <param name="keyName">The key to save</param>
		/// <param name="preferReadable">The human readability flag</param>
		/// <returns>
		/// <b>true</b> - on success. Otherwise - failure.
		/// </returns>
		[return: MarshalAs( UnmanagedType.U1 )]
		public abstract bool SaveToRegistry( 
			Microsoft.Win32.RegistryKey keyRoot,
			string keyName,
			[MarshalAs(UnmanagedType.U1)]bool preferReadable
		);


		/// <summary>
		/// Loads configuration from specified registry's key.
		/// </summary>
		/// <param name="keyRoot">The root registry key</param>
		/// <param name="keyName">The key to load</param>
		/// <param name="preferReadable">The human readability flag</param>
		/// <returns>
		/// <b>true</b> - on success. Otherwise - failure.
		/// </returns>
		[return: MarshalAs( UnmanagedType.U1 )]
		public abstract bool LoadFromRegistry( 
			Microsoft.Win32.RegistryKey keyRoot,
			string keyName,
			 [MarshalAs(UnmanagedType.U1)]bool preferReadable
		);
	}

	/// <summary>
	/// Wraps a native parameter configuration pointer held in m_pParamConfig.
	/// </summary>
	internal class InternalParamConfig : ParamConfig
	{
		private unsafe IParamConfig* m_pParamConfig;

		/// <summary>
		/// Gets the parameter's valid range.
		/// </summary>
		/// <param name="minValue">The pointer to receive the parameter's minimum value</param>
		/// <param name="maxValue">The pointer to receive the parameter's maximum value</param>
		/// <param name="delta">The pointer to receive the parameter's delta</param>
		/// <returns>
		/// <b>true</b> - on success. Otherwise - failure.
		/// </returns>
		[return: MarshalAs( UnmanagedType.U1 )]
		public override bool GetValidRange( Object minValue, Object maxValue, Object delta)
		{
			// Always reports failure and never writes to the three arguments, so callers must not
			// rely on them after this call.
			return false;
		}
	}

	/// <summary>
	/// Wraps a native module configuration pointer; the implicit conversion hands out that pointer
	/// without any ownership transfer.
	/// </summary>
	internal class InternalModuleConfig : ModuleConfig
	{
		private unsafe IModuleConfig* m_pModuleConfig;
		private bool bDisposed;

		public static unsafe implicit operator IModuleConfig*( InternalModuleConfig imc )
		{
			// Returns the raw pointer as is; it stays valid only while this wrapper has not
			// released it.
			return imc.m_pModuleConfig;
		}
	}
}

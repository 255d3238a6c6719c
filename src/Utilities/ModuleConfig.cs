using System;
using System.Collections;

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
		public abstract bool IsParamSupported(
			ref Guid paramID
		); 

		/// <summary>
		/// Resets the module's configuration to default state.
		/// </summary>
		/// <returns>
		/// <b>true</b> - on success. Otherwise - failure.
		/// </returns>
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
		public abstract bool CommitChanges();

		/// <summary>
		/// Resets all pending parameters to current.
		/// </summary>
		/// <returns>
		/// <b>true</b> - on success. Otherwise - failure.
		/// </returns>
		public abstract bool DeclineChanges();

		/// <summary>
		/// Tells module to notify the client about asynchronous changes to monitored parameters.
		/// </summary>
		/// <param name="pModuleCallback">The pointer to the module callback</param>
		/// <returns>
		/// <b>true</b> - on success. Otherwise - failure.
		/// </returns>
		public abstract bool RegisterForNotifies( ModuleCallbackNotify pModuleCallback );

		/// <summary>
		/// Forbid module to notify the client about asynchronous changes to monitored parameters.
		/// </summary>
		/// <param name="pModuleCallback">The pointer to the module callback</param>
		/// <returns>
		/// <b>true</b> - on success. Otherwise - failure.
		/// </returns>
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
		public abstract bool SaveToRegistry( 
			Microsoft.Win32.RegistryKey keyRoot,
			string keyName,
			bool preferReadable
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
		public abstract bool LoadFromRegistry( 
			Microsoft.Win32.RegistryKey keyRoot,
			string keyName,
			 bool preferReadable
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
		public override bool GetValidRange( Object minValue, Object maxValue, Object delta)
		{
			// Always reports failure and never writes to the three arguments, so callers must not
			// rely on them after this call.
			return false;
		}

		private Guid m_ParamID;

		/// <summary>
		/// Constructor: wraps a native parameter configuration and adds a reference to it.
		/// </summary>
		/// <param name="pParamConfig">Native parameter configuration</param>
		public unsafe InternalParamConfig( IParamConfig* pParamConfig )
		{
			m_pParamConfig = pParamConfig;
			m_pParamConfig->AddRef();
		}

		public override unsafe bool SetValue( Object value, bool commit )
		{
			return m_pParamConfig->SetValue( value, commit ) >= 0;
		}

		public override unsafe Object GetValue( bool commited )
		{
			Object value;
			int hr = m_pParamConfig->GetValue( out value, commited );
			if( hr < 0 )
				throw new ApplicationException( string.Format("ERROR: ParamConfig::GetValue failure.\n Error code is 0x{0:X}", hr ));
			return value;
		}

		public override unsafe bool SetVisible( bool visible )
		{
			return m_pParamConfig->SetVisible( visible ) >= 0;
		}

		public override unsafe bool IsVisible()
		{
			bool visible;
			return m_pParamConfig->GetVisible( &visible ) >= 0 && visible;
		}

		/// <summary>
		/// Gets the GUID of the parameter into a field of this object.
		/// </summary>
		public override unsafe ref Guid GetParamID()
		{
			Guid paramID;
			int hr = m_pParamConfig->GetParamID( &paramID );
			if( hr < 0 )
				throw new ApplicationException( string.Format("ERROR: ParamConfig::GetParamID failure.\n Error code is 0x{0:X}", hr ));
			m_ParamID = paramID;
			return ref m_ParamID;
		}

		public override unsafe string GetName()
		{
			string name;
			int hr = m_pParamConfig->GetName( out name );
			if( hr < 0 )
				throw new ApplicationException( string.Format("ERROR: ParamConfig::GetName failure.\n Error code is 0x{0:X}", hr ));
			return name;
		}

		public override unsafe bool IsReadOnly()
		{
			bool readOnly;
			return m_pParamConfig->GetReadOnly( &readOnly ) >= 0 && readOnly;
		}

		public override unsafe Object GetDefValue()
		{
			Object value;
			int hr = m_pParamConfig->GetDefValue( out value );
			if( hr < 0 )
				throw new ApplicationException( string.Format("ERROR: ParamConfig::GetDefValue failure.\n Error code is 0x{0:X}", hr ));
			return value;
		}

		public override unsafe bool EnumValidValues( ref int validValuesAmount, ArrayList validValues, ArrayList valueNames )
		{
			int amount;
			int hr = m_pParamConfig->EnumValidValues( &amount, validValues, valueNames );
			validValuesAmount = amount;
			return hr >= 0;
		}

		public override unsafe string ValueToMeaning( Object value )
		{
			string meaning;
			int hr = m_pParamConfig->ValueToMeaning( value, out meaning );
			if( hr < 0 )
				throw new ApplicationException( string.Format("ERROR: ParamConfig::ValueToMeaning failure.\n Error code is 0x{0:X}", hr ));
			return meaning;
		}

		public override unsafe Object MeaningToValue( string meaning )
		{
			Object value;
			int hr = m_pParamConfig->MeaningToValue( meaning, out value );
			if( hr < 0 )
				throw new ApplicationException( string.Format("ERROR: ParamConfig::MeaningToValue failure.\n Error code is 0x{0:X}", hr ));
			return value;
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

		/// <summary>
		/// Constructor: wraps a native module configuration and adds a reference to it.
		/// </summary>
		/// <param name="pModuleConfig">Native module configuration</param>
		public unsafe InternalModuleConfig( IModuleConfig* pModuleConfig )
		{
			bDisposed = false;
			m_pModuleConfig = pModuleConfig;
			m_pModuleConfig->AddRef();
		}

		public override unsafe void Dispose()
		{
			if(!bDisposed)
			{
				if(m_pModuleConfig != null)
				{
					m_pModuleConfig->Release();
					m_pModuleConfig = null;
				}
				bDisposed = true;
			}
		}

		public override unsafe bool SetParamValue( ref Guid paramID, Object value )
		{
			return m_pModuleConfig->SetValue( ref paramID, value ) >= 0;
		}

		/// <summary>
		/// Gets the pending value, or the value passed in if the module refuses.
		/// </summary>
		public override unsafe Object ParamValue( ref Guid paramID, Object value )
		{
			Object pendingValue;
			if( m_pModuleConfig->GetValue( ref paramID, out pendingValue ) < 0 )
				return value;
			return pendingValue;
		}

		/// <summary>
		/// Gets the committed value, or the value passed in if the module refuses.
		/// </summary>
		public override unsafe Object GetParamValue( ref Guid paramID, Object inValue )
		{
			IParamConfig* pParamConfig;
			Object value;

			if( m_pModuleConfig->GetParamConfig( ref paramID, &pParamConfig ) < 0 )
				return inValue;
			int hr = pParamConfig->GetValue( out value, true );
			pParamConfig->Release();
			return hr < 0 ? inValue : value;
		}

		public override unsafe ParamConfig GetParamConfig( ref Guid paramID )
		{
			IParamConfig* pParamConfig;

			if( m_pModuleConfig->GetParamConfig( ref paramID, &pParamConfig ) < 0 )
				return null;
			ParamConfig paramConfig = new InternalParamConfig( pParamConfig );
			pParamConfig->Release();
			return paramConfig;
		}

		public override unsafe bool IsParamSupported( ref Guid paramID )
		{
			return m_pModuleConfig->IsSupported( ref paramID ) == 0;
		}

		public override unsafe bool SetDefState()
		{
			return m_pModuleConfig->SetDefState() >= 0;
		}

		/// <summary>
		/// Gets the GUIDs of the module's parameters.
		/// </summary>
		public override unsafe ArrayList EnumParams()
		{
			int numParams;
			int hr = m_pModuleConfig->EnumParams( &numParams, null );
			if( hr >= 0 )
			{
				Guid[] paramIDs = new Guid[ numParams ];
				fixed( Guid* pParamIDs = paramIDs )
				{
					hr = m_pModuleConfig->EnumParams( &numParams, pParamIDs );
				}
				if( hr >= 0 )
					return new ArrayList( paramIDs );
			}
			throw new ApplicationException( string.Format("ERROR: ModuleConfig::EnumParams failure.\n Error code is 0x{0:X}", hr ));
		}

		public override unsafe bool CommitChanges()
		{
			return m_pModuleConfig->CommitChanges() >= 0;
		}

		public override unsafe bool DeclineChanges()
		{
			return m_pModuleConfig->DeclineChanges() >= 0;
		}

		public override unsafe bool RegisterForNotifies( ModuleCallbackNotify pModuleCallback )
		{
			return m_pModuleConfig->RegisterForNotifies( (IModuleCallback*)(void*)pModuleCallback ) >= 0;
		}

		public override unsafe bool UnRegisterFromNotifies( ModuleCallbackNotify pModuleCallback )
		{
			return m_pModuleConfig->UnregisterFromNotifies( (IModuleCallback*)(void*)pModuleCallback ) >= 0;
		}

		public override unsafe bool SaveToRegistry( Microsoft.Win32.RegistryKey keyRoot, string keyName, bool preferReadable )
		{
			return m_pModuleConfig->SaveToRegistry( keyRoot, keyName, preferReadable ) >= 0;
		}

		public override unsafe bool LoadFromRegistry( Microsoft.Win32.RegistryKey keyRoot, string keyName, bool preferReadable )
		{
			return m_pModuleConfig->LoadFromRegistry( keyRoot, keyName, preferReadable ) >= 0;
		}
	}
}

using System;
using System.Collections;

namespace Garleza.Utilities
{
	/// <summary>
	/// Abstract base class helper represents single module parameter configuration.
	/// </summary>
	public abstract class ParamConfig
	{
		/// <summary>
		/// Sets the value of the parameter.
		/// </summary>
		/// <param name="value">The parameter's value</param>
		/// <param name="commit">Commit instantly or delay before CommitChanges() call</param>
		/// <returns>
		/// <b>true</b> - on success. Otherwise - failure.
		/// </returns>
		public abstract bool SetValue( Object value, bool commit );

		/// <summary>
		/// Gets the current parameter's value.
		/// </summary>
		/// <param name="commited">The get value flag: <b>true</b> - gets commited value, otherwise - pending</param>
		/// <returns>
		/// The current parameter's value.
		/// </returns>
		public abstract Object GetValue( bool commited );

		/// <summary>
		/// Sets the visible state of the parameter.
		/// </summary>
		/// <param name="visible">The visibility flag</param>
		/// <returns>
		/// <b>true</b> - on success. Otherwise - failure.
		/// </returns>
		public abstract bool SetVisible( bool visible );

		/// <summary>
		///  Check if the parameter is visible.
		/// </summary>
		/// <returns>
		/// <b>true</b> - visible. Otherwise - invisible.
		/// </returns>
		public abstract bool IsVisible();

		/// <summary>
		/// Get the GUID of the parameter.
		/// </summary>
		/// <returns>
		/// Pointer to refference the parameter's GUID.
		/// </returns>
		public abstract ref Guid GetParamID();

		/// <summary>
		/// Gets the name of the parameter.
		/// </summary>
		/// <returns>
		/// The parameter's name.
		/// </returns>
		public abstract string GetName();

		/// <summary>
		/// Checks whether the parameter is read-only.
		/// </summary>
		/// <returns>
		/// <b>true</b> - read-only. Otherwise - read-write.
		/// </returns>
		public abstract bool IsReadOnly();

		/// <summary>
		/// Gets the parameter's default value.
		/// </summary>
		/// <returns>
		/// The parameter's default value.
		/// </returns>
		public abstract Object GetDefValue();

		/// <summary>
		/// Gets the parameter's valid range.
		/// </summary>
		/// <param name="minValue">The pointer to receive the parameter's minimum value</param>
		/// <param name="maxValue">The pointer to receive the parameter's maximum value</param>
		/// <param name="delta">The pointer to receive the parameter's delta</param>
		/// <returns>
		/// <b>true</b> - on success. Otherwise - failure.
		/// </returns>
		public abstract bool GetValidRange( Object minValue, Object maxValue, Object delta);

		/// <summary>
		/// Gets the list of string's parameter valid values.
		/// </summary>
		/// <param name="validValuesAmount">The count of valid values from the list</param>
		/// <param name="validValues">The pointer to the first element of the list of valid values</param>
		/// <param name="valueNames">The pointer to the first element of the names list of valid values</param>
		/// <returns>
		/// <b>true</b> - on success. Otherwise - failure.
		/// </returns>
		public abstract bool EnumValidValues(
			ref int validValuesAmount,
			ArrayList validValues,
			ArrayList valueNames
		);

		/// <summary>
		/// Transforms parameter's value into human readable string.
		/// </summary>
		/// <param name="value">The parameter's value</param>
		/// <returns>
		/// The representative string.
		/// </returns>
		public abstract string ValueToMeaning(Object value);

		/// <summary>
		/// Transforms string into parameter's value.
		/// </summary>
		/// <param name="meaning">The human readable string</param>
		/// <returns>
		/// The parameter's value
		/// </returns>
		public abstract Object MeaningToValue(string meaning);
	}
}

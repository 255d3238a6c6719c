using System.Collections;

namespace Garleza.Utilities
{
	/// <summary>
	/// Communications pins connectability helper.
	/// </summary>
	public abstract class IConnectable
	{
		/// <summary>
		/// Get pin's list.
		/// </summary>
		public abstract ArrayList GetInputPinList();

		/// <summary>
		/// Lists the pins whose direction is output; the input counterpart above has the same
		/// contract.
		/// </summary>
		public abstract ArrayList GetOutputPinList();
	}
}

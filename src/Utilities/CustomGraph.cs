using DShowNET;

namespace Garleza.Utilities
{
	/// <summary>
	/// Abstract base class for building customs graph.
	/// </summary>
	/// <remarks>
	/// You need to call necessary methods and properties for graph building.
	/// <br>
	/// Example:
	/// </br>
	/// <list type="bullet">
	/// <item>attach Graph attribute</item>
	/// <item>find filter in device category</item>
	/// <item>call Load() with filter name</item>
	/// </list>
	/// </remarks>
	public abstract class CustomGraph : Graph
	{
		/// <summary>
		/// Raised before graph setup begins.
		/// </summary>
		public delegate void InitializingEventHandler();
		public delegate void InitializedEventHandler();

		private bool bDisposed;

		/// <summary>
		/// The three steps are expected to run in order: create filters, connect them, then query
		/// interfaces.
		/// </summary>
		protected abstract  void CreateFilters();
		protected abstract void BuildGraph();
		protected abstract void QueryInterfaces();

		/// <summary>
		/// Constructor
		/// </summary>
		public CustomGraph()
		{
			bDisposed = false;
			Initializing = null;
			Initialized = null;
		}

		/// <summary>
		/// Final resources clean ip.
		/// </summary>
		public override void Dispose()
		{
			if(!bDisposed)
			{
				// Graph-specific resources are released before the base graph is released.
				ResetGraph();
				base.Dispose();
				// Guarded by its own flag, so this override runs only once even though the base
				// class keeps its own flag.
				bDisposed = true;
			}
		}

		/// <summary>
		/// Clean up resources.
		/// </summary>
		public virtual void ResetGraph()
		{
		}

		public virtual event InitializingEventHandler Initializing;
		protected virtual void raise_Initializing()
		{
			// The delegate is copied first so an unsubscribe on another thread cannot cause a null
			// invoke.
			InitializingEventHandler initializing = Initializing;
			if(initializing != null)
			{
				initializing();
			}
		}

		public virtual event InitializedEventHandler Initialized;
		protected virtual void raise_Initialized()
		{
			// Same copy-then-invoke pattern as raise_Initializing.
			InitializedEventHandler initialized = Initialized;
			if(initialized != null)
			{
				initialized();
			}
		}
	}
}

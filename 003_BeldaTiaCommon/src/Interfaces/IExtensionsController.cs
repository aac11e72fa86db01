using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
	/// <summary>
	/// This is the interface that extension and antivirus loaded need to
	/// implement in order to be controlled by the web monitor core.
	/// <para>It contains the basic functionality that each security extension
	/// or plug-in must have.</para>
	/// <para>In order to be successful, the commands invoked using the methods
	/// defined by this interface must provide update data.</para>
	/// </summary>
	public interface IExtensionsController
	{
		/// <summary>
		/// <para>This will cause the loader to initiate a new instance of
		/// the desired engine, loading the new update passed.  The old
		/// instance of the engine will be disposed of.</para>
		/// <para>When this method is called, the extension or plug-in should load
		/// new update data (provided in the parameter or digitally signed.</para>
		/// <para>This means that all extensions and plug-ins must provide a method
		/// for loading new variable data.</para>
		/// </summary>
		void LoadEngine(EngineType engineType, string updatePath, string updateName);

		/// <summary>
		/// <para>This method should cause the active engine to prepare it's
		/// existance to end.  This includes caching any variable data which
		/// may be useful later.</para>
		/// </summary>
		void StopLoadingEngines();
	}
}

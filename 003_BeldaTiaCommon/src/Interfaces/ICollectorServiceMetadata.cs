namespace BeldaTia.Common.Interfaces
{
	/// <summary>
	/// Used to identify collector services
	/// </summary>
	public interface ICollectorServiceMetadata
	{
		/// <summary>
		/// Metadata view, so the property is read from export metadata rather than set by code.
		/// </summary>
		bool CollectorService { get; }
	}
}

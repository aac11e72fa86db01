using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
	/// <summary>
	/// This interface allows App Control extension will access stored
	/// mapping for site categories.
	/// </summary>
	public interface ISiteCategoryMapping
	{
		/// <summary>
		/// Get read-only collection of all category mappings between WebGrade and WebMonitor sites.
		/// Note that objects contained are not copied and are updated dynamically,
		/// so it is pretty inefficient to iterate over this collection. In the most
		/// cases indexers are more suitable.
		/// </summary>
		IReadOnlyCollection<CategoryMapping> CategoryMappings { get; }

		/// <summary>
		/// Get category mapping record by WebGrade category id.
		/// </summary>
		/// <param name="webGradeCategoryId">WebGrade category id.</param>
		/// <returns>Site category or null.</returns>
		CategoryMapping this[int webGradeCategoryId] { get; }

		/// <summary>
		/// Get category mapping record by WebGrade category name.
		/// </summary>
		/// <param name="webGradeCategoryName">WebGrade category name.</param>
		/// <returns>Site category or null.</returns>
		CategoryMapping this[string webGradeCategoryName] { get; }
	}
}

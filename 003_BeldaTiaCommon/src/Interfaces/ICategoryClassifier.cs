using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
	/// <summary>
	/// ICategoryClassifier provides a way of retrieving information from the
	/// Daily Update Server about web site categories.
	/// </summary>
	public interface ICategoryClassifier
	{
		/// <summary>
		/// This function retrieves all category types from the local cache
		/// as an IEnumerable collection.
		/// </summary>
		/// <returns>IEnumerable collection with all the category types.</returns>
		IEnumerable<CategoryType> GetCategoryTypes();

		/// <summary>
		/// This function retrieves a category from the local cache with the given name.
		/// </summary>
		/// <param name="categoryName">The name of the category to retrieve.</param>
		/// <returns>Category with given name.</returns>
		Category GetCategoryByName(string categoryName);

		/// <summary>
		/// This function retrieves a category from the local cache with the given Id.
		/// </summary>
		/// <param name="id">The ID of the category to retrieve.</param>
		/// <returns>Category with the given id.</returns>
		string GetCategoryNameById(int id);
	}
}

using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
	/// <summary>
	/// The IApplicationsSettings interface contains methods allowing retrieving
	/// information about applications and their categories.
	/// </summary>
	public interface IApplicationsSettings
	{
		/// <summary>
		/// This function retrieves all applications definitions
		/// from the local cache in an IEnumerable collection.
		/// <para>
		/// The data is organized in a tree by category - sub-category - application.
		/// </para>
		/// </summary>
		/// <returns>IEnumerable collection with all known applications.</returns>
		IEnumerable<Application> GetAllApplications();

		/// <summary>
		/// This function retrieves a list of applications definitions
		/// from the local cache in an IEnumerable collection.
		/// <para>
		/// The data is organized in a tree by category - sub-category - application.
		/// </para>
		/// </summary>
		/// <param name="startElement">Record offset at which to return the records.</param>
		/// <param name="numberOfElements">Number of records to return.</param>
		/// <returns>IEnumerable collection with the requested records.</returns>
		IEnumerable<Application> GetApplications(int startElement, int numberOfElements);

		/// <summary>
		/// This function retrieves a filtered list of applications definitions
		/// from the local cache in an IEnumerable collection.
		/// <para>
		/// The data is organized in a tree by category - sub-category - application.
		/// </para>
		/// </summary>
		/// <param name="namePrefix">Application name prefix for searching purposes.</param>
		/// <param name="startElement">Record offset at which to return the records.</param>
		/// <param name="numberOfElements">Number of records to return.</param>
		/// <returns>IEnumerable collection with the requested records.</returns>
		IEnumerable<Application> GetApplications(string namePrefix, int startElement, int numberOfElements);

		/// <summary>
		/// This function retrieves all applications in the specified category.
		/// </summary>
		/// <param name="category">Name of the category.</param>
		/// <returns>Applications in the specified category.</returns>
		IEnumerable<Application> GetApplicationsByCategory(string category);

		/// <summary>
		/// This function retrieves a list of applications definitions
		/// from the local cache, according to the specified categories,
		/// as an IEnumerable collection.
		/// </summary>
		/// <param name="categories">The categories of the applications to retrieve.</param>
		/// <returns>IEnumerable collection with all known applications in the given categories.</returns>
		IEnumerable<Application> GetApplicationsForCategories(IEnumerable<string> categories);

		/// <summary>
		/// This function retrieves a list of application categories
		/// from the local cache as an IEnumerable collection.
		/// </summary>
		/// <returns>IEnumerable collection with all known application categories.</returns>
		IEnumerable<string> GetApplicationsCategories();

		/// <summary>
		/// This function retrieves a application based on it's id.
		/// </summary>
		/// <param name="appId">The application id</param>
		/// <returns>Application object</returns>
		Application GetApplicationById(string appId);

		/// <summary>
		/// This function retrieves a application based on it's name.
		/// </summary>
		/// <param name="appName">The application name</param>
		/// <returns>Application object</returns>
		Application GetApplicationByName(string appName);
	}
}

/*
 * Contract that maps entity and search names to an anonymized form and back. The EntityInfo
 * overloads return a bool, the string overloads return the mapped name, and setNameIfNotFound
 * defaults to true.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
	public interface IDataAnonymizer
	{
		bool AnonymizeEntity(EntityType type, EntityInfo entity);
		string AnonymizeEntity(EntityType type, string name);
		string AnonymizeSearchEntity(SearchEntityType type, string name);
		bool DeAnonymizeEntity(EntityType type, EntityInfo entity, bool setNameIfNotFound = true);
		string DeAnonymizeEntity(EntityType type, string name, bool setNameIfNotFound = true);
	}
}

using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces {
	/// <summary>
	/// Interfaces used by the authorization component 
	/// </summary>
	public interface IAuthorization {
		/// <summary>
		/// Gets the authorization rule for the given user. It represents the complete set of permitted actions 
		/// </summary>
		/// <param name="user">User identitiy (group and user information)</param>
		/// <returns>The allowed actions</returns>
		AuthorizationRule GetAuthorizationRule(LoginUserIdentity user);
	}
}

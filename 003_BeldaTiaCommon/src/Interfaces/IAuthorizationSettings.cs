using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces {
	/// <summary>
	/// Defines all the methods that are needed in order to manage the authorization settings (rules)
	/// </summary>
	public interface IAuthorizationSettings {
		/// <summary>
		/// Gets the authorization rules settings
		/// </summary>
		/// <returns>Collection of authorization rule settings </returns>
		IEnumerable<AuthorizationRuleSettings> GetAuthorizationRulesSettings();
		/// <summary>
		/// Gets the specific authorization rule settings
		/// </summary>
		/// <param name="id">Authorization rule identifier</param>
		/// <returns>The selected authorization rule or null if the identifier is not valid</returns>
		AuthorizationRuleSettings GetAuthorizationRule(System.Guid id);
		/// <summary>
		/// Adds the specified authorization rule
		/// </summary>
		/// <param name="authorizationRule"> The authorization rule that must be added</param>
		void AddAuthorizationRule(AuthorizationRuleSettings authorizationRule);
		/// <summary>
		/// Updates the specified authorization rule
		/// </summary>
		/// <param name="authorizationRule">The authorization rule to update</param>
		void UpdateAuthorizationRule(AuthorizationRuleSettings authorizationRule);
		/// <summary>
		/// Removes the autorization rule
		/// </summary>
		/// <param name="id">Identifier</param>
		void RemoveAuthorizationRule(System.Guid id);
		/// <summary>
		/// Sets the authorization rule state 
		/// </summary>
		/// <param name="id">Authorization rule identifier</param>
		/// <param name="flag">The state to set</param>
		void SetAuthorizationRuleState(System.Guid id, bool flag);
		/// <summary>
		/// Gets the authentication state
		/// </summary>
		/// <returns>True if authentication is on, false otherwise</returns>
		bool GetAuthenticationState();
		/// <summary>
		/// Enables or disables authentication.
		/// </summary>
		/// <param name="flag">True if authentication is on, false otherwise</param>
		void SetAuthenticationState(bool flag);
	}
}

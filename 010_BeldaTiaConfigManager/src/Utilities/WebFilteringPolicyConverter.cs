/*
 * Maps a web filtering policy onto a new remote filtering policy by copying its descriptive,
 * schedule and website fields and translating each entity's action into the smaller remote action
 * set. The result is never a default policy and carries an empty ID. Domain users are dropped, and
 * if no users remain the conversion throws NotSupportedException, so callers must handle that
 * case.
 */
using System;
using System.Linq;
using BeldaTia.Common.Data;

namespace BeldaTia.ConfigManager.Utilities
{
	public class WebFilteringPolicyConverter
	{
		public RemoteFilteringPolicyData ConvertToRemoteFiltering(WebFilteringPolicyData webFilteringData)
		{
			Validate(webFilteringData);

			var remote = new RemoteFilteringPolicyData();
			remote.Description = webFilteringData.Description;
			remote.ExcludedWebsites = webFilteringData.ExcludedWebsites;
			remote.IncludedWebsites = webFilteringData.IncludedWebsites;
			remote.Name = webFilteringData.Name;
			remote.Schedule = webFilteringData.Schedule;
			remote.IsActive = webFilteringData.IsActive;
			remote.IsDefault = false;
			remote.ID = Guid.Empty;
			remote.WebGradeReputation = webFilteringData.WebGradeReputation;
			// Each entity becomes a new remote entity object, and an unknown action stops the
			// whole conversion with ArgumentOutOfRangeException.
			remote.EntityPolicyList = webFilteringData.EntityPolicyList.Select(epi => new RemoteFilteringPolicyEntity { Value = epi.Value, PolicyAction = ConvertPolicyAction(epi.PolicyAction) }).ToList();
			
			// Remove domain users, since it is not supported for Remote Filtering policies.
			remote.Users = webFilteringData.Users.Where(u => u.EntityType != UserEntityType.Domain).ToList();
			// For example, a policy whose only users are domain accounts ends up with an empty
			// list here and is rejected.
			if (!remote.Users.Any())
			{
				throw new NotSupportedException();
			}
			return remote;
		}

		private RemoteFilteringPolicyAction ConvertPolicyAction(WebFilteringPolicyAction wfpAction)
		{
			switch (wfpAction)
			{
				case WebFilteringPolicyAction.Allow:
					return RemoteFilteringPolicyAction.Allow;
				case WebFilteringPolicyAction.Warn:
				// Quarantine has no remote counterpart, so it falls through and is downgraded to
				// Warn.
				case WebFilteringPolicyAction.Quarantine:
					return RemoteFilteringPolicyAction.Warn;
				case WebFilteringPolicyAction.Block:
					return RemoteFilteringPolicyAction.Block;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		private void Validate(WebFilteringPolicyData policy)
		{
			if (policy == null)
			{
				throw new ArgumentNullException("policy");
			}
		}
	}
}

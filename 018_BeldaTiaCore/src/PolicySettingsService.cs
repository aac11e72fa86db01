/*
 * Exposes policy and engine settings as a service. Each public method opens an activity trace
 * scope, forwards the call to the imported PolicySettings object, and on any exception logs a
 * warning and rethrows that same exception. Read methods return the store's result unchanged.
 * Write methods first store the change through PolicySettings and then ask the imported FilterComm
 * object to reload configuration. Policy, list, galderel and remote filtering changes use the
 * policies reload, while anti-phishing and antivirus engine changes use the general reload. Both
 * imported properties are filled by the constructor's composition, so no method can run before
 * that has succeeded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Core
{
	/// <summary>
	/// The class holds no settings of its own, only the two imported collaborators. Every read
	/// therefore returns whatever PolicySettings gives at that moment, and every write goes
	/// straight to it with no local cache to keep in step.
	/// </summary>
	[ErrorBehavior( typeof( ErrorHandler ) )]
	internal class PolicySettingsService : IPolicySettingsService
	{
		/// <summary>
		/// Gets or sets the policy settings object.
		/// </summary>
		/// 
		/// <value>The policy settings object.</value>
		[Import]
		public IPolicySettings							PolicySettings { get; set; }

		/// <summary>
		/// Gets or sets the filter communication object.
		/// </summary>
		/// 
		/// <value>The filter communication object.</value>
		[Import]
		public IFilterComm FilterComm { get; set; }

		/// <summary>
		/// Constructor
		/// </summary>
		public PolicySettingsService()
		{
			// Composition fills PolicySettings and FilterComm from the shared catalog. A failure
			// is logged and rethrown, so the constructor never returns an instance with unfilled
			// imports.
			try
			{
				CatalogManager.Instance.ComposeParts( this );
			}
			catch( Exception exception )
			{
				Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Warning, 0,
							"Failed to initialize PolicySettingsService {0}", exception );

				// A bare throw keeps the original stack trace, which rethrowing the caught
				// variable would reset. Every catch block in this class uses the same form.
				throw;
			}
		}

		/// <summary>
		/// Returns the store's sequence as is. If that sequence is evaluated lazily, it is
		/// enumerated after this method has returned, outside both the trace scope and the catch
		/// block.
		/// </summary>
		public IEnumerable<PolicySettingsInformation> GetPolicies( PolicySettingType type )
		{
			// The scope is created before the try, so it is disposed only after any catch-block
			// logging has run, whether the method returns or rethrows.
			using( new ActivityTracerScope( Log.Trace,
								string.Format( "Read policies of type {0}", type ) ) )
			{
				try
				{
					return PolicySettings.GetPolicies( type );
				}
				catch( Exception exception )
				{
					Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Warning, 0,
											"Failed to read the policies list {0}", exception );

					throw;
				}
			}
		}

		/// <summary>
		/// Deletes the policy with this id from the store for that type, then reloads the filter's
		/// policy configuration. The reload runs whenever the removal returns, even when it returns
		/// false. If the reload throws, the removal is already stored and the caller sees only the
		/// exception, not the result.
		/// </summary>
		public bool RemovePolicy( PolicySettingType type, Guid id )
		{
			using( new ActivityTracerScope( Log.Trace,
					string.Format( "Delete policy {0} of type {1}", id, type ) ) )
			{
				try
				{
					bool result = PolicySettings.RemovePolicy( type, id );
					// Runs after the write so that the reload sees the change just stored. If the
					// write throws, control jumps to the catch block and no reload takes place.
					FilterComm.ReloadPoliciesConfiguration();
					return result;
				}
				catch( Exception exception )
				{
					Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Warning, 0,
											"Failed to delete policy {0}", exception );

					throw;
				}
			}
		}

		/// <summary>
		/// Hands the caller's list for this type to the store unchanged. It follows the same
		/// write-then-reload order as RemovePolicy, and the store's bool is returned whatever its
		/// value.
		/// </summary>
		public bool ReorderPolicies( PolicySettingType type, IEnumerable<PolicySettingsInformation> list )
		{
			using( new ActivityTracerScope( Log.Trace,
					string.Format( "Reorder policies of type {0}", type ) ) )
			{
				try
				{
					bool result = PolicySettings.ReorderPolicies( type, list );
					FilterComm.ReloadPoliciesConfiguration();
					return result;
				}
				catch( Exception exception )
				{
					Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Warning, 0,
											"Failed to reorder policies {0}", exception );

					throw;
				}
			}
		}

		/// <summary>
		/// The flag is passed to the store unchanged as the policy's new state. The reload follows
		/// only when that call does not throw.
		/// </summary>
		public bool SetPolicyState( PolicySettingType type, Guid id, bool flag )
		{
			// The format arguments are in the opposite order to the placeholders: {1} takes id and
			// {0} takes type. So type Web and id X trace as "Set policy X state of type Web".
			using( new ActivityTracerScope( Log.Trace,
					string.Format( "Set policy {1} state of type {0}", type, id ) ) )
			{
				try
				{
					bool result = PolicySettings.SetPolicyState( type, id, flag );
					FilterComm.ReloadPoliciesConfiguration();
					return result;
				}
				catch( Exception exception )
				{
					Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Warning, 0,
											"Failed to set policy state {0}", exception );

					throw;
				}
			}
		}

		/// <summary>
		/// The white list is a single object with no id, unlike the per-policy getters below. No
		/// reload is needed because nothing is written.
		/// </summary>
		public WhitelistPolicyData GetWhitelistPolicy()
		{
			// string.Format with no arguments returns the text as is, so the trace message is the
			// literal string.
			using( new ActivityTracerScope( Log.Trace,string.Format( "Read white list" ) ) )
			{
				try
				{
					return PolicySettings.GetWhitelistPolicy();
				}
				catch( Exception exception )
				{
					Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Warning, 0,
											"Failed to read white list {0}", exception );

					throw;
				}
			}
		}
		
		/// <summary>
		/// Stores the whole white list object and then reloads the policies configuration, so the
		/// filter picks up the list only after this call succeeds.
		/// </summary>
		public bool UpdateWhitelistPolicy( WhitelistPolicyData policy )
		{
			using( new ActivityTracerScope( Log.Trace,string.Format( "Save white list" ) ) )
			{
				try
				{
					bool result = PolicySettings.UpdateWhitelistPolicy( policy );
					FilterComm.ReloadPoliciesConfiguration();
					return result;
				}
				catch( Exception exception )
				{
					Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Warning, 0,
											"Failed to save white list {0}", exception );

					throw;
				}
			}
		}

		/// <summary>
		/// Same read path as the white list, for the black list object.
		/// </summary>
		public BlacklistPolicyData GetBlacklistPolicy()
		{
			using( new ActivityTracerScope( Log.Trace,string.Format( "Read black list" ) ) )
			{
				try
				{
					return PolicySettings.GetBlacklistPolicy();
				}
				catch( Exception exception )
				{
					Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Warning, 0,
											"Failed to read black list {0}", exception );

					throw;
				}
			}
		}

		/// <summary>
		/// Mirrors UpdateWhitelistPolicy for the black list, with the same policies reload.
		/// </summary>
		public bool UpdateBlacklistPolicy( BlacklistPolicyData policy )
		{
			using( new ActivityTracerScope( Log.Trace,string.Format( "Save black list" ) ) )
			{
				try
				{
					bool result = PolicySettings.UpdateBlacklistPolicy( policy );
					FilterComm.ReloadPoliciesConfiguration();
					return result;
				}
				catch( Exception exception )
				{
					Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Warning, 0,
											"Failed to save black list {0}", exception );

					throw;
				}
			}
		}

		/// <summary>
		/// Reads one web browsing policy by id. Whatever the store returns for an unknown id is
		/// passed back unchanged.
		/// </summary>
		public WebBrowsingPolicyData GetWebBrowsingPolicy( Guid id )
		{
			using( new ActivityTracerScope( Log.Trace,
							string.Format( "Read web browsing policy {0}", id ) ) )
			{
				try
				{
					return PolicySettings.GetWebBrowsingPolicy( id );
				}
				catch( Exception exception )
				{
					Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Warning, 0,
											"Failed to read web browsing policy {0}", exception );

					throw;
				}
			}
		}
		
		/// <summary>
		/// Stores the given web browsing policy and then reloads the policies configuration.
		/// </summary>
		public bool UpdateWebBrowsingPolicy( WebBrowsingPolicyData policy )
		{
			// policy.ID is read while the trace message is built, before the try. A null policy
			// therefore throws a NullReferenceException that this catch block never logs. Every
			// Update method that traces policy.ID behaves this way.
			using( new ActivityTracerScope( Log.Trace,
							string.Format( "Save web browsing policy {0}", policy.ID ) ) )
			{
				try
				{
					bool result = PolicySettings.UpdateWebBrowsingPolicy( policy );
					FilterComm.ReloadPoliciesConfiguration();
					return result;
				}
				catch( Exception exception )
				{
					Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Warning, 0,
											"Failed to save web browsing policy {0}", exception );

					throw;
				}
			}
		}

		/// <summary>
		/// Reads one streaming media policy by id, with no reload.
		/// </summary>
		public StreamingMediaPolicyData GetStreamingMediaPolicy( Guid id )
		{
			using( new ActivityTracerScope( Log.Trace,
							string.Format( "Read streaming media policy {0}", id ) ) )
			{
				try
				{
					return PolicySettings.GetStreamingMediaPolicy( id );
				}
				catch( Exception exception )
				{
					Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Warning, 0,
											"Failed to read streaming media policy {0}", exception );

					throw;
				}
			}
		}
		
		/// <summary>
		/// Stores the streaming media policy and then reloads the policies configuration.
		/// </summary>
		public bool UpdateStreamingMediaPolicy( StreamingMediaPolicyData policy )
		{
			using( new ActivityTracerScope( Log.Trace,
							string.Format( "Save streaming media policy {0}", policy.ID ) ) )
			{
				try
				{
					bool result = PolicySettings.UpdateStreamingMediaPolicy( policy );
					FilterComm.ReloadPoliciesConfiguration();
					return result;
				}
				catch( Exception exception )
				{
					Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Warning, 0,
											"Failed to save streaming media policy {0}", exception );

					throw;
				}
			}
		}

		/// <summary>
		/// Reads one IM control policy by id.
		/// </summary>
		public IMControlPolicyData GetIMControlPolicy( Guid id )
		{
			using( new ActivityTracerScope( Log.Trace,
							string.Format( "Read IM policy {0}", id ) ) )
			{
				try
				{
					return PolicySettings.GetIMControlPolicy( id );
				}
				catch( Exception exception )
				{
					Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Warning, 0,
											"Failed to read IM policy {0}", exception );

					throw;
				}
			}
		}
		
		/// <summary>
		/// Stores the IM control policy and then triggers the policies reload.
		/// </summary>
		public bool UpdateIMControlPolicy( IMControlPolicyData policy )
		{
			using( new ActivityTracerScope( Log.Trace,
							string.Format( "Save IM policy {0}", policy.ID ) ) )
			{
				try
				{
					bool result = PolicySettings.UpdateIMControlPolicy( policy );
					FilterComm.ReloadPoliciesConfiguration();
					return result;
				}
				catch( Exception exception )
				{
					Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Warning, 0,
											"Failed to save IM policy {0}", exception );

					throw;
				}
			}
		}

		/// <summary>
		/// Reads one web filtering policy by id. CloneWebToRemoteFilteringData takes a policy of
		/// this type as its input.
		/// </summary>
		public WebFilteringPolicyData GetWebFilteringPolicy( Guid id )
		{
			using( new ActivityTracerScope( Log.Trace,
							string.Format( "Read web filtering policy {0}", id ) ) )
			{
				try
				{
					return PolicySettings.GetWebFilteringPolicy( id );
				}
				catch( Exception exception )
				{
					Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Warning, 0,
											"Failed to read web filtering policy {0}", exception );

					throw;
				}
			}
		}
		
		/// <summary>
		/// Stores the web filtering policy and then reloads the policies configuration. It does not
		/// update any remote filtering policy cloned from it earlier.
		/// </summary>
		public bool UpdateWebFilteringPolicy( WebFilteringPolicyData policy )
		{
			using( new ActivityTracerScope( Log.Trace,
				string.Format( "Read web filtering policy {0}", policy.ID ) ) )
			{
				try
				{
					bool result = PolicySettings.UpdateWebFilteringPolicy( policy );
					FilterComm.ReloadPoliciesConfiguration();
					return result;
				}
				catch( Exception exception )
				{
					Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Warning, 0,
												"Failed to save web filtering policy {0}", exception );

					throw;
				}
			}
		}

		/// <summary>
		/// Returns the content category list from the store. It is read-only and triggers no
		/// reload.
		/// </summary>
		public IEnumerable<CategoryType> GetWebsiteContentCategories()
		{
			using( new ActivityTracerScope( Log.Trace, "Read web sites content categories" ) )
			{
				try
				{
					return PolicySettings.GetWebsiteContentCategories();
				}
				catch( Exception exception )
				{
					Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Warning, 0,
											"Failed to read web sites content categories {0}", exception );

					throw;
				}
			}
		}
		
		/// <summary>
		/// Returns the file type categories from the store. It is read-only and triggers no reload.
		/// </summary>
		public IEnumerable<FileTypeCategory> GetScanningFileCategories()
		{
			using( new ActivityTracerScope( Log.Trace, "Read scanning file categories" ) )
			{
				try
				{
					return PolicySettings.GetScanningFileCategories();
				}
				catch( Exception exception )
				{
					Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Warning, 0,
											"Failed to read file scanning categories {0}", exception );

					throw;
				}
			}
		}

		/// <summary>
		/// Reads one security policy by id.
		/// </summary>
		public SecurityPolicyData GetSecurityPolicy( Guid id )
		{
			using( new ActivityTracerScope( Log.Trace,
									string.Format( "Read security policy {0}", id ) ) )
			{
				try
				{
					return PolicySettings.GetSecurityPolicy( id );
				}
				catch( Exception exception )
				{
					Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Warning, 0,
											"Failed to read file scanning categories {0}", exception );

					throw;
				}
			}
		}
		
		/// <summary>
		/// Stores the security policy and then reloads the policies configuration.
		/// </summary>
		public bool UpdateSecurityPolicy( SecurityPolicyData policy )
		{
			using( new ActivityTracerScope( Log.Trace,
								string.Format( "Save security policy {0}", policy.ID ) ) )
			{
				try
				{
					bool result = PolicySettings.UpdateSecurityPolicy( policy );
					FilterComm.ReloadPoliciesConfiguration();
					return result;
				}
				catch( Exception exception )
				{
					Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Warning, 0,
											"Failed to save security policy {0}", exception );

					throw;
				}
			}
		}

		/// <summary>
		/// Reads one download policy by id.
		/// </summary>
		public DownloadPolicyData GetDownloadPolicy(Guid id)
		{
			using (new ActivityTracerScope(Log.Trace,
									string.Format("Read download policy {0}", id)))
			{
				try
				{
					return PolicySettings.GetDownloadPolicy(id);
				}
				catch (Exception exception)
				{
					Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0,
											"Failed to read download policy {0}", exception);

					throw;
				}
			}
		}

		/// <summary>
		/// Stores the download policy and then reloads the policies configuration.
		/// </summary>
		public bool UpdateDownloadPolicy(DownloadPolicyData policy)
		{
			using (new ActivityTracerScope(Log.Trace,
								string.Format("Save download policy {0}", policy.ID)))
			{
				try
				{
					bool result = PolicySettings.UpdateDownloadPolicy(policy);
					FilterComm.ReloadPoliciesConfiguration();
					return result;
				}
				catch (Exception exception)
				{
					Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0,
											"Failed to save download policy {0}", exception);

					throw;
				}
			}
		}
		
		/// <summary>
		/// Reads the anti-phishing on/off flag as a bool straight from the store.
		/// </summary>
		public bool GetAntiphishingState()
		{
			using( new ActivityTracerScope( Log.Trace, "Read anti-phishing state" ) )
			{
				try
				{
					return PolicySettings.GetAntiphishingState();
				}
				catch( Exception exception )
				{
					Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Warning, 0,
											"Failed to read anti-phishing state {0}", exception );

					throw;
				}
			}
		}
		
		/// <summary>
		/// Stores the anti-phishing flag. Unlike the policy writers above, it follows with the
		/// general configuration reload rather than the policies reload.
		/// </summary>
		public bool SetAntiphishingState( bool newState )
		{
			using( new ActivityTracerScope( Log.Trace,
									"Save anti-phishing state" ) )
			{
				try
				{
					bool result = PolicySettings.SetAntiphishingState( newState );
					// The general reload, not the policies reload, is used for anti-phishing
					// settings. SetAntiphishingNotificationData and both antivirus engine setters
					// do the same.
					FilterComm.ReloadGeneralConfiguration();
					return result;
				}
				catch( Exception exception )
				{
					Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Warning, 0,
											"Failed to save anti-phishing state {0}", exception );

					throw;
				}
			}
		}
		
		/// <summary>
		/// Reads the notification data shown on anti-phishing violations. It is the same data type
		/// that the galderel getter returns.
		/// </summary>
		public PolicyViolationNotificationData GetAntiphishingNotificationData()
		{
			using( new ActivityTracerScope( Log.Trace, "Read anti-phishing notifications data" ) )
			{
				try
				{
					return PolicySettings.GetAntiphishingNotificationData();
				}
				catch( Exception exception )
				{
					Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Warning, 0,
											"Failed to read anti-phishing notifications data {0}", exception );

					throw;
				}
			}
		}
		
		/// <summary>
		/// Stores the anti-phishing notification data and then runs the general reload.
		/// </summary>
		public bool SetAntiphishingNotificationData( PolicyViolationNotificationData notificationData )
		{
			using( new ActivityTracerScope( Log.Trace, "Save anti-phishing notifications data" ) )
			{
				try
				{
					bool result = PolicySettings.SetAntiphishingNotificationData( notificationData );
					FilterComm.ReloadGeneralConfiguration();
					return result;
				}
				catch( Exception exception )
				{
					Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Warning, 0,
											"Failed to save anti-phishing notifications data {0}", exception );

					throw;
				}
			}
		}
		
		/// <summary>
		/// Reads the galderel flag from the store.
		/// </summary>
		public bool GetGaldeRelState()
		{
			using( new ActivityTracerScope( Log.Trace, "Read galderel state" ) )
			{
				try
				{
					return PolicySettings.GetGaldeRelState();
				}
				catch( Exception exception )
				{
					Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Warning, 0,
											"Failed to read galderel state {0}", exception );

					throw;
				}
			}
		}
		
		/// <summary>
		/// Stores the galderel flag, then reloads as the comment inside explains.
		/// </summary>
		public bool SetGaldeRelState( bool newState )
		{
			using( new ActivityTracerScope( Log.Trace, "Save galderel state" ) )
			{
				try
				{
					bool result = PolicySettings.SetGaldeRelState( newState );
					// Galderel changes trigger the policies reload, unlike anti-phishing,
					// which uses the general reload; keep that split when adding similar settings.
					FilterComm.ReloadPoliciesConfiguration();
					return result;
				}
				catch( Exception exception )
				{
					Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Warning, 0,
											"Failed to save galderel state {0}", exception );

					throw;
				}
			}
		}
		
		/// <summary>
		/// Reads the galderel notification data, which uses the same type as the anti-phishing
		/// notification data.
		/// </summary>
		public PolicyViolationNotificationData GetGaldeRelNotificationData()
		{
			using( new ActivityTracerScope( Log.Trace, "Read galderel notification data" ) )
			{
				try
				{
					return PolicySettings.GetGaldeRelNotificationData();
				}
				catch( Exception exception )
				{
					Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Warning, 0,
										"Failed to read galderel notification data {0}", exception );

					throw;
				}
			}
		}
		
		/// <summary>
		/// Stores the galderel notification data and follows with the policies reload, matching
		/// SetGaldeRelState.
		/// </summary>
		public bool SetGaldeRelNotificationData( PolicyViolationNotificationData notificationData )
		{
			using( new ActivityTracerScope( Log.Trace, "Save galderel notification data" ) )
			{
				try
				{
					bool result = PolicySettings.SetGaldeRelNotificationData( notificationData );
					FilterComm.ReloadPoliciesConfiguration();
					return result;
				}
				catch( Exception exception )
				{
					Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Warning, 0,
										"Failed to save galderel notification data {0}", exception );

					throw;
				}
			}
		}

		/// <summary>
		/// Reads the on/off state of one antivirus engine. The engine value appears in the trace
		/// message through its ToString text.
		/// </summary>
		public bool GetAntivirusEngineState( AntivirusEngine engine )
		{
			using( new ActivityTracerScope( Log.Trace,
				string.Format( "Read {0} antivirus engine state", engine ) ) )
			{
				try
				{
					return PolicySettings.GetAntivirusEngineState( engine );
				}
				catch( Exception exception )
				{
					Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Warning, 0,
											"Failed to read antivirus engine state {0}", exception );

					throw;
				}
			}
		}

		/// <summary>
		/// Stores one engine's state and then triggers the general reload. Other engines' states
		/// are not touched here.
		/// </summary>
		public bool SetAntivirusEngineState( AntivirusEngine engine, bool newState )
		{
			using( new ActivityTracerScope( Log.Trace,
				string.Format( "Set {0} antivirus engine state", engine ) ) )
			{
				try
				{
					bool result = PolicySettings.SetAntivirusEngineState( engine, newState );
					FilterComm.ReloadGeneralConfiguration();
					return result;
				}
				catch( Exception exception )
				{
					Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Warning, 0,
											"Failed to set antivirus engine state {0}", exception );

					throw;
				}
			}
		}

		/// <summary>
		/// Reads the scanning options of one engine.
		/// </summary>
		public AntivirusScanningEngineOptions GetAntivirusEngineOptions( AntivirusEngine engine )
		{
			using( new ActivityTracerScope( Log.Trace,
					string.Format( "Read {0} antivirus engine options", engine ) ) )
			{
				try
				{
					return PolicySettings.GetAntivirusEngineOptions( engine );
				}
				catch( Exception exception )
				{
					Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Warning, 0,
												"Failed to read antivirus engine options {0}", exception );

					throw;
				}
			}
		}

		/// <summary>
		/// Stores one engine's scanning options and then triggers the general reload, the same
		/// reload used for engine state.
		/// </summary>
		public bool SetAntivirusEngineOptions( AntivirusEngine engine,
													AntivirusScanningEngineOptions options )
		{
			using( new ActivityTracerScope( Log.Trace,
					string.Format( "Save {0} antivirus engine options", engine ) ) )
			{
				try
				{
					bool result = PolicySettings.SetAntivirusEngineOptions( engine, options );
					FilterComm.ReloadGeneralConfiguration();
					return result;
				}
				catch( Exception exception )
				{
					Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Warning, 0,
											"Failed to save antivirus engine options {0}", exception );

					throw;
				}
			}
		}
		
		/// <summary>
		/// Reads one remote filtering policy by id, although the trace messages call it an agent
		/// policy.
		/// </summary>
		public RemoteFilteringPolicyData GetRemoteFilteringPolicy( Guid id )
		{
			using( new ActivityTracerScope( Log.Trace,
									string.Format( "Read agent policy {0}", id ) ) )
			{
				try
				{
					return PolicySettings.GetRemoteFilteringPolicy( id );
				}
				catch( Exception exception )
				{
					Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Warning, 0,
											"Failed to read agent policy {0}", exception );

					throw;
				}
			}
		}

		/// <summary>
		/// Has PolicySettings build a RemoteFilteringPolicyData from the given web filtering
		/// policy, then stores it through UpdateRemoteFilteringPolicy. That call does its own
		/// tracing, policies reload and logging, so its scope nests inside this one.
		/// </summary>
		public void CloneWebToRemoteFilteringData( WebFilteringPolicyData webFilteringPolicyData )
		{
			// webFilteringPolicyData.ID is read before the try, so a null argument throws here
			// without being logged by this method.
			using( new ActivityTracerScope( Log.Trace,
									string.Format( "Clone WebFiltering policy {0} to RemoteFiltering policy", webFilteringPolicyData.ID ) ) )
			{
				try
				{
					RemoteFilteringPolicyData remoteFilteringPolicyData = PolicySettings.CloneWebToRemoteFilteringData( webFilteringPolicyData );

					// The bool returned by the update is discarded, so this method reports trouble
					// only by exception. An exception from the update is logged twice: once by
					// UpdateRemoteFilteringPolicy and again by this catch block.
					this.UpdateRemoteFilteringPolicy(remoteFilteringPolicyData);
				}
				catch( Exception exception )
				{
					Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Warning, 0,
											"Failed to clone WebFiltering policy {0}", exception );

					throw;
				}
			}
		}

		/// <summary>
		/// Stores the remote filtering policy and then reloads the policies configuration.
		/// CloneWebToRemoteFilteringData also reaches the store through this method.
		/// </summary>
		public bool UpdateRemoteFilteringPolicy( RemoteFilteringPolicyData policy )
		{
			using( new ActivityTracerScope( Log.Trace,
							string.Format( "Save agent policy {0}", policy.ID ) ) )
			{
				try
				{
					bool result = PolicySettings.UpdateRemoteFilteringPolicy( policy );
					FilterComm.ReloadPoliciesConfiguration();
					return result;
				}
				catch( Exception exception )
				{
					Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Warning, 0,
											"Failed to save agent policy {0}", exception );

					throw;
				}
			}
		}
	}
}

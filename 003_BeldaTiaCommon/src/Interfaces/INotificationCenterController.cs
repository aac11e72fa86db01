using BeldaTia.Common.Data;
using System.Collections.Generic;
using System;
using System.ServiceModel;

namespace BeldaTia.Common.Interfaces
{
	/// <summary>
	/// The INotificationCenterController interface provides services to
	/// send authorization requests from the proxies to the notification
	/// center.  For each call this service responds with the authorization
	/// key which the user can use to view the blocked content.
	/// </summary>
	[ServiceContract(Namespace = EntityData.Namespace)]
	public interface INotificationCenterController
	{
		/// <summary>
		/// The method requests access to content which was blocked by Web Security.
		/// Data is supplied in the argument of type NotificationsData.  This data
		/// includes the filter action to perform, date range to apply the restriction
		/// and the list of objects to apply the action to.
		/// <para>
        /// The caller is returned a list GUID (strings) one for each item passed
		/// in the list of objects in the NotificationsData object.
		/// </para>
		/// <para>
		/// The GUIDs are returned in a tuple including the filter ID as an integer.
		/// </para> 
		/// <para>
		/// Currently, the programming API returns data to the console application
		/// about the operation, while the notification center thread sits DLGL, waiting
		/// for the authorization request to be processed by the console application.
		/// The GUIDs provided by this method identify the authorization request.
		/// </para>
		/// </summary>
		/// <param name="notificationsData">Notification center object data</param>
		/// <returns>Value of flag object</returns>
		[OperationContract]
		IEnumerable<Tuple<long, string>> AllowTemporaryAccess(NotificationsCenterData notificationsData);

		/// <summary>
		/// The method cancels the authorization request for the list of objects
		/// passed in the notification center object.  The ticket ID is returned by
		/// the AllowTemporaryAccess method.
		/// </summary>
		/// <param name="notificationsData">Notification center object data</param>
		[OperationContract]
		void DenyTemporaryAccess(NotificationsCenterData notificationsData);
	}
}

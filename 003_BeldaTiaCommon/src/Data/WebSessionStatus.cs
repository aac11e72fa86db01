using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
	[DataContract(Namespace=EntityData.Namespace)]
	public enum WebSessionStatus
	{
        /// <summary>
        /// Explicit values pin each state's number, so reordering members leaves stored or
        /// transmitted values unchanged.
        /// </summary>
        [EnumMember]        
        ReceivingFromClient         = 0, // the http layer is waiting for the client to send its request
	    [EnumMember]        
        WaitingForServerResponse    = 1, // the http layer is waiting for the server to send its response
	    [EnumMember]        
        ReceivingFromServer         = 2, // the http layer is receiving the response from the server
	    [EnumMember]        
        Completed                   = 3, // the http session was completed successfully
	    /// <summary>
	    /// Completed and Terminated are the two end states, reached by success or by the http layer
	    /// respectively.
	    /// </summary>
	    [EnumMember]        
        Terminated                  = 4, // the session was terminated by the http layer
	}
}

/*
 * Contract that accepts a batch of request messages and reports success as a bool.
 */
using BeldaTia.Common.Data;
using System.Collections.Generic;

namespace BeldaTia.Common.Interfaces
{
	public interface IDataReceiver
	{
		bool AddRequestMessages(IEnumerable<RequestMessage> messages);
	}
}

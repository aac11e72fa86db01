/*
 * Two contracts that turn received agent bytes and the sender's endpoint into reply bytes; the
 * second also takes the offset where operation data begins.
 */
using System.Net;

namespace BeldaTia.Common.Interfaces
{
	public interface IAgentMessageProcessor
	{
		byte[] ProcessMessage(byte[] messageData, IPEndPoint remoteEndPoint);
	}

	public interface IAgentOperationProcessor
	{
		byte[] ProcessOperation(byte[] messageData, int operationDataStartIndex, IPEndPoint remoteEndPoint);
	}
}

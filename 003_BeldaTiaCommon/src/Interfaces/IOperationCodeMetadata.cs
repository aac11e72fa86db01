/*
 * Metadata contract that exposes one read-only integer operation code.
 */
namespace BeldaTia.Common.Interfaces
{
	public interface IOperationCodeMetadata
	{
		int OperationCode { get;  }        
    }
}

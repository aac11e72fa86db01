/*
 * Kinds of alert information: a policy breach or an approval request.
 */
namespace Contracts
{
    public enum AlertInfoType
    {
        PolicyBreach = 0,
        ApprovalRequest = 1,
    }
}

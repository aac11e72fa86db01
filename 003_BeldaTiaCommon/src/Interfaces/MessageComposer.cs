/*
 * Builds an EmailMessage from a message body and a subject string.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    public interface MessageComposer
    {
        EmailMessage ComposeMessage(string messageBody, string subject);
    }
}

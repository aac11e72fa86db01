using System;
using System.Reflection;

namespace BeldaTia.MessageCollector
{
    /// <summary>
    /// Under Mono, System.Messaging goes through the provider locator of Mono.Messaging, which
    /// takes only Mono's RabbitMQ provider and reads no environment: the provider class that the
    /// environment's MONO_MESSAGING_PROVIDER names ("type, assembly") is put in its place before
    /// the data queue opens. Without that variable, or on Windows, nothing changes.
    /// </summary>
    static class MessagingProviderSelector
    {
        private const string LocatorName = "Mono.Messaging.MessagingProviderLocator, Mono.Messaging, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756";

        public static void Select()
        {
            string providerName = Environment.GetEnvironmentVariable("MONO_MESSAGING_PROVIDER");
            Type locator = string.IsNullOrEmpty(providerName) ? null : Type.GetType(LocatorName);
            if (locator == null)
                return;

            Type providerType = Type.GetType(providerName, true);
            object instance = locator.GetProperty("Instance").GetValue(null, null);
            FieldInfo provider = locator.GetField("provider", BindingFlags.Instance | BindingFlags.NonPublic);
            lock (locator)
            {
                if (provider.GetValue(instance).GetType() != providerType)
                    provider.SetValue(instance, Activator.CreateInstance(providerType));
            }
        }
    }
}

using System;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace BeldaTia.Core
{
    /// <summary>
    /// Service behavior that adds an instance of the given IErrorHandler type to every channel
    /// dispatcher of the service.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    internal class ErrorBehaviorAttribute : Attribute, IServiceBehavior
    {
        /// <summary>
        /// Type of the error handler, created once per service host
        /// </summary>
        private Type errorHandlerType;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="errorHandlerType">A type implementing IErrorHandler</param>
        public ErrorBehaviorAttribute(Type errorHandlerType)
        {
            this.errorHandlerType = errorHandlerType;
        }

        #region IServiceBehavior Members
        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
        }

        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            IErrorHandler errorHandler = (IErrorHandler)Activator.CreateInstance(errorHandlerType);
            foreach (ChannelDispatcherBase channelDispatcherBase in serviceHostBase.ChannelDispatchers)
            {
                ChannelDispatcher channelDispatcher = channelDispatcherBase as ChannelDispatcher;
                if (channelDispatcher != null)
                {
                    channelDispatcher.ErrorHandlers.Add(errorHandler);
                }
            }
        }
        #endregion
    }
}

/*
 * Contract for starting licensed engines with licensing info, starting one engine within a
 * timeout, and stopping either every engine or only unlicensed ones.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BeldaTia.Common.Data;

namespace BeldaTia.ExtensionsController
{
    public interface ExtensionsStarter
    {
        Task Start(List<EngineType> licensedEngines, ExtensionLicensing licensingInfo);

        bool StartLicensedEngine(EngineType engine, bool shouldCheckIfStarted, TimeSpan timeout, ExtensionLicensing licensingInfo);

        void Stop();

        void StopNotLicensedEngines(List<EngineType> notLicensedEngines);
    }
}

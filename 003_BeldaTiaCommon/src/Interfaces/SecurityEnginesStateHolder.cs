/*
 * Holds each engine's on or off state, the web grade online lookup flag and an engine settings
 * object; ISecurityEnginesController declares matching members, and its engine state methods carry
 * different names.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    public interface SecurityEnginesStateHolder
    {
        void SetSecurityEngineState(EngineType engine, bool newState);
        bool GetSecurityEngineState(EngineType engine);
        bool IsWebGradeOnlineLookupEnabled();
        KasperskySettings GetKasperskySettings();
        void SetKasperskySettings(KasperskySettings newKasperskySettings);
    }
}

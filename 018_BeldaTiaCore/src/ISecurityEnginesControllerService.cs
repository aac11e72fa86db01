/*
 * WCF contract for reading and setting each security engine's on/off state by EngineType, toggling
 * WebGrade online lookup, reading and replacing engine settings as one object, and waiting for an
 * engine's extension to start.
 */
using System.ServiceModel;

using BeldaTia.Common.Data;

namespace BeldaTia.Core {
    [ServiceContract]
    public interface ISecurityEnginesControllerService {

        [OperationContract]
        bool GetSecurityEngineState(EngineType engine);

        [OperationContract]
        void SetSecurityEngineState(EngineType engine, bool newState);

        [OperationContract]
        void SetWebGradeOnlineLookup(bool isEnabled);

        [OperationContract]
        bool IsWebGradeOnlineLookupEnabled();

        [OperationContract]
        KasperskySettings GetKasperskySettings();

        [OperationContract]
        void SetKasperskySettings(KasperskySettings newKasperskySettings);

        [OperationContract]
        void WaitForExtensionStart(EngineType engineType);
    }
}

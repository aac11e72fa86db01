using System;
using System.Runtime.InteropServices;
using LANDETRO.ML.MiddleMan;

namespace BeldaTia.MessageCollector
{
    public class PropertyHolder
    {
        /// <summary>
        /// Native export with the Cdecl convention. A return value of 0 means success.
        /// </summary>
        [DllImport("propbag.dll", EntryPoint = "CreatePropertyHolder", CallingConvention = CallingConvention.Cdecl)]
        private static extern uint CreatePropertyHolder(out IPropertyBag pbag);

        private const String PropNamespace      = "http://middleman/";
        private const String PropRegRoot        = PropNamespace + "Regroot";
        private const String PropMidmanDir      = PropNamespace + "MidManDir";
        private const String PropRXLogs         = PropNamespace + "RxLogs";
        private const String PropNoOfQueues     = PropNamespace + "NumQueues";
        private const String PropQNameBase      = PropNamespace + "qname_base";

        private const String PropRecoveryEnabled = PropNamespace + "recovery_enable";
        private const String PropUseBaseRegRoot = PropNamespace + "UseBaseRegRoot";

        public static IPropertyBag CreatePropertyBag()
        {
            IPropertyBag propBag;
            // propBag is returned even on failure and may be null, so callers must check it.
            if ((CreatePropertyHolder(out propBag) == 0) && (propBag != null))
            {
                
                // Registry root under which the middle man keeps its settings.
                Object Regroot = @"SOFTWARE\LANDETRO\WebMonitor";
                propBag.Write(PropRegRoot, ref Regroot);

                Object UseBaseRegRoot = true;
                propBag.Write(PropUseBaseRegRoot, ref UseBaseRegRoot);

                //MidmanDir - specify the File Queue Directory, only used in Single Process mode
                //this is the name of the message queue, that the MiddleMan uses
                //it can be any string (not neccesarily a directory path)
                Object MidmanDir = @"WMonMiddleQueue";
                propBag.Write(PropMidmanDir, ref MidmanDir);

                //RxLogs - base path of the log file for RX Threads, only used in Single Process mode
                Object RxLogs = @"MMReceiver";
                propBag.Write(PropRXLogs, ref RxLogs);

                //The Number of Queues to Create within the Queue Manager - only used in single Process Mode
                Object NoOfQueues = 5;
                propBag.Write(PropNoOfQueues, ref NoOfQueues);

                //Base the name of the queue for WMQ and MSMQ
                Object qname_base = "GFIWMonMidQueue";
                propBag.Write(PropQNameBase, ref qname_base);

                // Recovery is turned off for the middle man.
                Object RecoveryEnabled = false;
                propBag.Write(PropRecoveryEnabled, ref RecoveryEnabled);
            }

            return propBag;
        }
    }
}

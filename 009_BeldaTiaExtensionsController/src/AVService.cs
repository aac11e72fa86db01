/*
 * Defines a Thrift remote service with five operations that take no arguments: Start,
 * GetLoadingStatus, ShutDown, Enable and Disable. Client turns each call into a call message
 * written to the output protocol and flushes it. It then blocks reading the reply and rethrows any
 * exception message as TApplicationException. Processor is the receiving side: it reads a message,
 * looks the method name up in a map and runs the matching handler. The handler calls the Iface
 * implementation and writes a reply or an exception under the caller's sequence id. The _args and
 * _result classes are the message bodies; all are empty except GetLoadingStatus_result, which
 * carries the status in field 0.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Controller service of an antivirus engine process, served on the engine's pipe (its channel id).
/// </summary>
public partial class AVService {
    /// <summary>
    /// The operations both sides agree on. Client implements them by sending messages, and
    /// Processor forwards incoming messages to whatever implementation it is given.
    /// </summary>
    public interface Iface {
        void Start();
        LoadingStatus GetLoadingStatus();
        void ShutDown();
        void Enable();
        void Disable();
    }

    /// <summary>
    /// Each call is strictly request then reply. The recv_ methods read the next message on the
    /// input protocol without comparing its name or sequence id to the call, so one Client must not
    /// have two calls outstanding at once, for example from two threads.
    /// </summary>
    public class Client : Iface {
        /// <summary>
        /// Uses the same protocol for reading and writing, as over a single duplex channel.
        /// </summary>
        public Client(TProtocol prot) : this(prot, prot)
        {
        }

        public Client(TProtocol iprot, TProtocol oprot)
        {
            iprot_ = iprot;
            oprot_ = oprot;
        }

        protected TProtocol iprot_;
        protected TProtocol oprot_;
        /// <summary>
        /// Written into every call message. The methods here only read it, so each call carries 0
        /// unless a subclass sets it.
        /// </summary>
        protected int seqid_;

        /// <summary>
        /// Blocks until the engine answers. An exception reply surfaces here as
        /// TApplicationException.
        /// </summary>
        public void Start()
        {
            send_Start();
            recv_Start();
        }

        public void send_Start()
        {
            // A call message is the method name, the type Call and the sequence id, followed by an
            // args struct that is empty here.
            oprot_.WriteMessageBegin(new TMessage("Start", TMessageType.Call, seqid_));
            Start_args args = new Start_args();
            args.Write(oprot_);
            oprot_.WriteMessageEnd();
            // The flush pushes the buffered call out before recv_Start starts waiting. Without it,
            // the client could wait for a reply to a call the server never received.
            oprot_.Transport.Flush();
        }

        public void recv_Start()
        {
            TMessage msg = iprot_.ReadMessageBegin();
            // An exception reply holds a TApplicationException struct instead of a result. The
            // message end is read before throwing, so the input is left positioned at the
            // following message.
            if (msg.Type == TMessageType.Exception) {
                TApplicationException x = TApplicationException.Read(iprot_);
                iprot_.ReadMessageEnd();
                throw x;
            }
            // The empty result struct still has to be read, to consume its stop field.
            Start_result result = new Start_result();
            result.Read(iprot_);
            iprot_.ReadMessageEnd();
        }

        public LoadingStatus GetLoadingStatus()
        {
            send_GetLoadingStatus();
            // Returns the status the engine reports. If the reply lacks field 0, the result keeps
            // the default LoadingStatus, which is the enum's zero value.
            return recv_GetLoadingStatus();
        }

        public void send_GetLoadingStatus()
        {
            oprot_.WriteMessageBegin(new TMessage("GetLoadingStatus", TMessageType.Call, seqid_));
            GetLoadingStatus_args args = new GetLoadingStatus_args();
            args.Write(oprot_);
            oprot_.WriteMessageEnd();
            oprot_.Transport.Flush();
        }

        public LoadingStatus recv_GetLoadingStatus()
        {
            TMessage msg = iprot_.ReadMessageBegin();
            if (msg.Type == TMessageType.Exception) {
                TApplicationException x = TApplicationException.Read(iprot_);
                iprot_.ReadMessageEnd();
                throw x;
            }
            GetLoadingStatus_result result = new GetLoadingStatus_result();
            result.Read(iprot_);
            iprot_.ReadMessageEnd();
            // Success is whatever GetLoadingStatus_result.Read decoded from field 0.
            return result.Success;
        }

        /// <summary>
        /// Returns only after the processor has run ShutDown on its side and written the reply.
        /// </summary>
        public void ShutDown()
        {
            send_ShutDown();
            recv_ShutDown();
        }

        public void send_ShutDown()
        {
            oprot_.WriteMessageBegin(new TMessage("ShutDown", TMessageType.Call, seqid_));
            ShutDown_args args = new ShutDown_args();
            args.Write(oprot_);
            oprot_.WriteMessageEnd();
            oprot_.Transport.Flush();
        }

        /// <summary>
        /// Same decoding as recv_Start: either an exception is thrown, or an empty result is
        /// consumed and nothing is returned.
        /// </summary>
        public void recv_ShutDown()
        {
            TMessage msg = iprot_.ReadMessageBegin();
            if (msg.Type == TMessageType.Exception) {
                TApplicationException x = TApplicationException.Read(iprot_);
                iprot_.ReadMessageEnd();
                throw x;
            }
            ShutDown_result result = new ShutDown_result();
            result.Read(iprot_);
            iprot_.ReadMessageEnd();
        }

        /// <summary>
        /// Enable and Disable follow the same send-then-receive pattern, with no data in either
        /// direction.
        /// </summary>
        public void Enable()
        {
            send_Enable();
            recv_Enable();
        }

        public void send_Enable()
        {
            oprot_.WriteMessageBegin(new TMessage("Enable", TMessageType.Call, seqid_));
            Enable_args args = new Enable_args();
            args.Write(oprot_);
            oprot_.WriteMessageEnd();
            oprot_.Transport.Flush();
        }

        public void recv_Enable()
        {
            TMessage msg = iprot_.ReadMessageBegin();
            if (msg.Type == TMessageType.Exception) {
                TApplicationException x = TApplicationException.Read(iprot_);
                iprot_.ReadMessageEnd();
                throw x;
            }
            Enable_result result = new Enable_result();
            result.Read(iprot_);
            iprot_.ReadMessageEnd();
        }

        public void Disable()
        {
            send_Disable();
            recv_Disable();
        }

        public void send_Disable()
        {
            oprot_.WriteMessageBegin(new TMessage("Disable", TMessageType.Call, seqid_));
            Disable_args args = new Disable_args();
            args.Write(oprot_);
            oprot_.WriteMessageEnd();
            oprot_.Transport.Flush();
        }

        public void recv_Disable()
        {
            TMessage msg = iprot_.ReadMessageBegin();
            if (msg.Type == TMessageType.Exception) {
                TApplicationException x = TApplicationException.Read(iprot_);
                iprot_.ReadMessageEnd();
                throw x;
            }
            Disable_result result = new Disable_result();
            result.Read(iprot_);
            iprot_.ReadMessageEnd();
        }
    }

    /// <summary>
    /// Server-side dispatcher. Each call to Process handles exactly one incoming message.
    /// </summary>
    public class Processor : TProcessor {
        public Processor(Iface iface)
        {
            iface_ = iface;
            // Keys must equal the names Client writes into its call messages. A name missing from
            // this map gets an UnknownMethod exception reply.
            processMap_["Start"] = Start_Process;
            processMap_["GetLoadingStatus"] = GetLoadingStatus_Process;
            processMap_["ShutDown"] = ShutDown_Process;
            processMap_["Enable"] = Enable_Process;
            processMap_["Disable"] = Disable_Process;
        }

        /// <summary>
        /// Every handler gets the caller's sequence id and both protocols. It reads its own args
        /// and writes its own reply.
        /// </summary>
        protected delegate void ProcessFunction(int seqid, TProtocol iprot, TProtocol oprot);
        private Iface iface_;
        protected Dictionary<string, ProcessFunction> processMap_ = new Dictionary<string, ProcessFunction>();

        /// <summary>
        /// Returns false only when an IOException surfaces, which callers can treat as the
        /// connection ending. It returns true after any handled message, including an unknown
        /// method. Exceptions other than IOException, raised while reading or writing, propagate
        /// out.
        /// </summary>
        public bool Process(TProtocol iprot, TProtocol oprot)
        {
            try
            {
                TMessage msg = iprot.ReadMessageBegin();
                ProcessFunction fn;
                processMap_.TryGetValue(msg.Name, out fn);
                if (fn == null) {
                    // Skips the unread args struct and ends the message so the input stays aligned
                    // for the next message. It then answers with UnknownMethod under the caller's
                    // sequence id, which a client's recv_ method throws as TApplicationException.
                    TProtocolUtil.Skip(iprot, TType.Struct);
                    iprot.ReadMessageEnd();
                    TApplicationException x = new TApplicationException (TApplicationException.ExceptionType.UnknownMethod, "Invalid method name: '" + msg.Name + "'");
                    oprot.WriteMessageBegin(new TMessage(msg.Name, TMessageType.Exception, msg.SeqID));
                    x.Write(oprot);
                    oprot.WriteMessageEnd();
                    oprot.Transport.Flush();
                    return true;
                }
                // The message header has already been read, so the handler continues with the args
                // struct.
                fn(msg.SeqID, iprot, oprot);
            }
            catch (System.IO.IOException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the whole incoming message before calling the implementation, so the input is
        /// consumed even if Start fails.
        /// </summary>
        public void Start_Process(int seqid, TProtocol iprot, TProtocol oprot)
        {
            Start_args args = new Start_args();
            args.Read(iprot);
            iprot.ReadMessageEnd();
            Start_result result = new Start_result();
            try
            {
                // The reply header is written only after Start returns, so when Start throws, the
                // catch writes an Exception message in place of a Reply. Only ex.Message is
                // carried over; the exception's type and stack are not.
                iface_.Start();
                oprot.WriteMessageBegin(new TMessage("Start", TMessageType.Reply, seqid)); 
                result.Write(oprot);
            }
            catch (Exception ex)
            {
                TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError, ex.Message);
                oprot.WriteMessageBegin(new TMessage("Start", TMessageType.Exception, seqid));
                x.Write(oprot);
            }
            // Both the reply path and the exception path end here, so either one is closed and
            // flushed the same way.
            oprot.WriteMessageEnd();
            oprot.Transport.Flush();
        }

        public void GetLoadingStatus_Process(int seqid, TProtocol iprot, TProtocol oprot)
        {
            GetLoadingStatus_args args = new GetLoadingStatus_args();
            args.Read(iprot);
            iprot.ReadMessageEnd();
            GetLoadingStatus_result result = new GetLoadingStatus_result();
            try
            {
                // Success is assigned before the reply header, so a failure in GetLoadingStatus
                // produces only the exception message and no partial reply.
                result.Success = iface_.GetLoadingStatus();
                oprot.WriteMessageBegin(new TMessage("GetLoadingStatus", TMessageType.Reply, seqid)); 
                result.Write(oprot);
            }
            catch (Exception ex)
            {
                TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError, ex.Message);
                oprot.WriteMessageBegin(new TMessage("GetLoadingStatus", TMessageType.Exception, seqid));
                x.Write(oprot);
            }
            oprot.WriteMessageEnd();
            oprot.Transport.Flush();
        }

        public void ShutDown_Process(int seqid, TProtocol iprot, TProtocol oprot)
        {
            ShutDown_args args = new ShutDown_args();
            args.Read(iprot);
            iprot.ReadMessageEnd();
            ShutDown_result result = new ShutDown_result();
            try
            {
                // The reply is written after ShutDown returns, so the client's recv_ShutDown keeps
                // waiting until then.
                iface_.ShutDown();
                oprot.WriteMessageBegin(new TMessage("ShutDown", TMessageType.Reply, seqid)); 
                result.Write(oprot);
            }
            catch (Exception ex)
            {
                TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError, ex.Message);
                oprot.WriteMessageBegin(new TMessage("ShutDown", TMessageType.Exception, seqid));
                x.Write(oprot);
            }
            oprot.WriteMessageEnd();
            oprot.Transport.Flush();
        }

        public void Enable_Process(int seqid, TProtocol iprot, TProtocol oprot)
        {
            Enable_args args = new Enable_args();
            args.Read(iprot);
            iprot.ReadMessageEnd();
            Enable_result result = new Enable_result();
            try
            {
                // A failure in Enable reaches the client only as InternalError carrying the
                // exception's message.
                iface_.Enable();
                oprot.WriteMessageBegin(new TMessage("Enable", TMessageType.Reply, seqid)); 
                result.Write(oprot);
            }
            catch (Exception ex)
            {
                TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError, ex.Message);
                oprot.WriteMessageBegin(new TMessage("Enable", TMessageType.Exception, seqid));
                x.Write(oprot);
            }
            oprot.WriteMessageEnd();
            oprot.Transport.Flush();
        }

        public void Disable_Process(int seqid, TProtocol iprot, TProtocol oprot)
        {
            Disable_args args = new Disable_args();
            args.Read(iprot);
            iprot.ReadMessageEnd();
            Disable_result result = new Disable_result();
            try
            {
                // Disable gets the same treatment: args are consumed first, then one Reply or one
                // Exception message is written.
                iface_.Disable();
                oprot.WriteMessageBegin(new TMessage("Disable", TMessageType.Reply, seqid)); 
                result.Write(oprot);
            }
            catch (Exception ex)
            {
                TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError, ex.Message);
                oprot.WriteMessageBegin(new TMessage("Disable", TMessageType.Exception, seqid));
                x.Write(oprot);
            }
            oprot.WriteMessageEnd();
            oprot.Transport.Flush();
        }
    }

    [Serializable]
    public partial class Start_args : TBase
    {
        public Start_args()
        {
        }

        /// <summary>
        /// No fields are defined, so every field before the stop marker is skipped by its type. A
        /// peer that sends extra fields still decodes.
        /// </summary>
        public void Read (TProtocol iprot)
        {
            TField field;
            iprot.ReadStructBegin();
            while (true)
            {
                field = iprot.ReadFieldBegin();
                if (field.Type == TType.Stop) { 
                    break;
                }
                switch (field.ID)
                {
                    default: 
                        TProtocolUtil.Skip(iprot, field.Type);
                        break;
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        /// <summary>
        /// Writes only the stop marker, which is an empty struct on the wire.
        /// </summary>
        public void Write(TProtocol oprot) {
            TStruct struc = new TStruct("Start_args");
            oprot.WriteStructBegin(struc);
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }

        /// <summary>
        /// Prints "Start_args()" because there are no fields to show.
        /// </summary>
        public override string ToString() {
            StringBuilder builder = new StringBuilder("Start_args(");
            builder.Append(")");
            return builder.ToString();
        }

    }

    [Serializable]
    public partial class Start_result : TBase
    {
        public Start_result()
        {
        }

        /// <summary>
        /// recv_Start reads this only to consume the reply body; nothing is kept.
        /// </summary>
        public void Read (TProtocol iprot)
        {
            TField field;
            iprot.ReadStructBegin();
            while (true)
            {
                field = iprot.ReadFieldBegin();
                if (field.Type == TType.Stop) { 
                    break;
                }
                switch (field.ID)
                {
                    default: 
                        TProtocolUtil.Skip(iprot, field.Type);
                        break;
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        /// <summary>
        /// Written by Start_Process after Start succeeds, as the body of an otherwise empty reply.
        /// </summary>
        public void Write(TProtocol oprot) {
            TStruct struc = new TStruct("Start_result");
            oprot.WriteStructBegin(struc);
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }

        public override string ToString() {
            StringBuilder builder = new StringBuilder("Start_result(");
            builder.Append(")");
            return builder.ToString();
        }

    }

    [Serializable]
    public partial class GetLoadingStatus_args : TBase
    {
        public GetLoadingStatus_args()
        {
        }

        /// <summary>
        /// Reads and discards any fields, like every empty args struct in this service.
        /// </summary>
        public void Read (TProtocol iprot)
        {
            TField field;
            iprot.ReadStructBegin();
            while (true)
            {
                field = iprot.ReadFieldBegin();
                if (field.Type == TType.Stop) { 
                    break;
                }
                switch (field.ID)
                {
                    default: 
                        TProtocolUtil.Skip(iprot, field.Type);
                        break;
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        /// <summary>
        /// An empty body following the "GetLoadingStatus" call header.
        /// </summary>
        public void Write(TProtocol oprot) {
            TStruct struc = new TStruct("GetLoadingStatus_args");
            oprot.WriteStructBegin(struc);
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }

        public override string ToString() {
            StringBuilder builder = new StringBuilder("GetLoadingStatus_args(");
            builder.Append(")");
            return builder.ToString();
        }

    }

    [Serializable]
    public partial class GetLoadingStatus_result : TBase
    {
        /// <summary>
        /// Field 0 of the reply. The processor sets it from the implementation, and
        /// recv_GetLoadingStatus returns it.
        /// </summary>
        public LoadingStatus Success { get; set; }

        public GetLoadingStatus_result()
        {
        }

        public void Read (TProtocol iprot)
        {
            TField field;
            iprot.ReadStructBegin();
            while (true)
            {
                field = iprot.ReadFieldBegin();
                if (field.Type == TType.Stop) { 
                    break;
                }
                switch (field.ID)
                {
                    // Field 0 is accepted only as I32. A field 0 of any other type is skipped,
                    // leaving Success at its previous value.
                    case 0:
                        if (field.Type == TType.I32) {
                            // The cast has no range check, so a number outside the enum's members
                            // still yields a LoadingStatus holding that number.
                            Success = (LoadingStatus)iprot.ReadI32();
                        } else { 
                            TProtocolUtil.Skip(iprot, field.Type);
                        }
                        break;
                    default: 
                        TProtocolUtil.Skip(iprot, field.Type);
                        break;
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        /// <summary>
        /// Always writes field 0, even when Success was never set; in that case it sends 0.
        /// </summary>
        public void Write(TProtocol oprot) {
            TStruct struc = new TStruct("GetLoadingStatus_result");
            oprot.WriteStructBegin(struc);
            TField field = new TField();
            field.Name = "success";
            field.Type = TType.I32;
            field.ID = 0;
            oprot.WriteFieldBegin(field);
            oprot.WriteI32((int)Success);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }

        public override string ToString() {
            StringBuilder builder = new StringBuilder("GetLoadingStatus_result(");
            builder.Append("Success: ");
            // Append prints the enum by its member name, or as a number when the value matches no
            // member.
            builder.Append(Success);
            builder.Append(")");
            return builder.ToString();
        }

    }

    [Serializable]
    public partial class ShutDown_args : TBase
    {
        public ShutDown_args()
        {
        }

        /// <summary>
        /// Decodes the empty body that follows a "ShutDown" call header, skipping any unknown
        /// fields.
        /// </summary>
        public void Read (TProtocol iprot)
        {
            TField field;
            iprot.ReadStructBegin();
            while (true)
            {
                field = iprot.ReadFieldBegin();
                if (field.Type == TType.Stop) { 
                    break;
                }
                switch (field.ID)
                {
                    default: 
                        TProtocolUtil.Skip(iprot, field.Type);
                        break;
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        /// <summary>
        /// An empty struct, so the call header alone tells the processor what to run.
        /// </summary>
        public void Write(TProtocol oprot) {
            TStruct struc = new TStruct("ShutDown_args");
            oprot.WriteStructBegin(struc);
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }

        public override string ToString() {
            StringBuilder builder = new StringBuilder("ShutDown_args(");
            builder.Append(")");
            return builder.ToString();
        }

    }

    [Serializable]
    public partial class ShutDown_result : TBase
    {
        public ShutDown_result()
        {
        }

        /// <summary>
        /// Consumed by recv_ShutDown just to reach the end of the reply.
        /// </summary>
        public void Read (TProtocol iprot)
        {
            TField field;
            iprot.ReadStructBegin();
            while (true)
            {
                field = iprot.ReadFieldBegin();
                if (field.Type == TType.Stop) { 
                    break;
                }
                switch (field.ID)
                {
                    default: 
                        TProtocolUtil.Skip(iprot, field.Type);
                        break;
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        /// <summary>
        /// Written only on a successful ShutDown; failures send a TApplicationException instead.
        /// </summary>
        public void Write(TProtocol oprot) {
            TStruct struc = new TStruct("ShutDown_result");
            oprot.WriteStructBegin(struc);
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }

        public override string ToString() {
            StringBuilder builder = new StringBuilder("ShutDown_result(");
            builder.Append(")");
            return builder.ToString();
        }

    }

    [Serializable]
    public partial class Enable_args : TBase
    {
        public Enable_args()
        {
        }

        /// <summary>
        /// Same empty decoding for the "Enable" call body.
        /// </summary>
        public void Read (TProtocol iprot)
        {
            TField field;
            iprot.ReadStructBegin();
            while (true)
            {
                field = iprot.ReadFieldBegin();
                if (field.Type == TType.Stop) { 
                    break;
                }
                switch (field.ID)
                {
                    default: 
                        TProtocolUtil.Skip(iprot, field.Type);
                        break;
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        /// <summary>
        /// Writes a struct with no fields before the stop marker.
        /// </summary>
        public void Write(TProtocol oprot) {
            TStruct struc = new TStruct("Enable_args");
            oprot.WriteStructBegin(struc);
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }

        public override string ToString() {
            StringBuilder builder = new StringBuilder("Enable_args(");
            builder.Append(")");
            return builder.ToString();
        }

    }

    [Serializable]
    public partial class Enable_result : TBase
    {
        public Enable_result()
        {
        }

        /// <summary>
        /// Read by recv_Enable only to consume the reply.
        /// </summary>
        public void Read (TProtocol iprot)
        {
            TField field;
            iprot.ReadStructBegin();
            while (true)
            {
                field = iprot.ReadFieldBegin();
                if (field.Type == TType.Stop) { 
                    break;
                }
                switch (field.ID)
                {
                    default: 
                        TProtocolUtil.Skip(iprot, field.Type);
                        break;
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        /// <summary>
        /// Sent by Enable_Process once Enable has returned without throwing.
        /// </summary>
        public void Write(TProtocol oprot) {
            TStruct struc = new TStruct("Enable_result");
            oprot.WriteStructBegin(struc);
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }

        public override string ToString() {
            StringBuilder builder = new StringBuilder("Enable_result(");
            builder.Append(")");
            return builder.ToString();
        }

    }

    [Serializable]
    public partial class Disable_args : TBase
    {
        public Disable_args()
        {
        }

        /// <summary>
        /// Decodes the empty "Disable" call body, skipping unknown fields by type.
        /// </summary>
        public void Read (TProtocol iprot)
        {
            TField field;
            iprot.ReadStructBegin();
            while (true)
            {
                field = iprot.ReadFieldBegin();
                if (field.Type == TType.Stop) { 
                    break;
                }
                switch (field.ID)
                {
                    default: 
                        TProtocolUtil.Skip(iprot, field.Type);
                        break;
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        /// <summary>
        /// Writes just the stop marker.
        /// </summary>
        public void Write(TProtocol oprot) {
            TStruct struc = new TStruct("Disable_args");
            oprot.WriteStructBegin(struc);
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }

        public override string ToString() {
            StringBuilder builder = new StringBuilder("Disable_args(");
            builder.Append(")");
            return builder.ToString();
        }

    }

    [Serializable]
    public partial class Disable_result : TBase
    {
        public Disable_result()
        {
        }

        /// <summary>
        /// Read by recv_Disable to consume the reply; no value is kept.
        /// </summary>
        public void Read (TProtocol iprot)
        {
            TField field;
            iprot.ReadStructBegin();
            while (true)
            {
                field = iprot.ReadFieldBegin();
                if (field.Type == TType.Stop) { 
                    break;
                }
                switch (field.ID)
                {
                    default: 
                        TProtocolUtil.Skip(iprot, field.Type);
                        break;
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        /// <summary>
        /// Sent by Disable_Process after Disable succeeds.
        /// </summary>
        public void Write(TProtocol oprot) {
            TStruct struc = new TStruct("Disable_result");
            oprot.WriteStructBegin(struc);
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }

        /// <summary>
        /// Prints "Disable_result()" because the struct has no fields.
        /// </summary>
        public override string ToString() {
            StringBuilder builder = new StringBuilder("Disable_result(");
            builder.Append(")");
            return builder.ToString();
        }

    }
}

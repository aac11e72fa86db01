/*
 * Carries five remote calls between a client and the categorization engine over Thrift, covering
 * licensing setup, starting an operation, setting operation flags, polling loading status and
 * shutting down. On the calling side, Client writes each call as a Call message holding an args
 * struct and then blocks reading the reply, which is an empty or single-field result struct or a
 * TApplicationException. On the serving side, Processor reads one message per Process call, looks
 * its name up in a dispatch table, decodes the args, invokes the Iface handler and writes back a
 * Reply or Exception message with the same sequence id. The method names written by Client must
 * match the keys Processor registers. The args and result structs must agree on field ids and wire
 * types for both sides to decode each other.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Controller service of the categorization engine process, served on the engine's pipe (its
/// channel id).
/// </summary>
public partial class CategorizationControllerService {
    /// <summary>
    /// The contract shared by both sides: Client implements it by forwarding over the wire, and
    /// Processor calls a local implementation of it. Only GetLoadingStatus returns a value.
    /// </summary>
    public interface Iface {
        void ConfigureLicensing(CategorizationLicesingInfo licensingInfo);
        void StartOperation(CategorizationStartOptions options);
        void ConfigureOperationFlags(CategorizationOperationFlags flags);
        CategorizationLoadingReporting GetLoadingStatus();
        void ShutDown();
    }

    /// <summary>
    /// Each public call is synchronous: it sends the request, then reads the next incoming message
    /// as that call's reply. Calls on one instance must therefore not overlap, or a reply could be
    /// read by the wrong call.
    /// </summary>
    public class Client : Iface {
        /// <summary>
        /// Uses one protocol object for both input and output, which suits a single duplex
        /// transport such as one pipe.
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
        /// Written into the header of every outgoing call. Nothing shown here assigns it, so it
        /// keeps its default of 0 unless a subclass changes it.
        /// </summary>
        protected int seqid_;

        /// <summary>
        /// Returns only after the engine has replied; a failure in the remote handler comes back as
        /// a thrown TApplicationException.
        /// </summary>
        public void ConfigureLicensing(CategorizationLicesingInfo licensingInfo)
        {
            send_ConfigureLicensing(licensingInfo);
            recv_ConfigureLicensing();
        }

        /// <summary>
        /// The message name must match the key Processor registers for this call. The flush pushes
        /// the buffered request out before the caller blocks in the matching recv.
        /// </summary>
        public void send_ConfigureLicensing(CategorizationLicesingInfo licensingInfo)
        {
            oprot_.WriteMessageBegin(new TMessage("ConfigureLicensing", TMessageType.Call, seqid_));
            ConfigureLicensing_args args = new ConfigureLicensing_args();
            args.LicensingInfo = licensingInfo;
            args.Write(oprot_);
            oprot_.WriteMessageEnd();
            oprot_.Transport.Flush();
        }

        /// <summary>
        /// Reads one message and treats an Exception-typed message as a failure. Any other message
        /// is decoded as the empty result struct, which only consumes its bytes up to the field
        /// stop.
        /// </summary>
        public void recv_ConfigureLicensing()
        {
            TMessage msg = iprot_.ReadMessageBegin();
            if (msg.Type == TMessageType.Exception) {
                TApplicationException x = TApplicationException.Read(iprot_);
                // The message is closed before throwing so the input stream stays positioned at
                // the start of the next message.
                iprot_.ReadMessageEnd();
                throw x;
            }
            // The result carries no fields, so success is simply the absence of an Exception
            // message.
            ConfigureLicensing_result result = new ConfigureLicensing_result();
            result.Read(iprot_);
            iprot_.ReadMessageEnd();
        }

        /// <summary>
        /// Same send-then-receive pattern as ConfigureLicensing, with the start options as field 1
        /// of the args struct.
        /// </summary>
        public void StartOperation(CategorizationStartOptions options)
        {
            send_StartOperation(options);
            recv_StartOperation();
        }

        /// <summary>
        /// A null options value is omitted from the args struct, so the server then sees Options as
        /// null.
        /// </summary>
        public void send_StartOperation(CategorizationStartOptions options)
        {
            oprot_.WriteMessageBegin(new TMessage("StartOperation", TMessageType.Call, seqid_));
            StartOperation_args args = new StartOperation_args();
            args.Options = options;
            args.Write(oprot_);
            oprot_.WriteMessageEnd();
            oprot_.Transport.Flush();
        }

        /// <summary>
        /// Same reply handling as recv_ConfigureLicensing: an Exception message is rethrown, and
        /// anything else is consumed as an empty result.
        /// </summary>
        public void recv_StartOperation()
        {
            TMessage msg = iprot_.ReadMessageBegin();
            if (msg.Type == TMessageType.Exception) {
                TApplicationException x = TApplicationException.Read(iprot_);
                iprot_.ReadMessageEnd();
                throw x;
            }
            StartOperation_result result = new StartOperation_result();
            result.Read(iprot_);
            iprot_.ReadMessageEnd();
        }

        /// <summary>
        /// Sends the flags struct as field 1 and blocks until the reply or an exception arrives.
        /// </summary>
        public void ConfigureOperationFlags(CategorizationOperationFlags flags)
        {
            send_ConfigureOperationFlags(flags);
            recv_ConfigureOperationFlags();
        }

        public void send_ConfigureOperationFlags(CategorizationOperationFlags flags)
        {
            oprot_.WriteMessageBegin(new TMessage("ConfigureOperationFlags", TMessageType.Call, seqid_));
            ConfigureOperationFlags_args args = new ConfigureOperationFlags_args();
            args.Flags = flags;
            args.Write(oprot_);
            oprot_.WriteMessageEnd();
            oprot_.Transport.Flush();
        }

        /// <summary>
        /// Reply handling matches the other void calls.
        /// </summary>
        public void recv_ConfigureOperationFlags()
        {
            TMessage msg = iprot_.ReadMessageBegin();
            if (msg.Type == TMessageType.Exception) {
                TApplicationException x = TApplicationException.Read(iprot_);
                iprot_.ReadMessageEnd();
                throw x;
            }
            ConfigureOperationFlags_result result = new ConfigureOperationFlags_result();
            result.Read(iprot_);
            iprot_.ReadMessageEnd();
        }

        /// <summary>
        /// The only call that returns data, an enum value decoded from field 0 of the result.
        /// </summary>
        public CategorizationLoadingReporting GetLoadingStatus()
        {
            send_GetLoadingStatus();
            return recv_GetLoadingStatus();
        }

        /// <summary>
        /// The args struct has no fields, so the request body is just an empty struct terminated by
        /// a field stop.
        /// </summary>
        public void send_GetLoadingStatus()
        {
            oprot_.WriteMessageBegin(new TMessage("GetLoadingStatus", TMessageType.Call, seqid_));
            GetLoadingStatus_args args = new GetLoadingStatus_args();
            args.Write(oprot_);
            oprot_.WriteMessageEnd();
            oprot_.Transport.Flush();
        }

        /// <summary>
        /// If the reply lacks field 0, or field 0 is not an I32, Success keeps the enum's default
        /// (zero) value rather than raising an error.
        /// </summary>
        public CategorizationLoadingReporting recv_GetLoadingStatus()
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
            return result.Success;
        }

        /// <summary>
        /// The server writes the reply only after its ShutDown handler returns, so this call blocks
        /// until that handler has finished.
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
        /// Reply handling is the same as for the other void calls.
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
    }

    /// <summary>
    /// Serves one request per Process call by matching the message name to a handler in
    /// processMap_. Each handler decodes its own args, calls iface_ and writes the reply, so
    /// responses go out in the order requests are read.
    /// </summary>
    public class Processor : TProcessor {
        public Processor(Iface iface)
        {
            iface_ = iface;
            // Keys are the exact method names the Client writes; a request with any other name
            // takes the unknown-method path in Process.
            processMap_["ConfigureLicensing"] = ConfigureLicensing_Process;
            processMap_["StartOperation"] = StartOperation_Process;
            processMap_["ConfigureOperationFlags"] = ConfigureOperationFlags_Process;
            processMap_["GetLoadingStatus"] = GetLoadingStatus_Process;
            processMap_["ShutDown"] = ShutDown_Process;
        }

        /// <summary>
        /// Every handler receives the request's sequence id so it can copy it into the reply
        /// header.
        /// </summary>
        protected delegate void ProcessFunction(int seqid, TProtocol iprot, TProtocol oprot);
        private Iface iface_;
        protected Dictionary<string, ProcessFunction> processMap_ = new Dictionary<string, ProcessFunction>();

        /// <summary>
        /// Returns true after fully handling one message, including the unknown-method case.
        /// Returns false only when an IOException escapes, whether from reading the header,
        /// decoding args or writing the reply. Other exception types thrown outside a handler's own
        /// try propagate to the caller.
        /// </summary>
        public bool Process(TProtocol iprot, TProtocol oprot)
        {
            try
            {
                TMessage msg = iprot.ReadMessageBegin();
                ProcessFunction fn;
                // TryGetValue leaves fn null for a name that is not registered, which selects the
                // branch below.
                processMap_.TryGetValue(msg.Name, out fn);
                if (fn == null) {
                    // The unread args struct is skipped and the message closed so the input stays
                    // aligned for the next request. For example, a request named "Foo" with seqid
                    // 7 gets an Exception message named "Foo", seqid 7, with text "Invalid method
                    // name: 'Foo'".
                    TProtocolUtil.Skip(iprot, TType.Struct);
                    iprot.ReadMessageEnd();
                    TApplicationException x = new TApplicationException (TApplicationException.ExceptionType.UnknownMethod, "Invalid method name: '" + msg.Name + "'");
                    oprot.WriteMessageBegin(new TMessage(msg.Name, TMessageType.Exception, msg.SeqID));
                    x.Write(oprot);
                    oprot.WriteMessageEnd();
                    oprot.Transport.Flush();
                    return true;
                }
                // The handler owns the rest of the exchange: it reads the args, ends the input
                // message and writes and flushes the reply.
                fn(msg.SeqID, iprot, oprot);
            }
            catch (System.IO.IOException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Args are read and the input message is closed before the handler runs, and outside the
        /// try, so a decoding error goes up to Process instead of becoming an Exception reply.
        /// </summary>
        public void ConfigureLicensing_Process(int seqid, TProtocol iprot, TProtocol oprot)
        {
            ConfigureLicensing_args args = new ConfigureLicensing_args();
            args.Read(iprot);
            iprot.ReadMessageEnd();
            ConfigureLicensing_result result = new ConfigureLicensing_result();
            try
            {
                // A null LicensingInfo reaches the handler when the client omitted field 1.
                iface_.ConfigureLicensing(args.LicensingInfo);
                // The reply header is written only after the handler returns, so a handler
                // exception produces an Exception message alone, never a partial Reply.
                oprot.WriteMessageBegin(new TMessage("ConfigureLicensing", TMessageType.Reply, seqid)); 
                result.Write(oprot);
            }
            catch (Exception ex)
            {
                // Any handler exception becomes an InternalError carrying only its message text;
                // the exception type is not sent.
                TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError, ex.Message);
                oprot.WriteMessageBegin(new TMessage("ConfigureLicensing", TMessageType.Exception, seqid));
                x.Write(oprot);
            }
            // Both the success and the exception path end and flush the message here, so the
            // client's blocking read can complete.
            oprot.WriteMessageEnd();
            oprot.Transport.Flush();
        }

        /// <summary>
        /// Same sequence as ConfigureLicensing_Process, forwarding the decoded start options to the
        /// handler.
        /// </summary>
        public void StartOperation_Process(int seqid, TProtocol iprot, TProtocol oprot)
        {
            StartOperation_args args = new StartOperation_args();
            args.Read(iprot);
            iprot.ReadMessageEnd();
            StartOperation_result result = new StartOperation_result();
            try
            {
                iface_.StartOperation(args.Options);
                oprot.WriteMessageBegin(new TMessage("StartOperation", TMessageType.Reply, seqid)); 
                result.Write(oprot);
            }
            catch (Exception ex)
            {
                TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError, ex.Message);
                oprot.WriteMessageBegin(new TMessage("StartOperation", TMessageType.Exception, seqid));
                x.Write(oprot);
            }
            oprot.WriteMessageEnd();
            oprot.Transport.Flush();
        }

        /// <summary>
        /// Same sequence, forwarding the decoded flags; Flags is null if field 1 was absent.
        /// </summary>
        public void ConfigureOperationFlags_Process(int seqid, TProtocol iprot, TProtocol oprot)
        {
            ConfigureOperationFlags_args args = new ConfigureOperationFlags_args();
            args.Read(iprot);
            iprot.ReadMessageEnd();
            ConfigureOperationFlags_result result = new ConfigureOperationFlags_result();
            try
            {
                iface_.ConfigureOperationFlags(args.Flags);
                oprot.WriteMessageBegin(new TMessage("ConfigureOperationFlags", TMessageType.Reply, seqid)); 
                result.Write(oprot);
            }
            catch (Exception ex)
            {
                TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError, ex.Message);
                oprot.WriteMessageBegin(new TMessage("ConfigureOperationFlags", TMessageType.Exception, seqid));
                x.Write(oprot);
            }
            oprot.WriteMessageEnd();
            oprot.Transport.Flush();
        }

        /// <summary>
        /// Same sequence, except the handler's return value is stored in the result before it is
        /// written.
        /// </summary>
        public void GetLoadingStatus_Process(int seqid, TProtocol iprot, TProtocol oprot)
        {
            GetLoadingStatus_args args = new GetLoadingStatus_args();
            args.Read(iprot);
            iprot.ReadMessageEnd();
            GetLoadingStatus_result result = new GetLoadingStatus_result();
            try
            {
                // Success is assigned before the reply header, so a handler failure leaves nothing
                // half-written for this call.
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

        /// <summary>
        /// Same sequence; the reply is sent only after the handler's ShutDown has returned.
        /// </summary>
        public void ShutDown_Process(int seqid, TProtocol iprot, TProtocol oprot)
        {
            ShutDown_args args = new ShutDown_args();
            args.Read(iprot);
            iprot.ReadMessageEnd();
            ShutDown_result result = new ShutDown_result();
            try
            {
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
    }

    [Serializable]
    public partial class ConfigureLicensing_args : TBase
    {
        /// <summary>
        /// Sent as field id 1 with struct type; a null value is simply left out of the encoding.
        /// </summary>
        public CategorizationLicesingInfo LicensingInfo { get; set; }

        public ConfigureLicensing_args()
        {
        }

        /// <summary>
        /// Reads fields until the Stop marker. Field 1 with struct type is decoded into a new
        /// instance. A type mismatch or an unknown id is skipped, so extra fields from the peer do
        /// not break decoding. If field 1 never appears, LicensingInfo keeps its current value,
        /// which is null on a fresh instance.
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
                    case 1:
                        if (field.Type == TType.Struct) {
                            LicensingInfo = new CategorizationLicesingInfo();
                            LicensingInfo.Read(iprot);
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
        /// Writes field 1 only when LicensingInfo is non-null, then the field stop that Read uses
        /// to end its loop.
        /// </summary>
        public void Write(TProtocol oprot) {
            TStruct struc = new TStruct("ConfigureLicensing_args");
            oprot.WriteStructBegin(struc);
            TField field = new TField();
            if (LicensingInfo != null) {
                field.Name = "licensingInfo";
                field.Type = TType.Struct;
                field.ID = 1;
                oprot.WriteFieldBegin(field);
                LicensingInfo.Write(oprot);
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }

        /// <summary>
        /// A null LicensingInfo appends nothing, giving "ConfigureLicensing_args(LicensingInfo: )".
        /// </summary>
        public override string ToString() {
            StringBuilder builder = new StringBuilder("ConfigureLicensing_args(");
            builder.Append("LicensingInfo: ");
            builder.Append(LicensingInfo);
            builder.Append(")");
            return builder.ToString();
        }

    }

    [Serializable]
    public partial class ConfigureLicensing_result : TBase
    {
        public ConfigureLicensing_result()
        {
        }

        /// <summary>
        /// The result has no fields of its own, so every field received is skipped and only the
        /// struct framing is consumed.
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
        /// Writes an empty struct: framing plus a field stop.
        /// </summary>
        public void Write(TProtocol oprot) {
            TStruct struc = new TStruct("ConfigureLicensing_result");
            oprot.WriteStructBegin(struc);
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }

        public override string ToString() {
            StringBuilder builder = new StringBuilder("ConfigureLicensing_result(");
            builder.Append(")");
            return builder.ToString();
        }

    }

    [Serializable]
    public partial class StartOperation_args : TBase
    {
        /// <summary>
        /// Sent as field id 1 with struct type, and omitted when null.
        /// </summary>
        public CategorizationStartOptions Options { get; set; }

        public StartOperation_args()
        {
        }

        /// <summary>
        /// Same decoding rules as ConfigureLicensing_args.Read: field 1 as a struct becomes
        /// Options, and anything else is skipped.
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
                    case 1:
                        if (field.Type == TType.Struct) {
                            Options = new CategorizationStartOptions();
                            Options.Read(iprot);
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
        /// Options is written only when non-null, followed by the field stop.
        /// </summary>
        public void Write(TProtocol oprot) {
            TStruct struc = new TStruct("StartOperation_args");
            oprot.WriteStructBegin(struc);
            TField field = new TField();
            if (Options != null) {
                field.Name = "options";
                field.Type = TType.Struct;
                field.ID = 1;
                oprot.WriteFieldBegin(field);
                Options.Write(oprot);
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }

        /// <summary>
        /// Null Options prints as an empty value after the label.
        /// </summary>
        public override string ToString() {
            StringBuilder builder = new StringBuilder("StartOperation_args(");
            builder.Append("Options: ");
            builder.Append(Options);
            builder.Append(")");
            return builder.ToString();
        }

    }

    [Serializable]
    public partial class StartOperation_result : TBase
    {
        public StartOperation_result()
        {
        }

        /// <summary>
        /// Skips every field, since this result carries none.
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
        /// Empty struct: framing and a field stop only.
        /// </summary>
        public void Write(TProtocol oprot) {
            TStruct struc = new TStruct("StartOperation_result");
            oprot.WriteStructBegin(struc);
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }

        public override string ToString() {
            StringBuilder builder = new StringBuilder("StartOperation_result(");
            builder.Append(")");
            return builder.ToString();
        }

    }

    [Serializable]
    public partial class ConfigureOperationFlags_args : TBase
    {
        /// <summary>
        /// Sent as field id 1 with struct type, and omitted when null.
        /// </summary>
        public CategorizationOperationFlags Flags { get; set; }

        public ConfigureOperationFlags_args()
        {
        }

        /// <summary>
        /// Field 1 as a struct becomes Flags; wrong types and unknown ids are skipped until Stop.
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
                    case 1:
                        if (field.Type == TType.Struct) {
                            Flags = new CategorizationOperationFlags();
                            Flags.Read(iprot);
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
        /// Flags is written only when non-null, then the field stop.
        /// </summary>
        public void Write(TProtocol oprot) {
            TStruct struc = new TStruct("ConfigureOperationFlags_args");
            oprot.WriteStructBegin(struc);
            TField field = new TField();
            if (Flags != null) {
                field.Name = "flags";
                field.Type = TType.Struct;
                field.ID = 1;
                oprot.WriteFieldBegin(field);
                Flags.Write(oprot);
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }

        /// <summary>
        /// Null Flags prints as an empty value after the label.
        /// </summary>
        public override string ToString() {
            StringBuilder builder = new StringBuilder("ConfigureOperationFlags_args(");
            builder.Append("Flags: ");
            builder.Append(Flags);
            builder.Append(")");
            return builder.ToString();
        }

    }

    [Serializable]
    public partial class ConfigureOperationFlags_result : TBase
    {
        public ConfigureOperationFlags_result()
        {
        }

        /// <summary>
        /// Skips all fields until Stop, because the result is empty.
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
        /// Empty struct: framing and a field stop only.
        /// </summary>
        public void Write(TProtocol oprot) {
            TStruct struc = new TStruct("ConfigureOperationFlags_result");
            oprot.WriteStructBegin(struc);
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }

        public override string ToString() {
            StringBuilder builder = new StringBuilder("ConfigureOperationFlags_result(");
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
        /// The request carries no parameters, so any fields present are skipped.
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
        /// Writes only the struct framing and a field stop.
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
        /// Carried on the wire as an I32 in field id 0, the id the result of a returning call uses
        /// for its value.
        /// </summary>
        public CategorizationLoadingReporting Success { get; set; }

        public GetLoadingStatus_result()
        {
        }

        /// <summary>
        /// Only field 0 with I32 type is taken; any other field or type is skipped, leaving Success
        /// at its prior value.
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
                    case 0:
                        if (field.Type == TType.I32) {
                            // The cast from int to an enum does not validate, so an integer with
                            // no named member is kept as is without error.
                            Success = (CategorizationLoadingReporting)iprot.ReadI32();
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
        /// Field 0 is always written, since an enum cannot be null; a default Success is sent as 0.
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

        /// <summary>
        /// Prints the enum's name, or its number when the value has no named member.
        /// </summary>
        public override string ToString() {
            StringBuilder builder = new StringBuilder("GetLoadingStatus_result(");
            builder.Append("Success: ");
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
        /// The request has no parameters; all incoming fields are skipped until Stop.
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
        /// Writes an empty struct, so the request body is only framing and a field stop.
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
        /// Skips every field, since a successful shutdown reply carries no data.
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
        /// Empty struct: framing and a field stop only.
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
}

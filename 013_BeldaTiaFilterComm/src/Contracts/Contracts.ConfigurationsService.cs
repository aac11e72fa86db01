/*
 * Defines a configuration RPC service over Thrift. Iface lists the operations; Client turns each
 * call into a request message and blocks for its reply; Processor reads requests, dispatches them
 * by method name to an Iface implementation and writes the reply. Each operation has a nested
 * _args and _result struct pair that carries its parameters and return value across the protocol.
 * A client call runs send_X, which writes a Call message with its _args and flushes, and then
 * recv_X, which reads the Reply or Exception message and its _result; X_Process mirrors this on
 * the server. Both sides must agree on the method names and field IDs used here.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace Contracts
{
  public partial class ConfigurationsService {
    /// <summary>
    /// The operations that Processor forwards to and Client performs remotely. A server supplies
    /// its own implementation, and a void method still produces an empty reply so that the caller
    /// learns it finished.
    /// </summary>
    public interface Iface {
      void SetRules(List<Rule> rules, long rulesStamp);
      void SetRoutingRules(List<RoutingRule> rules);
      long GetRulesStamp();
      void ReloadUserPages();
      void EnableGaldeRel(bool enable);
      void EnableAntiPhishing(bool enable);
      void LoadEngine(ScanningEngineType engineType, string path);
      bool IsEngineLoadComplete(ScanningEngineType engineType);
      void SetAVEngineChannelName(AVEngineType engine, string channelName);
      void ToggleMimeSniffing(bool enable);
      void ToggleAnonymization(bool enable);
      void SetMimeTypes(List<MimeType> mimeTypes);
      LicenseInformation SetLicense(LicenseType licenseType, string key);
      LicenseInformation GetLicenseInformation();
      void SetApplicationsList(List<ApplicationDescription> applications);
      CategoryData GetCategory(string url);
      void SetHttpsWarningPageSettings(bool isEnabled, int resendIntervalMinutes);
      void SetBrowsersUserAgents(List<string> userAgents);
      void ToggleBrowsersDownloadWindow(bool enable);
    }

    /// <summary>
    /// Synchronous client. Each Iface method writes one request and then reads one reply before
    /// returning, over a single input and output protocol pair. recv_X does not compare the reply's
    /// name or sequence id with the request, so replies pair with calls purely by order. There is
    /// no locking here, so sends and receives on one Client must alternate strictly.
    /// </summary>
    public class Client : IDisposable, Iface {
      /// <summary>
      /// Uses the same protocol object for both directions.
      /// </summary>
      public Client(TProtocol prot) : this(prot, prot)
      {
      }

      public Client(TProtocol iprot, TProtocol oprot)
      {
        iprot_ = iprot;
        oprot_ = oprot;
      }

      /// <summary>
      /// The output protocol carries requests and the input protocol carries replies. Both are
      /// exposed through the properties below and released by Dispose.
      /// </summary>
      protected TProtocol iprot_;
      protected TProtocol oprot_;
      /// <summary>
      /// Sequence id stamped into each outgoing Call message. The recv methods do not read it back.
      /// </summary>
      protected int seqid_;

      public TProtocol InputProtocol
      {
        get { return iprot_; }
      }
      public TProtocol OutputProtocol
      {
        get { return oprot_; }
      }

      #region " IDisposable Support "
      /// <summary>
      /// Guards Dispose(bool) so that the protocols are released at most once. It is set even when
      /// called with disposing false.
      /// </summary>
      private bool _IsDisposed;

      public void Dispose()
      {
        Dispose(true);
      }

      /// <summary>
      /// Disposes the protocols only on the explicit path, where disposing is true, by casting each
      /// one to IDisposable. Later calls find _IsDisposed set and do nothing.
      /// </summary>
      protected virtual void Dispose(bool disposing)
      {
        if (!_IsDisposed)
        {
          if (disposing)
          {
            if (iprot_ != null)
            {
              ((IDisposable)iprot_).Dispose();
            }
            if (oprot_ != null)
            {
              ((IDisposable)oprot_).Dispose();
            }
          }
        }
        _IsDisposed = true;
      }
      #endregion

      /// <summary>
      /// Sends the full rule list with its stamp and blocks until the server acknowledges. A
      /// handler failure on the server arrives here as a thrown TApplicationException.
      /// </summary>
      public void SetRules(List<Rule> rules, long rulesStamp)
      {
        send_SetRules(rules, rulesStamp);
        recv_SetRules();
      }

      /// <summary>
      /// The method name written into the message header is the key the Processor looks up. The
      /// args struct follows, and Flush pushes buffered bytes so the server can start reading
      /// before this side waits on the reply.
      /// </summary>
      public void send_SetRules(List<Rule> rules, long rulesStamp)
      {
        oprot_.WriteMessageBegin(new TMessage("SetRules", TMessageType.Call, seqid_));
        SetRules_args args = new SetRules_args();
        args.Rules = rules;
        args.RulesStamp = rulesStamp;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Reads one message. An Exception message is decoded into TApplicationException and rethrown
      /// after its end marker is consumed, leaving the input positioned for the next call. A Reply
      /// is read into an empty result struct only to consume its body.
      /// </summary>
      public void recv_SetRules()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        SetRules_result result = new SetRules_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        return;
      }

      /// <summary>
      /// Sends the routing rule list and waits for the empty reply. A null list is sent as args
      /// with no field 1.
      /// </summary>
      public void SetRoutingRules(List<RoutingRule> rules)
      {
        send_SetRoutingRules(rules);
        recv_SetRoutingRules();
      }

      /// <summary>
      /// Same framing as send_SetRules, with a single list field.
      /// </summary>
      public void send_SetRoutingRules(List<RoutingRule> rules)
      {
        oprot_.WriteMessageBegin(new TMessage("SetRoutingRules", TMessageType.Call, seqid_));
        SetRoutingRules_args args = new SetRoutingRules_args();
        args.Rules = rules;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      public void recv_SetRoutingRules()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        SetRoutingRules_result result = new SetRoutingRules_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        return;
      }

      /// <summary>
      /// Returns the long that the server's handler produced, taken from field 0 of the reply.
      /// </summary>
      public long GetRulesStamp()
      {
        send_GetRulesStamp();
        return recv_GetRulesStamp();
      }

      /// <summary>
      /// The args struct is empty, so the request body is just a struct with a stop marker.
      /// </summary>
      public void send_GetRulesStamp()
      {
        oprot_.WriteMessageBegin(new TMessage("GetRulesStamp", TMessageType.Call, seqid_));
        GetRulesStamp_args args = new GetRulesStamp_args();
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// A Reply without an I64 field 0 raises MissingResult rather than returning 0. The server
      /// flags Success whenever its handler returns, even with 0, so a genuine stamp of 0 still
      /// arrives as a field.
      /// </summary>
      public long recv_GetRulesStamp()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        GetRulesStamp_result result = new GetRulesStamp_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          return result.Success;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "GetRulesStamp failed: unknown result");
      }

      /// <summary>
      /// Takes no arguments and expects an empty reply; returning without an exception means the
      /// server's handler completed.
      /// </summary>
      public void ReloadUserPages()
      {
        send_ReloadUserPages();
        recv_ReloadUserPages();
      }

      public void send_ReloadUserPages()
      {
        oprot_.WriteMessageBegin(new TMessage("ReloadUserPages", TMessageType.Call, seqid_));
        ReloadUserPages_args args = new ReloadUserPages_args();
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      public void recv_ReloadUserPages()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        ReloadUserPages_result result = new ReloadUserPages_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        return;
      }

      /// <summary>
      /// Passes the flag as bool field 1 of its args; the reply carries no payload.
      /// </summary>
      public void EnableGaldeRel(bool enable)
      {
        send_EnableGaldeRel(enable);
        recv_EnableGaldeRel();
      }

      public void send_EnableGaldeRel(bool enable)
      {
        oprot_.WriteMessageBegin(new TMessage("EnableGaldeRel", TMessageType.Call, seqid_));
        EnableGaldeRel_args args = new EnableGaldeRel_args();
        args.Enable = enable;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      public void recv_EnableGaldeRel()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        EnableGaldeRel_result result = new EnableGaldeRel_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        return;
      }

      /// <summary>
      /// Same shape as EnableGaldeRel: one bool argument and an empty reply.
      /// </summary>
      public void EnableAntiPhishing(bool enable)
      {
        send_EnableAntiPhishing(enable);
        recv_EnableAntiPhishing();
      }

      public void send_EnableAntiPhishing(bool enable)
      {
        oprot_.WriteMessageBegin(new TMessage("EnableAntiPhishing", TMessageType.Call, seqid_));
        EnableAntiPhishing_args args = new EnableAntiPhishing_args();
        args.Enable = enable;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      public void recv_EnableAntiPhishing()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        EnableAntiPhishing_result result = new EnableAntiPhishing_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        return;
      }

      /// <summary>
      /// Passes the engine type as its I32 number, together with the path string. If path is null,
      /// the args struct omits field 2, and the server's handler receives null for it.
      /// </summary>
      public void LoadEngine(ScanningEngineType engineType, string path)
      {
        send_LoadEngine(engineType, path);
        recv_LoadEngine();
      }

      public void send_LoadEngine(ScanningEngineType engineType, string path)
      {
        oprot_.WriteMessageBegin(new TMessage("LoadEngine", TMessageType.Call, seqid_));
        LoadEngine_args args = new LoadEngine_args();
        args.EngineType = engineType;
        args.Path = path;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      public void recv_LoadEngine()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        LoadEngine_result result = new LoadEngine_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        return;
      }

      /// <summary>
      /// Returns the server's bool. A false answer is still transmitted as field 0, so only a reply
      /// missing that field raises MissingResult.
      /// </summary>
      public bool IsEngineLoadComplete(ScanningEngineType engineType)
      {
        send_IsEngineLoadComplete(engineType);
        return recv_IsEngineLoadComplete();
      }

      public void send_IsEngineLoadComplete(ScanningEngineType engineType)
      {
        oprot_.WriteMessageBegin(new TMessage("IsEngineLoadComplete", TMessageType.Call, seqid_));
        IsEngineLoadComplete_args args = new IsEngineLoadComplete_args();
        args.EngineType = engineType;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// The same exception-or-reply branch as the other recv methods, followed by the presence
      /// check on Success.
      /// </summary>
      public bool recv_IsEngineLoadComplete()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        IsEngineLoadComplete_result result = new IsEngineLoadComplete_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          return result.Success;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "IsEngineLoadComplete failed: unknown result");
      }

      /// <summary>
      /// A null channelName omits field 2 on the wire. The server's args then keep their default,
      /// so its handler also receives null.
      /// </summary>
      public void SetAVEngineChannelName(AVEngineType engine, string channelName)
      {
        send_SetAVEngineChannelName(engine, channelName);
        recv_SetAVEngineChannelName();
      }

      /// <summary>
      /// The engine enum travels as its number, written by SetAVEngineChannelName_args.
      /// </summary>
      public void send_SetAVEngineChannelName(AVEngineType engine, string channelName)
      {
        oprot_.WriteMessageBegin(new TMessage("SetAVEngineChannelName", TMessageType.Call, seqid_));
        SetAVEngineChannelName_args args = new SetAVEngineChannelName_args();
        args.Engine = engine;
        args.ChannelName = channelName;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      public void recv_SetAVEngineChannelName()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        SetAVEngineChannelName_result result = new SetAVEngineChannelName_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        return;
      }

      /// <summary>
      /// Sends the flag and waits for the empty acknowledgement.
      /// </summary>
      public void ToggleMimeSniffing(bool enable)
      {
        send_ToggleMimeSniffing(enable);
        recv_ToggleMimeSniffing();
      }

      public void send_ToggleMimeSniffing(bool enable)
      {
        oprot_.WriteMessageBegin(new TMessage("ToggleMimeSniffing", TMessageType.Call, seqid_));
        ToggleMimeSniffing_args args = new ToggleMimeSniffing_args();
        args.Enable = enable;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      public void recv_ToggleMimeSniffing()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        ToggleMimeSniffing_result result = new ToggleMimeSniffing_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        return;
      }

      /// <summary>
      /// Sends the flag and blocks until the server replies. An Exception reply surfaces as
      /// TApplicationException carrying the server's message.
      /// </summary>
      public void ToggleAnonymization(bool enable)
      {
        send_ToggleAnonymization(enable);
        recv_ToggleAnonymization();
      }

      public void send_ToggleAnonymization(bool enable)
      {
        oprot_.WriteMessageBegin(new TMessage("ToggleAnonymization", TMessageType.Call, seqid_));
        ToggleAnonymization_args args = new ToggleAnonymization_args();
        args.Enable = enable;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      public void recv_ToggleAnonymization()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        ToggleAnonymization_result result = new ToggleAnonymization_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        return;
      }

      /// <summary>
      /// Each MimeType element writes itself as a nested struct. A null list sends args without
      /// field 1, and the handler receives null.
      /// </summary>
      public void SetMimeTypes(List<MimeType> mimeTypes)
      {
        send_SetMimeTypes(mimeTypes);
        recv_SetMimeTypes();
      }

      public void send_SetMimeTypes(List<MimeType> mimeTypes)
      {
        oprot_.WriteMessageBegin(new TMessage("SetMimeTypes", TMessageType.Call, seqid_));
        SetMimeTypes_args args = new SetMimeTypes_args();
        args.MimeTypes = mimeTypes;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      public void recv_SetMimeTypes()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        SetMimeTypes_result result = new SetMimeTypes_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        return;
      }

      /// <summary>
      /// Sends the license type number and the key, and returns the LicenseInformation that the
      /// server's handler produced.
      /// </summary>
      public LicenseInformation SetLicense(LicenseType licenseType, string key)
      {
        send_SetLicense(licenseType, key);
        return recv_SetLicense();
      }

      public void send_SetLicense(LicenseType licenseType, string key)
      {
        oprot_.WriteMessageBegin(new TMessage("SetLicense", TMessageType.Call, seqid_));
        SetLicense_args args = new SetLicense_args();
        args.LicenseType = licenseType;
        args.Key = key;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// If the server's handler returned null, Success is flagged but the result's Write skips the
      /// null struct. This method then sees no field 0 and throws MissingResult.
      /// </summary>
      public LicenseInformation recv_SetLicense()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        SetLicense_result result = new SetLicense_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          return result.Success;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "SetLicense failed: unknown result");
      }

      /// <summary>
      /// Asks for license information with empty args and returns the struct from field 0 of the
      /// reply.
      /// </summary>
      public LicenseInformation GetLicenseInformation()
      {
        send_GetLicenseInformation();
        return recv_GetLicenseInformation();
      }

      public void send_GetLicenseInformation()
      {
        oprot_.WriteMessageBegin(new TMessage("GetLicenseInformation", TMessageType.Call, seqid_));
        GetLicenseInformation_args args = new GetLicenseInformation_args();
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Same presence rule as recv_SetLicense: the reply must contain a struct-typed field 0, or
      /// MissingResult is thrown.
      /// </summary>
      public LicenseInformation recv_GetLicenseInformation()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        GetLicenseInformation_result result = new GetLicenseInformation_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          return result.Success;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "GetLicenseInformation failed: unknown result");
      }

      /// <summary>
      /// Each ApplicationDescription must carry a non-null GUID, since its Write sends GUID
      /// unconditionally. On the server, an element arriving without GUID makes its Read throw,
      /// which abandons the whole args read.
      /// </summary>
      public void SetApplicationsList(List<ApplicationDescription> applications)
      {
        send_SetApplicationsList(applications);
        recv_SetApplicationsList();
      }

      public void send_SetApplicationsList(List<ApplicationDescription> applications)
      {
        oprot_.WriteMessageBegin(new TMessage("SetApplicationsList", TMessageType.Call, seqid_));
        SetApplicationsList_args args = new SetApplicationsList_args();
        args.Applications = applications;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      public void recv_SetApplicationsList()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        SetApplicationsList_result result = new SetApplicationsList_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        return;
      }

      /// <summary>
      /// Requests the category data for a URL string. The returned CategoryData may have Names null
      /// or ReputationIndex unflagged when the server left them out.
      /// </summary>
      public CategoryData GetCategory(string url)
      {
        send_GetCategory(url);
        return recv_GetCategory();
      }

      public void send_GetCategory(string url)
      {
        oprot_.WriteMessageBegin(new TMessage("GetCategory", TMessageType.Call, seqid_));
        GetCategory_args args = new GetCategory_args();
        args.Url = url;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// A struct-typed field 0 is decoded by CategoryData.Read; any other shape of reply ends in
      /// MissingResult.
      /// </summary>
      public CategoryData recv_GetCategory()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        GetCategory_result result = new GetCategory_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          return result.Success;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "GetCategory failed: unknown result");
      }

      /// <summary>
      /// Sends the values as fields 1 (bool) and 2 (I32). The minutes value is passed through
      /// without any range check here.
      /// </summary>
      public void SetHttpsWarningPageSettings(bool isEnabled, int resendIntervalMinutes)
      {
        send_SetHttpsWarningPageSettings(isEnabled, resendIntervalMinutes);
        recv_SetHttpsWarningPageSettings();
      }

      public void send_SetHttpsWarningPageSettings(bool isEnabled, int resendIntervalMinutes)
      {
        oprot_.WriteMessageBegin(new TMessage("SetHttpsWarningPageSettings", TMessageType.Call, seqid_));
        SetHttpsWarningPageSettings_args args = new SetHttpsWarningPageSettings_args();
        args.IsEnabled = isEnabled;
        args.ResendIntervalMinutes = resendIntervalMinutes;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      public void recv_SetHttpsWarningPageSettings()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        SetHttpsWarningPageSettings_result result = new SetHttpsWarningPageSettings_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        return;
      }

      /// <summary>
      /// The user-agent strings go out as a string list in list order. An empty list is sent with a
      /// zero count, which differs from a null list that omits the field.
      /// </summary>
      public void SetBrowsersUserAgents(List<string> userAgents)
      {
        send_SetBrowsersUserAgents(userAgents);
        recv_SetBrowsersUserAgents();
      }

      public void send_SetBrowsersUserAgents(List<string> userAgents)
      {
        oprot_.WriteMessageBegin(new TMessage("SetBrowsersUserAgents", TMessageType.Call, seqid_));
        SetBrowsersUserAgents_args args = new SetBrowsersUserAgents_args();
        args.UserAgents = userAgents;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      public void recv_SetBrowsersUserAgents()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        SetBrowsersUserAgents_result result = new SetBrowsersUserAgents_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        return;
      }

      /// <summary>
      /// Sends the flag and waits for the empty acknowledgement.
      /// </summary>
      public void ToggleBrowsersDownloadWindow(bool enable)
      {
        send_ToggleBrowsersDownloadWindow(enable);
        recv_ToggleBrowsersDownloadWindow();
      }

      public void send_ToggleBrowsersDownloadWindow(bool enable)
      {
        oprot_.WriteMessageBegin(new TMessage("ToggleBrowsersDownloadWindow", TMessageType.Call, seqid_));
        ToggleBrowsersDownloadWindow_args args = new ToggleBrowsersDownloadWindow_args();
        args.Enable = enable;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      public void recv_ToggleBrowsersDownloadWindow()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        ToggleBrowsersDownloadWindow_result result = new ToggleBrowsersDownloadWindow_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        return;
      }

    }
    /// <summary>
    /// Server-side dispatcher. It owns a name-to-handler map built in the constructor and serves
    /// one request per Process call against the Iface passed in.
    /// </summary>
    public class Processor : TProcessor {
      public Processor(Iface iface)
      {
        iface_ = iface;
        // Registers each Iface operation under the exact name that the Client writes into
        // TMessage. A name absent from this map is answered with UnknownMethod.
        processMap_["SetRules"] = SetRules_Process;
        processMap_["SetRoutingRules"] = SetRoutingRules_Process;
        processMap_["GetRulesStamp"] = GetRulesStamp_Process;
        processMap_["ReloadUserPages"] = ReloadUserPages_Process;
        processMap_["EnableGaldeRel"] = EnableGaldeRel_Process;
        processMap_["EnableAntiPhishing"] = EnableAntiPhishing_Process;
        processMap_["LoadEngine"] = LoadEngine_Process;
        processMap_["IsEngineLoadComplete"] = IsEngineLoadComplete_Process;
        processMap_["SetAVEngineChannelName"] = SetAVEngineChannelName_Process;
        processMap_["ToggleMimeSniffing"] = ToggleMimeSniffing_Process;
        processMap_["ToggleAnonymization"] = ToggleAnonymization_Process;
        processMap_["SetMimeTypes"] = SetMimeTypes_Process;
        processMap_["SetLicense"] = SetLicense_Process;
        processMap_["GetLicenseInformation"] = GetLicenseInformation_Process;
        processMap_["SetApplicationsList"] = SetApplicationsList_Process;
        processMap_["GetCategory"] = GetCategory_Process;
        processMap_["SetHttpsWarningPageSettings"] = SetHttpsWarningPageSettings_Process;
        processMap_["SetBrowsersUserAgents"] = SetBrowsersUserAgents_Process;
        processMap_["ToggleBrowsersDownloadWindow"] = ToggleBrowsersDownloadWindow_Process;
      }

      /// <summary>
      /// Shape of a per-method handler. The seqid from the request is passed along so the reply can
      /// echo it.
      /// </summary>
      protected delegate void ProcessFunction(int seqid, TProtocol iprot, TProtocol oprot);
      private Iface iface_;
      /// <summary>
      /// Filled once in the constructor and afterwards only read by Process.
      /// </summary>
      protected Dictionary<string, ProcessFunction> processMap_ = new Dictionary<string, ProcessFunction>();

      /// <summary>
      /// Handles exactly one message. It returns false only when an IOException escapes, which a
      /// server loop can treat as a closed connection. Unknown names and handler failures are
      /// answered and still return true. Exceptions of other types raised while reading are not
      /// caught here.
      /// </summary>
      public bool Process(TProtocol iprot, TProtocol oprot)
      {
        try
        {
          TMessage msg = iprot.ReadMessageBegin();
          ProcessFunction fn;
          // TryGetValue leaves fn null when the name is unknown, which routes to the error branch
          // below.
          processMap_.TryGetValue(msg.Name, out fn);
          if (fn == null) {
            // The unread arguments are skipped as one struct, keeping the input aligned on message
            // boundaries before the error reply is written.
            TProtocolUtil.Skip(iprot, TType.Struct);
            iprot.ReadMessageEnd();
            TApplicationException x = new TApplicationException (TApplicationException.ExceptionType.UnknownMethod, "Invalid method name: '" + msg.Name + "'");
            // The error reply reuses the request's name and SeqID with message type Exception,
            // which the client's recv turns into a thrown TApplicationException.
            oprot.WriteMessageBegin(new TMessage(msg.Name, TMessageType.Exception, msg.SeqID));
            x.Write(oprot);
            oprot.WriteMessageEnd();
            oprot.Transport.Flush();
            return true;
          }
          // Hands the sequence id and both protocols to the handler, which reads the rest of the
          // request and writes the whole reply itself.
          fn(msg.SeqID, iprot, oprot);
        }
        catch (System.IO.IOException)
        {
          return false;
        }
        return true;
      }

      /// <summary>
      /// Pattern shared by the X_Process methods. The args are read and the request message closed
      /// before the handler runs, outside the try, so read failures propagate to Process. Handler
      /// exceptions are caught and reported as InternalError. WriteMessageEnd and Flush run on both
      /// paths.
      /// </summary>
      public void SetRules_Process(int seqid, TProtocol iprot, TProtocol oprot)
      {
        SetRules_args args = new SetRules_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        SetRules_result result = new SetRules_result();
        try
        {
          // RulesStamp is 0 if the request omitted field 2, and Rules is null if it omitted field
          // 1; the handler receives these defaults.
          iface_.SetRules(args.Rules, args.RulesStamp);
          // The reply header is written only after the handler returns. A throwing handler
          // therefore leaves nothing half-written, and the catch starts a fresh Exception message
          // instead.
          oprot.WriteMessageBegin(new TMessage("SetRules", TMessageType.Reply, seqid)); 
          result.Write(oprot);
        }
        catch (Exception ex)
        {
          // Only the message text crosses the wire; the exception's type and stack trace stay on
          // the server.
          TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError, ex.Message);
          oprot.WriteMessageBegin(new TMessage("SetRules", TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      public void SetRoutingRules_Process(int seqid, TProtocol iprot, TProtocol oprot)
      {
        SetRoutingRules_args args = new SetRoutingRules_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        SetRoutingRules_result result = new SetRoutingRules_result();
        try
        {
          // Rules may be null here when the client sent no field 1.
          iface_.SetRoutingRules(args.Rules);
          oprot.WriteMessageBegin(new TMessage("SetRoutingRules", TMessageType.Reply, seqid)); 
          result.Write(oprot);
        }
        catch (Exception ex)
        {
          TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError, ex.Message);
          oprot.WriteMessageBegin(new TMessage("SetRoutingRules", TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      public void GetRulesStamp_Process(int seqid, TProtocol iprot, TProtocol oprot)
      {
        GetRulesStamp_args args = new GetRulesStamp_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        GetRulesStamp_result result = new GetRulesStamp_result();
        try
        {
          // Assigning Success raises its flag, so even a stamp of 0 is written as field 0.
          result.Success = iface_.GetRulesStamp();
          oprot.WriteMessageBegin(new TMessage("GetRulesStamp", TMessageType.Reply, seqid)); 
          result.Write(oprot);
        }
        catch (Exception ex)
        {
          TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError, ex.Message);
          oprot.WriteMessageBegin(new TMessage("GetRulesStamp", TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      public void ReloadUserPages_Process(int seqid, TProtocol iprot, TProtocol oprot)
      {
        ReloadUserPages_args args = new ReloadUserPages_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        ReloadUserPages_result result = new ReloadUserPages_result();
        try
        {
          // No arguments to pass. A successful return produces an empty Reply body.
          iface_.ReloadUserPages();
          oprot.WriteMessageBegin(new TMessage("ReloadUserPages", TMessageType.Reply, seqid)); 
          result.Write(oprot);
        }
        catch (Exception ex)
        {
          TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError, ex.Message);
          oprot.WriteMessageBegin(new TMessage("ReloadUserPages", TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      public void EnableGaldeRel_Process(int seqid, TProtocol iprot, TProtocol oprot)
      {
        EnableGaldeRel_args args = new EnableGaldeRel_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        EnableGaldeRel_result result = new EnableGaldeRel_result();
        try
        {
          // Enable is false either when the client sent false or when field 1 was missing; the
          // handler cannot tell these apart from this call.
          iface_.EnableGaldeRel(args.Enable);
          oprot.WriteMessageBegin(new TMessage("EnableGaldeRel", TMessageType.Reply, seqid)); 
          result.Write(oprot);
        }
        catch (Exception ex)
        {
          TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError, ex.Message);
          oprot.WriteMessageBegin(new TMessage("EnableGaldeRel", TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      public void EnableAntiPhishing_Process(int seqid, TProtocol iprot, TProtocol oprot)
      {
        EnableAntiPhishing_args args = new EnableAntiPhishing_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        EnableAntiPhishing_result result = new EnableAntiPhishing_result();
        try
        {
          // Forwards the decoded flag; the reply carries no payload beyond the acknowledgement.
          iface_.EnableAntiPhishing(args.Enable);
          oprot.WriteMessageBegin(new TMessage("EnableAntiPhishing", TMessageType.Reply, seqid)); 
          result.Write(oprot);
        }
        catch (Exception ex)
        {
          TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError, ex.Message);
          oprot.WriteMessageBegin(new TMessage("EnableAntiPhishing", TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      public void LoadEngine_Process(int seqid, TProtocol iprot, TProtocol oprot)
      {
        LoadEngine_args args = new LoadEngine_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        LoadEngine_result result = new LoadEngine_result();
        try
        {
          // EngineType is the enum cast from the wire number, and Path is null when the client
          // sent no field 2.
          iface_.LoadEngine(args.EngineType, args.Path);
          oprot.WriteMessageBegin(new TMessage("LoadEngine", TMessageType.Reply, seqid)); 
          result.Write(oprot);
        }
        catch (Exception ex)
        {
          TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError, ex.Message);
          oprot.WriteMessageBegin(new TMessage("LoadEngine", TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      public void IsEngineLoadComplete_Process(int seqid, TProtocol iprot, TProtocol oprot)
      {
        IsEngineLoadComplete_args args = new IsEngineLoadComplete_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        IsEngineLoadComplete_result result = new IsEngineLoadComplete_result();
        try
        {
          // A false return is written just like true, because setting Success flags it.
          result.Success = iface_.IsEngineLoadComplete(args.EngineType);
          oprot.WriteMessageBegin(new TMessage("IsEngineLoadComplete", TMessageType.Reply, seqid)); 
          result.Write(oprot);
        }
        catch (Exception ex)
        {
          TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError, ex.Message);
          oprot.WriteMessageBegin(new TMessage("IsEngineLoadComplete", TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      public void SetAVEngineChannelName_Process(int seqid, TProtocol iprot, TProtocol oprot)
      {
        SetAVEngineChannelName_args args = new SetAVEngineChannelName_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        SetAVEngineChannelName_result result = new SetAVEngineChannelName_result();
        try
        {
          // Engine is the cast wire number and ChannelName may be null, as sent by the client.
          iface_.SetAVEngineChannelName(args.Engine, args.ChannelName);
          oprot.WriteMessageBegin(new TMessage("SetAVEngineChannelName", TMessageType.Reply, seqid)); 
          result.Write(oprot);
        }
        catch (Exception ex)
        {
          TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError, ex.Message);
          oprot.WriteMessageBegin(new TMessage("SetAVEngineChannelName", TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      public void ToggleMimeSniffing_Process(int seqid, TProtocol iprot, TProtocol oprot)
      {
        ToggleMimeSniffing_args args = new ToggleMimeSniffing_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        ToggleMimeSniffing_result result = new ToggleMimeSniffing_result();
        try
        {
          // Forwards the flag; an exception here becomes an InternalError reply rather than ending
          // the connection.
          iface_.ToggleMimeSniffing(args.Enable);
          oprot.WriteMessageBegin(new TMessage("ToggleMimeSniffing", TMessageType.Reply, seqid)); 
          result.Write(oprot);
        }
        catch (Exception ex)
        {
          TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError, ex.Message);
          oprot.WriteMessageBegin(new TMessage("ToggleMimeSniffing", TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      public void ToggleAnonymization_Process(int seqid, TProtocol iprot, TProtocol oprot)
      {
        ToggleAnonymization_args args = new ToggleAnonymization_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        ToggleAnonymization_result result = new ToggleAnonymization_result();
        try
        {
          // Forwards the flag decoded from field 1.
          iface_.ToggleAnonymization(args.Enable);
          oprot.WriteMessageBegin(new TMessage("ToggleAnonymization", TMessageType.Reply, seqid)); 
          result.Write(oprot);
        }
        catch (Exception ex)
        {
          TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError, ex.Message);
          oprot.WriteMessageBegin(new TMessage("ToggleAnonymization", TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      public void SetMimeTypes_Process(int seqid, TProtocol iprot, TProtocol oprot)
      {
        SetMimeTypes_args args = new SetMimeTypes_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        SetMimeTypes_result result = new SetMimeTypes_result();
        try
        {
          // MimeTypes holds the elements in the order they were sent, or is null if the client
          // omitted field 1.
          iface_.SetMimeTypes(args.MimeTypes);
          oprot.WriteMessageBegin(new TMessage("SetMimeTypes", TMessageType.Reply, seqid)); 
          result.Write(oprot);
        }
        catch (Exception ex)
        {
          TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError, ex.Message);
          oprot.WriteMessageBegin(new TMessage("SetMimeTypes", TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      public void SetLicense_Process(int seqid, TProtocol iprot, TProtocol oprot)
      {
        SetLicense_args args = new SetLicense_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        SetLicense_result result = new SetLicense_result();
        try
        {
          // A null LicenseInformation from the handler still flags Success, but the result's Write
          // drops the null struct, and the client reports MissingResult.
          result.Success = iface_.SetLicense(args.LicenseType, args.Key);
          oprot.WriteMessageBegin(new TMessage("SetLicense", TMessageType.Reply, seqid)); 
          result.Write(oprot);
        }
        catch (Exception ex)
        {
          TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError, ex.Message);
          oprot.WriteMessageBegin(new TMessage("SetLicense", TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      public void GetLicenseInformation_Process(int seqid, TProtocol iprot, TProtocol oprot)
      {
        GetLicenseInformation_args args = new GetLicenseInformation_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        GetLicenseInformation_result result = new GetLicenseInformation_result();
        try
        {
          // The handler's struct is written as field 0. A null return behaves as described for
          // SetLicense_Process.
          result.Success = iface_.GetLicenseInformation();
          oprot.WriteMessageBegin(new TMessage("GetLicenseInformation", TMessageType.Reply, seqid)); 
          result.Write(oprot);
        }
        catch (Exception ex)
        {
          TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError, ex.Message);
          oprot.WriteMessageBegin(new TMessage("GetLicenseInformation", TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      public void SetApplicationsList_Process(int seqid, TProtocol iprot, TProtocol oprot)
      {
        SetApplicationsList_args args = new SetApplicationsList_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        SetApplicationsList_result result = new SetApplicationsList_result();
        try
        {
          // Each element here has already passed ApplicationDescription's GUID check during
          // args.Read.
          iface_.SetApplicationsList(args.Applications);
          oprot.WriteMessageBegin(new TMessage("SetApplicationsList", TMessageType.Reply, seqid)); 
          result.Write(oprot);
        }
        catch (Exception ex)
        {
          TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError, ex.Message);
          oprot.WriteMessageBegin(new TMessage("SetApplicationsList", TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      public void GetCategory_Process(int seqid, TProtocol iprot, TProtocol oprot)
      {
        GetCategory_args args = new GetCategory_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        GetCategory_result result = new GetCategory_result();
        try
        {
          // Url is null if the client omitted field 1. The returned CategoryData is written as the
          // nested struct in field 0.
          result.Success = iface_.GetCategory(args.Url);
          oprot.WriteMessageBegin(new TMessage("GetCategory", TMessageType.Reply, seqid)); 
          result.Write(oprot);
        }
        catch (Exception ex)
        {
          TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError, ex.Message);
          oprot.WriteMessageBegin(new TMessage("GetCategory", TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      public void SetHttpsWarningPageSettings_Process(int seqid, TProtocol iprot, TProtocol oprot)
      {
        SetHttpsWarningPageSettings_args args = new SetHttpsWarningPageSettings_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        SetHttpsWarningPageSettings_result result = new SetHttpsWarningPageSettings_result();
        try
        {
          // ResendIntervalMinutes arrives as whatever 32-bit value the client sent, or 0 if it was
          // absent.
          iface_.SetHttpsWarningPageSettings(args.IsEnabled, args.ResendIntervalMinutes);
          oprot.WriteMessageBegin(new TMessage("SetHttpsWarningPageSettings", TMessageType.Reply, seqid)); 
          result.Write(oprot);
        }
        catch (Exception ex)
        {
          TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError, ex.Message);
          oprot.WriteMessageBegin(new TMessage("SetHttpsWarningPageSettings", TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      public void SetBrowsersUserAgents_Process(int seqid, TProtocol iprot, TProtocol oprot)
      {
        SetBrowsersUserAgents_args args = new SetBrowsersUserAgents_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        SetBrowsersUserAgents_result result = new SetBrowsersUserAgents_result();
        try
        {
          // UserAgents is null when field 1 was absent and empty when the client sent a
          // zero-length list.
          iface_.SetBrowsersUserAgents(args.UserAgents);
          oprot.WriteMessageBegin(new TMessage("SetBrowsersUserAgents", TMessageType.Reply, seqid)); 
          result.Write(oprot);
        }
        catch (Exception ex)
        {
          TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError, ex.Message);
          oprot.WriteMessageBegin(new TMessage("SetBrowsersUserAgents", TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      public void ToggleBrowsersDownloadWindow_Process(int seqid, TProtocol iprot, TProtocol oprot)
      {
        ToggleBrowsersDownloadWindow_args args = new ToggleBrowsersDownloadWindow_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        ToggleBrowsersDownloadWindow_result result = new ToggleBrowsersDownloadWindow_result();
        try
        {
          // Last registered operation; it follows the same read, call and reply order as the rest.
          iface_.ToggleBrowsersDownloadWindow(args.Enable);
          oprot.WriteMessageBegin(new TMessage("ToggleBrowsersDownloadWindow", TMessageType.Reply, seqid)); 
          result.Write(oprot);
        }
        catch (Exception ex)
        {
          TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError, ex.Message);
          oprot.WriteMessageBegin(new TMessage("ToggleBrowsersDownloadWindow", TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

    }


    [Serializable]
    public partial class SetRules_args : TBase
    {
      /// <summary>
      /// Request body for SetRules: Rules is a list of Rule structs (field 1) and RulesStamp an I64
      /// (field 2). Both are optional on the wire, so the handler can receive null or 0.
      /// </summary>
      private List<Rule> _rules;
      private long _rulesStamp;

      public List<Rule> Rules
      {
        get
        {
          return _rules;
        }
        set
        {
          __isset.rules = true;
          this._rules = value;
        }
      }

      public long RulesStamp
      {
        get
        {
          return _rulesStamp;
        }
        set
        {
          __isset.rulesStamp = true;
          this._rulesStamp = value;
        }
      }

      /// <summary>
      /// Set through the property setters, including while Read decodes, so Write re-emits exactly
      /// what was assigned or received.
      /// </summary>
      public Isset __isset;
      [Serializable]
      public struct Isset
      {
        public bool rules;
        public bool rulesStamp;
      }

      public SetRules_args()
      {
      }

      public void Read(TProtocol iprot)
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.List)
              {
                {
                  // Each element is a fresh Rule decoded by its own Read, which consumes its
                  // nested struct through its stop marker.
                  Rules = new List<Rule>();
                  TList _list0 = iprot.ReadListBegin();
                  for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                  {
                    Rule _elem2 = null;
                    _elem2 = new Rule();
                    _elem2.Read(iprot);
                    Rules.Add(_elem2);
                  }
                  iprot.ReadListEnd();
                }
              }
              else
              { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I64)
              {
                // Only an I64 field 2 is accepted; other types are skipped and leave RulesStamp
                // unflagged.
                RulesStamp = iprot.ReadI64();
              }
              else
              { 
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

      public void Write(TProtocol oprot) {
        TStruct struc = new TStruct("SetRules_args");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        // The null check and the flag together decide presence. Rules = null with the flag up
        // sends no field 1.
        if (Rules != null && __isset.rules)
        {
          field.Name = "rules";
          field.Type = TType.List;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          {
            // The header declares Struct elements and the count; each Rule then writes its full
            // struct.
            oprot.WriteListBegin(new TList(TType.Struct, Rules.Count));
            foreach (Rule _iter3 in Rules)
            {
              _iter3.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        // The stamp is sent whenever it was assigned, including a value of 0.
        if (__isset.rulesStamp)
        {
          field.Name = "rulesStamp";
          field.Type = TType.I64;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(RulesStamp);
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }

      public override string ToString() {
        StringBuilder __sb = new StringBuilder("SetRules_args(");
        __sb.Append("Rules: ");
        __sb.Append(Rules);
        __sb.Append(",RulesStamp: ");
        __sb.Append(RulesStamp);
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [Serializable]
    public partial class SetRules_result : TBase
    {
      /// <summary>
      /// Reply body for SetRules carries no fields. Read still skips by type whatever fields it
      /// finds until the stop marker.
      /// </summary>
      public SetRules_result()
      {
      }

      public void Read(TProtocol iprot)
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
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

      public void Write(TProtocol oprot) {
        TStruct struc = new TStruct("SetRules_result");
        oprot.WriteStructBegin(struc);
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }

      public override string ToString() {
        StringBuilder __sb = new StringBuilder("SetRules_result(");
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [Serializable]
    public partial class SetRoutingRules_args : TBase
    {
      /// <summary>
      /// Request body for SetRoutingRules: a single optional list of RoutingRule structs in field
      /// 1.
      /// </summary>
      private List<RoutingRule> _rules;

      public List<RoutingRule> Rules
      {
        get
        {
          return _rules;
        }
        set
        {
          __isset.rules = true;
          this._rules = value;
        }
      }

      public Isset __isset;
      [Serializable]
      public struct Isset
      {
        public bool rules;
      }

      public SetRoutingRules_args()
      {
      }

      public void Read(TProtocol iprot)
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.List)
              {
                {
                  // A repeated field 1 replaces the list, so only its last occurrence survives.
                  Rules = new List<RoutingRule>();
                  TList _list0 = iprot.ReadListBegin();
                  for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                  {
                    RoutingRule _elem2 = null;
                    _elem2 = new RoutingRule();
                    _elem2.Read(iprot);
                    Rules.Add(_elem2);
                  }
                  iprot.ReadListEnd();
                }
              }
              else
              { 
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

      public void Write(TProtocol oprot) {
        TStruct struc = new TStruct("SetRoutingRules_args");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        // With Rules null or never assigned, the struct holds only the stop marker.
        if (Rules != null && __isset.rules)
        {
          field.Name = "rules";
          field.Type = TType.List;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new TList(TType.Struct, Rules.Count));
            foreach (RoutingRule _iter3 in Rules)
            {
              _iter3.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }

      public override string ToString() {
        StringBuilder __sb = new StringBuilder("SetRoutingRules_args(");
        __sb.Append("Rules: ");
        __sb.Append(Rules);
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [Serializable]
    public partial class SetRoutingRules_result : TBase
    {
      /// <summary>
      /// The client reads this only to consume the reply body; its returning without error is the
      /// success signal.
      /// </summary>
      public SetRoutingRules_result()
      {
      }

      public void Read(TProtocol iprot)
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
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

      public void Write(TProtocol oprot) {
        TStruct struc = new TStruct("SetRoutingRules_result");
        oprot.WriteStructBegin(struc);
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }

      public override string ToString() {
        StringBuilder __sb = new StringBuilder("SetRoutingRules_result(");
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [Serializable]
    public partial class GetRulesStamp_args : TBase
    {
      /// <summary>
      /// Empty request body: Write emits just the stop marker, and Read drains any fields by type.
      /// </summary>
      public GetRulesStamp_args()
      {
      }

      public void Read(TProtocol iprot)
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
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

      public void Write(TProtocol oprot) {
        TStruct struc = new TStruct("GetRulesStamp_args");
        oprot.WriteStructBegin(struc);
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }

      public override string ToString() {
        StringBuilder __sb = new StringBuilder("GetRulesStamp_args(");
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [Serializable]
    public partial class GetRulesStamp_result : TBase
    {
      /// <summary>
      /// Return slot for GetRulesStamp. Field 0 is Thrift's slot for a method's result, and the
      /// flag separates a returned 0 from a missing result.
      /// </summary>
      private long _success;

      public long Success
      {
        get
        {
          return _success;
        }
        set
        {
          __isset.success = true;
          this._success = value;
        }
      }

      public Isset __isset;
      [Serializable]
      public struct Isset
      {
        public bool success;
      }

      public GetRulesStamp_result()
      {
      }

      public void Read(TProtocol iprot)
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
            break;
          }
          switch (field.ID)
          {
            // Only an I64 field 0 fills Success. Another type is skipped, and the client then
            // reports MissingResult.
            case 0:
              if (field.Type == TType.I64)
              {
                Success = iprot.ReadI64();
              }
              else
              { 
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

      public void Write(TProtocol oprot) {
        TStruct struc = new TStruct("GetRulesStamp_result");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        // An unflagged Success is not written, which is the case the client treats as a missing
        // result.
        if (__isset.success)
        {
          field.Name = "success";
          field.Type = TType.I64;
          field.ID = 0;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Success);
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }

      public override string ToString() {
        StringBuilder __sb = new StringBuilder("GetRulesStamp_result(");
        __sb.Append("Success: ");
        __sb.Append(Success);
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [Serializable]
    public partial class ReloadUserPages_args : TBase
    {
      /// <summary>
      /// Empty request body for ReloadUserPages; the method name alone carries the request.
      /// </summary>
      public ReloadUserPages_args()
      {
      }

      public void Read(TProtocol iprot)
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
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

      public void Write(TProtocol oprot) {
        TStruct struc = new TStruct("ReloadUserPages_args");
        oprot.WriteStructBegin(struc);
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }

      public override string ToString() {
        StringBuilder __sb = new StringBuilder("ReloadUserPages_args(");
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [Serializable]
    public partial class ReloadUserPages_result : TBase
    {
      /// <summary>
      /// Write emits just the stop marker, so the reply body is a struct with no fields.
      /// </summary>
      public ReloadUserPages_result()
      {
      }

      public void Read(TProtocol iprot)
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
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

      public void Write(TProtocol oprot) {
        TStruct struc = new TStruct("ReloadUserPages_result");
        oprot.WriteStructBegin(struc);
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }

      public override string ToString() {
        StringBuilder __sb = new StringBuilder("ReloadUserPages_result(");
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [Serializable]
    public partial class EnableGaldeRel_args : TBase
    {
      /// <summary>
      /// Single bool in field 1. It is sent only if Enable was assigned, so a client that sets
      /// false still sends false.
      /// </summary>
      private bool _enable;

      public bool Enable
      {
        get
        {
          return _enable;
        }
        set
        {
          __isset.enable = true;
          this._enable = value;
        }
      }

      public Isset __isset;
      [Serializable]
      public struct Isset
      {
        public bool enable;
      }

      public EnableGaldeRel_args()
      {
      }

      public void Read(TProtocol iprot)
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.Bool)
              {
                // A non-bool field 1 is skipped, leaving Enable false and unflagged for the
                // handler.
                Enable = iprot.ReadBool();
              }
              else
              { 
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

      public void Write(TProtocol oprot) {
        TStruct struc = new TStruct("EnableGaldeRel_args");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.enable)
        {
          field.Name = "enable";
          field.Type = TType.Bool;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteBool(Enable);
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }

      public override string ToString() {
        StringBuilder __sb = new StringBuilder("EnableGaldeRel_args(");
        __sb.Append("Enable: ");
        __sb.Append(Enable);
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [Serializable]
    public partial class EnableGaldeRel_result : TBase
    {
      /// <summary>
      /// Acknowledgement body with no fields.
      /// </summary>
      public EnableGaldeRel_result()
      {
      }

      public void Read(TProtocol iprot)
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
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

      public void Write(TProtocol oprot) {
        TStruct struc = new TStruct("EnableGaldeRel_result");
        oprot.WriteStructBegin(struc);
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }

      public override string ToString() {
        StringBuilder __sb = new StringBuilder("EnableGaldeRel_result(");
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [Serializable]
    public partial class EnableAntiPhishing_args : TBase
    {
      /// <summary>
      /// Request body for EnableAntiPhishing with the same single-bool layout as
      /// EnableGaldeRel_args.
      /// </summary>
      private bool _enable;

      public bool Enable
      {
        get
        {
          return _enable;
        }
        set
        {
          __isset.enable = true;
          this._enable = value;
        }
      }

      public Isset __isset;
      [Serializable]
      public struct Isset
      {
        public bool enable;
      }

      public EnableAntiPhishing_args()
      {
      }

      public void Read(TProtocol iprot)
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.Bool)
              {
                // Assigning through the property flags the value, so it would be re-emitted if
                // this object were written.
                Enable = iprot.ReadBool();
              }
              else
              { 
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

      public void Write(TProtocol oprot) {
        TStruct struc = new TStruct("EnableAntiPhishing_args");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.enable)
        {
          field.Name = "enable";
          field.Type = TType.Bool;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteBool(Enable);
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }

      public override string ToString() {
        StringBuilder __sb = new StringBuilder("EnableAntiPhishing_args(");
        __sb.Append("Enable: ");
        __sb.Append(Enable);
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [Serializable]
    public partial class EnableAntiPhishing_result : TBase
    {
      /// <summary>
      /// Acknowledgement body with no fields; Read only walks to the stop marker.
      /// </summary>
      public EnableAntiPhishing_result()
      {
      }

      public void Read(TProtocol iprot)
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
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

      public void Write(TProtocol oprot) {
        TStruct struc = new TStruct("EnableAntiPhishing_result");
        oprot.WriteStructBegin(struc);
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }

      public override string ToString() {
        StringBuilder __sb = new StringBuilder("EnableAntiPhishing_result(");
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [Serializable]
    public partial class LoadEngine_args : TBase
    {
      /// <summary>
      /// Request body for LoadEngine: the engine type enum as I32 field 1 and the path string as
      /// field 2, both optional.
      /// </summary>
      private ScanningEngineType _engineType;
      private string _path;

      public ScanningEngineType EngineType
      {
        get
        {
          return _engineType;
        }
        set
        {
          __isset.engineType = true;
          this._engineType = value;
        }
      }

      public string Path
      {
        get
        {
          return _path;
        }
        set
        {
          __isset.path = true;
          this._path = value;
        }
      }

      public Isset __isset;
      [Serializable]
      public struct Isset
      {
        public bool engineType;
        public bool path;
      }

      public LoadEngine_args()
      {
      }

      public void Read(TProtocol iprot)
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                // The cast accepts any 32-bit number, whether or not ScanningEngineType names it.
                EngineType = (ScanningEngineType)iprot.ReadI32();
              }
              else
              { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.String)
              {
                Path = iprot.ReadString();
              }
              else
              { 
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

      public void Write(TProtocol oprot) {
        TStruct struc = new TStruct("LoadEngine_args");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.engineType)
        {
          field.Name = "engineType";
          field.Type = TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          // Writes the enum's underlying number, the counterpart of the cast in Read.
          oprot.WriteI32((int)EngineType);
          oprot.WriteFieldEnd();
        }
        // A null Path is left out even when flagged, so the reader's Path stays null.
        if (Path != null && __isset.path)
        {
          field.Name = "path";
          field.Type = TType.String;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Path);
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }

      public override string ToString() {
        StringBuilder __sb = new StringBuilder("LoadEngine_args(");
        __sb.Append("EngineType: ");
        __sb.Append(EngineType);
        __sb.Append(",Path: ");
        __sb.Append(Path);
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [Serializable]
    public partial class LoadEngine_result : TBase
    {
      /// <summary>
      /// Acknowledgement body for LoadEngine; it holds no result.
      /// </summary>
      public LoadEngine_result()
      {
      }

      public void Read(TProtocol iprot)
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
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

      public void Write(TProtocol oprot) {
        TStruct struc = new TStruct("LoadEngine_result");
        oprot.WriteStructBegin(struc);
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }

      public override string ToString() {
        StringBuilder __sb = new StringBuilder("LoadEngine_result(");
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [Serializable]
    public partial class IsEngineLoadComplete_args : TBase
    {
      /// <summary>
      /// Request body for IsEngineLoadComplete: one optional engine type in field 1, sent as its
      /// number.
      /// </summary>
      private ScanningEngineType _engineType;

      public ScanningEngineType EngineType
      {
        get
        {
          return _engineType;
        }
        set
        {
          __isset.engineType = true;
          this._engineType = value;
        }
      }

      public Isset __isset;
      [Serializable]
      public struct Isset
      {
        public bool engineType;
      }

      public IsEngineLoadComplete_args()
      {
      }

      public void Read(TProtocol iprot)
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                // An absent or mistyped field 1 leaves EngineType at its default, the enum value
                // 0.
                EngineType = (ScanningEngineType)iprot.ReadI32();
              }
              else
              { 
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

      public void Write(TProtocol oprot) {
        TStruct struc = new TStruct("IsEngineLoadComplete_args");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.engineType)
        {
          field.Name = "engineType";
          field.Type = TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)EngineType);
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }

      public override string ToString() {
        StringBuilder __sb = new StringBuilder("IsEngineLoadComplete_args(");
        __sb.Append("EngineType: ");
        __sb.Append(EngineType);
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [Serializable]
    public partial class IsEngineLoadComplete_result : TBase
    {
      /// <summary>
      /// Return slot for IsEngineLoadComplete: a bool in field 0.
      /// </summary>
      private bool _success;

      public bool Success
      {
        get
        {
          return _success;
        }
        set
        {
          __isset.success = true;
          this._success = value;
        }
      }

      public Isset __isset;
      [Serializable]
      public struct Isset
      {
        public bool success;
      }

      public IsEngineLoadComplete_result()
      {
      }

      public void Read(TProtocol iprot)
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
            break;
          }
          switch (field.ID)
          {
            case 0:
              if (field.Type == TType.Bool)
              {
                // Only a bool-typed field 0 fills Success; the flag it raises is what the client
                // checks.
                Success = iprot.ReadBool();
              }
              else
              { 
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

      public void Write(TProtocol oprot) {
        TStruct struc = new TStruct("IsEngineLoadComplete_result");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        // Written only when flagged. A handler returning false still produces the field, because
        // the assignment sets the flag.
        if (__isset.success)
        {
          field.Name = "success";
          field.Type = TType.Bool;
          field.ID = 0;
          oprot.WriteFieldBegin(field);
          oprot.WriteBool(Success);
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }

      public override string ToString() {
        StringBuilder __sb = new StringBuilder("IsEngineLoadComplete_result(");
        __sb.Append("Success: ");
        __sb.Append(Success);
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [Serializable]
    public partial class SetAVEngineChannelName_args : TBase
    {
      /// <summary>
      /// Request body for SetAVEngineChannelName: the AVEngineType enum as I32 field 1 and the
      /// channel name string as field 2.
      /// </summary>
      private AVEngineType _engine;
      private string _channelName;

      public AVEngineType Engine
      {
        get
        {
          return _engine;
        }
        set
        {
          __isset.engine = true;
          this._engine = value;
        }
      }

      public string ChannelName
      {
        get
        {
          return _channelName;
        }
        set
        {
          __isset.channelName = true;
          this._channelName = value;
        }
      }

      public Isset __isset;
      [Serializable]
      public struct Isset
      {
        public bool engine;
        public bool channelName;
      }

      public SetAVEngineChannelName_args()
      {
      }

      public void Read(TProtocol iprot)
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                // Any 32-bit number is cast to AVEngineType without validation.
                Engine = (AVEngineType)iprot.ReadI32();
              }
              else
              { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.String)
              {
                ChannelName = iprot.ReadString();
              }
              else
              { 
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

      public void Write(TProtocol oprot) {
        TStruct struc = new TStruct("SetAVEngineChannelName_args");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.engine)
        {
          field.Name = "engine";
          field.Type = TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)Engine);
          oprot.WriteFieldEnd();
        }
        // Null ChannelName is left out, so the server side sees null after its Read.
        if (ChannelName != null && __isset.channelName)
        {
          field.Name = "channelName";
          field.Type = TType.String;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(ChannelName);
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }

      public override string ToString() {
        StringBuilder __sb = new StringBuilder("SetAVEngineChannelName_args(");
        __sb.Append("Engine: ");
        __sb.Append(Engine);
        __sb.Append(",ChannelName: ");
        __sb.Append(ChannelName);
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [Serializable]
    public partial class SetAVEngineChannelName_result : TBase
    {
      /// <summary>
      /// Acknowledgement body with no fields.
      /// </summary>
      public SetAVEngineChannelName_result()
      {
      }

      public void Read(TProtocol iprot)
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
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

      public void Write(TProtocol oprot) {
        TStruct struc = new TStruct("SetAVEngineChannelName_result");
        oprot.WriteStructBegin(struc);
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }

      public override string ToString() {
        StringBuilder __sb = new StringBuilder("SetAVEngineChannelName_result(");
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [Serializable]
    public partial class ToggleMimeSniffing_args : TBase
    {
      /// <summary>
      /// Request body for ToggleMimeSniffing: one optional bool in field 1.
      /// </summary>
      private bool _enable;

      public bool Enable
      {
        get
        {
          return _enable;
        }
        set
        {
          __isset.enable = true;
          this._enable = value;
        }
      }

      public Isset __isset;
      [Serializable]
      public struct Isset
      {
        public bool enable;
      }

      public ToggleMimeSniffing_args()
      {
      }

      public void Read(TProtocol iprot)
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.Bool)
              {
                Enable = iprot.ReadBool();
              }
              else
              { 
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

      public void Write(TProtocol oprot) {
        TStruct struc = new TStruct("ToggleMimeSniffing_args");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        // If Enable was never assigned, the request carries no field 1, and the server's handler
        // then sees false.
        if (__isset.enable)
        {
          field.Name = "enable";
          field.Type = TType.Bool;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteBool(Enable);
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }

      public override string ToString() {
        StringBuilder __sb = new StringBuilder("ToggleMimeSniffing_args(");
        __sb.Append("Enable: ");
        __sb.Append(Enable);
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [Serializable]
    public partial class ToggleMimeSniffing_result : TBase
    {
      /// <summary>
      /// Empty reply body for ToggleMimeSniffing.
      /// </summary>
      public ToggleMimeSniffing_result()
      {
      }

      public void Read(TProtocol iprot)
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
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

      public void Write(TProtocol oprot) {
        TStruct struc = new TStruct("ToggleMimeSniffing_result");
        oprot.WriteStructBegin(struc);
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }

      public override string ToString() {
        StringBuilder __sb = new StringBuilder("ToggleMimeSniffing_result(");
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [Serializable]
    public partial class ToggleAnonymization_args : TBase
    {
      /// <summary>
      /// Request body for ToggleAnonymization: one optional bool in field 1.
      /// </summary>
      private bool _enable;

      public bool Enable
      {
        get
        {
          return _enable;
        }
        set
        {
          __isset.enable = true;
          this._enable = value;
        }
      }

      public Isset __isset;
      [Serializable]
      public struct Isset
      {
        public bool enable;
      }

      public ToggleAnonymization_args()
      {
      }

      public void Read(TProtocol iprot)
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.Bool)
              {
                // A repeated field 1 overwrites the value, so the last one read is passed to the
                // handler.
                Enable = iprot.ReadBool();
              }
              else
              { 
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

      public void Write(TProtocol oprot) {
        TStruct struc = new TStruct("ToggleAnonymization_args");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.enable)
        {
          field.Name = "enable";
          field.Type = TType.Bool;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteBool(Enable);
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }

      public override string ToString() {
        StringBuilder __sb = new StringBuilder("ToggleAnonymization_args(");
        __sb.Append("Enable: ");
        __sb.Append(Enable);
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [Serializable]
    public partial class ToggleAnonymization_result : TBase
    {
      /// <summary>
      /// Empty reply body for ToggleAnonymization.
      /// </summary>
      public ToggleAnonymization_result()
      {
      }

      public void Read(TProtocol iprot)
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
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

      public void Write(TProtocol oprot) {
        TStruct struc = new TStruct("ToggleAnonymization_result");
        oprot.WriteStructBegin(struc);
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }

      public override string ToString() {
        StringBuilder __sb = new StringBuilder("ToggleAnonymization_result(");
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [Serializable]
    public partial class SetMimeTypes_args : TBase
    {
      /// <summary>
      /// Request body for SetMimeTypes: an optional list of MimeType structs in field 1.
      /// </summary>
      private List<MimeType> _mimeTypes;

      public List<MimeType> MimeTypes
      {
        get
        {
          return _mimeTypes;
        }
        set
        {
          __isset.mimeTypes = true;
          this._mimeTypes = value;
        }
      }

      public Isset __isset;
      [Serializable]
      public struct Isset
      {
        public bool mimeTypes;
      }

      public SetMimeTypes_args()
      {
      }

      public void Read(TProtocol iprot)
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.List)
              {
                {
                  // Each element is built with new MimeType() and filled by its own Read, one
                  // nested struct per list entry.
                  MimeTypes = new List<MimeType>();
                  TList _list0 = iprot.ReadListBegin();
                  for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                  {
                    MimeType _elem2 = null;
                    _elem2 = new MimeType();
                    _elem2.Read(iprot);
                    MimeTypes.Add(_elem2);
                  }
                  iprot.ReadListEnd();
                }
              }
              else
              { 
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

      public void Write(TProtocol oprot) {
        TStruct struc = new TStruct("SetMimeTypes_args");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        // A null list is omitted; an empty one is sent with a zero count.
        if (MimeTypes != null && __isset.mimeTypes)
        {
          field.Name = "mimeTypes";
          field.Type = TType.List;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new TList(TType.Struct, MimeTypes.Count));
            foreach (MimeType _iter3 in MimeTypes)
            {
              _iter3.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }

      public override string ToString() {
        StringBuilder __sb = new StringBuilder("SetMimeTypes_args(");
        __sb.Append("MimeTypes: ");
        __sb.Append(MimeTypes);
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [Serializable]
    public partial class SetMimeTypes_result : TBase
    {
      /// <summary>
      /// Empty reply body for SetMimeTypes.
      /// </summary>
      public SetMimeTypes_result()
      {
      }

      public void Read(TProtocol iprot)
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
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

      public void Write(TProtocol oprot) {
        TStruct struc = new TStruct("SetMimeTypes_result");
        oprot.WriteStructBegin(struc);
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }

      public override string ToString() {
        StringBuilder __sb = new StringBuilder("SetMimeTypes_result(");
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [Serializable]
    public partial class SetLicense_args : TBase
    {
      /// <summary>
      /// Request body for SetLicense: the LicenseType enum as I32 field 1 and the key string as
      /// field 2, both optional.
      /// </summary>
      private LicenseType _licenseType;
      private string _key;

      public LicenseType LicenseType
      {
        get
        {
          return _licenseType;
        }
        set
        {
          __isset.licenseType = true;
          this._licenseType = value;
        }
      }

      public string Key
      {
        get
        {
          return _key;
        }
        set
        {
          __isset.key = true;
          this._key = value;
        }
      }

      public Isset __isset;
      [Serializable]
      public struct Isset
      {
        public bool licenseType;
        public bool key;
      }

      public SetLicense_args()
      {
      }

      public void Read(TProtocol iprot)
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                // The wire number is cast to LicenseType without a range check.
                LicenseType = (LicenseType)iprot.ReadI32();
              }
              else
              { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.String)
              {
                Key = iprot.ReadString();
              }
              else
              { 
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

      public void Write(TProtocol oprot) {
        TStruct struc = new TStruct("SetLicense_args");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.licenseType)
        {
          field.Name = "licenseType";
          field.Type = TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)LicenseType);
          oprot.WriteFieldEnd();
        }
        // A null Key is left out, so the handler receives null for it.
        if (Key != null && __isset.key)
        {
          field.Name = "key";
          field.Type = TType.String;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Key);
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }

      public override string ToString() {
        StringBuilder __sb = new StringBuilder("SetLicense_args(");
        __sb.Append("LicenseType: ");
        __sb.Append(LicenseType);
        __sb.Append(",Key: ");
        __sb.Append(Key);
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [Serializable]
    public partial class SetLicense_result : TBase
    {
      /// <summary>
      /// Return slot for SetLicense: a LicenseInformation struct in field 0.
      /// </summary>
      private LicenseInformation _success;

      public LicenseInformation Success
      {
        get
        {
          return _success;
        }
        set
        {
          __isset.success = true;
          this._success = value;
        }
      }

      public Isset __isset;
      [Serializable]
      public struct Isset
      {
        public bool success;
      }

      public SetLicense_result()
      {
      }

      public void Read(TProtocol iprot)
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
            break;
          }
          switch (field.ID)
          {
            case 0:
              if (field.Type == TType.Struct)
              {
                // Allocates a new LicenseInformation and lets it read its own nested struct from
                // the stream.
                Success = new LicenseInformation();
                Success.Read(iprot);
              }
              else
              { 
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

      public void Write(TProtocol oprot) {
        TStruct struc = new TStruct("SetLicense_result");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        // Requires both the flag and a non-null struct. A flagged null is dropped, and the reply
        // then carries no field 0.
        if (Success != null && __isset.success)
        {
          field.Name = "success";
          field.Type = TType.Struct;
          field.ID = 0;
          oprot.WriteFieldBegin(field);
          Success.Write(oprot);
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }

      public override string ToString() {
        StringBuilder __sb = new StringBuilder("SetLicense_result(");
        __sb.Append("Success: ");
        // Guards null because Success is a nested struct whose ToString would otherwise be called
        // on nothing.
        __sb.Append(Success== null ? "<null>" : Success.ToString());
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [Serializable]
    public partial class GetLicenseInformation_args : TBase
    {
      /// <summary>
      /// Empty request body for GetLicenseInformation.
      /// </summary>
      public GetLicenseInformation_args()
      {
      }

      public void Read(TProtocol iprot)
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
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

      public void Write(TProtocol oprot) {
        TStruct struc = new TStruct("GetLicenseInformation_args");
        oprot.WriteStructBegin(struc);
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }

      public override string ToString() {
        StringBuilder __sb = new StringBuilder("GetLicenseInformation_args(");
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [Serializable]
    public partial class GetLicenseInformation_result : TBase
    {
      /// <summary>
      /// Return slot for GetLicenseInformation, with the same struct-in-field-0 layout as
      /// SetLicense_result.
      /// </summary>
      private LicenseInformation _success;

      public LicenseInformation Success
      {
        get
        {
          return _success;
        }
        set
        {
          __isset.success = true;
          this._success = value;
        }
      }

      public Isset __isset;
      [Serializable]
      public struct Isset
      {
        public bool success;
      }

      public GetLicenseInformation_result()
      {
      }

      public void Read(TProtocol iprot)
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
            break;
          }
          switch (field.ID)
          {
            case 0:
              if (field.Type == TType.Struct)
              {
                // A struct-typed field 0 produces a fresh LicenseInformation; any other type is
                // skipped, leaving Success null and unflagged.
                Success = new LicenseInformation();
                Success.Read(iprot);
              }
              else
              { 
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

      public void Write(TProtocol oprot) {
        TStruct struc = new TStruct("GetLicenseInformation_result");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        // Both conditions must hold for field 0 to be written.
        if (Success != null && __isset.success)
        {
          field.Name = "success";
          field.Type = TType.Struct;
          field.ID = 0;
          oprot.WriteFieldBegin(field);
          Success.Write(oprot);
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }

      public override string ToString() {
        StringBuilder __sb = new StringBuilder("GetLicenseInformation_result(");
        __sb.Append("Success: ");
        // Prints <null> when no struct is held.
        __sb.Append(Success== null ? "<null>" : Success.ToString());
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [Serializable]
    public partial class SetApplicationsList_args : TBase
    {
      /// <summary>
      /// Request body for SetApplicationsList: an optional list of ApplicationDescription structs
      /// in field 1.
      /// </summary>
      private List<ApplicationDescription> _applications;

      public List<ApplicationDescription> Applications
      {
        get
        {
          return _applications;
        }
        set
        {
          __isset.applications = true;
          this._applications = value;
        }
      }

      public Isset __isset;
      [Serializable]
      public struct Isset
      {
        public bool applications;
      }

      public SetApplicationsList_args()
      {
      }

      public void Read(TProtocol iprot)
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.List)
              {
                {
                  Applications = new List<ApplicationDescription>();
                  TList _list0 = iprot.ReadListBegin();
                  for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                  {
                    ApplicationDescription _elem2 = null;
                    _elem2 = new ApplicationDescription();
                    // ApplicationDescription.Read throws INVALID_DATA for an element without a
                    // GUID. That exception leaves this Read mid-list, and no args object reaches
                    // the handler.
                    _elem2.Read(iprot);
                    Applications.Add(_elem2);
                  }
                  iprot.ReadListEnd();
                }
              }
              else
              { 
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

      public void Write(TProtocol oprot) {
        TStruct struc = new TStruct("SetApplicationsList_args");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        if (Applications != null && __isset.applications)
        {
          field.Name = "applications";
          field.Type = TType.List;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          {
            // Each element's Write sends its GUID unconditionally and its Name only when set and
            // non-null.
            oprot.WriteListBegin(new TList(TType.Struct, Applications.Count));
            foreach (ApplicationDescription _iter3 in Applications)
            {
              _iter3.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }

      public override string ToString() {
        StringBuilder __sb = new StringBuilder("SetApplicationsList_args(");
        __sb.Append("Applications: ");
        __sb.Append(Applications);
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [Serializable]
    public partial class SetApplicationsList_result : TBase
    {
      /// <summary>
      /// Empty reply body for SetApplicationsList.
      /// </summary>
      public SetApplicationsList_result()
      {
      }

      public void Read(TProtocol iprot)
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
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

      public void Write(TProtocol oprot) {
        TStruct struc = new TStruct("SetApplicationsList_result");
        oprot.WriteStructBegin(struc);
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }

      public override string ToString() {
        StringBuilder __sb = new StringBuilder("SetApplicationsList_result(");
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [Serializable]
    public partial class GetCategory_args : TBase
    {
      /// <summary>
      /// Request body for GetCategory: an optional URL string in field 1.
      /// </summary>
      private string _url;

      public string Url
      {
        get
        {
          return _url;
        }
        set
        {
          __isset.url = true;
          this._url = value;
        }
      }

      public Isset __isset;
      [Serializable]
      public struct Isset
      {
        public bool url;
      }

      public GetCategory_args()
      {
      }

      public void Read(TProtocol iprot)
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.String)
              {
                // A string-typed field 1 sets Url; another type is skipped and Url stays null.
                Url = iprot.ReadString();
              }
              else
              { 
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

      public void Write(TProtocol oprot) {
        TStruct struc = new TStruct("GetCategory_args");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        // A null Url is not written, so the server's handler receives null.
        if (Url != null && __isset.url)
        {
          field.Name = "url";
          field.Type = TType.String;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Url);
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }

      public override string ToString() {
        StringBuilder __sb = new StringBuilder("GetCategory_args(");
        __sb.Append("Url: ");
        __sb.Append(Url);
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [Serializable]
    public partial class GetCategory_result : TBase
    {
      /// <summary>
      /// Return slot for GetCategory: a CategoryData struct in field 0.
      /// </summary>
      private CategoryData _success;

      public CategoryData Success
      {
        get
        {
          return _success;
        }
        set
        {
          __isset.success = true;
          this._success = value;
        }
      }

      public Isset __isset;
      [Serializable]
      public struct Isset
      {
        public bool success;
      }

      public GetCategory_result()
      {
      }

      public void Read(TProtocol iprot)
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
            break;
          }
          switch (field.ID)
          {
            case 0:
              if (field.Type == TType.Struct)
              {
                // CategoryData.Read fills Names and ReputationIndex only for the fields present,
                // so either may be missing in the returned object.
                Success = new CategoryData();
                Success.Read(iprot);
              }
              else
              { 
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

      public void Write(TProtocol oprot) {
        TStruct struc = new TStruct("GetCategory_result");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        // A null CategoryData is dropped even when flagged, which the client reports as
        // MissingResult.
        if (Success != null && __isset.success)
        {
          field.Name = "success";
          field.Type = TType.Struct;
          field.ID = 0;
          oprot.WriteFieldBegin(field);
          Success.Write(oprot);
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }

      public override string ToString() {
        StringBuilder __sb = new StringBuilder("GetCategory_result(");
        __sb.Append("Success: ");
        __sb.Append(Success== null ? "<null>" : Success.ToString());
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [Serializable]
    public partial class SetHttpsWarningPageSettings_args : TBase
    {
      /// <summary>
      /// Request body for SetHttpsWarningPageSettings: a bool in field 1 and an I32 minutes value
      /// in field 2, both optional.
      /// </summary>
      private bool _isEnabled;
      private int _resendIntervalMinutes;

      public bool IsEnabled
      {
        get
        {
          return _isEnabled;
        }
        set
        {
          __isset.isEnabled = true;
          this._isEnabled = value;
        }
      }

      public int ResendIntervalMinutes
      {
        get
        {
          return _resendIntervalMinutes;
        }
        set
        {
          __isset.resendIntervalMinutes = true;
          this._resendIntervalMinutes = value;
        }
      }

      public Isset __isset;
      [Serializable]
      public struct Isset
      {
        public bool isEnabled;
        public bool resendIntervalMinutes;
      }

      public SetHttpsWarningPageSettings_args()
      {
      }

      public void Read(TProtocol iprot)
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.Bool)
              {
                IsEnabled = iprot.ReadBool();
              }
              else
              { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                // Only an I32-typed field 2 is taken. Any value, negative ones included, is stored
                // as sent.
                ResendIntervalMinutes = iprot.ReadI32();
              }
              else
              { 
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

      public void Write(TProtocol oprot) {
        TStruct struc = new TStruct("SetHttpsWarningPageSettings_args");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.isEnabled)
        {
          field.Name = "isEnabled";
          field.Type = TType.Bool;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteBool(IsEnabled);
          oprot.WriteFieldEnd();
        }
        // Sent whenever assigned, so a 0 interval still travels as a field.
        if (__isset.resendIntervalMinutes)
        {
          field.Name = "resendIntervalMinutes";
          field.Type = TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(ResendIntervalMinutes);
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }

      public override string ToString() {
        StringBuilder __sb = new StringBuilder("SetHttpsWarningPageSettings_args(");
        __sb.Append("IsEnabled: ");
        __sb.Append(IsEnabled);
        __sb.Append(",ResendIntervalMinutes: ");
        __sb.Append(ResendIntervalMinutes);
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [Serializable]
    public partial class SetHttpsWarningPageSettings_result : TBase
    {
      /// <summary>
      /// Empty reply body for SetHttpsWarningPageSettings.
      /// </summary>
      public SetHttpsWarningPageSettings_result()
      {
      }

      public void Read(TProtocol iprot)
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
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

      public void Write(TProtocol oprot) {
        TStruct struc = new TStruct("SetHttpsWarningPageSettings_result");
        oprot.WriteStructBegin(struc);
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }

      public override string ToString() {
        StringBuilder __sb = new StringBuilder("SetHttpsWarningPageSettings_result(");
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [Serializable]
    public partial class SetBrowsersUserAgents_args : TBase
    {
      /// <summary>
      /// Request body for SetBrowsersUserAgents: an optional list of strings in field 1.
      /// </summary>
      private List<string> _userAgents;

      public List<string> UserAgents
      {
        get
        {
          return _userAgents;
        }
        set
        {
          __isset.userAgents = true;
          this._userAgents = value;
        }
      }

      public Isset __isset;
      [Serializable]
      public struct Isset
      {
        public bool userAgents;
      }

      public SetBrowsersUserAgents_args()
      {
      }

      public void Read(TProtocol iprot)
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.List)
              {
                {
                  // A fresh list per field 1; a header count of 0 produces an empty list, which
                  // differs from the null left by an absent field.
                  UserAgents = new List<string>();
                  TList _list0 = iprot.ReadListBegin();
                  for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                  {
                    string _elem2 = null;
                    _elem2 = iprot.ReadString();
                    UserAgents.Add(_elem2);
                  }
                  iprot.ReadListEnd();
                }
              }
              else
              { 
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

      public void Write(TProtocol oprot) {
        TStruct struc = new TStruct("SetBrowsersUserAgents_args");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        if (UserAgents != null && __isset.userAgents)
        {
          field.Name = "userAgents";
          field.Type = TType.List;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          {
            // The header declares String elements and the count before the strings follow in list
            // order.
            oprot.WriteListBegin(new TList(TType.String, UserAgents.Count));
            foreach (string _iter3 in UserAgents)
            {
              oprot.WriteString(_iter3);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }

      public override string ToString() {
        StringBuilder __sb = new StringBuilder("SetBrowsersUserAgents_args(");
        __sb.Append("UserAgents: ");
        __sb.Append(UserAgents);
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [Serializable]
    public partial class SetBrowsersUserAgents_result : TBase
    {
      /// <summary>
      /// Empty reply body for SetBrowsersUserAgents.
      /// </summary>
      public SetBrowsersUserAgents_result()
      {
      }

      public void Read(TProtocol iprot)
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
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

      public void Write(TProtocol oprot) {
        TStruct struc = new TStruct("SetBrowsersUserAgents_result");
        oprot.WriteStructBegin(struc);
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }

      public override string ToString() {
        StringBuilder __sb = new StringBuilder("SetBrowsersUserAgents_result(");
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [Serializable]
    public partial class ToggleBrowsersDownloadWindow_args : TBase
    {
      /// <summary>
      /// Request body for ToggleBrowsersDownloadWindow: one optional bool in field 1.
      /// </summary>
      private bool _enable;

      public bool Enable
      {
        get
        {
          return _enable;
        }
        set
        {
          __isset.enable = true;
          this._enable = value;
        }
      }

      public Isset __isset;
      [Serializable]
      public struct Isset
      {
        public bool enable;
      }

      public ToggleBrowsersDownloadWindow_args()
      {
      }

      public void Read(TProtocol iprot)
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.Bool)
              {
                Enable = iprot.ReadBool();
              }
              else
              { 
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

      public void Write(TProtocol oprot) {
        TStruct struc = new TStruct("ToggleBrowsersDownloadWindow_args");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        // Written only when Enable was assigned; otherwise the request body holds only the stop
        // marker.
        if (__isset.enable)
        {
          field.Name = "enable";
          field.Type = TType.Bool;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteBool(Enable);
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }

      public override string ToString() {
        StringBuilder __sb = new StringBuilder("ToggleBrowsersDownloadWindow_args(");
        __sb.Append("Enable: ");
        __sb.Append(Enable);
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [Serializable]
    public partial class ToggleBrowsersDownloadWindow_result : TBase
    {
      /// <summary>
      /// Empty reply body for ToggleBrowsersDownloadWindow; reading it just consumes the struct.
      /// </summary>
      public ToggleBrowsersDownloadWindow_result()
      {
      }

      public void Read(TProtocol iprot)
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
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

      public void Write(TProtocol oprot) {
        TStruct struc = new TStruct("ToggleBrowsersDownloadWindow_result");
        oprot.WriteStructBegin(struc);
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }

      public override string ToString() {
        StringBuilder __sb = new StringBuilder("ToggleBrowsersDownloadWindow_result(");
        __sb.Append(")");
        return __sb.ToString();
      }

    }

  }
}

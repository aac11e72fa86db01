/*
 * Describes telemetry for XML output: a version attribute, a System section with Windows version,
 * CPU, memory and join status, and a Beldatia section. ToXmlFormat serializes the object, wraps it
 * in a Data element and logs the result. Hourly web activity data is built up front as 24 hours,
 * each with a slot per category ID and an empty security entry.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.Xml;
using System.Diagnostics;

namespace BeldaTia.Common.Data
{
  using Config;
  using BeldaTia.Common;

  public class TelemetryData
  {
    [XmlAttribute("version")]
    public string Version { get; set; }

    [XmlElement("System")]
    public SystemTelemetryData SysInfo {get;set;}

    [XmlElement("Beldatia")]
    public BeldatiaTelemetryData BeldatiaData { get; set; }

    public XmlDocument ToXmlFormat()
    {
      XmlDocument result = new XmlDocument();

      XmlSerializer ser = new XmlSerializer(typeof(TelemetryData));
      XmlSerializerNamespaces ns = new XmlSerializerNamespaces();

      // Mapping the empty prefix to the empty namespace stops XmlSerializer from adding its
      // default xsi and xsd namespace declarations to the root.
      ns.Add(string.Empty,string.Empty);
      using(MemoryStream serialized = new MemoryStream())
      {
        XmlWriterSettings sett = new XmlWriterSettings();
        // Without an XML declaration, the loaded document's only top-level node is the serialized
        // element, which the wrapping step below moves.
        sett.OmitXmlDeclaration = true;
        sett.Indent = true;
        // The writer is flushed so that all its output is in the stream when it is read back.
        XmlWriter writer = XmlWriter.Create(serialized, sett);

        ser.Serialize(writer, this, ns);
        writer.Flush();
        serialized.Flush();
        serialized.Seek(0, SeekOrigin.Begin);
        result.Load(serialized);
      }
        XmlNode newRootNode = result.CreateNode(XmlNodeType.Element, "Data", null);
        // The serialized TelemetryData element is detached from the document and re-added under a
        // new Data root, so the result is a Data element whose single child is the TelemetryData
        // element.
        XmlNode oldChildNode = result.RemoveChild(result.LastChild);
        newRootNode.AppendChild(oldChildNode);
        result.AppendChild(newRootNode);
       

      Log.Trace.TraceEvent(TraceEventType.Information, 0, "Telemetry Data {0}", result.InnerXml);

      return result;
    }
  }

  public class ProxyTelemetryData
  {
    public string AuthenticationType { get; set; }
    public bool HTTPSScanningEnabled { get; set; }
    public bool WPADEnabled { get; set; }
    public bool CachingEnabled { get; set; }
    public string ProxyType { get; set; }
  }

  public class SecurityTelemetryData
  {
    public bool GaldeRelEnabled { get; set; }
    public bool AntiPhishingEnabled { get; set; }
    public bool VipreEnabled { get; set; }
    public bool KasperskyEnabled { get; set; }
    public bool BitDefenderEnabled { get; set; }
  }

  public class CategoryActivityData
  {
    
    /// <summary>
    /// The ID is written as an "id" attribute and the data as the element text of each "c" item
    /// inside WebActivityData.
    /// </summary>
    [XmlAttribute(AttributeName="id")]
    public int categoryID;

    [XmlText]
    public string categoryData { get; set; }
  }

  public class WebSecurityData
  {

    [XmlText]
    public string securityData { get; set; }
  }

  public class HourTelemetryData
  {
    [XmlAttribute(AttributeName="h")]
    public int hour{get; set;}

    [XmlArray("WebActivityData")]
    [XmlArrayItem("c")]
    public List<CategoryActivityData> categoriesData;

    [XmlElement("WebSecurityData")]
    public WebSecurityData webSecurityData;

    public HourTelemetryData()
    {
      // Categories get IDs 0 through 82 inclusive, which gives 83 entries, each starting with
      // empty text.
      categoriesData = new List<CategoryActivityData>(82);
      
      for(int i = 0;i<=82;i++)
      {
        categoriesData.Add(new CategoryActivityData() { categoryID = i, categoryData = "" });
      } 

      webSecurityData = new WebSecurityData() { securityData = "" };
    }
  }

  public class WebActivityTelemetryData
  {
    [XmlArray("hours")]
    [XmlArrayItem("h")]
    public List<HourTelemetryData> hourlyData;

    public WebActivityTelemetryData()
    {
      // One entry per hour, 0 to 23, each preset with the full category list, so a new instance
      // already holds 24 hour elements.
      hourlyData = new List<HourTelemetryData>(24);//as one day

      for (int i = 0; i < 24; i++)
      {
        HourTelemetryData hourData = new HourTelemetryData();
        hourData.hour = i;
        hourlyData.Add(hourData);
      }

    }
  }

  public class SystemTelemetryData
  {
    public string WindowsVersion { get; set; }
    [XmlElement("CPU")]
    public string CPUFrequency { get; set; }
    [XmlElement("Memory")]
    public int RAMMemory { get; set; }
    public string JoinStatus { get; set; }
  }

}

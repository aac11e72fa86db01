// Stands in for the ReportViewer's local report processing (Microsoft.Reporting.WinForms,
// Microsoft.ReportViewer.WinForms.dll), which no package registry serves. It has only the members
// that the Reporter (011) calls: a report definition (RDLC) and its sub-report definitions are
// loaded, data sources and parameters are given, and Render lays them out plainly: the parameters,
// then for each data set of the definition its fields (all columns when it names none) and rows,
// then each sub-report of the definition, whose data sources are asked for through
// SubreportProcessing, once per row of the data set around it when one of its parameters is a
// field expression (=Fields!Name.Value), else once. The formats: "PDF" (a PDF document), "Excel"
// (an Excel 2003 XML workbook), "Word" (an RTF document, which Word opens) and "Image" (a JPEG
// picture drawn with System.Drawing).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
    public delegate void SubreportProcessingEventHandler(object sender, SubreportProcessingEventArgs e);

    /// <summary>
    /// The Warning class is empty here, and Render never produces one. The ReportViewer's Warning
    /// carries a code, a message, an object name and type, and a severity.
    /// </summary>
    public sealed class Warning
    {
    }

    public sealed class ReportDataSource
    {
        public ReportDataSource(string name, DataTable dataSourceValue)
        {
            Name = name;
            Value = dataSourceValue;
        }

        public string Name { get; set; }

        public DataTable Value { get; set; }
    }

    public sealed class ReportDataSourceCollection : Collection<ReportDataSource>
    {
    }

    public sealed class ReportParameter
    {
        public ReportParameter(string name, string value)
        {
            Name = name;
            Values = new List<string> { value };
        }

        public string Name { get; set; }

        public IList<string> Values { get; private set; }
    }

    public sealed class ReportParameterInfo
    {
        public string Name { get; internal set; }

        public IList<string> Values { get; internal set; }
    }

    public sealed class SubreportProcessingEventArgs : EventArgs
    {
        public string ReportPath { get; internal set; }

        public IList<ReportParameterInfo> Parameters { get; internal set; }

        public IList<string> DataSourceNames { get; internal set; }

        public ReportDataSourceCollection DataSources { get; internal set; }
    }

    public sealed class LocalReport
    {
        private XDocument definition;
        private readonly Dictionary<string, XDocument> subreports = new Dictionary<string, XDocument>();
        private readonly List<ReportParameter> parameters = new List<ReportParameter>();

        public LocalReport()
        {
            DataSources = new ReportDataSourceCollection();
        }

        /// <summary>
        /// ReportPath is stored but never read. Render works only from a definition given to
        /// LoadReportDefinition and throws without one, whereas the ReportViewer loads the
        /// definition from this path.
        /// </summary>
        public string ReportPath { get; set; }

        public ReportDataSourceCollection DataSources { get; private set; }

        public event SubreportProcessingEventHandler SubreportProcessing;

        public void LoadReportDefinition(TextReader report)
        {
            definition = XDocument.Load(report);
        }

        public void LoadSubreportDefinition(string reportName, TextReader report)
        {
            subreports[reportName] = XDocument.Load(report);
        }

        /// <summary>
        /// A parameter the definition does not declare is refused, as the report processing does.
        /// </summary>
        public void SetParameters(ReportParameter parameter)
        {
            if (!Elements(definition.Root, "ReportParameter").Any(p => (string)p.Attribute("Name") == parameter.Name))
            {
                throw new ArgumentException("The report parameter '" + parameter.Name + "' is not defined in the report.");
            }
            parameters.RemoveAll(p => p.Name == parameter.Name);
            parameters.Add(parameter);
        }

        /// <summary>
        /// The deviceInfo argument is ignored, so settings such as page size or an image
        /// OutputFormat change nothing. Streams and warnings always come back empty.
        /// </summary>
        public byte[] Render(string format, string deviceInfo, out string mimeType, out string encoding, out string fileNameExtension, out string[] streams, out Warning[] warnings)
        {
            if (definition == null)
            {
                throw new InvalidOperationException("The report definition has not been specified.");
            }
            var lines = new List<string[]>();
            foreach (ReportParameter parameter in parameters)
            {
                lines.Add(new[] { parameter.Name, string.Join(", ", parameter.Values) });
            }
            Lay(definition.Root, DataSources, lines);

            encoding = "utf-8";
            streams = new string[0];
            warnings = new Warning[0];
            switch (format)
            {
                case "PDF":
                    mimeType = "application/pdf";
                    fileNameExtension = "pdf";
                    return Pdf(lines);
                case "Excel":
                    mimeType = "application/vnd.ms-excel";
                    fileNameExtension = "xls";
                    return Excel(lines);
                case "Word":
                    mimeType = "application/msword";
                    fileNameExtension = "doc";
                    return Rtf(lines);
                // The Image format always gives a JPEG here. The ReportViewer's image renderer
                // gives TIFF unless deviceInfo names another OutputFormat.
                case "Image":
                    mimeType = "image/jpeg";
                    fileNameExtension = "jpg";
                    return Image(lines);
                default:
                    throw new ArgumentException("Specified argument was out of the range of valid values: format " + format);
            }
        }

        private static IEnumerable<XElement> Elements(XContainer container, string name)
        {
            return container.Descendants().Where(e => e.Name.LocalName == name);
        }

        private static string Child(XElement element, string name)
        {
            XElement child = element.Elements().FirstOrDefault(e => e.Name.LocalName == name);
            return child == null ? null : child.Value.Trim();
        }

        /// <summary>
        /// Adds the data sets and then the sub-reports of one definition.
        /// </summary>
        private void Lay(XElement report, IList<ReportDataSource> sources, List<string[]> lines)
        {
            foreach (XElement dataSet in Elements(report, "DataSet"))
            {
                string name = (string)dataSet.Attribute("Name");
                DataTable table = sources.Where(s => s.Name == name).Select(s => s.Value).FirstOrDefault();
                lines.Add(new[] { name });
                // A data set with no data source of its name gets only its name line here. The
                // ReportViewer fails the render with an error saying no data source instance was
                // supplied for it.
                if (table == null)
                {
                    continue;
                }
                List<string> fields = Elements(dataSet, "DataField").Select(f => f.Value.Trim()).Where(table.Columns.Contains).ToList();
                if (fields.Count == 0)
                {
                    fields = table.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToList();
                }
                lines.Add(fields.ToArray());
                foreach (DataRow row in table.Rows)
                {
                    lines.Add(fields.Select(f => Convert.ToString(row[f])).ToArray());
                }
            }

            foreach (XElement subreport in Elements(report, "Subreport"))
            {
                string reportName = Child(subreport, "ReportName");
                XDocument subDefinition;
                if (reportName == null || !subreports.TryGetValue(reportName, out subDefinition))
                {
                    continue;
                }
                // The data set around the sub-report gives the rows that field expressions read.
                XElement region = subreport.Ancestors().FirstOrDefault(a => Child(a, "DataSetName") != null);
                string regionName = region == null ? null : Child(region, "DataSetName");
                DataTable regionTable = sources.Where(s => s.Name == regionName).Select(s => s.Value).FirstOrDefault();
                var subParameters = Elements(subreport, "Parameter").Select(p => new { Name = (string)p.Attribute("Name"), Value = Child(p, "Value") ?? "" }).ToList();
                IEnumerable<DataRow> rows = regionTable != null && subParameters.Any(p => p.Value.StartsWith("=Fields!"))
                    ? regionTable.Rows.Cast<DataRow>() : new DataRow[] { null };
                foreach (DataRow row in rows)
                {
                    var args = new SubreportProcessingEventArgs
                    {
                        ReportPath = reportName,
                        DataSourceNames = Elements(subDefinition.Root, "DataSet").Select(d => (string)d.Attribute("Name")).ToList(),
                        DataSources = new ReportDataSourceCollection(),
                        Parameters = subParameters.Select(p => new ReportParameterInfo
                        {
                            Name = p.Name,
                            Values = new List<string> { row != null && p.Value.StartsWith("=Fields!") ? Convert.ToString(row[p.Value.Substring(8).Replace(".Value", "")]) : p.Value }
                        }).ToList()
                    };
                    if (SubreportProcessing != null)
                    {
                        SubreportProcessing(this, args);
                    }
                    lines.Add(new[] { reportName }.Concat(args.Parameters.Select(p => p.Values[0])).ToArray());
                    Lay(subDefinition.Root, args.DataSources, lines);
                }
            }
        }

        private static byte[] Pdf(List<string[]> lines)
        {
            var objects = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>", null, "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>" };
            var pages = new List<int>();
            for (int first = 0; first == 0 || first < lines.Count; first += 60)
            {
                var text = new StringBuilder("BT /F1 9 Tf 40 800 Td 12 TL");
                foreach (string[] line in lines.Skip(first).Take(60))
                {
                    string value = string.Join("    ", line).Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
                    text.Append(" (").Append(new string(value.Select(c => c < 256 ? c : '?').ToArray())).Append(") '");
                }
                text.Append(" ET");
                objects.Add("<< /Length " + text.Length + " >>\nstream\n" + text + "\nendstream");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + objects.Count + " 0 R >>");
                pages.Add(objects.Count);
            }
            objects[1] = "<< /Type /Pages /Kids [" + string.Join(" ", pages.Select(p => p + " 0 R")) + "] /Count " + pages.Count + " >>";

            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (int offset in offsets)
            {
                pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            }
            pdf.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return Encoding.GetEncoding("ISO-8859-1").GetBytes(pdf.ToString());
        }

        private static byte[] Excel(List<string[]> lines)
        {
            XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";
            var workbook = new XElement(ss + "Workbook", new XAttribute(XNamespace.Xmlns + "ss", ss),
                new XElement(ss + "Worksheet", new XAttribute(ss + "Name", "Report"),
                    new XElement(ss + "Table", lines.Select(line => new XElement(ss + "Row",
                        line.Select(cell => new XElement(ss + "Cell", new XElement(ss + "Data", new XAttribute(ss + "Type", "String"), cell))))))));
            var document = new XDocument(new XDeclaration("1.0", "utf-8", null), new XProcessingInstruction("mso-application", "progid=\"Excel.Sheet\""), workbook);
            using (var stream = new MemoryStream())
            {
                document.Save(stream);
                return stream.ToArray();
            }
        }

        private static byte[] Rtf(List<string[]> lines)
        {
            var rtf = new StringBuilder("{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0 Arial;}}\\fs18\n");
            foreach (string[] line in lines)
            {
                foreach (char c in string.Join("\t", line))
                {
                    if (c == '\\' || c == '{' || c == '}') rtf.Append('\\').Append(c);
                    else if (c == '\t') rtf.Append("\\tab ");
                    else if (c > 127) rtf.Append("\\u").Append((int)(short)c).Append('?');
                    else rtf.Append(c);
                }
                rtf.Append("\\par\n");
            }
            return Encoding.ASCII.GetBytes(rtf.Append('}').ToString());
        }

        private static byte[] Image(List<string[]> lines)
        {
            using (var font = new Font(FontFamily.GenericSansSerif, 9))
            using (var bitmap = new Bitmap(1000, 20 + 14 * lines.Count))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (var stream = new MemoryStream())
            {
                graphics.Clear(Color.White);
                for (int i = 0; i < lines.Count; i++)
                {
                    graphics.DrawString(string.Join("    ", lines[i]), font, Brushes.Black, 10, 10 + 14 * i);
                }
                bitmap.Save(stream, ImageFormat.Jpeg);
                return stream.ToArray();
            }
        }
    }
}

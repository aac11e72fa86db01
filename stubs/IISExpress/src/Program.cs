// Stands in for IIS Express (iisexpress.exe) as UIStarterModule (BeldaTia.Core) starts it:
// iisexpress /config:"<WebUI>\WebServer.config". It serves the http bindings of the sites in that
// configuration file, answering each GET with a plain page naming the site, its physical path and
// the path asked for, and writes its start and each request to the console as IIS Express does.
// It runs until it is killed.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Xml;

namespace IISExpress
{
    static class Program
    {
        static int Main(string[] args)
        {
            string configPath = null;
            foreach (string arg in args)
            {
                if (arg.StartsWith("/config:", StringComparison.OrdinalIgnoreCase))
                {
                    configPath = arg.Substring("/config:".Length).Trim('"');
                }
            }
            if (configPath == null)
            {
                Console.Error.WriteLine("usage: iisexpress /config:<file>");
                return 2;
            }

            Console.WriteLine("Starting IIS Express ...");
            XmlDocument config = new XmlDocument();
            config.Load(configPath);

            // Each binding "<ip>:<port>:<host>" becomes a listener prefix; the sites are told apart
            // by the port a request comes in on.
            HttpListener listener = new HttpListener();
            Dictionary<int, XmlElement> sitesByPort = new Dictionary<int, XmlElement>();
            foreach (XmlElement site in config.SelectNodes("/configuration/system.applicationHost/sites/site"))
            {
                foreach (XmlElement binding in site.SelectNodes("bindings/binding[@protocol='http']"))
                {
                    string[] parts = binding.GetAttribute("bindingInformation").Split(':');
                    string host = parts[2].Length > 0 ? parts[2] : (parts[0].Length > 0 ? parts[0] : "*");
                    string prefix = string.Format("http://{0}:{1}/", host, parts[1]);
                    listener.Prefixes.Add(prefix);
                    sitesByPort[int.Parse(parts[1])] = site;
                    Console.WriteLine("Successfully registered URL \"{0}\" for site \"{1}\" application \"/\"", prefix, site.GetAttribute("name"));
                }
            }
            listener.Start();
            Console.WriteLine("Registration completed");
            Console.WriteLine("IIS Express is running.");

            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                HttpListenerRequest request = context.Request;
                HttpListenerResponse response = context.Response;
                Console.WriteLine("Request started: \"{0}\" {1}", request.HttpMethod, request.Url);
                if (request.HttpMethod == "GET")
                {
                    XmlElement site = sitesByPort[request.LocalEndPoint.Port];
                    XmlElement directory = (XmlElement)site.SelectSingleNode("application/virtualDirectory");
                    string page = string.Format("<html><head><title>{0}</title></head><body><p>{0}: {1}{2}</p></body></html>",
                        WebUtility.HtmlEncode(site.GetAttribute("name")),
                        WebUtility.HtmlEncode(directory.GetAttribute("physicalPath")),
                        WebUtility.HtmlEncode(request.Url.AbsolutePath));
                    byte[] body = Encoding.UTF8.GetBytes(page);
                    response.ContentType = "text/html; charset=utf-8";
                    response.ContentLength64 = body.Length;
                    response.OutputStream.Write(body, 0, body.Length);
                }
                else
                {
                    response.StatusCode = 405;
                }
                response.Close();
                Console.WriteLine("Request ended: \"{0}\" with HTTP status {1}.0", request.Url, response.StatusCode);
            }
        }
    }
}

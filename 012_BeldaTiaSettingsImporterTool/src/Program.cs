/*
 * Entry point: with no arguments it runs the Windows Forms wizard; otherwise it parses the options
 * and performs one export or one import through the settings service client. An export asks the
 * service for a byte array and writes it to a file, building a timestamped file name when no path
 * or a directory is given. An import reads the whole file and sends it with the chosen flag mask,
 * falling back to every section when no flag was given. Failures print a short console message,
 * and the detail goes to the trace source.
 */
using System;
using System.IO;
using BeldaTia.SettingsImporterTool.SettingsImporterService;
using System.ServiceModel;
using BeldaTia.SettingsImporterTool.Properties;
using System.Diagnostics;

namespace BeldaTia.SettingsImporterTool
{
    public class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment for the wizard.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            // With no arguments the tool opens its wizard.
            if (args.Length == 0)
            {
                System.Windows.Forms.Application.Run(new ImporterToolWizard());
                return;
            }

            var options = new Options();
            // Parse has already printed usage or error text when it returns false.
            if (!options.Parse(args, Console.Out))
                return;

            // The parameterless constructor takes its endpoint settings from the application's
            // configuration.
            var service = new SettingsImporterServiceClient();

            if (options.ImporterAction == ImporterAction.Export)
            {
                // With no path, the file becomes WMSettings-<timestamp>.gz in the current
                // directory. A directory path gets the same name inside it, and any other value is
                // used as the file name unchanged.
                if (String.IsNullOrWhiteSpace(options.Path))
                    options.Path = String.Format(Constants.PathFormat, Directory.GetCurrentDirectory(), Constants.DefaultSettingsName, DateTime.Now.ToString(Constants.DateTimeFormat));
                else if (Directory.Exists(options.Path))
                    options.Path = String.Format(Constants.PathFormat, options.Path, Constants.DefaultSettingsName, DateTime.Now.ToString(Constants.DateTimeFormat));

                var isPathValid = false;
                try
                {
                    // Serves only as a check: a path that FileInfo's constructor rejects leaves
                    // isPathValid false.
                    var file = new System.IO.FileInfo(options.Path);
                    isPathValid = true;
                }
                catch
                { }

                if (isPathValid)
                {
                    byte[] settings = null;
                    try
                    {
                        settings = service.ExportSettings();
                        // A failed service call or write lands in the catch below, so no success
                        // message is printed.
                        File.WriteAllBytes(options.Path, settings);
                    }
                    catch (Exception exception)
                    {
                        Console.WriteLine(Resources.ExportFailedExit);
                        Log.Trace.TraceEvent(TraceEventType.Error, 0, "Export of settings failed: {0}.", exception);
                        return;
                    }

                    Console.WriteLine(String.Format(Resources.ExportedSettingsFormat, options.Path));
                }
                else
                    Console.WriteLine(String.Format(Resources.SpecifiedPathInvalidFormat, options.Path));
            }
            else
            {
                // An import has no default file, so a missing path ends the run.
                if (String.IsNullOrWhiteSpace(options.Path))
                {
                    Console.WriteLine(String.Format(Resources.SpecifiedFileNotExistFormat, options.Path));
                    return;
                }

                if (File.Exists(options.Path))
                {
                    byte[] settings = File.ReadAllBytes(options.Path);
                    // None means no flag switch was given, so the full mask All (8388607), reports
                    // included, is sent.
                    if (options.ImporterOptions == SettingsImporterOptions.None)
                        options.ImporterOptions = SettingsImporterOptions.All;

                    try
                    {
                        service.ImportSettings(settings, options.ImporterOptions);
                    }
                    catch (Exception exception)
                    {
                        Console.WriteLine(Resources.ImportFailedExit);
                        Log.Trace.TraceEvent(TraceEventType.Error, 0, "Import of settings failed: {0}.", exception);
                        return;
                    }

                    // The mask is formatted by its enum names, so the message lists the chosen
                    // sections.
                    Console.WriteLine(String.Format(Resources.SuccessfullyImportedFormat, options.ImporterOptions, options.Path));
                }
                else
                    Console.WriteLine(String.Format(Resources.SpecifiedFileNotExistFormat, options.Path));
            }
        }
    }
}

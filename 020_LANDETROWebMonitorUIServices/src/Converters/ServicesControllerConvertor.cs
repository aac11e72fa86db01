/*
 * Converts UI models for services and credentials into the services-controller types.
 */
using System;
using System.Collections.Generic;
using LANDETRO.WebMonitor.UI.Services.Models;
using LANDETRO.WebMonitor.UI.Services.ServicesController;

namespace LANDETRO.WebMonitor.UI.Services.Converters
{
  internal static class ServicesControllerConvertor
  {
    /// <summary>
    /// Lookup table with four entries. A UI service value missing from this table cannot be
    /// converted.
    /// </summary>
    private static readonly Dictionary<Models.BeldaTiaService, ServicesController.BeldaTiaService> converter = new Dictionary<Models.BeldaTiaService, ServicesController.BeldaTiaService>
    {
      { Models.BeldaTiaService.Core, ServicesController.BeldaTiaService.Core },
      { Models.BeldaTiaService.Proxy, ServicesController.BeldaTiaService.Proxy },
      { Models.BeldaTiaService.ISA, ServicesController.BeldaTiaService.ISA },
      { Models.BeldaTiaService.TMG, ServicesController.BeldaTiaService.TMG },
    };

    public static ServicesController.BeldaTiaService ToCoreData(this Models.BeldaTiaService input)
    {
      // Unknown values throw ArgumentOutOfRangeException instead of the KeyNotFoundException the
      // indexer would raise.
      if (converter.ContainsKey(input))
      {
        return converter[input];
      }
      else
        throw new ArgumentOutOfRangeException($"unknown service type: {input}");
    }

    public static ServicesController.Credentials ToCoreData(this Models.Credentials input)
    {
      // A null input throws NullReferenceException. The user name and password are assigned as is.
      return new ServicesController.Credentials() { UserName = input.UserName, Password = input.Password };
    }
  }
}

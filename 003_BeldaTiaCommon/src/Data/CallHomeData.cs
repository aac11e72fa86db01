/*
 * Plain holder of call-home values: URL, product code and version, build, key, evaluation flag and
 * days, language, install ID, email and a typed value. ToString lists all twelve on one line.
 */
using System;

namespace BeldaTia.Common.Data
{
  public class CallHomeData
  {
    public string URL;
    public string ProductCode;
    public string Key;
    public int Eval;
    public string LangId;
    public CallHomeType Type;
    public string Value;
    public string InstallId;
    public int EvalDays;
    public string Email;
    public string ProductVersion;
    public string Build;

    public override string ToString()
    {
      return string.Format( "URL: {0}, Product code: {1}, Key: {2}, Eval: {3}, LangId: {4}, Type: {5}, Value: {6}, Install Id: {7}, Eval Days: {8} Email: {9} Product Version: {10} Build: {11}", URL, ProductCode, Key, Eval, LangId, Type, Value, InstallId, EvalDays, Email, ProductVersion, Build );

    }
  }
}

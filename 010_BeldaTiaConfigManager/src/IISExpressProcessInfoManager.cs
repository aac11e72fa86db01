/*
 * Stores and reads back an IIS Express process's id, name and start time as one colon-separated
 * config value under IISExpressProcessInfo; an empty value means no process is recorded.
 */
using System.Diagnostics;
using BeldaTia.Common.Data;

namespace BeldaTia.ConfigManager
{
    public class IISExpressProcessInfoManager
    {
        public void SetIISExpressProcessInfo(Process processInfo)
        {
            ConfigHelper.SetItemValue("IISExpressProcessInfo", CustomProcessInfoToString(processInfo));
        }

        private string CustomProcessInfoToString(Process processInfo)
        {
            // Argument 1 is the ':' separator, so process 4242 named iisexpress gives
            // "4242:iisexpress:" followed by its start ticks, the three parts
            // CustomProcessInfoFromString splits apart again.
            string customProcessInfo = string.Format("{0}{1}{2}{1}{3}",
                processInfo.Id, ':', processInfo.ProcessName, processInfo.StartTime.Ticks);
            return customProcessInfo;
        }

        public void ClearIISExpressProcessInfo()
        {
            ConfigHelper.SetItemValue("IISExpressProcessInfo", string.Empty);
        }

        public CustomProcessInfo GetIISExpressProcessInfo()
        {
            string customProcessInfo = ConfigHelper.GetItemValue("IISExpressProcessInfo");
            return CustomProcessInfoFromString(customProcessInfo);
        }

        private CustomProcessInfo CustomProcessInfoFromString(string customProcessInfo)
        {
            CustomProcessInfo customProcessInfoObj = null;
            // A cleared or absent value yields null instead of an object.
            if (!string.IsNullOrEmpty(customProcessInfo))
            {
                string[] portion = customProcessInfo.Split(':');
                customProcessInfoObj = new CustomProcessInfo()
                {
                    Id = int.Parse(portion[0]),
                    Name = portion[1],
                    StartTimeTicks = long.Parse(portion[2])
                };
            }
            return customProcessInfoObj;
        }
    }
}

/*
 * Contract to read and replace the logging options as one LoggingOptions object.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
	public interface ILoggingSettings
	{
		LoggingOptions GetLoggingSettings();
		void UpdateLoggingSettings (LoggingOptions settings);
	}
}

/*
 * Inputs for applying one patch: the base file to update, the patch file, and the expected MD5 of
 * the patched result.
 */
namespace BeldaTia.AutoUpdate
{
    public class DifferentialUpdateExtractorSettings
    {
        public string BaseEngineUpdatePath { get; set; }

        public string PatchFilePath { get; set; }

        public string ServerEngineVersionInfoMd5 { get; set; }
    }
}

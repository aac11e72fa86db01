/*
 * Converts file-type definitions from the common data model into contract MimeType records,
 * tagging each with the caller's isCustom flag. Declared MIME types, extensions and detected MIME
 * strings are lower-cased with invariant culture along the way. ConvertFileTypes yields nothing
 * for a null sequence.
 */
using System.Collections.Generic;
using System.Linq;
using Contracts;
using BeldaTia.Common.Data;

namespace BeldaTia.FilterComm
{
    public class FilterFileTypesConverter
    {
        public MimeType ConvertFileType(FileType fileType, bool isCustom)
        {
            return new MimeType
            {
                Id = fileType.ID,
                Name = fileType.Name,
                IsCustom = isCustom,
                MimeValue = fileType.MimeTypeReported,
                ProposedMimeTypes = ConvertStringList(fileType.DeclaredMimeTypes),
                DetectedMimeTypes = ConvertDetectedMimeTypes(fileType.DetectedMimeTypes),
                Extensions = ConvertStringList(fileType.Extensions)
            };
        }

        public IEnumerable<MimeType> ConvertFileTypes(IEnumerable<FileType> fileTypes, bool isCustom)
        {
            if (fileTypes != null)
            {
                foreach (FileType fileType in fileTypes)
                {
                    // Because of yield, each conversion runs only as the result is enumerated, and
                    // runs again on every fresh enumeration.
                    yield return ConvertFileType(fileType, isCustom);
                }
            }
        }

        private static List<string> ConvertStringList(IEnumerable<string> data)
        {
            if (data == null)
            {
                return null;
            }

            // A null list stays null rather than becoming empty. ToList copies the input before
            // the lower-cased strings are produced.
            return data.ToList().ConvertAll(m => m.ToLowerInvariant());
        }

        private List<Contracts.DetectedMimeType> ConvertDetectedMimeTypes(DetectedMimeTypes detectedMimeType)
        {
            var detectedTypes = new List<Contracts.DetectedMimeType>();
            foreach (var t in detectedMimeType)
            {
                detectedTypes.Add(new Contracts.DetectedMimeType
                {
                    Mime = t.Mime.ToLowerInvariant(),
                    IsFinal = t.IsFinal
                });
            }
            return detectedTypes;
        }
    }
}

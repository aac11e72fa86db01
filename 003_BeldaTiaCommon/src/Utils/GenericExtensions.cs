using System;
using System.Runtime.Serialization;
using System.IO;

namespace BeldaTia.Common.Utils
{
    /// <summary>
    /// This class defines a group of generic extension methods for use with objects.
    /// </summary>
    public static class GenericExtensions
    {
        /// <summary>
        /// Checks whether an object is <see langword="null"/>.
        /// </summary>
        /// <remarks>
        /// The method use reference equality to a perform the check, as per MSDN.
        /// <c>
        /// Referenced from "http://msdn.microsoft.com/en-us/library/
        /// system.object.referenceequals.aspx
        /// </c>
        /// </remarks>
        /// <param name="source">The object to be checked for nullity</param>
        /// <returns>Value indicating whether the source object being <see langword="null"/> or not</returns>
        public static bool IsNull<T>(this T source) where T : class
        {
            // ReferenceEquals ignores any == overload on T.
            return object.ReferenceEquals(source, null);
        }

        /// <summary>
        /// Checks whether an object is not <see langword="null"/>.
        /// </summary>
        /// <param name="source">The object to be checked for non-nullity</param>
        /// <returns>Value indicating whether the source object being not <see langword="null"/> or not</returns>
        public static bool IsNotNull<T>(this T source) where T : class
        {
            return !IsNull(source);
        }

        /// <summary>
        /// Clone an object so as to obtain another instance of an object that is
        /// indepdendent and whose state can be individually changed.
        /// </summary>
        /// <typeparam name="T">The type of the object to be cloned</typeparam>
        /// <param name="source">The source object to be cloned</param>
        /// <returns>A clone of the source object</returns>
        public static T Clone<T>(this T source) where T : class
        {
            // Checked on the static type T and before the null test, so a non-serializable T
            // throws even for a null source.
            if (!typeof(T).IsSerializable)
            {
                throw new ArgumentException("The type must be serializable.");
            }

            if (source.IsNull())
            {
                return default(T);
            }

            MemoryStream memoryStream = new MemoryStream();

            try
            {
                // Built from the runtime type so the copy keeps the actual type of source, which
                // makes the cast back to T hold.
                DataContractSerializer serializer = new DataContractSerializer(source.GetType());

                serializer.WriteObject(memoryStream, source);

                // Rewind so ReadObject starts at the bytes just written.
                memoryStream.Seek(0, SeekOrigin.Begin);

                return (T)serializer.ReadObject(memoryStream);
            }
            finally
            {
                if (memoryStream != null)
                {
                    memoryStream.Dispose();
                }
            }
        }
    }
}

using System;
using System.Runtime.InteropServices;

namespace LANDETRO.ML.MiddleMan
{
    /// <summary>
    /// Read has PreserveSig, so it returns its HRESULT instead of throwing. Write does not, so a
    /// failing HRESULT becomes an exception.
    /// </summary>
    [ComImport, GuidAttribute("55272A00-42CB-11CE-8135-00AA004BB851")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPropertyBag
    {
        // Used to write those specific items to a flexible structure and from it
        // Here, we employ the use of VARIANT to "package" our custom data. 
        // Literally, it means variable type. That is, the items, or rather the values 
        // within it, can be changed from one to another. 
        [PreserveSig]
        int Read([In, MarshalAs(UnmanagedType.LPWStr)] String pszPropName,
                             [Out, MarshalAs(UnmanagedType.Struct)] out Object pVar,
                             [In] IntPtr pErrorLog);

        /// <summary>
        /// The value is passed by ref and marshalled as a VARIANT, so each caller boxes it in an
        /// Object first.
        /// </summary>
        void Write([In, MarshalAs(UnmanagedType.LPWStr)] String pszPropName,
                             [In, MarshalAs(UnmanagedType.Struct)] ref Object pVar);
    }
}

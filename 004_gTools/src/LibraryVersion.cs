using System;
using System.Data.Odbc;

namespace gTools
{
    /// <summary>
    /// The LibraryVersion class is used to store library version information when using the gLibrary create library evaluation tool.
    /// </summary>
    public class LibraryVersion
    {
        ///<summary>
        ///The Name property is populuated with the Type as a user friendly string
        ///</summary>
        public string Name;
        /// <summary>
        /// The Version string is populated in the following format gLibraryDLLMajorNumber.gLibraryDLLMinorNumber.LibraryFileSchemaNumber.FileChangeNumber
        ///</summary>
        public string Version;
        /// <summary>
        /// The Type enum indentifies the version number as a gLibrary DLL version or library file version.
        ///</summary>
        public LibraryType Type;
        /// <summary>
        /// The UpToDate flag indicates whether or not the file/DLL being evaluated is the most up to date version.
        ///</summary>
        public bool UpToDate = true;
    }
}

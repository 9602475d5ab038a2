using System;
using CPGraphic.Document;
using SysaNix;

namespace Bentley.topoGRAPH.Tg98Converter
{
    /// <summary>
    /// Strutucture for result for file conversion
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ConvertionResult<T>
    {
        /// <summary>
        /// The Graphic document 
        /// </summary>
        public CPGraphDoc GraphDoc;

        /// <summary>
        /// The file name to convert
        /// </summary>
        public string FileName;
        

        /// <summary>
        /// The aditional information
        /// </summary>
        public T AditionalInfo;

        /// <summary>
        /// The type of file
        /// </summary>
        public Common.ConvertionType Type;

        /// <summary>
        /// If convertion was successfull
        /// </summary>
        public bool Succeed;


    }
}

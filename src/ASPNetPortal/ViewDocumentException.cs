/*
 * Defines an exception whose message is a local path, wrapping the exception that caused it.
 */
namespace ASPNetPortal
{
    #region System
    using System;
    #endregion
    public class ViewDocumentException : Exception
    {
        /// <summary>
        /// The path becomes Message; innerException goes to InnerException.
        /// </summary>
        public ViewDocumentException(string localPath, Exception innerException)
            : base(localPath, innerException)
        {
        }
    }
}

// Stand-in for the PDM (Vault) server's client library: the extension framework's error type, which
// the program's WebServiceManager and credential classes throw.
using System;

namespace Autodesk.Connectivity.Extensibility.Framework
{
    public enum ErrorCodes
    {
        UNEXPECTED_ERROR,
        EXTENSION_INTERNAL_EXCEPTION
    }

    public class ExtensionException : Exception
    {
        public ExtensionException(ErrorCodes errorCode, string message)
            : base(message)
        {
            ErrorCode = errorCode;
        }

        public ErrorCodes ErrorCode { get; private set; }
    }
}

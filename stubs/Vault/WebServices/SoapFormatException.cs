// Stand-in for Microsoft.Web.Services3 (the SOAP layer under the PDM server's client library):
// the error for an answer that cannot be read. Here it is thrown when the store's index cannot be
// read (VaultStore.cs).
using System;

namespace Microsoft.Web.Services3
{
    public class SoapFormatException : Exception
    {
        internal SoapFormatException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}

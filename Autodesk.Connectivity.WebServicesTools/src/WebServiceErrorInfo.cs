/*
 * Classifies an exception. A SoapException whose detail carries an error code that parses as an
 * integer becomes a web service error. That code is then checked against a fixed list to set
 * HasRestrictions.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace Autodesk.Connectivity.WebServicesTools
{
    public class WebServiceErrorInfo
    {
        public Exception Exception { get; private set; }
        public bool IsWebServiceError { get; private set; }
        public int ErrorCode { get; private set; }
        public bool HasRestrictions { get; private set; }

        private static int[] m_restrictionCodes = { 308, 1092, 1387, 1633 };

        public WebServiceErrorInfo(Exception ex)
        {
            Exception = ex;
            // A value of -1 means no code was read.
            ErrorCode = -1;
            IsWebServiceError = false;

            SoapException sEx = ex as SoapException;
            if (sEx != null)
            {
                try
                {
                    // Any missing node or non-numeric text throws into the catch. For example,
                    // code text " 1092 " trims and parses to 1092, which is in the list, so
                    // HasRestrictions becomes true.
                    string errCode = sEx.Detail["sl:sldetail"]["sl:errorcode"].InnerText.Trim();
                    ErrorCode = Int32.Parse(errCode);
                    IsWebServiceError = true;
                }
                catch
                {
                    // it's not a web service error, but it is a soap exception; the
                    // defaults set above already describe that case.
                }
            }

            if (IsWebServiceError)
            {
                HasRestrictions = m_restrictionCodes.Contains(ErrorCode);
            }

        }

    }
}

// Stand-in for Microsoft.Reporting.WinForms (Report Viewer): a rendering warning and the processing error.
using System;

namespace Microsoft.Reporting.WinForms
{
    public class Warning
    {
        public string Code { get; set; }

        public string Message { get; set; }
    }

    public class LocalProcessingException : Exception
    {
        public LocalProcessingException(string message, Exception innerException = null)
            : base(message, innerException)
        {
        }
    }
}

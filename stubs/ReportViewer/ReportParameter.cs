// Stand-in for Microsoft.Reporting.WinForms (Report Viewer): a named report parameter with its values.
using System.Collections.Specialized;

namespace Microsoft.Reporting.WinForms
{
    public class ReportParameter
    {
        public ReportParameter(string name)
        {
            Name = name;
        }

        public ReportParameter(string name, string value)
        {
            Name = name;
            Values.Add(value);
        }

        public string Name { get; set; }

        public StringCollection Values { get; } = new StringCollection();
    }

    /// <summary>What the report knows of one parameter: its name and the values set on it.</summary>
    public class ReportParameterInfo
    {
        internal ReportParameterInfo(string name, StringCollection values)
        {
            Name = name;
            Values = values;
        }

        public string Name { get; }

        public StringCollection Values { get; }
    }
}

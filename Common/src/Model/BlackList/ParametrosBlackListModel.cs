/*
 * Bundles the proxy settings with the string credentials and identifiers that are passed together
 * as parameters; nothing has a default, so unset values stay null.
 */
namespace Common.src.Model.BlackList
{
    public class ParametrosBlackListModel
    {
        public ProxyModel Proxy { get; set; }
        public string RFCContratacion { get; set; }
        public string PasswordContratacion { get; set; }
        public string RFC { get; set; }
        public string ID { get; set; }
        public string Key { get; set; }
    }
}

/*
 * Holds a proxy host and port, with IsProxy defaulting to false.
 */
namespace Common.src.Model
{
    public class ProxyModel
    {
        public string  Host { get; set; }

        public int  Port { get; set; }

        public bool IsProxy { get; set; } = false;
    }
}

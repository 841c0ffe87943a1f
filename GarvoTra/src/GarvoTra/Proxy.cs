/*
 * Proxy settings read by UserAgent, which uses Host and Port only when IsProxy is true.
 */
namespace GarvoTra {
	public class Proxy {
		public bool IsProxy { get; set; } //es opcional
		public string Host { get; set; }
		public int Port { get; set; }
	}
}

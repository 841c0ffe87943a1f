/*
 * Pairs a UUID string in Value with an amount in Importe.
 */
namespace Common.src.Model
{
    public class UUID
    {
        public string Value { get; set; }
        public double Importe { get; set; }
    }
}

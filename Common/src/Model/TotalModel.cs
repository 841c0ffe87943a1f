/*
 * Pairs a text description with an amount to form one labelled total line.
 */
namespace Common.src.Model
{
    public class TotalModel
    {
        public string Descripcion { get; set; }
        public double Importe { get; set; }
    }
}

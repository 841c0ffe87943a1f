/*
 * Builds objects for the two payment methods. Unlike the other key sets, the keys are three-letter
 * text, "PUE" and "PPD", and each factory returns a new instance with its static description.
 */
namespace Common.src.Utilerias.CFDI
{
    public class MetodoPagoUtil
    {
        public static string PAGO_SOLA_EXHIBICION = "Pago en una sola exhibición";
        public static string PAGO_PARCIALIDADES_DIFERIDO = "Pago en parcialidades o diferido";
        private string _clave = "";
        private string _descripcion = "";

        public MetodoPagoUtil(string clave, string descripcion)
        {
            _clave = clave;
            _descripcion = descripcion;
        }

        public static MetodoPagoUtil _PAGO_SOLA_EXHIBICION()
        {
            // Prints as "PUE-Pago en una sola exhibición". The key is letters, so it cannot be
            // parsed as a number.
            return new MetodoPagoUtil("PUE", PAGO_SOLA_EXHIBICION);
        }

        public static MetodoPagoUtil _PAGO_PARCIALIDADES_DIFERIDO()
        {
            return new MetodoPagoUtil("PPD", PAGO_PARCIALIDADES_DIFERIDO);
        }

        public override string ToString()
        {
            return this.Clave + "-" + Descripcion;
        }

        public string Descripcion
        {
            get { return _descripcion; }
            set { _descripcion = value; }
        }

        public string Clave
        {
            get { return _clave; }
            set { _clave = value; }
        }
    }
}

/*
 * Holds the base, percentage and amount of a service commission as auto-properties, with extra
 * set/get methods that read and write the same properties. Importe is stored as given, not
 * computed from Base and Porcentaje, and Porcentaje is a string that no arithmetic here uses.
 */
namespace CFDI.src.Complementos.ServiciosPlataformasTecnologicas
{
    public class ComisionDelServicio
    {
        public double Base { get; set; }
        public string Porcentaje { get; set; }
        public double Importe { get; set; }

        public void setBase(double baseServicio) {
            this.Base = baseServicio;
        }

        public void setPorcentaje(string porcentaje) {
            this.Porcentaje = porcentaje;
        }

        public void setImporte(double importe)
        {
            this.Importe = importe;
        }


        public double getBase() {
            return this.Base;
        }

        public string getPorcentaje() {
            return this.Porcentaje;
        }

        public double getImporte() {
            return this.Importe;
        }
        

    }
}

/*
 * Keeps three text values: a start month, an end month and a fiscal year. They are stored and
 * returned exactly as given, with no trimming, cleaning or range checks, unlike the getters in the
 * classes around it.
 */
using CFDI.src.Utils;
using System.Xml.Serialization;

namespace CFDI
{
    public class Periodo {

        private string MesIni;
        private string MesFin;
        private string Ejercicio;

        public void setMesIni(string mesIni) {
            this.MesIni = mesIni;
        }

        public string getMesIni() {
            return MesIni;
        }

        public void setMesFin(string mesFin) {
            this.MesFin = mesFin;
        }

        public string getMesFin() {
            return MesFin;
        }

        public void setEjercicio(string ejercicio) {
            this.Ejercicio = ejercicio;
        }

        public string getEjercicio() {
            return Ejercicio;
        }

    }
}

/*
 * Holds the EnajenaciondeAcciones values: Version and ContratoIntermediacion strings plus Ganancia
 * and Perdida amounts. Each value has a setter that returns what it stored and a getter.
 */
using System;

namespace CFDI.src.Complementos.EnajenaciondeAcciones
{
    public class EnajenaciondeAcciones
    {
        public string Version;
        public string ContratoIntermediacion;
        /// <summary>
        /// Both amounts default to 0 when never set, and no check ties them together, so a caller
        /// may set both at once or leave both at zero.
        /// </summary>
        public double Ganancia;
        public double Perdida;

        public string setVersion(string version)
        {
            return this.Version = version;
        }

        public string getVersion()
        {
            return this.Version;
        }

        public string setContratoIntermediacion(string contratoIntermediacion)
        {
            return this.ContratoIntermediacion = contratoIntermediacion;
        }

        public string getContratoIntermediacion()
        {
            return this.ContratoIntermediacion;
        }

        public double setGanancia(double ganancia)
        {
            return this.Ganancia = ganancia;
        }

        public double getGanancia()
        {
            return this.Ganancia;
        }

        public double setPerdida(double perdida)
        {
            return this.Perdida = perdida;
        }

        public double getPerdida()
        {
            return this.Perdida;
        }
    }
}

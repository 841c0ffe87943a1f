/*
 * Holds the private-school complement values as public string properties. Each has a set method
 * that stores the value raw and a get method that returns it passed through the cleanInput
 * extension.
 */
using CFDI.src.Utils;
using System;

namespace CFDI.src.Complementos.InstitucionesEducativasPrivadas
{
    public class InstitucionesEducativasPrivadas
    {
        /// <summary>
        /// Reading a property directly skips cleanInput, so Version and getVersion() can differ for
        /// the same object.
        /// </summary>
        public string Version { get; set; }
        public string NombreAlumno { get; set; }
        public string CURP { get; set; }
        public string NivelEducativo { get; set; }
        public string AutRVOE { get; set; }
        public string RfcPago { get; set; }


        /// <summary>
        /// cleanInput runs on each read and its result is not stored back, so the property keeps
        /// the raw value and repeated reads repeat the work.
        /// </summary>
        public string getVersion()
        {
            return this.Version.cleanInput();
        }


        public void setVersion(string version)
        {
            this.Version = version;
        }


        public string getNombreAlumno()
        {
            return NombreAlumno.cleanInput();
        }


        public void setNombreAlumno(string nombrAlumno)
        {
            this.NombreAlumno = nombrAlumno;
        }


        public string getNivelEducativo()
        {
            return NivelEducativo.cleanInput();
        }


        public void setNivelEducativo(string nivelEducativo)
        {
            this.NivelEducativo = nivelEducativo;
        }


        public string getRfcPago()
        {
            return RfcPago.cleanInput();
        }


        public void setRfcPago(string rfc)
        {
            this.RfcPago = rfc;
        }


        public string getAutRVOE()
        {
            return AutRVOE.cleanInput();
        }


        public void setAutRVOE(string autRVOE)
        {
            this.AutRVOE = autRVOE;
        }


        public string getCURP()
        {
            return this.CURP.cleanInput();
        }


        /// <summary>
        /// Stores the CURP as given; getCURP applies cleanInput only on the way out.
        /// </summary>
        public void setCURP(string curp)
        {
            this.CURP = curp;
        }
    }
}

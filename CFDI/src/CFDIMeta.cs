/*
 * Carries descriptive metadata about a document: certifier, file paths, dates, validity display
 * data, status, cancellation date, movement and type. Every field is a public string and has a
 * matching get and set method. Because the fields are public, callers can write them directly or
 * through the setters with the same result, since no setter transforms or validates its input.
 * Dates are kept as text, so their format is whatever the caller supplies, and nothing here parses
 * or compares them.
 */
using System.Xml.Serialization;

namespace CFDI.src
{
    public class CFDIMeta
    {

        /// <summary>
        /// All fields start as null, and the getters return null for any value that was never
        /// assigned.
        /// </summary>
        public string PACCertificador;
        /// <summary>
        /// The two path fields are independent, and nothing ensures that they point to the same
        /// document or that either file exists.
        /// </summary>
        public string PathXMLSAT;
        public string PAthXMLLocal;
        /// <summary>
        /// This date and FechaDescarga are plain text, so sorting or comparing them works character
        /// by character unless the caller parses them first.
        /// </summary>
        public string FechaCetificacion;
        public string FechaDescarga;
        public string TipoValidez;
        /// <summary>
        /// An index and a description for a validity image are kept as text, so an index such as
        /// "2" is not checked as a number.
        /// </summary>
        public string IndexImagenVaalidez;
        public string DescricionImagenValidez;

    
        /// <summary>
        /// The status, cancellation date and movement are stored separately, so setting a status
        /// does not fill in or clear the cancellation date.
        /// </summary>
        public string Estatus;
        public string FechaCancelacion;
        public string Movimiento;

        public string Tipo;


        /// <summary>
        /// The setters assign their parameters through this, because each parameter has the same
        /// name as its field.
        /// </summary>
        public void setPACCertificador(string PACCertificador)
        {
            this.PACCertificador = PACCertificador;
        }

        public string getPACCertificador()
        {
            return this.PACCertificador;
        }


        /// <summary>
        /// The type is free text, and no list of allowed values is enforced here.
        /// </summary>
        public void setTipo(string Tipo)
        {
            this.Tipo = Tipo;
        }

        public string getTipo()
        {
            return this.Tipo;
        }
        



        public void setPathXMLSAT(string PathXMLSAT)
        {
            this.PathXMLSAT = PathXMLSAT;
        }

        public string getPathXMLSAT()
        {
            return this.PathXMLSAT;
        }

        public void setMovimiento(string Movimiento)
        {
            this.Movimiento = Movimiento;
        }

        public string getMovimiento()
        {
            return this.Movimiento;
        }







        public void setPAthXMLLocal(string PAthXMLLocal)
        {
            this.PAthXMLLocal = PAthXMLLocal;
        }

        public string getPAthXMLLocal()
        {
            return this.PAthXMLLocal;
        }

        public void setFechaCetificacion(string FechaCetificacion)
        {
            this.FechaCetificacion = FechaCetificacion;
        }

        public string getFechaCetificacion()
        {
            return this.FechaCetificacion;
        }

        public void setFechaDescarga(string FechaDescarga)
        {
            this.FechaDescarga = FechaDescarga;

        }

        public string getFechaDescarga()
        {
            return this.FechaDescarga;
        }


        public void setTipoValidez(string TipoValidez)
        {
            this.TipoValidez = TipoValidez;
        }

        public string getTipoValidez()
        {
            return this.TipoValidez;
        }


        public void setIndexImagenVaalidez(string IndexImagenVaalidez)
        {
            this.IndexImagenVaalidez = IndexImagenVaalidez;

        }

        public string getIndexImagenVaalidez()
        {
            return this.IndexImagenVaalidez;
        }

        public void setDescricionImagenValidez(string DescricionImagenValidez)
        {
            this.DescricionImagenValidez = DescricionImagenValidez;
        }

        public string getDescricionImagenValidez()
        {
            return this.DescricionImagenValidez;
        }

        public void setEstatus(string Estatus)
        {
            this.Estatus = Estatus;
        }

        public string getEstatus()
        {
            return this.Estatus;
        }

        public void setFechaCancelacion(string FechaCancelacion)
        {
            this.FechaCancelacion = FechaCancelacion;
        }

        public string getFechaCancelacion()
        {
            return this.FechaCancelacion;
        }
    }
}

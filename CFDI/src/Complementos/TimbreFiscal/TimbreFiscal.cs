/*
 * Holds stamp data for a document: a version, a UUID, a stamping date, two seals, a certificate
 * number, a response string, an RFC and a text field. Each setter stores its value and returns it,
 * and only setFechaTimbrado runs a check first. The getters for both seals and for the certificate
 * number pass the stored string through cleanInput before returning it. The other getters return
 * their values exactly as stored.
 */
using System;
using static CFDI.src.Utils.CFDIUtils;

namespace CFDI.src.Complementos.TimbreFiscal
{
    public class TimbreFiscal
    {
        /// <summary>
        /// The constant and the version field start with the same text, but setVersion changes only
        /// the field, so VERSION stays fixed.
        /// </summary>
        public const string VERSION = "3.2";
        private string version = "3.2";
        private UUID uuid;
        private DateTime fechaTimbrado;
        private string selloCFD;
        private string numeroCertificado;
        private string selloSAT;
        private string response;
        private RFC rfcProveedorCertificador;
        private string leyenda;

        public string setVersion(string version)
        {
            return this.version = version;
        }

        public string getVersion()
        {
            return version;
        }

        public UUID setUUID(UUID uuid)
        {
            return this.uuid = uuid;
        }

        public UUID getUUID()
        {
            return uuid;
        }

        /// <summary>
        /// isValidFecha from CFDIUtils is called only for its effect and its result is not used; if
        /// it throws, the assignment below does not run and the previous date is kept.
        /// </summary>
        public DateTime setFechaTimbrado(DateTime fechaTimbrado)
        {
            isValidFecha(fechaTimbrado);            
            return this.fechaTimbrado = fechaTimbrado;
        }

        /// <summary>
        /// Before any set, this returns default(DateTime), which is DateTime.MinValue.
        /// </summary>
        public DateTime getFechaTimbrado()
        {
            return fechaTimbrado;
        }

        public string setSelloCFD(string selloCFD)
        {
            return this.selloCFD = selloCFD;
        }

        public string getSelloCFD()
        {
            return selloCFD.cleanInput();
        }

        public string setNumeroCertificadoSAT(string numeroCertificado)
        {
            return this.numeroCertificado = numeroCertificado;
        }

        /// <summary>
        /// Reads the field stored by setNumeroCertificadoSAT, cleaned through cleanInput like the
        /// two seal getters.
        /// </summary>
        public string getNumeroCertificadorSAT()
        {
            return numeroCertificado.cleanInput();
        }

        public string setSelloSAT(string selloSAT)
        {
            return this.selloSAT = selloSAT;
        }

        public string getSelloSAT()
        {
            return selloSAT.cleanInput();
        }

        public string setReponse(string response)
        {
            return this.response = response;
        }

        public string getResponse()
        {
            return response;
        }

        public RFC setRFCProovedorCerficador(RFC rfcProveedorCertificador)
        {
            return this.rfcProveedorCertificador = rfcProveedorCertificador;
        }

        public RFC getRFCProovedorCertificador()
        {
            return rfcProveedorCertificador;
        }

        public string setLeyenda(string leyenda)
        {
            return this.leyenda = leyenda;
        }

        public string getLeyenda()
        {
            return leyenda;
        }

    }
}

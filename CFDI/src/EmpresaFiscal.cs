/*
 * Holds the fiscal data of one party to a document: RFC, name, regime, nationality, CURP, tax
 * residence, addresses and related identifiers. Values are stored as given, and only the name is
 * checked on entry. The getters treat missing text differently: some return null, some return an
 * empty string, and some pass null to cleanInput. The regime field is shared by two setter and
 * getter pairs.
 */
using CFDI.src.Utils;

namespace CFDI.src
{

    public class EmpresaFiscal
    {
        /// <summary>
        /// Written by both setRegimen and setRegimenFiscal, so the last call wins, and the two
        /// getters read it differently.
        /// </summary>
        private string regimen;
        private string FacAtrAdquirente;
        private string nombre;
        private string nacionalidad;
        private RFC rfc;
        /// <summary>
        /// The general address, the place of issue and the fiscal domicile are set and read
        /// independently, and each stays null until set.
        /// </summary>
        private Direccion direccion;
        private Direccion expedidoEn;
        private Direccion domicilioFiscal;
        private string usoCFDI;
        private string curp;
        private ResidenciaFiscal residenciaFiscal;
        private string numeroRegistroTributario;
        private string uuid;

        /// <summary>
        /// The RFC is optional here and can be supplied later through setRFC.
        /// </summary>
        public EmpresaFiscal(RFC rfc = null)
        {
            this.rfc = rfc;
        }

        public void setRegimen(string regimen)
        {
            this.regimen = regimen;
        }

        public string getRegimen()
        {
            // The null-conditional Trim turns a missing regime into null, which is what cleanInput
            // then receives.
            return CFDIUtils.cleanInput(this.regimen?.Trim());
        }

        public void setFacAtrAdquirente(string facAtrAdquirente)
        {
            FacAtrAdquirente = facAtrAdquirente;
        }

        public string getFacAtrAdquirente()
        {
            return CFDIUtils.cleanInput(FacAtrAdquirente);
        }

        public string setNombre(string nombre)
        {
            // Null or empty names are stored without the length check.
            if (!string.IsNullOrEmpty(nombre))
            {
                CFDIUtils.isValidMenorQueDocientosCincuenta(nombre);
            }
            this.nombre = nombre;
            return nombre;
        }

        public string setNacionalidad(string nacionalidad)
        {
            this.nacionalidad = nacionalidad;
            return nacionalidad;
        }

        public string getNacionalidad()
        {
            return this.nacionalidad;
        }

        public string getNombre()
        {
            return this.nombre;
        }

        public void setNumeroRegistroTributario(string numeroRegistroTributario)
        {
            this.numeroRegistroTributario = numeroRegistroTributario;
        }

        public string getNumeroRegistroTributario()
        {
            return CFDIUtils.cleanInput(this.numeroRegistroTributario?.Trim());
        }

        public void setRFC(RFC rfc)
        {
            this.rfc = rfc;
        }

        public RFC getRFC()
        {
            return this.rfc;
        }

        public void setDireccion(Direccion direccion)
        {
            this.direccion = direccion;
        }

        public Direccion getDireccion()
        {
            return direccion;
        }

        public void setExpedidoEn(Direccion expedidoEn)
        {
            this.expedidoEn = expedidoEn;
        }

        public Direccion getExpedidoEn()
        {
            return expedidoEn;
        }

        public void setDomicilioFiscal(Direccion domicilioFiscal)
        {
            this.domicilioFiscal = domicilioFiscal;
        }

        public Direccion getDomicilioFiscal()
        {
            return domicilioFiscal;
        }

        public void setUsoCFDI(string usoCFDI)
        {
            this.usoCFDI = usoCFDI;
        }

        public string getUsoCFDI()
        {
            // Null and empty both come back as an empty string, so this getter never returns null.
            string usocfdi = "";
            if (!string.IsNullOrEmpty(this.usoCFDI))
            {
                usocfdi = this.usoCFDI;
            }

            return usocfdi;
        }

        public void setCurp(string curp)
        {
            this.curp = curp;
        }

        public string getCurp()
        {
            string curpo = "";
            if (!string.IsNullOrEmpty(curp))
            {
                curpo = curp;
            }
            return curpo;
        }

        public void setRegimenFiscal(string regimen)
        {
            this.regimen = regimen;
        }

        public string getRegimenFiscal()
        {
            // Returns the regime trimmed but, unlike getRegimen, not passed through cleanInput; a
            // null regime yields an empty string.
            string re = "";
            if (regimen != null)
            {
                re = regimen?.Trim();
            }
            return re;
        }

        public void setResidenciaFiscal(ResidenciaFiscal residenciaFiscal)
        {
            this.residenciaFiscal = residenciaFiscal;
        }

        public ResidenciaFiscal getResidenciaFiscal()
        {
            return residenciaFiscal;
        }

        public void setUUID(string uuid)
        {
            this.uuid = uuid;
        }

        /// <summary>
        /// Returned as stored, so it is null until setUUID runs.
        /// </summary>
        public string getUUID()
        {
            return uuid;
        }
    }
}

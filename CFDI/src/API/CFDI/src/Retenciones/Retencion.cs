/*
 * Holds the data for one withholding document so it can be passed between other parts of the
 * program. Most members are plain getter and setter pairs over private fields: header text, the
 * issuer and receiver, the period, the currency, totals, the stamp, and one slot for each
 * supported complement type. Only the version, seal, certificate and certificate-number setters
 * validate, through CFDIUtils.isRequered, before storing. Nothing links the slots to each other:
 * any number of complements can be set together, and any slot never set reads back as null. No
 * call order is required, apart from setting a value before reading it.
 */
using System;
using System.Xml.Serialization;

using CFDI;
using CFDI.src;
using CFDI.src.Complementos.TimbreFiscal;
using CFDI.src.Complementos.Dividendos;
using CFDI.src.Complementos.InteresesHipotecarios;
using CFDI.src.Complementos.PagosAExtranjeros;

using Common.src.Utilerias;

using CFDI.src.Utils;
using CFDI.src.Complementos.Intereses;
using CFDI.src.Complementos.ArrendamientoEnFideicomiso;
using CFDI.src.Complementos.Premios;
using CFDI.src.Complementos.OperacionesConDerivados;
using CFDI.src.Complementos.FideicomisoNoEmpresarial;
using CFDI.src.Complementos.ServiciosPlataformasTecnologicas;
using CFDI.src.Complementos.EnajenaciondeAcciones;


namespace API.CFDI.src.Retenciones
{
    public class Retencion
    {
        /// <summary>
        /// The value type defaults to DateTime.MinValue until setFecha is called. It is separate
        /// from the text field FechaExp, and neither is derived from the other.
        /// </summary>
        private DateTime fecha;
        private string FolioInt;
        private string sello;
        private string certificado;
        private string numeroCertificado;
        /// <summary>
        /// Reference members below, this one included, start as null and are returned exactly as
        /// stored, so a getter for a slot that was never set returns null.
        /// </summary>
        private FolioFiscal folioFiscal;
        private string Sello;
        private string NoCertificado;
        private string Certificado;
        private string FechaExp;
        private string LugarExpRetenc;
        private string CveRetenc;
        private string DescRetenc;
        /// <summary>
        /// Emisor and receptor share the EmpresaFiscal type, so the same kind of object fills
        /// either role. Only the setter used decides which role it takes.
        /// </summary>
        private EmpresaFiscal emisor;
        private EmpresaFiscal receptor;
        private Periodo periodo;
        private Divisa divisa;
        private TotalesRetencion totales;
        private TimbreFiscal timbreFiscal;
        /// <summary>
        /// Each complement has its own field and accessor pair. A document can carry several of
        /// these at once, because no setter clears or checks the others.
        /// </summary>
        private Dividendos dividendos;
        private InteresesHipotecarios interesesHipotecarios;
        private PagosAExtranjeros pagosAExtranjeros;
        private Intereses intereses;
        private ArrendamientoEnFideicomiso arrendamientoEnFideicomiso;
        private OperacionesConDerivados operacionesConDerivados;
        private Premios premios;
        private FideicomisoNoEmpresarial fideicomisoNoEmpresarial;
        private ServiciosPlataformasTecnologicas serviciosPlataformasTecnologicas;
        private EnajenaciondeAcciones enajenaciondeAcciones;
        /// <summary>
        /// Because the field is public, assigning it directly skips the isRequered check that
        /// setversion performs.
        /// </summary>
        public string version;
        public string Estatus { get; set; }
        public string PathFull { get; set; }
        /// <summary>
        /// Runs when each instance is created. The utility result is turned into text with ToString
        /// and read back with DateTime.Parse, so that text must be parseable under the current
        /// culture, or construction throws.
        /// </summary>
        public DateTime FechaCancelacion { get; set; } = DateTime.Parse(Common.src.Utilerias.FechaCancelacionUtil.verifcarFechaCancelacion(DateTime.MinValue).ToString());
        public void setversion(string version)
        { 
            // The check runs before the assignment, so if isRequered throws, the earlier version
            // is kept.
            CFDIUtils.isRequered(version);
            this.version = version;
        }
        public string getVersion()
        {
            return version;
        }
        public void setFecha(DateTime fecha)
        {
            this.fecha = fecha;
        }
        public DateTime getFecha()
        {
            return fecha;
        }
        public void setFolioFiscal(FolioFiscal folioFiscal)
        {
            this.folioFiscal = folioFiscal;
        }
        public FolioFiscal getFolioFiscal()
        {
            return folioFiscal;
        }
        /// <summary>
        /// Like setCertificado and setNumeroCertificado, this validates first and stores
        /// afterwards. That differs from setFolioInt and the other text setters, which store
        /// anything, including null.
        /// </summary>
        public void setSello(string sello)
        {

            CFDIUtils.isRequered(sello);
            this.sello = sello;
        }
        public string getSello()
        {
            return sello;
        }
        public void setFolioInt(string folio)
        {
            FolioInt = folio;
        }
        public string getFolioInt()
        {
            return FolioInt;
        }

        public void setLugarExpRetenc(string LugarExpRetenc)
        {
            this.LugarExpRetenc = LugarExpRetenc;
        }

        public string getLugarExpRetenc()
        {

            return LugarExpRetenc;
        }

        public void setCveRetenc(string CveRetenc)
        {
            this.CveRetenc = CveRetenc;
        }

        public string getCveRetenc()
        {
            return CveRetenc;
        }

        public void setDescRetenc(string DescRetenc)
        {
            this.DescRetenc = DescRetenc;
        }

        public string getDescRetenc()
        {
            return DescRetenc;
        }

        /// <summary>
        /// The expedition date is kept as free text, with no parsing and no tie to the DateTime set
        /// through setFecha.
        /// </summary>
        public void setFechaExp(string FechaExp)
        {
            this.FechaExp = FechaExp;
        }

        public string getFechaExp()
        {
            return FechaExp;
        }
        public void setCertificado(string certificado)
        {
            CFDIUtils.isRequered(certificado);
            this.certificado = certificado;
        }
        public string getCertificado()
        {
            return certificado;
        }
        public void setNumeroCertificado(string numeroCertificado)
        {
            CFDIUtils.isRequered(numeroCertificado);
            this.numeroCertificado = numeroCertificado;
        }
        public string getNumeroCertificado()
        {
            return numeroCertificado;
        }

        /// <summary>
        /// The object reference is stored, not a copy, so later changes to the EmpresaFiscal show
        /// through getEmisor.
        /// </summary>
        public void setEmisor(EmpresaFiscal emisor)
        {
            this.emisor = emisor;
        }
        public EmpresaFiscal getEmisor()
        {
            return emisor;
        }

        public void setReceptor(EmpresaFiscal receptor)
        {
            this.receptor = receptor;
        }
        public EmpresaFiscal getReceptor()
        {
            return receptor;
        }
        public void setPeriodo(Periodo periodo) {
            this.periodo = periodo;
        }
        public Periodo getPeriodo() {
            return periodo;
        }
        public void setTotales(TotalesRetencion totales) {
            this.totales = totales;
        }
        public TotalesRetencion getTotales() {
            return totales;
        }
        /// <summary>
        /// The stamp is stored like any other slot. Nothing here requires the seal or certificate
        /// to be set before it.
        /// </summary>
        public void setTimbreFiscal(TimbreFiscal timbreFiscal) {
            this.timbreFiscal = timbreFiscal;
        }
        public TimbreFiscal getTimbreFiscal() {
            return timbreFiscal;
        }
        public void setDividendos(Dividendos dividendos) {
            this.dividendos = dividendos;
        }
        public Dividendos getDividendos() {
            return dividendos;
        }
        public void setInteresesHipotecarios(InteresesHipotecarios InteresesHipotecarios) {
            interesesHipotecarios = InteresesHipotecarios;
        }
        public InteresesHipotecarios getInteresesHipotecarios() {
            return interesesHipotecarios;
        }
        public void setPagosAExtranjeros(PagosAExtranjeros PagosAExtranjeros) {
            pagosAExtranjeros = PagosAExtranjeros;
        }
        public PagosAExtranjeros getPagosAExtranjeros() {
            return pagosAExtranjeros;
        }

        public void setFideicomisoNoEmpresarial(FideicomisoNoEmpresarial fideicomisoNoEmpresarial)
        {
            this.fideicomisoNoEmpresarial = fideicomisoNoEmpresarial;
        }
        public FideicomisoNoEmpresarial getFideicomisoNoEmpresarial()
        {
            return fideicomisoNoEmpresarial;
        }
        public void setServiciosPlataformasTecnologicas(ServiciosPlataformasTecnologicas serviciosPlataformasTecnologicas)
        {
            this.serviciosPlataformasTecnologicas = serviciosPlataformasTecnologicas;
        }
        public ServiciosPlataformasTecnologicas getServiciosPlataformasTecnologicas()
        {
            return serviciosPlataformasTecnologicas;
        }

        public void setPremios(Premios premios)
        {
            this.premios = premios;
        }
        public Premios getPremios()
        {
            return premios;
        }

        public void setEnajenaciondeAcciones(EnajenaciondeAcciones enajenaciondeAcciones)
        {
            this.enajenaciondeAcciones = enajenaciondeAcciones;
        }
        public EnajenaciondeAcciones getEnajenaciondeAcciones()
        {
            return enajenaciondeAcciones;
        }

        public void setIntereses(Intereses intereses)
        {
            this.intereses = intereses;
        }
        public Intereses getIntereses()
        {
            return intereses;
        }

        public void setArrendamientoEnFideicomiso(ArrendamientoEnFideicomiso arrendamientoEnFideicomiso)
        {
            this.arrendamientoEnFideicomiso = arrendamientoEnFideicomiso;
        }
        public ArrendamientoEnFideicomiso getArrendamientoEnFideicomiso()
        {
            return arrendamientoEnFideicomiso;
        }
        /// <summary>
        /// The parameter name differs from the field name, so the assignment needs no this
        /// qualifier.
        /// </summary>
        public void setOperacionesConDerivados(OperacionesConDerivados operaciones)
        {
            operacionesConDerivados = operaciones;
        }        
        public OperacionesConDerivados getOperacionesConDerivados()
        {
            return operacionesConDerivados;
        }
        /// <summary>
        /// The getter is declared before the setter here, unlike the other pairs. The behavior is
        /// the same: the stored reference, or null.
        /// </summary>
        public Divisa getDivisa()
        {
            return divisa;
        }
        public void setDivisa(Divisa divisa)
        {
            this.divisa = divisa;
        }
    }
}

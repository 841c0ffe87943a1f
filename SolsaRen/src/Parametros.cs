/*
 * Collects the options of one download query through chained setters on ParametrosBuilder and
 * exposes them read-only through Parametros. Build hands the builder itself to Parametros, which
 * keeps no fields of its own. Every getter reads the builder's field at the moment of the call, so
 * a setter called on the same builder after Build changes what an already built Parametros
 * returns.
 */
using System;
using System.Collections.Generic;
using SolsaRen.src;

namespace SolsaRen
{
    /// <summary>
    /// Search of one download query, built with ParametrosBuilder: a normal search (dates,
    /// status, kind, complement, RFC) or a search by folios.
    /// </summary>
    public class Parametros
    {
        private readonly ParametrosBuilder builder;

        public Parametros(ParametrosBuilder builder)
        {
            this.builder = builder;
        }

        public DateTime getFechaInicio() => builder.fechaInicio;
        public DateTime getFechaFin() => builder.fechaFin;
        public Common.Enum.Status getStatus() => builder.status;
        public string getSearch() => builder.search;
        public Common.Enum.Movimiento getTipo() => builder.tipo;
        public ComplementoCFDI.Complementos getComplemento() => builder.complemento;
        public List<string> getFolios() => builder.folios;
        public TipoBusqueda getTipoBusqueda() => builder.tipoBusqueda;
        public TipoPeticion getTipoPeticion() => builder.tipoPeticion;
        public Common.Enum.TipoDescargaWS getTipoWS() => builder.tipoWS;
        public bool getIsMetadata() => builder.isMetadata;
        public Proxy getProxy() => builder.proxy;
        public string getDataId() => builder.dataId;
        public string getDataKey() => builder.dataKey;
    }

    public class ParametrosBuilder
    {
        /// <summary>
        /// The fields are internal so that Parametros, in the same assembly, can read them. An
        /// unset field keeps its type's default: DateTime.MinValue for the dates, null for search,
        /// folios, proxy, dataId and dataKey, and false for isMetadata.
        /// </summary>
        internal DateTime fechaInicio;
        internal DateTime fechaFin;
        internal Common.Enum.Status status;
        internal string search;
        internal Common.Enum.Movimiento tipo;
        internal Common.src.Enum.TipoDoc tipoDoc;
        internal ComplementoCFDI.Complementos complemento;
        internal List<string> folios;
        /// <summary>
        /// These are the only two fields that start with a value of their own, so a builder that
        /// never calls addTipoBusqueda or TipoPeticion gives Normal and JSON.
        /// </summary>
        internal TipoBusqueda tipoBusqueda = SolsaRen.TipoBusqueda.Normal;
        internal TipoPeticion tipoPeticion = SolsaRen.TipoPeticion.JSON;
        internal Common.Enum.TipoDescargaWS tipoWS;
        internal bool isMetadata;
        internal Proxy proxy;
        internal string dataId;
        internal string dataKey;

        /// <summary>
        /// Each setter stores its value and returns the same builder so the calls chain; calling a
        /// setter twice keeps the last value.
        /// </summary>
        public ParametrosBuilder FechaInicio(DateTime fechaInicio) { this.fechaInicio = fechaInicio; return this; }
        public ParametrosBuilder FechaFin(DateTime fechaFin) { this.fechaFin = fechaFin; return this; }
        public ParametrosBuilder Status(Common.Enum.Status status) { this.status = status; return this; }
        public ParametrosBuilder Search(string search) { this.search = search; return this; }
        public ParametrosBuilder Tipo(Common.Enum.Movimiento tipo) { this.tipo = tipo; return this; }
        public ParametrosBuilder TipoDoc(Common.src.Enum.TipoDoc tipoDoc) { this.tipoDoc = tipoDoc; return this; }
        public ParametrosBuilder Complemento(ComplementoCFDI.Complementos complemento) { this.complemento = complemento; return this; }
        /// <summary>
        /// The list is stored by reference, so later changes to the caller's list show through
        /// getFolios.
        /// </summary>
        public ParametrosBuilder Folios(List<string> folios) { this.folios = folios; return this; }
        public ParametrosBuilder addTipoBusqueda(TipoBusqueda tipoBusqueda) { this.tipoBusqueda = tipoBusqueda; return this; }
        public ParametrosBuilder TipoPeticion(TipoPeticion tipoPeticion) { this.tipoPeticion = tipoPeticion; return this; }
        public ParametrosBuilder addTipoWS(Common.Enum.TipoDescargaWS tipoWS) { this.tipoWS = tipoWS; return this; }
        public ParametrosBuilder addIsMetadata(bool isMetadata) { this.isMetadata = isMetadata; return this; }
        public ParametrosBuilder addProxy(Proxy proxy) { this.proxy = proxy; return this; }
        public ParametrosBuilder addDataId(string dataId) { this.dataId = dataId; return this; }
        public ParametrosBuilder addDataKey(string dataKey) { this.dataKey = dataKey; return this; }

        public Parametros Build()
        {
            return new Parametros(this);
        }
    }
}

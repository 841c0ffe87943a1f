/*
 * Reads the complement section of a retention XML document into a Retencion object. The entry
 * method walks each complement node, wraps it as a one-node list and passes it, in a fixed order
 * with the timbre fiscal first, to eleven per-complement methods. Each method searches that node's
 * descendants for one element name in one namespace. Only when there are matches does it build the
 * matching deserializer, map the matches and hand the result to the Retencion setter. Every method
 * catches its own exceptions and logs the message, so one bad complement does not stop the others;
 * Dispose releases only the timbre fiscal list.
 */
namespace CFDI.src.IO.XMLDocument.ComplementosRetencion
{
    using System;
    using System.Xml;
    using Common.Loggin;
    using Common.src.Enum;
    using CFDI.src.Complementos.TimbreFiscal;
    using API.CFDI.src.Retenciones;
    using CFDI.src.IO.XMLDocument.Complementos.TimbreFiscalMap;
    /// <summary>
    /// Keeps, in fields, the last searched node lists and the mappers created for them; the fields
    /// are overwritten on every call, so one instance carries only the state of the most recent
    /// complement node it processed.
    /// </summary>
    public class DeserializarComplementoRetencion : IDisposable
    {
        #region "Atributos"

        /// <summary>
        /// Nodo del TimbreFiscal
        /// </summary>
        private XmlNodeList _nodoTimbreFiscal = null;

        /// <summary>
        /// NodoDividendos
        /// </summary>
        private XmlNodeList _nodoDividendos = null;

        /// <summary>
        /// One search-result list per remaining complement type, each replaced whenever its method
        /// runs, even when the search finds nothing, so after a run it reflects the last complement
        /// node searched.
        /// </summary>
        private XmlNodeList _nodoInteresesHipotecarios = null;
        private XmlNodeList _nodoPremios = null;
        private XmlNodeList _nodoFideicomisoNoEmpresarial = null;
        private XmlNodeList _nodoServiciosPlataformasTecnologicas = null;
        private XmlNodeList _nodoPagosAExtranjeros = null;
        private XmlNodeList _nodoEnajenaciondeacciones = null;
        private XmlNodeList _nodoIntereses = null;
        private XmlNodeList _nodoArrendamientoenfideicomiso = null;
        private XmlNodeList _nodoOperacionesConDerivados = null;

        /// <summary>
        /// Deserealizar el Complemento Dividendos
        /// </summary>
        private Dividendos.DeserializadorDividendos _dDividendos = null;

        /// <summary>
        /// Mappers are created fresh inside each method and only on a match, so each of these stays
        /// null until its complement is first found and afterwards holds the last mapper used.
        /// </summary>
        private InteresesHipotecarios.DeserializadorInteresesHipotecarios
            _dInteresesHipotecarios = null;

        private Premios.DeserializadorPremios _dPremios = null;

        private FideicomisoNoEmpresarial
            .DeserializadorFideicomisoNoEmpresarial _dFideicomisoNoEmpresarial = null;

        private PagosAExtranjeros.DeserializadorPagosAExtranjeros _dPagosAExtranjeros = null;

        private ServiciosPlataformasTecnologicas
            .DeserializadorServiciosPlataformasTecnologicas _dServiciosPlataformasTecnologicas = null;

        private OperacionesConDerivados
            .DeserializadorOperacionesCondDerivados _dOperacionesConDerivados = null;

        private ArrendamientoEnFideicomiso
            .DeserializadorArrendamientoEnFideicomiso _dArrendamientoEnFideicomiso = null;

        private EnajenaciondeAcciones
            .DeserializadorEnajenaciondeAcciones _dEnajenaciondeacciones = null;

        private Intereses.DeserializadorIntereses _dIntereses = null;

        #endregion

        #region "Metodos Públicos"

        /// <summary>
        /// Entry point that fills retencion from every node in XComplemento; with an empty list the
        /// loop never runs and retencion is left untouched. The nodes are expected to be elements,
        /// since each per-complement method casts the node to XmlElement.
        /// </summary>
        public void deserializarComplemento(XmlNodeList XComplemento, Retencion retencion)
        {

            XmlNodeList ncomplemento = null;

            foreach (XmlNode node in XComplemento)
            {

                // SelectNodes(".") yields a list holding just the context node, which gives the
                // per-complement methods the XmlNodeList shape they expect, with this node at
                // index 0.
                ncomplemento = node.SelectNodes(".");

                // The calls below do not depend on each other and each swallows its own errors, so
                // an exception in one complement leaves the later ones free to run on the same
                // node.
                this.deserializarComplementoTimbreFiscal(ncomplemento, retencion);

                this.deserializarComplementoDividendos(ncomplemento, retencion);

                this.deserializarComplementoIntereses(ncomplemento, retencion);

                this.deserializarComplementoEnajenaciondeAcciones(ncomplemento, retencion);

                this.deserializarComplementoArrendamientoEnFideicomiso(ncomplemento, retencion);

                this.deserializarComplementoOperacionesConDerivados(ncomplemento, retencion);

                this.deserializarComplementoFideicomisoNoEmpresarial(ncomplemento, retencion);

                this.deserializarComplementoServiciosPlataformasTecnologicas(ncomplemento,
                    retencion);

                this.deserializarComplementoPagosaextranjeros(ncomplemento, retencion);

                this.deserializarComplementoInteresesHipotecarios(ncomplemento, retencion);

                // Example: a node whose children are TimbreFiscalDigital and Dividendos gets one
                // match in each of those two methods, so two setters are called, while the other
                // nine searches return zero matches and leave retencion unchanged.
                this.deserializarComplementoPremios(ncomplemento, retencion);
            }
        }

        /// <summary>
        /// Deserializar el complemento Dividendos en las retenciones
        /// </summary>
        /// <param name="XComplemento">XmlNodeList de complemento</param>
        /// <param name="retencion">objeto retencion</param>
        public void deserializarComplementoDividendos(XmlNodeList XComplemento,
            Retencion retencion)
        {
            // Any failure in the lookup or the mapping ends up in the catch below instead of
            // reaching the caller.
            try
            {
                // The XmlNodeList indexer returns null for an empty list, so GetElementsByTagName
                // then throws a NullReferenceException, and a non-element node makes the cast
                // throw; both are caught. The search covers descendants only and needs an exact,
                // case-sensitive match of both local name and namespace URI, so a node that is
                // itself the Dividendos element is not found.
                this._nodoDividendos = ((XmlElement)XComplemento[0]).GetElementsByTagName(
                    "Dividendos",
                    "http://www.sat.gob.mx/esquemas/retencionpago/1/dividendos");

                // With zero matches no mapper is created and no setter is called, so whatever
                // retencion already held for dividends stays.
                if (this._nodoDividendos.Count > 0)
                {
                    this._dDividendos = new Dividendos.DeserializadorDividendos();

                    // The whole match list is passed, not only its first element; how several
                    // Dividendos elements are handled is up to the mapper.
                    CFDI.src.Complementos.Dividendos.Dividendos dividendos
                        = this._dDividendos.mapDividendos(this._nodoDividendos);

                    retencion.setDividendos(dividendos);
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged and the method returns normally, so the
                // caller cannot tell a failed complement from an absent one.
                LoggerService.LogError("Error en deserializar Complemento Dividendos | "
                    + ex.Message);
            }
        }

        /// <summary>
        /// deserializarComplementoInteresesHipotecarios
        /// </summary>
        /// <param name="XComplemento">XComplemento</param>
        /// <param name="retencion">retencion</param>
        public void deserializarComplementoInteresesHipotecarios(
            XmlNodeList XComplemento,
            Retencion retencion)
        {
            try
            {
                // The local name is spelled with a lowercase h, and it must match the XML exactly
                // because the lookup is case-sensitive.
                this._nodoInteresesHipotecarios = ((XmlElement)XComplemento[0])
                    .GetElementsByTagName(
                    "Intereseshipotecarios",
                    "http://www.sat.gob.mx/esquemas/retencionpago/1/intereseshipotecarios");

                // No match means no mapper and no setter call for mortgage interest.
                if (this._nodoInteresesHipotecarios.Count > 0)
                {
                    this._dInteresesHipotecarios
                        = new InteresesHipotecarios.DeserializadorInteresesHipotecarios();

                    // The mapper receives every matching element found under this complement node.
                    src.Complementos.InteresesHipotecarios.InteresesHipotecarios interesesHip
                        = this._dInteresesHipotecarios
                        .mapInteresesHipotecarios(this._nodoInteresesHipotecarios);

                    retencion.setInteresesHipotecarios(interesesHip);
                }
            }
            catch (Exception ex)
            {
                // The error is logged and swallowed, and deserializarComplemento carries on with
                // the next complement.
                LoggerService.LogError(
                    "Error en deserializar Complemento InteresesHipotecarios | "
                    + ex.Message);
            }
        }

        /// <summary>
        /// deserializarComplementoFideicomisoNoEmpresarial
        /// </summary>
        /// <param name="XComplemento">XComplemento</param>
        /// <param name="retencion">retencion</param>
        public void deserializarComplementoFideicomisoNoEmpresarial(
            XmlNodeList XComplemento,
            Retencion retencion)
        {
            try
            {
                // Apart from its first letter the local name is in lowercase; an element spelled
                // with other capitals or in another namespace is not matched.
                this._nodoFideicomisoNoEmpresarial = ((XmlElement)XComplemento[0])
                    .GetElementsByTagName(
                    "Fideicomisonoempresarial",
                    "http://www.sat.gob.mx/esquemas/retencionpago/1/fideicomisonoempresarial");

                // The mapper is built and the setter called only if at least one element matched.
                if (this._nodoFideicomisoNoEmpresarial.Count > 0)
                {
                    this._dFideicomisoNoEmpresarial
                        = new FideicomisoNoEmpresarial
                        .DeserializadorFideicomisoNoEmpresarial();

                    src.Complementos.FideicomisoNoEmpresarial.FideicomisoNoEmpresarial
                        fideicomisoNoEmp = this._dFideicomisoNoEmpresarial
                        .mapFideicomisoNoEmpresarial(this._nodoFideicomisoNoEmpresarial);

                    retencion.setFideicomisoNoEmpresarial(fideicomisoNoEmp);
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed like the other complements, leaving retencion without this
                // complement.
                LoggerService.LogError(
                    "Error en deserializar Complemento FideicomisoNoEmpresarial | "
                    + ex.Message);
            }
        }

        /// <summary>
        /// deserializarComplementoServiciosPlataformasTecnologicas
        /// </summary>
        /// <param name="XComplemento">XComplemento</param>
        /// <param name="retencion">retencion</param>
        public void deserializarComplementoServiciosPlataformasTecnologicas(
            XmlNodeList XComplemento,
            Retencion retencion)
        {
            try
            {
                // The namespace URI here follows a different pattern from the others, ending in a
                // version suffix, and it must equal the document's namespace exactly for any
                // element to match.
                this._nodoServiciosPlataformasTecnologicas = ((XmlElement)XComplemento[0])
                    .GetElementsByTagName(
                    "ServiciosPlataformasTecnologicas",
                    "http://www.sat.gob.mx/esquemas/retencionpago/1/PlataformasTecnologicas10");

                if (this._nodoServiciosPlataformasTecnologicas.Count > 0)
                {
                    this._dServiciosPlataformasTecnologicas
                        = new ServiciosPlataformasTecnologicas
                        .DeserializadorServiciosPlataformasTecnologicas();

                    // The mapper works on the full match list gathered from this complement node.
                    src.Complementos.ServiciosPlataformasTecnologicas
                        .ServiciosPlataformasTecnologicas spt = this
                        ._dServiciosPlataformasTecnologicas
                        .mapServiciosPlataformasTecnologicas(
                            this._nodoServiciosPlataformasTecnologicas);

                    retencion.setServiciosPlataformasTecnologicas(spt);
                }
            }
            catch (Exception ex)
            {
                // The message is logged and execution continues with the next complement.
                LoggerService.LogError(
                    "Error en deserializar Complemento ServiciosPlataformasTecnologicas | "
                    + ex.Message);
            }
        }

        /// <summary>
        /// deserializarComplementoPagosaextranjeros
        /// </summary>
        /// <param name="XComplemento">XComplemento</param>
        /// <param name="retencion">retencion</param>
        public void deserializarComplementoPagosaextranjeros(XmlNodeList XComplemento,
            Retencion retencion)
        {
            try
            {
                // The lookup uses the all-lowercase local name after the first letter, searched
                // only below this complement node.
                this._nodoPagosAExtranjeros = ((XmlElement)XComplemento[0]).GetElementsByTagName(
                    "Pagosaextranjeros",
                    "http://www.sat.gob.mx/esquemas/retencionpago/1/pagosaextranjeros");

                // Zero matches skip the mapper and the setter.
                if (this._nodoPagosAExtranjeros.Count > 0)
                {
                    this._dPagosAExtranjeros
                        = new PagosAExtranjeros.DeserializadorPagosAExtranjeros();

                    src.Complementos.PagosAExtranjeros.PagosAExtranjeros pagosAExt
                        = this._dPagosAExtranjeros
                        .mapPagosAExtranjeros(this._nodoPagosAExtranjeros);

                    retencion.setPagosAExtranjeros(pagosAExt);
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed; the caller goes on.
                LoggerService.LogError("Error en deserializar Complemento Pagosaextranjeros | "
                    + ex.Message);
            }
        }

        /// <summary>
        /// deserializarComplementoPremios
        /// </summary>
        /// <param name="XComplemento">XComplemento</param>
        /// <param name="retencion">retencion</param>
        public void deserializarComplementoPremios(XmlNodeList XComplemento, Retencion retencion)
        {
            try
            {
                // The lookup matches the local name together with its namespace, so an element
                // with the same name in another namespace is ignored.
                this._nodoPremios = ((XmlElement)XComplemento[0]).GetElementsByTagName("Premios",
                    "http://www.sat.gob.mx/esquemas/retencionpago/1/premios");

                // The mapper is created only when at least one matching element exists.
                if (this._nodoPremios.Count > 0)
                {
                    this._dPremios = new Premios.DeserializadorPremios();

                    src.Complementos.Premios.Premios premios = this._dPremios.mapPremios(
                        this._nodoPremios);

                    retencion.setPremios(premios);
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed like the others.
                LoggerService.LogError("Error en deserializar Complemento Premios | "
                    + ex.Message);
            }
        }

        /// <summary>
        /// deserializarComplementoEnajenaciondeAcciones
        /// </summary>
        /// <param name="XComplemento">XComplemento</param>
        /// <param name="retencion">retencion</param>
        public void deserializarComplementoEnajenaciondeAcciones(XmlNodeList XComplemento,
            Retencion retencion)
        {
            try
            {
                // The local name keeps a lowercase "de" between two capitalised words; the
                // spelling must match the XML exactly.
                this._nodoEnajenaciondeacciones = ((XmlElement)XComplemento[0])
                    .GetElementsByTagName(
                    "EnajenaciondeAcciones",
                    "http://www.sat.gob.mx/esquemas/retencionpago/1/enajenaciondeacciones");

                // Without matches the method leaves retencion as it was.
                if (this._nodoEnajenaciondeacciones.Count > 0)
                {
                    this._dEnajenaciondeacciones
                        = new EnajenaciondeAcciones.DeserializadorEnajenaciondeAcciones();

                    // The whole match list is handed to the mapper.
                    src.Complementos.EnajenaciondeAcciones.EnajenaciondeAcciones enajenaciondeAcc
                        = this._dEnajenaciondeacciones.mapEnajenaciondeAcciones(
                            this._nodoEnajenaciondeacciones);

                    retencion.setEnajenaciondeAcciones(enajenaciondeAcc);
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed, so the remaining complements are still attempted.
                LoggerService.LogError("Error en deserializar Complemento EnajenaciondeAcciones | "
                    + ex.Message);
            }
        }

        /// <summary>
        /// deserializarComplementoIntereses
        /// </summary>
        /// <param name="XComplemento">XComplemento</param>
        /// <param name="retencion">retencion</param>
        public void deserializarComplementoIntereses(XmlNodeList XComplemento,
            Retencion retencion)
        {

            try
            {
                // This search does not pick up Intereseshipotecarios elements, because both the
                // local name and the namespace differ.
                this._nodoIntereses = ((XmlElement)XComplemento[0]).GetElementsByTagName(
                    "Intereses",
                    "http://www.sat.gob.mx/esquemas/retencionpago/1/intereses");

                // A mapper is built only when at least one Intereses element was found.
                if (this._nodoIntereses.Count > 0)
                {
                    this._dIntereses = new Intereses.DeserializadorIntereses();

                    src.Complementos.Intereses.Intereses intereses = this._dIntereses
                        .mapIntereses(this._nodoIntereses);

                    retencion.setIntereses(intereses);
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed; retencion gets no interest data for this node.
                LoggerService.LogError("Error en deserializar Complemento Intereses | "
                    + ex.Message);
            }
        }

        /// <summary>
        /// deserializarComplementoArrendamientoEnFideicomiso
        /// </summary>
        /// <param name="XComplemento">XComplemento</param>
        /// <param name="retencion">retencion</param>
        public void deserializarComplementoArrendamientoEnFideicomiso(
            XmlNodeList XComplemento,
            Retencion retencion)
        {
            try
            {
                // The local name is lowercase after its first letter, while the setter and mapper
                // types use mixed case.
                this._nodoArrendamientoenfideicomiso = ((XmlElement)XComplemento[0])
                    .GetElementsByTagName(
                    "Arrendamientoenfideicomiso",
                    "http://www.sat.gob.mx/esquemas/retencionpago/1/arrendamientoenfideicomiso");

                // Zero matches mean no mapper and no setter call.
                if (this._nodoArrendamientoenfideicomiso.Count > 0)
                {
                    this._dArrendamientoEnFideicomiso
                        = new ArrendamientoEnFideicomiso
                        .DeserializadorArrendamientoEnFideicomiso();

                    // The mapper method name differs in case from the type name; it is the one
                    // this call needs.
                    src.Complementos.ArrendamientoEnFideicomiso.ArrendamientoEnFideicomiso
                        arrenFid = this._dArrendamientoEnFideicomiso
                        .mapArrendamientoenfideicomiso(
                            this._nodoArrendamientoenfideicomiso);

                    retencion.setArrendamientoEnFideicomiso(arrenFid);
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed like the other complements.
                LoggerService.LogError(
                    "Error en deserializar Complemento Arrendamientoenfideicomiso | " + ex
                    .Message);
            }
        }

        /// <summary>
        /// deserializarComplementoOperacionesConDerivados
        /// </summary>
        /// <param name="XComplemento">XComplemento</param>
        /// <param name="retencion">retencion</param>
        public void deserializarComplementoOperacionesConDerivados(XmlNodeList XComplemento,
            Retencion retencion)
        {
            try
            {
                // Lowercase local name after the first letter, searched with its own namespace URI
                // below this complement node.
                this._nodoOperacionesConDerivados = ((XmlElement)XComplemento[0])
                    .GetElementsByTagName(
                    "Operacionesconderivados",
                    "http://www.sat.gob.mx/esquemas/retencionpago/1/operacionesconderivados");

                // The mapper is created only on a match.
                if (this._nodoOperacionesConDerivados.Count > 0)
                {
                    this._dOperacionesConDerivados
                        = new OperacionesConDerivados
                        .DeserializadorOperacionesCondDerivados();

                    // The mapper type name is spelled with "Cond", as declared in the field.
                    src.Complementos.OperacionesConDerivados.OperacionesConDerivados
                        opDerivados = this._dOperacionesConDerivados.mapOperacionesConDerivados(
                            this._nodoOperacionesConDerivados);

                    retencion.setOperacionesConDerivados(opDerivados);
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed so the next complement still runs.
                LoggerService.LogError(
                    "Error en deserializar Complemento Operacionesconderivados | "
                    + ex.Message);
            }
        }

        /// <summary>
        /// Metodo para deserializar el complemento Timbre Fiscal
        /// </summary>
        /// <param name="XComplemento">Nodo del Complemento</param>
        /// <param name="retencion">retencion</param>
        public void deserializarComplementoTimbreFiscal(XmlNodeList XComplemento,
            Retencion retencion)
        {
            try
            {
                // The timbre fiscal element lives in its own namespace, separate from the
                // retention complement namespaces, and is searched among the descendants of the
                // complement node like the others.
                this._nodoTimbreFiscal = ((XmlElement)XComplemento[0])
                    .GetElementsByTagName(
                    "TimbreFiscalDigital",
                    "http://www.sat.gob.mx/TimbreFiscalDigital");

                // With no stamp element the setter is not called.
                if (this._nodoTimbreFiscal.Count > 0)
                {
                    // Unlike the other complements, the mapper here is a local variable, so no
                    // mapper instance outlives the call.
                    DeserializadorTimbreFiscal dTimbreFiscal = new DeserializadorTimbreFiscal();

                    // The full match list is passed to the mapper, as in the other methods.
                    TimbreFiscal timbreFiscal = dTimbreFiscal.mapTimbreFiscal(this._nodoTimbreFiscal);

                    retencion.setTimbreFiscal(timbreFiscal);
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed; a retention without a stamp still gets its other
                // complements.
                LoggerService.LogError("Error en deserializar Complemento TimbreFiscal | "
                    + ex.Message);
            }
        }

        #endregion

        #region "Metodos IDispose"
        /// <summary>
        /// Standard dispose pattern: run the managed cleanup, then tell the GC to skip finalization
        /// for this instance.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing false nothing is released; subclasses can override this method to add
        /// cleanup.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the timbre fiscal list is released here; the null check plus the reset
                // below mean a second Dispose call skips this block.
                if (this._nodoTimbreFiscal != null)
                {
                    ((IDisposable)this._nodoTimbreFiscal).Dispose();
                    // Clearing the field drops the reference to the released list.
                    this._nodoTimbreFiscal = null;
                }
            }
        }

        #endregion

    }

}

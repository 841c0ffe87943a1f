/*
 * Serves two paths. TipoOrigenFactory calls select for the node origins, and
 * TipoProcedenciaFactory calls selectLocal for LISTADO_LOCAL runs. Both methods switch on
 * getTipoOrigenInformacion and build one fresh snapshot in the matched case only.
 */
using Common.src.Enum;
using Negocio.src.Agregados.Manager.LoadManager.Manager;
using Negocio.src.Builder;
using Negocio.src.Impl;
using Negocio.src.Impl.Manager.LoadManager;
using Negocio.src.Impl.Manager.LoadManager.Manager;

namespace Negocio.src.Factories
{
    /// <summary>
    /// Maps the information kind, full CFDI or metadata, to a loader, each given SAT or local
    /// parameters and the shared connection.
    /// </summary>
    public class TipoOrigenInformacionFactory
    {
        public Negocio.src.Impl.IManager select(ParametrosManagerCSReporter parametrosManagerCSReporter) {
            Negocio.src.Impl.IManager manager = null; 
            // An unlisted information kind returns null.
            switch (parametrosManagerCSReporter.getTipoOrigenInformacion()) { 
                // XML and XMLWS share the full-invoice loader, so either kind yields a
                // LoadWSCSManager.
                case TipoDatoInformacion.XML: 
                case TipoDatoInformacion.XMLWS:
                    manager = new LoadWSCSManager(parametrosManagerCSReporter.buildParametrosSAT(), parametrosManagerCSReporter.getConnection());
                    break;
                // All three metadata-style kinds share a single loader.
                case TipoDatoInformacion.METADATA: 
                case TipoDatoInformacion.VIGENTEWS:
                case TipoDatoInformacion.CANCELADOWS:
                    manager = new LoadMetadataManager(parametrosManagerCSReporter.buildParametrosSAT(), parametrosManagerCSReporter.getConnection());
                    break; 
            }        
            // Null when no case matched, so callers must check it before use.
            return manager; 
        }

        /// <summary>
        /// Same mapping as select, but it builds local parameters and local loaders.
        /// </summary>
        public IManager selectLocal(ParametrosManagerCSReporter parametrosManagerCSReporter) { 
            Negocio.src.Impl.IManager manager = null;
            // Like select, this leaves the manager null for any kind not listed.
            switch (parametrosManagerCSReporter.getTipoOrigenInformacion())
            {
                case TipoDatoInformacion.XML:
                case TipoDatoInformacion.XMLWS:
                    // The local snapshot already copies this connection, so the loader receives
                    // the same reference twice.
                    manager = new LoadLocalManager(parametrosManagerCSReporter.buildParametrosLocal(), parametrosManagerCSReporter.getConnection());
                    break;
                case TipoDatoInformacion.METADATA:
                case TipoDatoInformacion.VIGENTEWS:
                case TipoDatoInformacion.CANCELADOWS:
                    manager = new LoadLocalMetadataManager(parametrosManagerCSReporter.buildParametrosLocal(), parametrosManagerCSReporter.getConnection());
                    break;
            }
            return manager;
        }
    }
}

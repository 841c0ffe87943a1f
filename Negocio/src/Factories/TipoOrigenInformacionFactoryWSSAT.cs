/*
 * Picks the loader after TipoOrigenFactory sees WS_SAT or InformacionLocal. It switches on the
 * information kind and hands each loader a SAT snapshot and the holder's connection.
 */
using Common.src.Enum;
using Negocio.src.Agregados.Manager.LoadManager.Manager.WSSAT;
using Negocio.src.Builder;
using Negocio.src.Impl;
using Negocio.src.Impl.Manager.LoadManager;

namespace Negocio.src.Factories
{
    public class TipoOrigenInformacionFactoryWSSAT
    {
        /// <summary>
        /// Web-service loaders; metadata here goes through the e-signature loader, and any other
        /// kind gives null.
        /// </summary>
        public Negocio.src.Impl.IManager select(ParametrosManagerCSReporter parametrosManagerCSReporter) {
            Negocio.src.Impl.IManager manager = null;
            switch (parametrosManagerCSReporter.getTipoOrigenInformacion()) { 
                case TipoDatoInformacion.XML:
                case TipoDatoInformacion.XMLWS:
                    // The node factory uses LoadWSCSManager for these same kinds; this factory
                    // uses LoadWSSATManager instead.
                    manager = new LoadWSSATManager(parametrosManagerCSReporter.buildParametrosSAT(), parametrosManagerCSReporter.getConnection());
                    break;
                case TipoDatoInformacion.METADATA:
                case TipoDatoInformacion.VIGENTEWS:
                case TipoDatoInformacion.CANCELADOWS:
                    manager = new LoadMetadataFIELManager(parametrosManagerCSReporter.buildParametrosSAT(), parametrosManagerCSReporter.getConnection());
                    break;
                // Leaves the manager null, the same result the other factories give for an
                // unmatched kind.
                default:
                    break;
            }
            return manager; 
        }
    }
}

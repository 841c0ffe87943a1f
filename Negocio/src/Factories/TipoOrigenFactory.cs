using Common.src.Enum;
using Negocio.src.Builder;
using Negocio.src.Impl;

namespace Negocio.src.Factories
{
    /// <summary>
    /// Picks the loader for a query: the tax-authority web service or node sources.
    /// </summary>
    public class TipoOrigenFactory : ITipoOrigenFactory
    {
        /**
         * Valida el tipo de consumo de el projecto
         * en este caso consulta al webservices de SAT
         **/
        public Negocio.src.Impl.IManager select(ParametrosManagerCSReporter parametrosManagerCSReporter)
        {
            Negocio.src.Impl.IManager manager = null;
            // Any other origin value returns null rather than throwing.
            switch (parametrosManagerCSReporter.getTipoOrigen())
            {
                /*TIPO ORIGEN WEBSERVICE SAT-CS*/
                case TipoOrigen.WS_SAT:
                case TipoOrigen.InformacionLocal:
                    manager = new TipoOrigenInformacionFactoryWSSAT().select(parametrosManagerCSReporter);
                    break;
                /*TIPO ORIGEN NODOS (WS_CS)*/
                case TipoOrigen.WS_CS:
                case TipoOrigen.DescargaXML:
                case TipoOrigen.DistrubuccionCSReporter:
                    manager = new TipoOrigenInformacionFactory().select(parametrosManagerCSReporter);
                    break;
            }
            return manager;
        }
    }
}

using Common.src.Enum;
using Negocio.src.Builder;
using Negocio.src.Impl;

namespace Negocio.src.Factories
{
    public class TipoProcedenciaFactory
    {
        /// <summary>
        /// Consulta, CFDI_SAT (the folder import of the console) and Metada go through
        /// TipoOrigenFactory; only Local uses the local loaders. Any other value returns null.
        /// </summary>
        public Negocio.src.Impl.IManager select(ParametrosManagerCSReporter parametrosManagerCSReporter) {
            Negocio.src.Impl.IManager manager = null;
            switch (parametrosManagerCSReporter.getTipoProcedencia()) 
            {
                case TipoProcedencia.Consulta: 
                case TipoProcedencia.CFDI_SAT:
                    manager = new TipoOrigenFactory().select(parametrosManagerCSReporter);
                    break;
                case TipoProcedencia.Local: 
                    manager = new TipoOrigenInformacionFactory().selectLocal(parametrosManagerCSReporter);              
                    break;
                case TipoProcedencia.Metada:                                  
                    manager = new TipoOrigenFactory().select(parametrosManagerCSReporter);                 
                    break;

            }
            return manager; 
        }
    }
}

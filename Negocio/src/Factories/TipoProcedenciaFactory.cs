using Common.src.Enum;
using Negocio.src.Builder;
using Negocio.src.Impl;

namespace Negocio.src.Factories
{
    public class TipoProcedenciaFactory
    {
        /// <summary>
        /// ConsultaDescargaXMLxRFCxCIEC, LISTADO_SAT, DescargaWSSATCS (downloaded XML, the folder import of the console),
        /// Retenciones (a withholding of a CIEC download, which WSProcesarService.procesar marks so) and Metadatos go through
        /// TipoOrigenFactory; only LISTADO_LOCAL uses the local loaders. Any other value returns null.
        /// </summary>
        public Negocio.src.Impl.IManager select(ParametrosManagerCSReporter parametrosManagerCSReporter) {
            Negocio.src.Impl.IManager manager = null;
            switch (parametrosManagerCSReporter.getTipoProcedencia()) 
            {
                case TipoProcedencia.ConsultaDescargaXMLxRFCxCIEC: 
                case TipoProcedencia.LISTADO_SAT:
                case TipoProcedencia.DescargaWSSATCS:
                case TipoProcedencia.Retenciones:
                    manager = new TipoOrigenFactory().select(parametrosManagerCSReporter);
                    break;
                case TipoProcedencia.LISTADO_LOCAL: 
                    manager = new TipoOrigenInformacionFactory().selectLocal(parametrosManagerCSReporter);              
                    break;
                case TipoProcedencia.Metadatos:                                  
                    manager = new TipoOrigenFactory().select(parametrosManagerCSReporter);                 
                    break;

            }
            return manager; 
        }
    }
}

/*
 * Picks the IPDF implementation for a Parametros value by its TipoProcedencia; only LISTADO_SAT is
 * handled, producing a PDFResumen from the request's Configuracion and MetadataModels.
 */
using System;
using VersionImpresaPDF.Contracts;
using VersionImpresaPDF.Exceptions;
using VersionImpresaPDF.Model;
using VersionImpresaPDF.IO.PDF.Resumen;

namespace VersionImpresaPDF.src.Factories.Resuemen
{
    public class ResumenTipoProcedencia
    {
        public IPDF select(Parametros parametros)
        {
            IPDF IPDF = null;
            try
            {

                switch (parametros.TipoProcedencia)
                {
                    case Common.src.Enum.TipoProcedencia.LISTADO_SAT:
                        IPDF = new PDFResumen(parametros.Configuracion, parametros.MetadataModels);
                        break;
                   


                }
            }
            catch (Exception)
            {
                throw;
            }

            // Stays null for every TipoProcedencia other than LISTADO_SAT, so callers must check
            // the result before use.
            return IPDF;

        }
    }
}

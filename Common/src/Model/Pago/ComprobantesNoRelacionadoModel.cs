/*
 * Plain record pairing a UUID with a company RFC and a document type.
 */
using System;

namespace Common.src.Model.Pago
{
    public class ComprobantesNoRelacionadoModel
    {
        public String UUID { get; set; }
        public String RFCEmpresa { get; set; }
        public String TipoDocumento { get; set; }
    }
}

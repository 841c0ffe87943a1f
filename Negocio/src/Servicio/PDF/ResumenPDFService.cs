/*
 * Builds the rows of a comprobante summary from the database. Each public method forces the
 * listing source onto the caller's search parameters and queries either the local-CFDI service or
 * the SAT-CFDI service. Both services share one connection and configuration. Every record
 * returned is projected into MetadatosModel, and only the SAT variant also carries the
 * cancellation date.
 */
using Common.src.Utilerias;
using Negocio.src.Contratos;
using System.Collections.Generic;
using System.Data;
using Common.src.Enum;
using Common.src.Model;
using System.Linq;
using Common.src.Model.Parametros;
using Common.src.Model.Metadata;

namespace Negocio.src.Servicio.PDF
{
    public class ResumenPDFService
    {
        private IDbConnection _connection;
        private Common.src.Model.Configuraciones.Configuracion _configuracion;

        /// <summary>
        /// Los servicios que se deben utilizar para poder consultar los datos de CFDI Local y CFDI SAT, por medio de los recursos Metadata, Query
        /// </summary>
        private ICFDISATService _CFDISATService;
        private ICFDILocalService _CFDILocalService;

        /// <summary>
        /// Both query services are created here over the same connection, so they share its
        /// lifetime and state.
        /// </summary>
        public ResumenPDFService(IDbConnection connection, Common.src.Model.Configuraciones.Configuracion configuracion)
        {
            _connection = connection;
            _configuracion = configuracion;
            _CFDISATService = new CFDISATService(_connection, configuracion);
            _CFDILocalService = new CFDILocalService(_connection, configuracion);
        }

        #region Datos a consultar para llenar el resumen de comprobantes

        /// <summary>
        /// The assignment below changes the object the caller passed in, so reusing it afterwards
        /// keeps LISTADO_LOCAL. Returns null when the service returns null and an empty list when
        /// it finds nothing. FechaCancelacion stays at its default because local records supply
        /// none.
        /// </summary>
        public List<MetadatosModel> getAllComprobanteLocal(ParametrosBusquedaSQL parametrosBusquedaSQLLocal)
        {
            //Forzar el tipo de Procedencia como CFDI Local
            parametrosBusquedaSQLLocal.TipoProcedencia = TipoProcedencia.LISTADO_LOCAL;
            IEnumerable<CFDILocalModel> cfdiLocalData = _CFDILocalService.findAllWhereFull(parametrosBusquedaSQLLocal);
            List<MetadatosModel> result = null;
            if (cfdiLocalData != null)
            {
                // Fecha becomes FechaEmision, the SAT type code is turned into its description,
                // and the certification date passes through FechaCancelacionUtil before it is
                // stored.
                result = cfdiLocalData.Select(x => new MetadatosModel
                {
                    Status = x.Status,
                    FechaEmision = x.Fecha,
                    UUID = x.UUID,
                    Tipo = PaseTipoComprobante.parseSATtoTipoComprobanteSqlDescripcion(x.TipoComprobante),
                    RFCEmisor = x.RFCEmisor,
                    RazonSocialEmisor = x.RazonSocialEmisor,
                    RazonSocialReceptor = x.RazonSocialReceptor,
                    RFCReceptor = x.RFCReceptor,
                    FechaCertificacion = FechaCancelacionUtil.verifcarFechaCancelacionDateTime(x.FechaCertificacion),
                    PACCertificador = x.PacCertificador,
                    Total = x.Total
                }).ToList();
            }

            return result;
        }


        /// <summary>
        /// Same flow as getAllComprobanteLocal, but it tags the parameters LISTADO_SAT and queries
        /// the SAT service. Despite the parameter and variable names, the data comes from
        /// CFDISatModel records.
        /// </summary>
        public List<MetadatosModel> getAllComprobanteSAT(ParametrosBusquedaSQL parametrosBusquedaSQLLocal)
        {
            //Forzar el tipo de Procedencia como CFDI SAT
            parametrosBusquedaSQLLocal.TipoProcedencia = TipoProcedencia.LISTADO_SAT;
            IEnumerable<CFDISatModel> cfdiLocalData = _CFDISATService.findAllWhereFull(parametrosBusquedaSQLLocal);
            List<MetadatosModel> result = null;
            if (cfdiLocalData != null)
            {
                result = cfdiLocalData.Select(x => new MetadatosModel
                {
                    Status = x.Status,
                    FechaEmision = x.Fecha,
                    UUID = x.UUID,
                    Tipo = PaseTipoComprobante.parseSATtoTipoComprobanteSqlDescripcion(x.TipoComprobante),
                    RFCEmisor = x.RFCEmisor,
                    RazonSocialEmisor = x.RazonSocialEmisor,
                    RazonSocialReceptor = x.RazonSocialReceptor,
                    RFCReceptor = x.RFCReceptor,
                    FechaCertificacion = FechaCancelacionUtil.verifcarFechaCancelacionDateTime(x.FechaCertificacion),
                    PACCertificador = x.PacCertificador,
                    Total = x.Total,
                    FechaCancelacion = FechaCancelacionUtil.verifcarFechaCancelacionDateTime(x.FechaCancelacion),
                }).ToList();
            }

            return result;
        }

        #endregion
    }

}

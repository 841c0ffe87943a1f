/*
 * Builds the metadata report parameters by walking a set of receipts. For each UUID it uses the
 * stored metadata record from MetadatosAdapter or, when the adapter returns null, fills a record
 * from the receipt's own fields. The adapter is created once in the constructor from the
 * connection and configuration and is reused by every lookup in get(). Dispose drops the receipt
 * reference and forces a full garbage collection, so it should be called after get() has finished.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Metadata;
using Reporteador.src.Impl.Adaptadores.Metadatos;
using Reporteador.src.Impl.Utils;
using Reporteador.src.Parametros;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Reporteador.src.Impl.Mapping.Reportes_Ambos
{
    public class MappingReporteMetadatosAmbos : IMappingReporte, IDisposable
    {
        private IDbConnection _connection;
        private IProcedenciaFactory _listadoFactory;
        private IEnumerable<ComprobanteModel> _comprobantes;
        private TipoProcedencia _TipoProcedencia;
        /// <summary>
        /// Created in the constructor and shared by every extraerMetadatos call; it is the only
        /// source of stored metadata here.
        /// </summary>
        private MetadatosAdapter _metadatosAdapter;
        public MappingReporteMetadatosAmbos(IDbConnection connection, Configuracion configuracion, IEnumerable<ComprobanteModel> comprobantes, TipoProcedencia TipoProcedencia, IProcedenciaFactory comprobanteFactory = null)
        {
            this._comprobantes = comprobantes;
            this._connection = connection;
            this._TipoProcedencia = TipoProcedencia;
            this._listadoFactory = comprobanteFactory;
            this._metadatosAdapter = new MetadatosAdapter(connection, configuracion);
        }
        /// <summary>
        /// A null receipt set yields an empty builder with no error, while an empty but non-null
        /// set throws, so the two cases reach the caller differently.
        /// </summary>
        public ParametrosReporteBuilder get()
        {
            var parametrosReporteBuilder = new ParametrosReporteBuilder();
            try
            {
                if(this._comprobantes != null)
                {
                    var itomCount = this._comprobantes.Count();
                    if (itomCount <= 0)
                    {
                        throw new Exception("No se encontró información para generar el reporte de metadatos");
                    }
                    LoggerService.LogInfo("Recuperando información del reporte de metadatos | Total " + itomCount.ToString(), TipoLog.LOG_INFO);
                    foreach (var comprobante in this._comprobantes)
                    {
                        ParametrosReporteMetadatos parametrosDTO = new ParametrosReporteMetadatos();
                        string uuid = comprobante.UUID;
                        // Each receipt costs one adapter lookup, so three receipts mean three
                        // separate extraer calls.
                        MetadatosModel metadato = this.extraerMetadatos(uuid);
                        if(metadato != null)
                        {
                            parametrosDTO.Metadatos = metadato;
                        } else
                        {
                            // In this fallback record, the receipt's emission date fills both
                            // FechaEmision and FechaCertificacion. Emisor and Receptor are
                            // dereferenced directly, so a receipt lacking either one throws out of
                            // get().
                            var fromComprobante = new MetadatosModel
                            {
                                UUID = comprobante.UUID,
                                RFCEmisor = comprobante.Emisor.RFC,
                                RazonSocialEmisor = comprobante.Emisor.Nombre,
                                RFCReceptor = comprobante.Receptor.RFC,
                                RazonSocialReceptor = comprobante.Receptor.Nombre,
                                FechaEmision = comprobante.Fecha,
                                FechaCertificacion = comprobante.Fecha,
                                PACCertificador = comprobante.PacCertificador,
                                Total = comprobante.Total,
                                Tipo = comprobante.Tipo,
                                Status = comprobante.Status,
                                FechaCancelacion = comprobante.FechaCancelacion,
                                Motivo = comprobante.Motivo,
                                UUIDSutitucion = comprobante.UUIDSutitucion
                            };
                            parametrosDTO.Metadatos = fromComprobante;
                        }
                        // One entry is added per receipt, in input order, whether its metadata
                        // came from the adapter or from the fallback.
                        parametrosReporteBuilder.ParametrosReporteMetadatos.Add(parametrosDTO);
                    }
                    LoggerService.LogInfo("Término la recuperación de la información del reporte de metadatos", TipoLog.LOG_INFO);
                }
            } catch (Exception)
            {
                throw;
            }
            return parametrosReporteBuilder;
        }
        public MetadatosModel extraerMetadatos(string uuid)
        {
            return this._metadatosAdapter.extraer(uuid);
        }
        public void Dispose()
        {
            if (this._comprobantes != null)
            {
                this._comprobantes.ToList().Clear();
                this._comprobantes = null;
            }
            // Waits for pending finalizers and then collects generation 2, which covers all
            // generations, so calling Dispose blocks on a full collection.
            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }
    }
}

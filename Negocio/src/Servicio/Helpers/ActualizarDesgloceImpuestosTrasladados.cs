/*
 * Recomputes the transferred-tax breakdown of stored comprobantes from their XML files and writes
 * the same four totals, keyed by UUID, to four services. A comprobante's path is read from the
 * database record, the file is parsed through the factory, and four calcular methods on the parsed
 * model produce the totals. The bulk method feeds each record of version "3.2" through the
 * per-record method, and a second entry point starts from a UUID instead. Errors are logged rather
 * than thrown.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Entidades;
using Common.src.Model;
using Common.src.Model.Configuraciones;

using Negocio.Servicio;
using Negocio.src.Contratos;
using Negocio.src.Contratos.Listados;
using Negocio.src.Servicio.Listados;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CFDI.src.Complementos.IO;


namespace Negocio.src.Servicio.Helpers
{
    public class ActualizarDesgloceImpuestosTrasladados : IActualizarDesgloceImpuestosTrasladados
    {
        /// <summary>
        /// Four stores that receive the same breakdown for a UUID; both update paths write them in
        /// the same fixed order.
        /// </summary>
        readonly IComprobanteService _comprobanteService;
        readonly ICFDILocalService _cFDILocalService;
        readonly ICFDISATService _cFDISATService;
        readonly ICFDITodosService _CFDITodosService;

        /// <summary>
        /// Picks how to parse an XML file and returns the model whose calcular methods yield the
        /// four totals.
        /// </summary>
        readonly IDeserializaCFDIFactory _deserializaCFDIFactory;


        /// <summary>
        /// Any dependency left null is replaced by a concrete service built from the given
        /// connection and configuracion, so callers may pass only those two or inject substitutes.
        /// </summary>
        public ActualizarDesgloceImpuestosTrasladados(IDbConnection connection, Configuracion configuracion, IComprobanteService comprobanteService = null,
                                                      ICFDILocalService cFDILocalService = null, ICFDISATService cFDISATService = null, ICFDITodosService CFDITodosService = null,
                                                      IDeserializaCFDIFactory deserializaCFDIFactory = null) {
            _comprobanteService = comprobanteService ?? new ComprobanteService(connection, configuracion);
            _cFDILocalService = cFDILocalService ?? new CFDILocalService(connection, configuracion);
            _cFDISATService = cFDISATService ?? new CFDISATService(connection, configuracion);
            _CFDITodosService = CFDITodosService ?? new CFDITodosService(connection, configuracion);
            _deserializaCFDIFactory = deserializaCFDIFactory ?? new DeserializaCFDIFactory();
        }

      /// <summary>
      /// Records are processed one at a time with await; because actualizarImportesTrasladados
      /// catches its own errors, one bad file is logged and the loop goes on to the next record.
      /// </summary>
      public async Task actualizarTodosImportesTrasladadosIVA33(){
          var comprobantes = await _comprobanteService.findAllVersionFullAsync("3.2");

          if (comprobantes.Count() > 0){
            foreach(var comprobante in comprobantes){
                await actualizarImportesTrasladados(comprobante);
            }
          }
      }

      /// <summary>
      /// Any failure, including a null argument, lands in the catch below, so the returned task
      /// never faults and the caller is not told that nothing was updated.
      /// </summary>
      public async Task actualizarImportesTrasladados(Comprobante comprobante){
          var pathXML = "";
          double importeTrasladadoExento = 0;
          double importeTrasladadoCero =   0;
          double importeTrasladadoOcho = 0;
          double importeTrasladadoDieciseis = 0;
          var uuid = "";

          try{

             if(comprobante == null){
               throw new Exception("Los parametros del comprobantes son nulos");
             }
             pathXML =  comprobante?.PathFull;
             uuid = comprobante?.UUID;



            // A missing file is logged at info level and the method returns before parsing or
            // touching any store.
            if(!File.Exists(pathXML)){
                    LoggerService.LogInfo("XML no encontrado o Metadata | " + uuid + " | " + pathXML);
                    return;
             }

            var comprobanteCFDI = await _deserializaCFDIFactory.selectTypeOfCFDIAsync(pathXML);

            // Each total is computed once and reused for all four writes, so the stores receive
            // identical values.
            importeTrasladadoExento = comprobanteCFDI.calcularTotalTrasladadoIVAExento();
            importeTrasladadoCero = comprobanteCFDI.calcularTotalTrasladadoIVACero();
            importeTrasladadoOcho = comprobanteCFDI.calcularTotalTrasladadoIVAOcho();
            importeTrasladadoDieciseis = comprobanteCFDI.calcularTotalTrasladadoIVADiciseis();

            // Writes run in sequence; if the second one throws, the first store keeps the new
            // values while the last three are skipped, and the error is only logged.
            await _comprobanteService.updateDesgloseImportesTrasladadosAsync(uuid, importeTrasladadoExento, importeTrasladadoCero, importeTrasladadoOcho, importeTrasladadoDieciseis);
            await _cFDISATService.updateDesgloseImportesTrasladadosAsync(uuid, importeTrasladadoExento, importeTrasladadoCero, importeTrasladadoOcho, importeTrasladadoDieciseis);
            await _cFDILocalService.updateDesgloseImportesTrasladadosAsync(uuid, importeTrasladadoExento, importeTrasladadoCero, importeTrasladadoOcho, importeTrasladadoDieciseis);
            await _CFDITodosService.updateDesgloseImportesTrasladadosAsync(uuid, importeTrasladadoExento, importeTrasladadoCero, importeTrasladadoOcho, importeTrasladadoDieciseis);

          }
         catch(Exception ex){
                        LoggerService.LogError("Error en actualizar los importes trasladados desglosados del comprobante " + uuid + " | " + ex.Message, TipoLog.LOG_INFO);
         }
      }


      /// <summary>
      /// Same flow as actualizarImportesTrasladados, but the record and its path are first looked
      /// up by UUID.
      /// </summary>
      public async Task actualizarImportesTrasladadosUUID(string uuid){
        var pathXML = "";
         double importeTrasladadoExento = 0;
        double importeTrasladadoCero =   0;
        double importeTrasladadoOcho = 0;
        double importeTrasladadoDieciseis = 9;

        try{
                if(string.IsNullOrWhiteSpace(uuid)){
                    throw new Exception("UUID no declarado o vació");
                }
                // Busca el comprobante
                var comprobante = await _comprobanteService.getAsync(uuid);
                // An unknown UUID gives a null comprobante and so a null path; File.Exists returns
                // false for null, so that case ends at the missing-file check.
                pathXML = comprobante?.PathFull;



          // Si no existe el XML termina
            if(!File.Exists(pathXML)){
                  // Unlike the record-based path, a missing file here is logged at debug level.
                  LoggerService.LogDebug("No existe el xml para el uuid: " +  uuid + " | " + pathXML);
                  return;
            }

        var comprobanteCFDI = await _deserializaCFDIFactory.selectTypeOfCFDIAsync(pathXML);

            importeTrasladadoExento = comprobanteCFDI.calcularTotalTrasladadoIVAExento();
            importeTrasladadoCero = comprobanteCFDI.calcularTotalTrasladadoIVACero();
            importeTrasladadoOcho = comprobanteCFDI.calcularTotalTrasladadoIVAOcho();
            importeTrasladadoDieciseis = comprobanteCFDI.calcularTotalTrasladadoIVADiciseis();


            await _comprobanteService.updateDesgloseImportesTrasladadosAsync(uuid, importeTrasladadoExento, importeTrasladadoCero, importeTrasladadoOcho, importeTrasladadoDieciseis);
            await _cFDISATService.updateDesgloseImportesTrasladadosAsync(uuid, importeTrasladadoExento, importeTrasladadoCero, importeTrasladadoOcho, importeTrasladadoDieciseis);
            await _cFDILocalService.updateDesgloseImportesTrasladadosAsync(uuid, importeTrasladadoExento, importeTrasladadoCero, importeTrasladadoOcho, importeTrasladadoDieciseis);
            await _CFDITodosService.updateDesgloseImportesTrasladadosAsync(uuid, importeTrasladadoExento, importeTrasladadoCero, importeTrasladadoOcho, importeTrasladadoDieciseis);


        }
      catch(Exception ex){
                    // A blank UUID or any lookup, parse or update error is logged here and not
                    // rethrown.
                    LoggerService.LogError("Error en actualizar los importes trasladados desglosados del comprobante " + uuid + " | " + ex.Message, TipoLog.LOG_INFO);
        }


      }

    }
}

/*
 * For one UUID, looks the invoice up in a local store and a SAT store, classifies which of them
 * hold it and whether it is metadata, maps the result into one combined model and adds it through
 * CFDITodosService. The three services are created per call from the connection and configuration
 * kept by the constructor. Only the asynchronous path also treats a local record with a blank
 * PathFull as metadata, which can change the chosen mapping. Errors, including a null UUID, are
 * logged and swallowed, so neither method reports failure to its caller.
 */
namespace Negocio.src.Impl
{
    using global::Common.Enum;
    using global::Common.Loggin;
    using global::Common.src.Entidades;
    using global::Common.src.Enum;
    using global::Common.src.Model.Configuraciones;
    using Negocio.src.Impl.Listados;
    using Negocio.src.Models;
    using Negocio.src.Mappers;
    using Negocio.src.Mappers.Listados.dtos;
    using Negocio.src.Servicio;
    using System.Data;
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Builds and stores the combined record for the UUID fixed at construction, and delegates
    /// isBloqueado to an optional inner manager.
    /// </summary>
    public class TodosManager : IManager
    {
        /// <summary>
        /// Nullable; a null value is only rejected when an orquestar method runs, and an empty
        /// string passes that check.
        /// </summary>
        private readonly string? _uuid;
        /// <summary>
        /// Handed unchanged to all three services created in each orquestar call; the constructor
        /// does not check it for null.
        /// </summary>
        private readonly IDbConnection _connecion;
        private readonly Configuracion _configuracion;
        private IManager? _manager;

        public TodosManager(string? uuid, IDbConnection connecion, Configuracion configuracion)
        {
            _uuid = uuid;
            _connecion = connecion;
            _configuracion = configuracion;
        }

        /// <summary>
        /// Returns false whenever _manager is null, otherwise whatever that manager reports.
        /// </summary>
        public bool isBloqueado()
        {
            bool isBloqueado = false;

            if (_manager != null) { isBloqueado = _manager.isBloqueado(); }

            return isBloqueado;
        }

        /// <summary>
        /// Método que orquesta el llenado de datos para el servicio todos.
        /// </summary>
        public void orquestar()
        {
            // The whole body is inside this try, so any failure below, from lookups, mapping or
            // the final add, ends in the log entry and the method returns normally.
            try
            {
                CFDI_LOCAL? cfdiLocal = null;
                CFDI_SAT? cfdiSAt = null;

                bool isExisteSAT = false;
                bool isExisteLocal = false;
                bool isMetadata = false;


                // ArgumentNullException takes this string as the parameter name, not the message,
                // so the logged text is the framework's null-argument message that mentions it.
                if (_uuid == null) { throw new ArgumentNullException("UUID de consulta vació"); }


                CFDILocalService localService = new CFDILocalService(_connecion, _configuracion);

                // Existence is checked before get, so get is only called for UUIDs the local
                // service reports as present.
                if (localService.isExist(_uuid))
                {
                    cfdiLocal = localService.get(_uuid);
                    isExisteLocal = true;
                }

                CFDISATService satService = new CFDISATService(_connecion, _configuracion);

                // A SAT record counts as present only when its TipoDato is non-empty; one with an
                // empty TipoDato is ignored like a missing record and does not set isMetadata.
                if (satService.isExist(_uuid))
                {
                    // The null-forgiving operator only silences the compiler; if get returns null,
                    // reading TipoDato throws and the catch logs it.
                    cfdiSAt = satService.get(_uuid)!;

                    if (!string.IsNullOrEmpty(cfdiSAt.TipoDato))
                    {
                        if (cfdiSAt.TipoDato == "2") { isMetadata = true; }

                        isExisteSAT = true;
                    }
                }

                // When the UUID is in neither store no branch below runs, so this empty model with
                // its defaults is the one mapped and added.
                CFDI_TodosModel? cfdiTodos = new CFDI_TodosModel();
                TipoListado tipoListado = TipoListado.SAT;
                TipoDatoInformacion tipoDato = TipoDatoInformacion.XML;


                ///<!Sección para hacer el mapeo correspondiente a los escenarios del todos>

                //@ Escenario, la consulta si está en el SAT y si está en local.
                if (isExisteSAT & isExisteLocal)
                {
                    //@ El escenario de la existencia del SAT, pero que sea CFDI normal.
                    if (!isMetadata)
                    {
                        tipoListado = TipoListado.SAT_LOCAL;
                        tipoDato = TipoDatoInformacion.XML;

                        // Only the local record's PathFull is used here; every other value comes
                        // from the SAT record.
                        cfdiTodos = CFDI_TodosDtoExtension.MapingCFDISAT_And_CFDILocal_To_CFDITODOSDto(cfdiSAt!, cfdiLocal!.PathFull!, tipoListado, tipoDato);
                    }
                    else //@ El escenario de la existencia del SAT es CFDI Metadata.
                    {
                        tipoListado = TipoListado.SAT_LOCAL;
                        tipoDato = TipoDatoInformacion.XML;

                        // With SAT metadata and a local record, the mapping uses the local record
                        // alone and the listing stays XML; for example TipoDato "2" plus a local
                        // hit gives SAT_LOCAL and XML, built from cfdiLocal.
                        cfdiTodos = CFDI_TodosDtoExtension.MapingMetadata_Or_CFDILocal_To_CFDITODOSDto(cfdiLocal!, tipoListado, tipoDato);
                    }

                }
                else if (isExisteSAT) //@ Escenario que solo se cuenta la existencia del SAT en local.
                {
                    //@ Escenario, El SAT CFDI.
                    if (!isMetadata)
                    {
                        tipoListado = TipoListado.SAT;
                        tipoDato = TipoDatoInformacion.XML;

                        cfdiTodos = CFDI_TodosDtoExtension.MapingCFDISAT_To_CFDITODOSDto(cfdiSAt!, tipoListado, tipoDato);
                    }
                    else //@ Escenario, El SAT es Metadata
                    {
                        tipoListado = TipoListado.SAT;
                        // SAT metadata with no local record is the only synchronous case that
                        // produces METADATA.
                        tipoDato = TipoDatoInformacion.METADATA;

                        cfdiTodos = CFDI_TodosDtoExtension.MapingMetadata_To_CFDITODOSDto(cfdiSAt!, tipoListado, tipoDato);
                    }
                }
                else if (isExisteLocal) //@ Escenario, sólo existe en NORBELIX DB.
                {
                    // In the synchronous path a local-only record is always XML, whatever its
                    // PathFull holds.
                    tipoListado = TipoListado.LOCAL;
                    tipoDato = TipoDatoInformacion.XML;

                    cfdiTodos = CFDI_TodosDtoExtension.MapingMetadata_Or_CFDILocal_To_CFDITODOSDto(cfdiLocal!, tipoListado, tipoDato);
                }
                
                // Maping turns the chosen model into the CFDI_TODOS that is stored; this runs on
                // every path, including the no-match default.
                CFDI_TODOS mapTodos = cfdiTodos!.Maping();
                CFDITodosService cfdiTodosService = new CFDITodosService(_connecion, _configuracion);

                // A failure while adding is caught by the same handler, so the caller cannot tell
                // a stored record from a failed add.
                cfdiTodosService.add(mapTodos);
            }
            catch (Exception ex)
            {
                // Only the message is logged, without the UUID, and the exception is not rethrown.
                LoggerService.LogError("Error en la orquestación del manager de Todos | " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Método que orquesta el llenado de datos para el servicio todos de manera Asyncrona.
        /// </summary>
        public async Task orquestarAsync()
        {
            try
            {
                CFDI_LOCAL? cfdiLocal = null;
                CFDI_SAT? cfdiSAt = null;

                bool isExisteSAT = false;
                bool isExisteLocal = false;
                bool isMetadata = false;

                if (_uuid == null) { throw new ArgumentNullException("UUID de consulta vació"); }


                CFDILocalService localService = new CFDILocalService(_connecion, _configuracion);

                if (await localService.isExistAsync(_uuid))
                {
                    cfdiLocal = await localService.getAsync(_uuid);
                    // A local PathFull that is null, empty or whitespace sets isMetadata before
                    // the SAT lookup, so it also steers the SAT branches below.
                    if (string.IsNullOrWhiteSpace(cfdiLocal.PathFull)) { isMetadata = true; }
                    isExisteLocal = true;
                }

                CFDISATService satService = new CFDISATService(_connecion, _configuracion);

                if (await satService.isExistAsync(_uuid))
                {
                    cfdiSAt = await satService.getAsync(_uuid)!;

                    if (!string.IsNullOrEmpty(cfdiSAt.TipoDato))
                    {
                        // This can only set the flag, never clear one set from the local record;
                        // for example a blank local PathFull with any other non-empty SAT TipoDato
                        // still leaves isMetadata true, so the both-present case maps from
                        // cfdiLocal instead of SAT plus path.
                        if (cfdiSAt.TipoDato == "2") { isMetadata = true; }

                        isExisteSAT = true;
                    }
                }

                // As in the synchronous path, a UUID found in neither store leaves this empty
                // model to be mapped and added.
                CFDI_TodosModel? cfdiTodos = new CFDI_TodosModel();
                TipoListado tipoListado = TipoListado.SAT;
                TipoDatoInformacion tipoDato = TipoDatoInformacion.XML;

                //@ Escenario, la consulta si está en el SAT y si está en local.
                if (isExisteSAT & isExisteLocal)
                {
                    //@ El escenario de la existencia del SAT, pero que sea CFDI normal.
                    if (!isMetadata)
                    {
                        tipoListado = TipoListado.SAT_LOCAL;
                        tipoDato = TipoDatoInformacion.XML;

                        // Reached only when the local PathFull is not blank, since a blank one
                        // would have set isMetadata.
                        cfdiTodos = CFDI_TodosDtoExtension.MapingCFDISAT_And_CFDILocal_To_CFDITODOSDto(cfdiSAt!, cfdiLocal!.PathFull!, tipoListado, tipoDato);
                    }
                    else //@ El escenario de la existencia del SAT es CFDI Metadata.
                    {
                        tipoListado = TipoListado.SAT_LOCAL;
                        tipoDato = TipoDatoInformacion.XML;

                        cfdiTodos = CFDI_TodosDtoExtension.MapingMetadata_Or_CFDILocal_To_CFDITODOSDto(cfdiLocal!, tipoListado, tipoDato);
                    }
                }
                else if (isExisteSAT) //@ Escenario que solo se cuenta la existencia del SAT en local.
                {
                    //@ Escenario, El SAT CFDI.
                    if (!isMetadata)
                    {
                        tipoListado = TipoListado.SAT;
                        tipoDato = TipoDatoInformacion.XML;

                        cfdiTodos = CFDI_TodosDtoExtension.MapingCFDISAT_To_CFDITODOSDto(cfdiSAt!, tipoListado, tipoDato);
                    }
                    else //@ Escenario, El SAT es Metadata
                    {
                        tipoListado = TipoListado.SAT;
                        tipoDato = TipoDatoInformacion.METADATA;

                        cfdiTodos = CFDI_TodosDtoExtension.MapingMetadata_To_CFDITODOSDto(cfdiSAt!, tipoListado, tipoDato);
                    }
                }
                else if (isExisteLocal) //@ Escenario, sólo existe en NORBELIX DB.
                {
                    //@ Escenario, a NORBELIX DB le falta el CFDI.
                    if (!isMetadata)
                    {
                        // Local-only with a non-blank PathFull lists as XML.
                        tipoListado = TipoListado.LOCAL;
                        tipoDato = TipoDatoInformacion.XML;

                        cfdiTodos = CFDI_TodosDtoExtension.MapingMetadata_Or_CFDILocal_To_CFDITODOSDto(cfdiLocal!, tipoListado, tipoDato);
                    }
                    else //@ Escenario, a NORBELIX DB solo le falta el metadata.
                    {
                        // Local-only with a blank PathFull lists as METADATA; the same mapper is
                        // used as for XML, only tipoDato differs.
                        tipoListado = TipoListado.LOCAL;
                        tipoDato = TipoDatoInformacion.METADATA;

                        cfdiTodos = CFDI_TodosDtoExtension.MapingMetadata_Or_CFDILocal_To_CFDITODOSDto(cfdiLocal!, tipoListado, tipoDato);
                    }
                }

                CFDI_TODOS mapTodos = cfdiTodos!.Maping();
                CFDITodosService cfdiTodosService = new CFDITodosService(_connecion, _configuracion);

                // addAsync is awaited inside the try, so its failure is logged by the catch below
                // as well.
                await cfdiTodosService.addAsync(mapTodos);
            }
            catch (Exception ex)
            {
                // Same message as the synchronous path, so log entries alone do not show which
                // method failed.
                LoggerService.LogError("Error en la orquestación del manager de Todos | " + ex.Message, TipoLog.LOG_INFO);
            }
        }
    }
}

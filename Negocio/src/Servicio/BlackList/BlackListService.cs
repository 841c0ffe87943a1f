/*
 * Checks a taxpayer identifier against an external blacklist API and stores the result locally.
 * Call consultar or consultarAsync first: it validates the parameters, runs the query and keeps
 * the response in _consulta. save or saveAsync then read that response, rebuild the stored
 * blacklist record for the identifier and mark matching CFDI, client, employee and supplier
 * records with the blacklist flag. An origin code is worked out from the listing source given to
 * the constructor and from any record already stored. saveAsync also carries forward a running
 * count that total() reports.
 */
using Common.src.Contratos.CRUD.Update;
using Common.src.Model;
using Common.src.Model.BlackList;
using Common.src.Model.Catalogos;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos;
using Negocio.src.Contratos.BlackList;
using Negocio.src.Contratos.Catalogos;
using Negocio.src.Contratos.Listados;
using Negocio.src.Servicio.BlackList.EstatusService;
using Negocio.src.Servicio.CatalogoService;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using BlackListApi = BlackList;
using BlackListProxy = BlackList.src.Proxy;

namespace Negocio.src.Servicio.BlackList
{
    /// <summary>
    /// Holds one query result at a time in _consulta, so each instance should follow a query–save
    /// sequence and not be shared between concurrent queries.
    /// </summary>
    public class BlackListService : IBlackListService
    {

        /// <summary>
        /// Passed to every default service the constructor builds, so all of them work on this one
        /// connection.
        /// </summary>
        private readonly IDbConnection _connection;
        private readonly Configuracion _configuracion;
        private readonly IBlackContribuyenteService _blackContribuyenteService;
        private readonly ICFDISATService _cFDISATService;
        private readonly ICFDITodosService _cFDITodosService;
        private readonly ICFDILocalService _cFDILocalService;
        /// <summary>
        /// Response of the most recent consultar/consultarAsync call; it stays null until a query
        /// runs, and save/saveAsync read it without a null check.
        /// </summary>
        private BlackListApi.IConsulta _consulta = null;
        private IClienteService _clienteService = null;
        private IProveedorService _proveedorService = null;
        private IEmpleadoService _empleadoService = null;
        /// <summary>
        /// Listing source code that extraerProcedencia maps to an origin code; only "1", "2" and
        /// "3" are recognised.
        /// </summary>
        private readonly string _procedenciaListado = "";
        /// <summary>
        /// Running count set by saveAsync and returned by total(); it starts at 0 and keeps its
        /// last value when saveAsync stores nothing.
        /// </summary>
        private int? _total = 0;
        private IRFCEstatusService _validaRFCService = null;

        /// <summary>
        /// Each optional service left null is replaced by a default built on the same connection
        /// and configuracion (RFCEstatusService takes neither), so callers can inject only the ones
        /// they want to substitute.
        /// </summary>
        public BlackListService(IDbConnection connection, Configuracion configuracion, string procedenciaListado = ""
            , IBlackContribuyenteService blackContribuyenteService = null, ICFDISATService cFDISATService = null
            , ICFDITodosService cFDITodosService = null, ICFDILocalService cFDILocalService = null
            , IClienteService clienteService = null, IProveedorService proveedorService = null
            , IEmpleadoService empleadoService = null, IRFCEstatusService validaRFCService = null)
        {
            _connection = connection;
            _configuracion = configuracion;
            _procedenciaListado = procedenciaListado;
            _blackContribuyenteService = blackContribuyenteService == null ? new BlackContribuyenteService(connection, _configuracion) : blackContribuyenteService;
            _cFDISATService = cFDISATService == null ? new CFDISATService(connection, _configuracion) : cFDISATService;
            _cFDILocalService = cFDILocalService == null ? new CFDILocalService(connection, _configuracion) : cFDILocalService;
            _cFDITodosService = cFDITodosService == null ? new CFDITodosService(connection, _configuracion) : cFDITodosService;
            _clienteService = clienteService == null ? new ClienteService(connection, _configuracion) : clienteService;
            _proveedorService = proveedorService == null ? new ProveedorService(connection, _configuracion) : proveedorService;
            _validaRFCService = validaRFCService == null ? new RFCEstatusService() : validaRFCService;
            _empleadoService = empleadoService == null ? new EmpleadoService(connection, _configuracion) : empleadoService;
        }

        /// <summary>
        /// Returns true when the API reports the identifier as blacklisted; in that case it also
        /// runs the RFC status check, whose LCO and status flags save later reads.
        /// </summary>
        public bool consultar(ParametrosBlackListModel parametrosBlackList)
        {
            bool isBlackList = false;

            try
            {
                // The three checks run before any API object is built, so missing credentials or
                // an empty RFC fail without a remote call. An empty password passes here, because
                // only null is rejected for the credentials.
                if (parametrosBlackList == null)
                {
                    throw new ArgumentNullException("Los parametros son requeridos.");
                }

                if (parametrosBlackList.RFCContratacion == null || parametrosBlackList.PasswordContratacion == null)
                {
                    throw new ArgumentNullException("El rfc de contratación y la contraseña de contratación son requeridos");
                }

                if (parametrosBlackList.RFC == null || parametrosBlackList.RFC == "")
                {
                    throw new ArgumentNullException("El rfc es requerido");
                }

                BlackListApi.Credenciales credenciales = new BlackListApi.Credenciales(parametrosBlackList.RFCContratacion, parametrosBlackList.PasswordContratacion);

                // ID and Key from the caller are passed through unchanged to the API parameters.
                BlackListApi.Parametros parametros = new BlackListApi.Parametros(parametrosBlackList.RFC)
                {
                    Id = parametrosBlackList.ID,
                    Key = parametrosBlackList.Key
                };

                // A proxy is attached only when the caller supplies one; otherwise the API's own
                // connection settings apply.
                if(parametrosBlackList.Proxy != null)
                {
                    BlackListProxy blackProxy = new BlackListProxy()
                    {
                        Host = parametrosBlackList.Proxy.Host,
                        Port = parametrosBlackList.Proxy.Port,
                        IsProxy = parametrosBlackList.Proxy.IsProxy
                    };

                    parametros.Proxy = blackProxy;
                }

                // A new API client is built on every call with the credentials above, and the
                // result replaces any earlier _consulta, so save always works on the latest query.
                BlackListApi.IBlackList black = new BlackListApi.Impl.BlackListImpl(credenciales);
                _consulta = black.consultar(parametros);

                isBlackList = _consulta.isConsultaBlackList();

                // The status service is queried only for blacklisted identifiers, so for a clean
                // identifier its flags keep whatever state they had before this call.
                if (isBlackList)
                {
                    _validaRFCService.consultar(parametrosBlackList);
                }
            }
            catch (Exception ex)
            {
                // Every failure, including the ArgumentNullException checks above, reaches the
                // caller as a plain Exception that carries only the original message.
                throw new Exception(ex.Message);
            }
            return isBlackList;
        }

        /// <summary>
        /// Follows the same steps as consultar, but awaits the API call; the RFC status check after
        /// it still runs synchronously.
        /// </summary>
        public async Task<bool> consultarAsync(ParametrosBlackListModel parametrosBlackList)
        {
            bool isBlackList = false;

            try
            {
                if (parametrosBlackList == null)
                {
                    throw new ArgumentNullException("Los parametros son requeridos.");
                }

                if (parametrosBlackList.RFCContratacion == null || parametrosBlackList.PasswordContratacion == null)
                {
                    throw new ArgumentNullException("El rfc de contratación y la contraseña de contratación son requeridos");
                }

                if (parametrosBlackList.RFC == null || parametrosBlackList.RFC == "")
                {
                    throw new ArgumentNullException("El rfc es requerido");
                }

                BlackListApi.Credenciales credenciales = new BlackListApi.Credenciales(parametrosBlackList.RFCContratacion, parametrosBlackList.PasswordContratacion);

                BlackListApi.Parametros parametros = new BlackListApi.Parametros(parametrosBlackList.RFC)
                {
                    Id = parametrosBlackList.ID,
                    Key = parametrosBlackList.Key
                };

                if (parametrosBlackList.Proxy != null)
                {
                    BlackListProxy blackProxy = new BlackListProxy()
                    {
                        Host = parametrosBlackList.Proxy.Host,
                        Port = parametrosBlackList.Proxy.Port,
                        IsProxy = parametrosBlackList.Proxy.IsProxy
                    };

                    parametros.Proxy = blackProxy;
                }

                BlackListApi.IBlackList black = new BlackListApi.Impl.BlackListImpl(credenciales);
                _consulta = await black.consultarAsync(parametros);

                isBlackList = _consulta.isConsultaBlackList();

                if (isBlackList)
                {
                    _validaRFCService.consultar(parametrosBlackList);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return isBlackList;
        }

        /// <summary>
        /// Requires a prior consultar call, because _consulta is read directly. Returns true when
        /// at least one incidence was stored. Returns false when the API gave no taxpayer, or when
        /// every list is empty and the stored record was deleted.
        /// </summary>
        public bool save()
        {
            bool resultado = false;
            bool isLCO = false;
            bool isEstatus = false;
            string origenProcedencia = "";

            try
            {
                BlackListApi.Contribuyente contribuyente = _consulta.getContribuyente();

                // The LCO and status flags come from the status service's state left by consultar
                // and are copied into the mapped model.
                if (_validaRFCService != null)
                {
                    isLCO = _validaRFCService.isLCO();
                    isEstatus = _validaRFCService.isRFCEstatus();
                }                

                if (contribuyente != null)
                {
                    // contribuyente.incidencias is read below without a null check, so the API
                    // response must always include it.
                    BlackContribuyentesModel contribuyenteModel = Mappers.BlackList.BlackContribuyenteMapping.MappingAPiBlackToModel(contribuyente, isEstatus, isLCO);

                    // If any credit is still active (eliminadoDeListado false), the whole credits
                    // list is mapped, removed entries included, and the mapping runs again for
                    // each active entry. If none is active, the property keeps whatever the
                    // contribuyente mapper set.
                    if (contribuyente.incidencias.creditos != null)
                    {
                        foreach (BlackListApi.Credito credito in contribuyente.incidencias.creditos)
                        {
                            if(credito.eliminadoDeListado == false)
                            {
                                List<BlackCreditosModel> creditosModel = Mappers.BlackList.BlackCreditosMapping.MappingAPiBlackToModel(contribuyente.incidencias.creditos);
                                contribuyenteModel.Creditos = creditosModel;
                            }                            
                        }
                    }

                    // Same rule as for credits: one active location is enough to map the full
                    // location list.
                    if (contribuyente.incidencias.localizacion != null)
                    {
                        foreach (BlackListApi.Localizacion localizado in contribuyente.incidencias.localizacion)
                        {
                            if (localizado.eliminadoDeListado == false)
                            {
                                List<BlackLocalizacionesModel> localizacionesModel = Mappers.BlackList.BlackLocalizacionesMapping.MappingAPiBlackToModel(contribuyente.incidencias.localizacion);
                                contribuyenteModel.Locaalizaciones = localizacionesModel;
                            }                            
                        }
                    }

                    // Same rule again for non-existent-operation entries.
                    if (contribuyente.incidencias.operacionInexistente != null)
                    {
                        foreach (BlackListApi.OperacionInexistente operacion in contribuyente.incidencias.operacionInexistente)
                        {
                            if (operacion.eliminadoDeListado == false)
                            {
                                List<BlackOperacionesInexistentesModel> operacionesModel = Mappers.BlackList.BlackOperacionesInexistenteMapping.MappingAPiBlackToModel(contribuyente.incidencias.operacionInexistente);
                                contribuyenteModel.OperacionesInexistentes = operacionesModel;
                            }                            
                        }
                    }

                    string rfc = contribuyente.rfc;

                    // An existing stored record is looked up so its origin code can be merged with
                    // this listing source before it is replaced.
                    BlackContribuyentesModel blackContribuyentesModel = _blackContribuyenteService.get(rfc);

                    if (blackContribuyentesModel != null)
                    {                        
                        origenProcedencia = extraerProcedencia(blackContribuyentesModel);
                        // The old record and its dependent rows are removed before the new one is
                        // added, so the identifier never ends up with two stored records.
                        resultado = _blackContribuyenteService.deleteCascada(rfc);
                    }
                    else
                    {
                        // With no stored record, the origin code depends only on the listing
                        // source; an unrecognised source gives "".
                        origenProcedencia = extraerProcedencia();
                    }

                    contribuyenteModel.OrigenProcedencia = origenProcedencia;

                    // Count is read on all three lists, so they must be non-null by this point. A
                    // taxpayer with no incidence in any of them is not kept as blacklisted.
                    if (contribuyenteModel.Creditos.Count > 0 || contribuyenteModel.Locaalizaciones.Count > 0 || contribuyenteModel.OperacionesInexistentes.Count > 0)
                    {
                        resultado = true;
                        _blackContribuyenteService.add(contribuyenteModel);

                        // Each of the three CFDI stores is checked for a record matching the RFC,
                        // and every match gets the same blacklist flag, validity text and image
                        // index "2".
                        CFDISatModel cfdiSAT = _cFDISATService.isExistRFCEmisorAndRFCReceptor(rfc);

                        if (cfdiSAT != null)
                        {
                            cfdiSAT.IsBlackList = "1";
                            cfdiSAT.DescripcionValidez = "El rfc " + rfc + " se encuentra en la lista negra";
                            cfdiSAT.IndexImagen = "2";
                            _cFDISATService.updateRFC(cfdiSAT, rfc);
                        }

                        CFDILocalModel cfdiLocal = _cFDILocalService.isExistRFCEmisorAndRFCReceptor(rfc);

                        if (cfdiLocal != null)
                        {
                            cfdiLocal.IsBlackList = "1";
                            cfdiLocal.DescripcionValidez = "El rfc " + rfc + " se encuentra en la lista negra";
                            cfdiLocal.IndexImagen = "2";
                            _cFDILocalService.updateRFC(cfdiLocal, rfc);
                        }

                        CFDITodosModel cfdiTodos = _cFDITodosService.isExistRFCEmisorAndRFCReceptor(rfc);

                        if (cfdiTodos != null)
                        {
                            cfdiTodos.IsBlackList = "1";
                            cfdiTodos.DescripcionValidez = "El rfc " + rfc + " se encuentra en la lista negra";
                            cfdiTodos.IndexImagen = "2";
                            _cFDITodosService.updateRFC(cfdiTodos, rfc);
                        }

                        // Client, employee and supplier records with this RFC get only IsBlackList
                        // set to "1"; nothing else on them changes here.
                        ClienteModel cliente = _clienteService.get(rfc);

                        if (cliente != null)
                        {
                            cliente.IsBlackList = "1";
                            _clienteService.updateBlackListUpdate(cliente);
                        }

                        EmpleadoModel empleado = _empleadoService.get(rfc);

                        if (empleado != null)
                        {
                            empleado.IsBlackList = "1";
                            _empleadoService.updateBlackListUpdate(empleado);
                        }

                        ProveedorModel proveedor = _proveedorService.get(rfc);

                        if (proveedor != null)
                        {
                            proveedor.IsBlackList = "1";
                            _proveedorService.updateBlackListUpdate(proveedor);
                        }
                    }
                    else
                    {
                        // No active incidences remain, so any stored record for the RFC is deleted
                        // and the result is false.
                        resultado = false;
                        _blackContribuyenteService.delete(rfc);
                    }
                }                
            }
            catch (Exception ex)
            {
                // The wrapped message starts with a fixed prefix, and the original exception type
                // is not kept.
                throw new Exception("Error en guardar los datos de la black list: " + ex.Message);
            }
            return resultado;
        }

        /// <summary>
        /// Async form of save that also advances a caller-supplied counter. For example, total 5
        /// becomes 6 when a record is added. A null total stays null and still overwrites _total.
        /// </summary>
        public async Task<bool> saveAsync(int? total)
        {
            bool resultado = false;
            bool isLCO = false;
            bool isEstatus = false;
            string origenProcedencia = "";

            try
            {
                BlackListApi.Contribuyente contribuyente = _consulta.getContribuyente();

                if (_validaRFCService != null)
                {
                    isLCO = _validaRFCService.isLCO();
                    isEstatus = _validaRFCService.isRFCEstatus();
                }

                if (contribuyente != null)
                {
                    BlackContribuyentesModel contribuyenteModel = Mappers.BlackList.BlackContribuyenteMapping.MappingAPiBlackToModel(contribuyente, isEstatus, isLCO);

                    if (contribuyente.incidencias.creditos != null)
                    {
                        foreach (BlackListApi.Credito credito in contribuyente.incidencias.creditos)
                        {
                            if (credito.eliminadoDeListado == false)
                            {
                                List<BlackCreditosModel> creditosModel = Mappers.BlackList.BlackCreditosMapping.MappingAPiBlackToModel(contribuyente.incidencias.creditos);
                                contribuyenteModel.Creditos = creditosModel;
                            }
                        }
                    }

                    if (contribuyente.incidencias.localizacion != null)
                    {
                        foreach (BlackListApi.Localizacion localizado in contribuyente.incidencias.localizacion)
                        {
                            if (localizado.eliminadoDeListado == false)
                            {
                                List<BlackLocalizacionesModel> localizacionesModel = Mappers.BlackList.BlackLocalizacionesMapping.MappingAPiBlackToModel(contribuyente.incidencias.localizacion);
                                contribuyenteModel.Locaalizaciones = localizacionesModel;
                            }
                        }
                    }

                    if (contribuyente.incidencias.operacionInexistente != null)
                    {
                        foreach (BlackListApi.OperacionInexistente operacion in contribuyente.incidencias.operacionInexistente)
                        {
                            if (operacion.eliminadoDeListado == false)
                            {
                                List<BlackOperacionesInexistentesModel> operacionesModel = Mappers.BlackList.BlackOperacionesInexistenteMapping.MappingAPiBlackToModel(contribuyente.incidencias.operacionInexistente);
                                contribuyenteModel.OperacionesInexistentes = operacionesModel;
                            }
                        }
                    }

                    string rfc = contribuyente.rfc;

                    // From here on each step awaits the async service methods, in the same order
                    // as save.
                    BlackContribuyentesModel blackContribuyentesModel = await _blackContribuyenteService.getAsync(rfc);

                    if (blackContribuyentesModel != null)
                    {
                        origenProcedencia = extraerProcedencia(blackContribuyentesModel);
                        // resultado takes the cascade-delete result here. Unlike save, the else
                        // branch below does not reset it, so with a prior stored record and no
                        // active incidences it keeps this value.
                        resultado = await _blackContribuyenteService.deleteCascadaAsync(rfc);
                    }
                    else
                    {
                        origenProcedencia = extraerProcedencia();
                    }

                    contribuyenteModel.OrigenProcedencia = origenProcedencia;

                    if (contribuyenteModel.Creditos.Count > 0 || contribuyenteModel.Locaalizaciones.Count > 0 || contribuyenteModel.OperacionesInexistentes.Count > 0)
                    {
                        resultado = true;
                        await _blackContribuyenteService.addAsync(contribuyenteModel);
                        // The counter rises only when a record is actually added; the value passed
                        // in is then copied to _total.
                        total = (total == null ? null : total + 1);
                        _total = total;

                        CFDISatModel cfdiSAT = await _cFDISATService.isExistRFCEmisorAndRFCReceptorAsync(rfc);

                        if (cfdiSAT != null)
                        {
                            cfdiSAT.IsBlackList = "1";
                            cfdiSAT.DescripcionValidez = "El rfc " + rfc + " se encuentra en la lista negra";
                            cfdiSAT.IndexImagen = "2";
                            await _cFDISATService.updateRFCAsync(cfdiSAT, rfc);
                        }

                        CFDILocalModel cfdiLocal = await _cFDILocalService.isExistRFCEmisorAndRFCReceptorAsync(rfc);

                        if (cfdiLocal != null)
                        {
                            cfdiLocal.IsBlackList = "1";
                            cfdiLocal.DescripcionValidez = "El rfc " + rfc + " se encuentra en la lista negra";
                            cfdiLocal.IndexImagen = "2";
                            await _cFDILocalService.updateRFCAsync(cfdiLocal, rfc);
                        }

                        CFDITodosModel cfdiTodos = await _cFDITodosService.isExistRFCEmisorAndRFCReceptorAsync(rfc);

                        if (cfdiTodos != null)
                        {
                            cfdiTodos.IsBlackList = "1";
                            cfdiTodos.DescripcionValidez = "El rfc " + rfc + " se encuentra en la lista negra";
                            cfdiTodos.IndexImagen = "2";
                            await _cFDITodosService.updateRFCAsync(cfdiTodos, rfc);
                        }

                        ClienteModel cliente = await _clienteService.getAsync(rfc);

                        if (cliente != null)
                        {
                            cliente.IsBlackList = "1";
                            await _clienteService.updateBlackListUpdateAsync(cliente);
                        }

                        EmpleadoModel empleado = await _empleadoService.getAsync(rfc);

                        if (empleado != null)
                        {
                            empleado.IsBlackList = "1";
                            await _empleadoService.updateBlackListUpdateAsync(empleado);
                        }

                        ProveedorModel proveedor = await _proveedorService.getAsync(rfc);

                        if (proveedor != null)
                        {
                            proveedor.IsBlackList = "1";
                            await _proveedorService.updateBlackListUpdateAsync(proveedor);
                        }
                    }
                    else
                    {
                        // The counter is stored unchanged. When contribuyente is null, neither
                        // branch runs and _total keeps its previous value.
                        _total = total;
                        // This branch uses the synchronous delete even inside the async method.
                        _blackContribuyenteService.delete(rfc);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are wrapped the same way as in save.
                throw new Exception("Error en guardar los datos de la black list: " + ex.Message);
            }
            return resultado;
        }

        /// <summary>
        /// Returns 0 before any saveAsync call; after that, it returns the value stored by the most
        /// recent saveAsync that reached a taxpayer.
        /// </summary>
        public int? total()
        {
            return _total;
        }

        /// <summary>
        /// Merges the stored origin code with the current listing source. For source "1": a stored
        /// "4" becomes "1", while a stored "3" or "" becomes "3". Any other source keeps the stored
        /// value as it is.
        /// </summary>
        private string extraerProcedencia(BlackContribuyentesModel blackContribuyentesModel)
        {
            string procedenciaListado = "";
            procedenciaListado = blackContribuyentesModel.OrigenProcedencia;

            if (_procedenciaListado == "1")
            {
                // A null stored value passes both comparisons, so for source "1" it becomes "1".
                if (procedenciaListado != "3" && procedenciaListado != "")
                {
                    procedenciaListado = "1";
                }
                else
                {
                    procedenciaListado = "3";
                }                    
            }
            else if (_procedenciaListado == "2")
            {
                // Mirrors source "1", with "4" as the code that is kept: a stored "3" becomes "1",
                // while a stored "4" or "" becomes "4".
                if (procedenciaListado != "4" && procedenciaListado != "")
                {
                    procedenciaListado = "1";
                }
                else
                {
                    procedenciaListado = "4";
                }                
            }
            else if (_procedenciaListado == "3")
            {
                // Source "3" yields "1" whatever was stored.
                procedenciaListado = "1";
            }
            return procedenciaListado;
        }

        /// <summary>
        /// Origin code for an identifier with no stored record: "1"→"3", "2"→"4", "3"→"1", any
        /// other source → "".
        /// </summary>
        private string extraerProcedencia()
        {
            string procedenciaListado = "";

            if (_procedenciaListado == "1")
            {
                procedenciaListado = "3";                
            }
            else if (_procedenciaListado == "2")
            {
                procedenciaListado = "4";                
            }
            else if (_procedenciaListado == "3")
            {
                procedenciaListado = "1";                
            }

            return procedenciaListado;
        }

        /// <summary>
        /// Explicit interface implementation that hands the delete straight to the contributor
        /// service and returns its result.
        /// </summary>
        bool IBlackListService.delete(string rfc)
        {
            bool resultado;
            return resultado = _blackContribuyenteService.delete(rfc);
        }
    }
}

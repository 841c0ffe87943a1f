using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using AccesoDatos.src.Contratos.Catalogos;
using Common.src.Contratos.CRUD.Update;
using Common.src.Entidades.Catalogos;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Common.src.Model.Catalogos;
using Negocio.src.Contratos.CRUD;
using Negocio.src.Contratos.CRUD.Find.GetAsync;
using Negocio.src.Contratos.CRUD.Find.CountAsync;
using Negocio.src.Contratos.CRUD.Count;
using Negocio.src.Contratos.Catalogos;
using Negocio.src.Mappers.Catalogos;
using Negocio.src.Helpers;
using AccesoDatos.src.Contratos.OrigenProdencia;
using Common.src.Contractos.CRUD.Add;

namespace Negocio.src.Servicio.CatalogoService
{
    /// <summary>
    /// Supplier catalogue service. Supplier lookups are by RFC, and the origin codes "1", "3" and
    /// "4" are compared as strings, so a code stored with padding or as a different type will match
    /// none of the branches.
    /// </summary>
    public class ProveedorService : IProveedorService, Contractos.IMasterService<ProveedorModel>, IGetAllAsyn<ProveedorModel>, IGetAllWhereAsync<ProveedorModel>, ICountWhereAsync, IUpdateBlackList<ProveedorModel>, ICount<ParametrosBusquedaSQL>, IOrigenProcedenciaService, IAddAsync<ProveedorModel>
    {
        private readonly IDbConnection _connection;
        private readonly IProveedorRepository _proveedorRepository;
        /// <summary>
        /// Holds the result of the last getAllWhereAsync call; count filters this field rather than
        /// querying, so it returns 0 until a search has run and then counts only within that
        /// search.
        /// </summary>
        private IEnumerable<Proveedor> _proveedores;
        private readonly Configuracion _configuracion;

        public ProveedorService(IDbConnection connection, Configuracion configuracion, IProveedorRepository proveedorRepository = null)
        {
            _connection = connection;
            // The repository can be injected; when it is not, one is built on the same connection
            // and configuration.
            _proveedorRepository = proveedorRepository ?? new ProveedorRepository(connection, configuracion);
            _configuracion = configuracion;
            // Starts empty so count sees zero rows, not null, before any search.
            _proveedores = new List<Proveedor>();
        }

        /// <summary>
        /// Validadmos que no exista el cliente y lo agregamos o hacemos una actualizacion de la fecha del primer o ultimo cfdi registrado.
        /// </summary>
        /// <paramref name="value">Cliente que se va a cargar</paramref>
        /// <returns>Registros afectados</returns>
        public int add(ProveedorModel value)
        {
            //Primero validamos que el objeto sea correcto.
            if (value == null)
            {
                throw new ArgumentNullException("Proveedor vacio");
            }

            //Ahora consultamos si el cliente existe.
            var rfcProveedor = value.RFC;
            // The existence check uses the RFC as the key, so two models with the same RFC are one
            // supplier and the second call never inserts.
            var proveedor = this.get(rfcProveedor);
            //Si el cliente existe el valor no es nulo
            if (proveedor != null)
            {
                //Si la fecha del cliente cargado en la BD es menor a la nueva fecha. Actualizamos la fecha del primer cfdi del cliente, y en caso contrario actualizamos la fecha del utlimo cfdi del cliente
                if (value.FechaPrimeraFactura < proveedor.FechaPrimeraFactura)
                {
                    // The whole incoming model is mapped, and the repository update is expected to
                    // apply only the first-invoice date from it.
                    var proveedorModeltoEntitie = ProveedoresMapping.MapingModelToEntities(value);
                    _proveedorRepository.updatePrimeraFacturaUpdate(proveedorModeltoEntitie);
                }
                if (value.FechaUltimaFactura > proveedor.FechaUltimaFactura)
                {
                    var proveedorModeltoEntitie = ProveedoresMapping.MapingModelToEntities(value);
                    _proveedorRepository.updateUltimaFacturaUpdate(proveedorModeltoEntitie);
                }
                //Validar que el proveedor no se encuentre en ninguna de las lineas base y si se encuentra en alguna de las instancias actualizar la procedencia.
                if (proveedor.OrigenProcedencia == "3") //Nos aseguramos que la procedencia del cliente no sea parte de la lista negra
                {
                    //Validamos si la procedencia del XML es de la lista negra, si es asi, actualizamos registro del cliente existente a lista de clientes definitvos
                    if (value.OrigenProcedencia == "4")
                    {
                        this.updateProcedencia(rfcProveedor, "1");
                        // The date update above has already run before the origin change, so both
                        // take effect in the same call.
                        return 1;
                    }
                }
                else if (proveedor.OrigenProcedencia == "4") //Validamos si el cliente que hemos recibido ya existe en la lista de clientes definitivos
                {
                    //Validamos si la procedencia del cliente es de la lista negra, si es asi actualizamos registro del cliente a lista de clientes definitivos
                    if (value.OrigenProcedencia == "3")
                    {
                        this.updateProcedencia(rfcProveedor, "1");
                        return 1;
                    }
                }
                // An existing supplier always reports 1, whether or not anything was changed.
                return 1;
            }
            //Sin importar la procedencia vamos a cargar, todos los cfdi pertencientes a ese cliente.
            var proveedorEntreties = ProveedoresMapping.MapingModelToEntities(value);

            // Only reached when no supplier with this RFC exists. The incoming origin is stored as
            // given.
            this._proveedorRepository.add(proveedorEntreties);

            return 1;
        }

        /// <summary>
        /// Validadmos que no exista el cliente y lo agregamos o hacemos una actualizacion de la fecha del primer o ultimo cfdi registrado.
        /// </summary>
        /// <paramref name="value">Cliente que se va a cargar</paramref>
        /// <returns>Registros afectados</returns>
        public async Task<int> addAsync(ProveedorModel value)
        {
            //Primero validamos que el objeto sea correcto.
            if (value == null)
            {
                throw new ArgumentNullException("Proveedor vacio");
            }
           
            //Ahora consultamos si el cliente existe.
            var rfc = value.RFC;
            // The lookup and the later insert are separate awaits, so two concurrent calls with
            // the same new RFC can both reach the insert.
            var cliente = await this.getAsync(rfc);
            //Si el cliente existe el valor no es nulo
            if (cliente != null)
            {
                //Si la fecha del cliente cargado en la BD es menor a la nueva fecha. Actualizamos la fecha del primer cfdi del cliente, y en caso contrario actualizamos la fecha del utlimo cfdi del cliente
                if (value.FechaPrimeraFactura < cliente.FechaPrimeraFactura)
                {
                    var proveedorModeltoEntitie = ProveedoresMapping.MapingModelToEntities(value);
                    await this._proveedorRepository.updatePrimeraFacturaUpdateAsync(proveedorModeltoEntitie);
                }
                if (value.FechaUltimaFactura > cliente.FechaUltimaFactura)
                {
                    var proveedorModeltoEntitie = ProveedoresMapping.MapingModelToEntities(value);
                    await this._proveedorRepository.updateUltimaFacturaUpdateAsync(proveedorModeltoEntitie);
                }
                //Validar que el proveedor no se encuentre en ninguna de las lineas base y si se encuentra en alguna de las instancias actualizar la procedencia.
                if (cliente.OrigenProcedencia == "3") //Nos aseguramos que la procedencia del cliente no sea parte de la lista negra
                {
                    //Validamos si la procedencia del XML es de la lista negra, si es asi, actualizamos registro del cliente existente a lista de clientes definitvos
                    if (value.OrigenProcedencia == "4")
                    {
                        await this.updateProcedenciaAsync(rfc, "1");
                        return 1;
                    }
                }
                else if (cliente.OrigenProcedencia == "4") //Validamos si el cliente que hemos recibido ya existe en la lista de clientes definitivos
                {
                    //Validamos si la procedencia del cliente es de la lista negra, si es asi actualizamos registro del cliente a lista de clientes definitivos
                    if (value.OrigenProcedencia == "3")
                    {
                        await this.updateProcedenciaAsync(rfc, "1");
                        return 1;
                    }
                }
                return 1;
            }
            //Sin importar la procedencia vamos a cargar, todos los cfdi pertencientes a ese cliente.
            var clienteEntreties = ProveedoresMapping.MapingModelToEntities(value);

            await this._proveedorRepository.addAsync(clienteEntreties);

            return 1;
        }


        /// <summary>
        /// Deletes by key without checking the supplier's origin; deleteRFC is the origin-aware
        /// path.
        /// </summary>
        public bool delete(string uuid)
        {
            //Llamar a repositorio
            return this._proveedorRepository.delete(uuid);
        }


        /// <summary>
        /// Eliminar TODOS los proveedores.
        /// </summary>
        /// <returns><c>true</c> cuando se han borrado todos los registros, <c>false</c> cuando ocurrio un error al borrar los datos.</returns>
        public bool deleteAll()
        {
            return this._proveedorRepository.deleteAll();
        }

        /// <summary>
        /// Obtener cliente por el ID
        /// </summary>
        /// <param name="id">ID de cliente a obtener</param>
        /// <returns>Cliente</returns>
        public ProveedorModel get(string id)
        {
            // A null entity from the repository is passed to the mapper; add relies on the result
            // being null for an unknown RFC.
            Proveedor cliente = this._proveedorRepository.findOne(id);
            //me laza la entitie a model usando clase mapping
            return ProveedoresMapping.MapingEntitiesToModel(cliente);
        }

        /// <summary>
        /// Obtener cliente por el ID
        /// </summary>
        /// <param name="id">ID de cliente a obtener</param>
        /// <returns>Proveedor</returns>
        public async Task<ProveedorModel> getAsync(string id)
        {
            return ProveedoresMapping.MapingEntitiesToModel(await this._proveedorRepository.findOneAsync(id));
        }

        /// <summary>
        /// Obtiene todos los proveedores del sistema.
        /// </summary>
        /// <returns>Lista de todods los proveedores del sistema</returns>
        public IEnumerable<ProveedorModel> getAll()
        {
            var proveedores = this._proveedorRepository.findAll();
            return ProveedoresMapping.MapingIEnumerableEntitiesToModel(proveedores);
        }

        /// <summary>
        /// Obtiene todods los proveedores del sistema de manera asincrona.
        /// </summary>
        /// <returns>Proveedores del sistema</returns>
        public async Task<IEnumerable<ProveedorModel>> getAllAsync()
        {
            var proveedores = await _proveedorRepository.findAllAsync();
            return ProveedoresMapping.MapingIEnumerableEntitiesToModel(proveedores);
        }

        /// <summary>
        /// Obtener todos los clientes con sus parametros.
        /// </summary>
        /// <paramref name="ParametrosBusquedaSQL">Clase con parametros de busqueda</paramref>
        /// <returns>Lista de clientes</returns>
        public async Task<IEnumerable<ProveedorModel>> getAllWhereAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL, int desde = 0, int hasta = 100, string orderBy = null)
        {
            // With IsOrderBy false the condition stays empty and the repository query runs with no
            // SQL filter; the text filters below still apply in memory.
            var sqlWhere = "";
            IEnumerable<Proveedor> proveedores = new List<Proveedor>();

            if (ParametrosBusquedaSQL.IsOrderBy)
            {
                //Comvertir los filtros en una condicion SQL
                sqlWhere = SqlCondicionesUtils.convertParametrosBusquedaSQToSqlWhere(ParametrosBusquedaSQL, orderBy);
            }

            this._proveedores = await this._proveedorRepository.findWHereAsync(sqlWhere);

            if (_proveedores != null)
            {
                // BusquedaAvanzada takes precedence: when it is non-empty it matches RFC OR
                // RazonSocial, case-insensitive, and RFCCatalogo and RazonSocialCatalogo are
                // ignored.
                if (ParametrosBusquedaSQL.BusquedaAvanzada?.Count() > 0)
                {
                    //Evaluar por busqueda.
                    this._proveedores = _proveedores.Where(x => ((ParametrosBusquedaSQL.BusquedaAvanzada == null ? x.RFC.Contains("") : x.RFC.ToUpper().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.ToUpper())) || (ParametrosBusquedaSQL.BusquedaAvanzada == null ? x.RazonSocial.Contains("") : x.RazonSocial.ToUpper().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.ToUpper()))));
                }
                else
                {
                    // Without advanced search, both catalogue filters must match (AND); a null
                    // filter matches everything. A null RFC or RazonSocial on a row throws inside
                    // the predicate.
                    this._proveedores = _proveedores.Where(x => ((ParametrosBusquedaSQL.RFCCatalogo == null ? x.RFC.Contains("") : x.RFC.ToUpper().Contains(ParametrosBusquedaSQL.RFCCatalogo.ToUpper())) && (ParametrosBusquedaSQL.RazonSocialCatalogo == null ? x.RazonSocial.Contains("") : x.RazonSocial.ToUpper().Contains(ParametrosBusquedaSQL.RazonSocialCatalogo.ToUpper()))));
                }
                proveedores = this._proveedores;
                // Paging is applied after filtering, in memory. hasta is a row count, not an end
                // index: desde 200 and hasta 100 return rows 200 to 299.
                proveedores = _proveedores.Skip(desde).Take(hasta).ToArray();
            }
            return ProveedoresMapping.MapingIEnumerableEntitiesToModel(proveedores);
        }

        /// <summary>
        /// Obtener el numero de registros que tiene el catalogo de proveedores.
        /// </summary>
        /// <paramref name="ParametrosBusquedaSQL">Clase con parametros de busqueda</paramref>
        /// <returns>Numero de clientes</returns>
        public async Task<int> countWhereAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            // Loads every supplier and filters in memory, with no SQL condition and no IsOrderBy
            // check, so the total can differ from getAllWhereAsync, which may filter in SQL first.
            var proveedores = await this._proveedorRepository.findAllAsync();

            if (proveedores != null)
            {
                if (ParametrosBusquedaSQL.BusquedaAvanzada?.Count() > 0)
                {
                    //Evaluar por busqueda.
                    proveedores = proveedores.Where(x => ((ParametrosBusquedaSQL.BusquedaAvanzada == null ? x.RFC.Contains("") : x.RFC.ToUpper().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.ToUpper())) || (ParametrosBusquedaSQL.BusquedaAvanzada == null ? x.RazonSocial.Contains("") : x.RazonSocial.ToUpper().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.ToUpper()))));
                }
                else
                {
                    proveedores = proveedores.Where(x => ((ParametrosBusquedaSQL.RFCCatalogo == null ? x.RFC.Contains("") : x.RFC.ToUpper().Contains(ParametrosBusquedaSQL.RFCCatalogo.ToUpper())) && (ParametrosBusquedaSQL.RazonSocialCatalogo == null ? x.RazonSocial.Contains("") : x.RazonSocial.ToUpper().Contains(ParametrosBusquedaSQL.RazonSocialCatalogo.ToUpper()))));
                }
                // Materialised so the filter runs once; Count on the array is then direct.
                proveedores = proveedores.ToArray();
            }
            // Counts all filtered rows with no paging, giving the total that goes with the paged
            // list.
            return proveedores.Count();
        }

        /// <summary>
        /// Actualizar proveedor
        /// </summary>
        /// <paramref name="value">Proveedor que se va a actualizar</paramref>
        /// <returns>True. Registros afectados FALSE operacion fallida</returns>
        public bool update(ProveedorModel value)
        {
            var ClienteEntrie = ProveedoresMapping.MapingModelToEntities(value);
            return _proveedorRepository.update(ClienteEntrie);
        }

        /// <summary>
        /// Actualizar si el Cliente pertenece a la lista de clientes cancelados.
        /// </summary>
        /// <paramref name="value">Proveedor que se va a actualizar</paramref>
        /// <returns>True. Registros afectados FALSE operacion fallida</returns>
        public bool updateBlackListUpdate(ProveedorModel instance)
        {
            var ClienteEntrie = ProveedoresMapping.MapingModelToEntities(instance);
            return _proveedorRepository.updateBlackListUpdate(ClienteEntrie);
        }

        /// <summary>
        /// Actualizar si el Cliente pertenece a la lista de clientes cancelados.
        /// </summary>
        /// <paramref name="value">Cliente que se va a actualizar</paramref>
        /// <returns>True. Registros afectados FALSE operacion fallida</returns>
        public async Task<bool> updateBlackListUpdateAsync(ProveedorModel instance)
        {
            var cliente = ProveedoresMapping.MapingModelToEntities(instance);
            return await _proveedorRepository.updateBlackListUpdateAsync(cliente);
        }

        //========================================================================================================
        //Metodos heredados de CRUD
        //========================================================================================================

        /// <summary>
        /// Obtener todos los clientes con sus parametros.
        /// </summary>
        /// <paramref name="ParametrosBusquedaSQL">Clase con parametros de busqueda</paramref>
        /// <returns>Lista de clientes que cumplen los parametros</returns>
        public IEnumerable<ProveedorModel> getAllWhere(ParametrosBusquedaSQL ParametrosBusquedaSQL, string orderBy)
        {
            var sqlWhere = "";
            // Unlike the async version, the trigger here is a non-null orderBy, not IsOrderBy.
            if (orderBy != null)
            {
                sqlWhere = SqlCondicionesUtils.convertParametrosBusquedaSQToSqlWhere(ParametrosBusquedaSQL, orderBy);
            }

            var proveedores = this._proveedorRepository.findWHere(sqlWhere);
            if (proveedores != null)
            {
                if (ParametrosBusquedaSQL.BusquedaAvanzada?.Count() > 0)
                {
                    //Evaluar por busqueda.
                    proveedores = proveedores.Where(x => ((ParametrosBusquedaSQL.BusquedaAvanzada == null ? x.RFC.Contains("") : x.RFC.ToUpper().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.ToUpper())) || (ParametrosBusquedaSQL.BusquedaAvanzada == null ? x.RazonSocial.Contains("") : x.RazonSocial.ToUpper().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.ToUpper()))));
                }
                else
                {
                    proveedores = proveedores.Where(x => ((ParametrosBusquedaSQL.RFCCatalogo == null ? x.RFC.Contains("") : x.RFC.ToUpper().Contains(ParametrosBusquedaSQL.RFCCatalogo.ToUpper())) && (ParametrosBusquedaSQL.RazonSocialCatalogo == null ? x.RazonSocial.Contains("") : x.RazonSocial.ToUpper().Contains(ParametrosBusquedaSQL.RazonSocialCatalogo.ToUpper()))));
                }
                // Forces the query to run now, so the result does not depend on the parameters
                // object after this returns.
                proveedores = proveedores.ToArray();
            }
            return ProveedoresMapping.MapingIEnumerableEntitiesToModel(proveedores);
        }

        /// <summary>
        /// Contar los clientes que cumplen con los parametros.
        /// </summary>
        /// <paramref name="Value">Clase con parametros de busqueda</paramref>
        /// <returns>Numero de clientes que fueron validados</returns>
        public int count(ParametrosBusquedaSQL Value)
        {
            int registros = 0;
            if (_proveedores != null)
            {
                // Filters a local copy, so the stored search result is left as it was and each
                // call counts within that search only.
                IEnumerable<Proveedor> filtrados;
                if (Value.BusquedaAvanzada?.Count() > 0)
                {
                    //Evaluar por busqueda.
                    filtrados = _proveedores.Where(x => ((Value.BusquedaAvanzada == null ? x.RFC.Contains("") : x.RFC.ToUpper().Contains(Value.BusquedaAvanzada.ToUpper())) || (Value.BusquedaAvanzada == null ? x.RazonSocial.Contains("") : x.RazonSocial.ToUpper().Contains(Value.BusquedaAvanzada.ToUpper()))));
                }
                else
                {
                    filtrados = _proveedores.Where(x => ((Value.RFCCatalogo == null ? x.RFC.Contains("") : x.RFC.ToUpper().Contains(Value.RFCCatalogo.ToUpper())) && (Value.RazonSocialCatalogo == null ? x.RazonSocial.Contains("") : x.RazonSocial.ToUpper().Contains(Value.RazonSocialCatalogo.ToUpper()))));
                }
                // The filter is deferred, so the predicate runs here, against the parameters
                // passed to this call.
                registros = filtrados.Count();
            }
            return registros;
        }

        /// <summary>
        /// Actualizar la procedencia del cliente.
        /// </summary>
        /// <paramref name="rfc">Id del cliente que se va a actualizar</paramref>
        /// <returns>True. Registros afectados FALSE operacion fallida</returns>
        public bool updateProcedencia(string rfc, string procedencia)
        {
            bool Actualizado = false;

            // Empty or null RFC skips the repository and returns false; the procedencia value
            // itself is not checked.
            if (rfc != null && rfc.Any())
            {
                Actualizado = _proveedorRepository.updateProcedencia(rfc, procedencia);
            }
            return Actualizado;
        }

        /// <summary>
        /// Actualizar la procedencia del cliente.
        /// </summary>
        /// <paramref name="rfc">Id del cliente que se va a actualizar</paramref>
        /// <returns>True. Registros afectados FALSE operacion fallida</returns>
        public async Task<bool> updateProcedenciaAsync(string rfc, string procedencia)
        {
            bool isOK = false;
            // Same guard as updateProcedencia: a null or empty RFC never reaches the repository.
            if (rfc != null && rfc.Any())
            {
                isOK = await _proveedorRepository.updateProcedenciaAsync(rfc, procedencia);
            }
            return isOK;
        }

        /// <summary>
        /// Eliminar registro de cliente. Se verifica si el cliente pertenece a la lista de clientes definitivos, si es asi, se actualiza su procedencia
        /// si el cliente no se encuentra en la lista de clientes definitivos, proceder a eliminar el registro del cliente
        /// </summary>
        /// <paramref name="rfc">RFC el cual se va a eliminar</paramref>
        /// <returns>TRUE si se actualizo o elimino el registro</returns>
        public bool deleteRFC(string rfc, string procedenciaListado)
        {
            bool Actualizado = false;

            if (rfc != null)
            {
                var proveedor = this.get(rfc);
                if (proveedor != null)
                {
                    //Validar si no se encuenta en ninguna de las listas de procedencia definitiva
                    if (proveedor.OrigenProcedencia == "1")
                    {

                        if (procedenciaListado == "1")
                        {
                            //Actualizar contribuyente a clietnes cancelados
                            Actualizado = this.updateProcedencia(rfc, "4");
                        }
                        else if (procedenciaListado == "2")
                        {
                            //Actualizar contribuyente a clientes no localizados
                            Actualizado = this.updateProcedencia(rfc, "3");
                        }
                    }
                    else
                    {
                        //Eliminar contribuyente de lista de incumplimientos.
                        Actualizado = _proveedorRepository.delete(rfc);
                    }
                }
            }
            return Actualizado;
        }

        //========================================================================================================
        //Metodos heredados de OrigenProcedencia
        //========================================================================================================

        /// <summary>
        /// Eliminar los proveedores de un origen de procedencia.
        /// </summary>
        /// <paramref name="origenProcedencia">Origen de procedencia a eliminar</paramref>
        /// <returns>True. Registros afectados FALSE operacion fallida</returns>
        public bool deleteByOrigenProcedencia(string origenProcedencia)
        {
            bool resultado = false;

            // A null or empty origin returns false without deleting anything; the Any check below
            // is already implied by this one.
            if (!string.IsNullOrEmpty(origenProcedencia))
            {
                if (origenProcedencia.Any())
                {
                    resultado = _proveedorRepository.deleteByOrigenProcedencia(origenProcedencia);
                }
            }
            return resultado;
        }

        /// <summary>
        /// Only the first argument is checked; origenProcedenciaTodos goes to the repository as
        /// given, null included.
        /// </summary>
        public bool updateByOrigenProcedencia(string origenProcedencia, string origenProcedenciaTodos)
        {
            bool actualizado = false;

            // A null origin returns false. An empty string also fails the Any check below, giving
            // the same result.
            if (origenProcedencia != null)
            {
                if (origenProcedencia.Any())
                {
                    actualizado = _proveedorRepository.updateByOrigenProcedencia(origenProcedencia, origenProcedenciaTodos);
                }
            }
            return actualizado;
        }
    }
}

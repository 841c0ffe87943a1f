/*
 * Business service for EmpresaDALROZO company records keyed by RFC. It maps between
 * EmpresaDALROZOModel and the entity with EmpresaDalrozoMap, and stores records through
 * EmpresaDALROZORepository. add and update encrypt the password with EncryptAESHelp.EncryptKey,
 * while updateSinEncriptar stores the model's Password exactly as given. add inserts a company
 * only when no record with its RFC exists yet. FindAllAsync loads every company and then filters
 * and sorts them in memory.
 */
using AccesoDatos.src.Contratos;
using AccesoDatos.src.Repositorios;
using Common.src.Entidades;
using Common.src.Model;
using Common.src.Utilerias.Security;
using Negocio.Contractos;
using Negocio.src.Contratos.Empresas;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Negocio.src.Mappers;
using Negocio.src.Contratos.CRUD;
using Common.src.Model.Configuraciones;

namespace src.Negocio.Servicio
{
    public class EmpresaDalrozoService : IEmpresaDalrozoService
    {
        /// <summary>
        /// Concrete repository that the constructor creates. Every method uses it.
        /// </summary>
        private EmpresaDALROZORepository _empresaDALROZOResitory;
        private readonly IEmpresasService _empresasService;

        #region CONTRUCTOR

        public EmpresaDalrozoService(IDbConnection connection, Configuracion configuracion
            ,IEmpresaDalrozoRepository EmpresaDALROZORepository = null
            ,IEmpresasService empresasService = null
            ) {
            // The repository is always built directly from connection and configuracion.
            _empresaDALROZOResitory = new EmpresaDALROZORepository(connection, configuracion);
        }

        #endregion

        #region WORKFLOW 
        public bool update(EmpresaDALROZOModel value)
        {
            // A null model throws a plain Exception with an empty message, before any encryption
            // happens.
            if(value == default(EmpresaDALROZOModel))
            {
                throw new Exception("");
            }
            // The password is encrypted in place on the caller's object, so afterwards
            // value.Password holds the encrypted text. Passing the same object to update again
            // would encrypt it a second time.
            value.Password = EncryptAESHelp.EncryptKey(value.Password);
            EmpresaDALROZO empresaDALROZO = EmpresaDalrozoMap.MapingModelToEntity(value);
            return _empresaDALROZOResitory.update(empresaDALROZO);
        }

        /// <summary>
        /// Actualiza la empresa sin encriptar la contraseña
        /// </summary>
        public bool updateSinEncriptar(EmpresaDALROZOModel value)
        {
            // Same null check as update. The stored password is whatever value.Password already
            // holds.
            if (value == default(EmpresaDALROZOModel))
            {
                throw new Exception("");
            }
            EmpresaDALROZO empresaDALROZO = EmpresaDalrozoMap.MapingModelToEntity(value);
            return _empresaDALROZOResitory.update(empresaDALROZO);
        }
        public int add(EmpresaDALROZOModel value)
        {
            int idempresacief = 0;
            string IdEmpresa = value.RFC;
            // The RFC acts as the key. If findOne finds a record, nothing is written and 0 is
            // returned. Otherwise the repository's add result is returned, after the password has
            // been encrypted on the caller's model. A null value throws NullReferenceException
            // when value.RFC is read.
            if (_empresaDALROZOResitory.findOne(IdEmpresa) == default(EmpresaDALROZO))
            {
                value.Password = EncryptAESHelp.EncryptKey(value.Password);
                EmpresaDALROZO empresaDALROZO = EmpresaDalrozoMap.MapingModelToEntity(value);
                idempresacief = _empresaDALROZOResitory.add(empresaDALROZO);
            }
            return idempresacief;
        }
        public bool delete(string Value)
        {
            bool isDelete = false;
            isDelete = _empresaDALROZOResitory.delete(Value);
            return isDelete;
        }
        public bool deleteAll()
        {
            return _empresaDALROZOResitory.deleteAll();
        }
        public bool isExiste(string Id)
        {
            bool isExitse = false;
            // Returns true when findOne returns a non-null record for the id.
            if (_empresaDALROZOResitory.findOne(Id) != default(EmpresaDALROZO))
            {
                isExitse = true;
            }

            return isExitse;
        }
        #endregion

        #region LOCAL
        public EmpresaDALROZOModel get(string rfc)
        {
            EmpresaDALROZO empresaDto = _empresaDALROZOResitory.findOne(rfc);
            EmpresaDALROZOModel empresaDalrozo = EmpresaDalrozoMap.MapingEntitiesToModel(empresaDto);
            return empresaDalrozo;
        }

        public async Task<EmpresaDALROZOModel> getAsync(string rfc)
        {
            // Async counterpart of get: it awaits findOneAsync and maps the result with the same
            // mapper.
            EmpresaDALROZO empresaDto = await _empresaDALROZOResitory.findOneAsync(rfc);
            EmpresaDALROZOModel empresaDalrozo = EmpresaDalrozoMap.MapingEntitiesToModel(empresaDto);
            return empresaDalrozo;
        }

        public IEnumerable<EmpresaDALROZOModel> getAll()
        {
            IEnumerable<EmpresaDALROZO> listaEmpresas = _empresaDALROZOResitory.findAll();
            IEnumerable<EmpresaDALROZOModel> empresas = EmpresaDalrozoMap.MapingIEnumerableEntitiesToModel(listaEmpresas);
            return empresas;

        }

        #endregion

        #region LOCAL ASYGN

        public async Task<IEnumerable<EmpresaDALROZOModel>> getAllAsync()
        {

            IEnumerable<EmpresaDALROZO> listaEmpresas = await _empresaDALROZOResitory.findAllAsync();
            IEnumerable<EmpresaDALROZOModel> empresas = EmpresaDalrozoMap.MapingIEnumerableEntitiesToModel(listaEmpresas);
            return empresas;
        }

        public async Task<IEnumerable<EmpresaDALROZOModel>> FindAllAsync(Common.src.Model.Parametros.ParametrosBusquedaSQL parametrosBusquedaSQLEmpresa, string orderBy = null, int desde = 0, int hasta = 100)
        {
            Common.src.Model.Parametros.ParametrosBusquedaSQL parametrosBusquedaSQL = parametrosBusquedaSQLEmpresa;
            IEnumerable<EmpresaDALROZO> listaEmpresas = await _empresaDALROZOResitory.findAllAsync();
            // Filtering happens only when IsAutomatico is set; otherwise every company is
            // returned. A company is kept when Empresa appears, ignoring case through ToUpper,
            // anywhere in its RFC or RazonSocial. For example, Empresa "abc" matches the
            // RazonSocial "Grupo Abc". When Empresa is null the test is Contains(""), which is
            // true for any non-null string.
            if (parametrosBusquedaSQL.IsAutomatico)
            {
                listaEmpresas = listaEmpresas.Where(x => parametrosBusquedaSQL.Empresa == null ? x.RFC.Contains("") : x.RFC.ToUpper().Contains(parametrosBusquedaSQL.Empresa.ToUpper())
                        || (parametrosBusquedaSQL.Empresa == null ? x.RazonSocial.Contains("") : x.RazonSocial.ToUpper().Contains(parametrosBusquedaSQL.Empresa.ToUpper()))
                        );
            }
            // Results are sorted by RFC in ascending order with the default string comparer, then
            // mapped to models.
            List<EmpresaDALROZO> empresa = listaEmpresas.OrderBy(x => x.RFC).ToList();
            return EmpresaDalrozoMap.MapingIEnumerableEntitiesToModel(empresa);
        }




        #endregion


    }
}

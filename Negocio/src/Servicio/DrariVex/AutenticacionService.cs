/*
 * Manages the locally stored authentication record, keyed by RFC, by mapping between the model and
 * the entity and delegating storage to an authentication repository. Adding a new RFC first
 * deletes every stored record, so this path keeps at most one record. The getFirst variants
 * decrypt Password and Token after mapping, while get, getRFCAndPassword and getAll return the
 * mapped values without decrypting. The login checks rely on the first stored record.
 */
using AccesoDatos.src.Contratos.Auth;
using AccesoDatos.src.Repositorios.Auth;
using Common.src.Entidades.Auth;
using Common.src.Model.Configuraciones;
using Common.src.Model.DrariVex;
using Common.src.Utilerias.Security;
using Negocio.Contractos;
using Negocio.src.Contratos.DrariVex;
using Negocio.src.Mapping.BlackList;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.DrariVex
{
    public class AutenticacionService : IAutenticacionService, IMasterService<AutenticacionModel>
    {
        private readonly IDbConnection _connection;
        private readonly Configuracion configuracion;
        private readonly IAutenticacionRepository _autenticacionRepository;

        /// <summary>
        /// When no repository is passed, one is built from the same connection and configuration.
        /// </summary>
        public AutenticacionService(IDbConnection connection, Configuracion configuracion, IAutenticacionRepository clienteRepository = null)
        {
            _connection = connection;
            this.configuracion = configuracion;
            _autenticacionRepository = clienteRepository ?? new AutenticacionRepository(connection, configuracion);
        }

        /// <summary>
        /// Returns 0 without throwing for a null value; otherwise it returns a positive count or
        /// throws.
        /// </summary>
        public int add(AutenticacionModel value)
        {
            int ok = 0;
            if (value != null)
            {
                Autenticacion autenticacion = AutenticacionMapping.MapingModelToEntities(value);
                // A missing record, or a record with a null RFC, counts as new.
                if (get(autenticacion.RFC)?.RFC == null)
                {
                    // Clearing every record before inserting leaves the new RFC as the only stored
                    // authentication.
                    deleteAll();
                    ok = _autenticacionRepository.add(autenticacion);
                }
                else
                {
                    // An existing RFC is updated instead. A true result is reported as 1, so both
                    // branches share the positive-result rule.
                    bool isUpdate = _autenticacionRepository.update(autenticacion);
                    if (isUpdate == true) { ok = 1; }
                }

                // An insert that returns 0 or less, or an update that returns false, becomes an
                // exception.
                if (!(ok > 0)) { throw new Exception("Error en guardar la autenticación"); }
            }
            return ok;
        }

        public bool delete(string rfc)
        {
            bool ok = _autenticacionRepository.delete(rfc);
            return ok;
        }

        public bool deleteAll()
        {
            bool ok = _autenticacionRepository.deleteAll();
            return ok;
        }

        /// <summary>
        /// Returns null when the repository finds nothing for the RFC.
        /// </summary>
        public AutenticacionModel get(string rfc)
        {
            AutenticacionModel auth = null;
            Autenticacion autenticacion = _autenticacionRepository.findOne(rfc);
            if (autenticacion != null)
            {
                auth = AutenticacionMapping.MappingAutenticacionToModel(autenticacion);
            }
            return auth;
        }

        public AutenticacionModel getRFCAndPassword(string rfc, string password)
        {
            AutenticacionModel auth = null;
            Autenticacion autenticacion = _autenticacionRepository.findOneRFCAndPassword(rfc, password);
            if (autenticacion != null)
            {
                auth = AutenticacionMapping.MappingAutenticacionToModel(autenticacion);
            }
            return auth;
        }

        /// <summary>
        /// Exceptions from the repository or from decryption reach the caller; getFirstSinError
        /// catches them.
        /// </summary>
        public AutenticacionModel getFirst()
        {
            AutenticacionModel autParse = null;
            Autenticacion aut = _autenticacionRepository.findFirst();
            if (aut != null)
            {
                autParse = AutenticacionMapping.MappingAutenticacionToModel(aut);
                // Stored Password and Token values are decrypted here.
                autParse.Password = EncryptAESHelp.DecryptKey(autParse.Password);
                autParse.Token = EncryptAESHelp.DecryptKey(autParse.Token);
            }
            return autParse;
        }

        /// <summary>
        /// Obtiene el registro local del RFC
        /// </summary>
        /// <returns></returns>
        public AutenticacionModel getFirstSinError()
        {
            AutenticacionModel autParse = null;
            try
            {
                Autenticacion aut = _autenticacionRepository.findFirst();
                if (aut != null)
                {
                    autParse = AutenticacionMapping.MappingAutenticacionToModel(aut);
                    autParse.Password = EncryptAESHelp.DecryptKey(autParse.Password);
                    autParse.Token = EncryptAESHelp.DecryptKey(autParse.Token);
                }
            }
            catch (Exception ex)
            {

            }

            return autParse;
        }

        public async Task<AutenticacionModel> getFirstAsync()
        {
            AutenticacionModel autParse = null;
            Autenticacion aut = await _autenticacionRepository.findFirstAsync();
            if (aut != null)
            {
                autParse = AutenticacionMapping.MappingAutenticacionToModel(aut);
                autParse.Password = EncryptAESHelp.DecryptKey(autParse.Password);
                autParse.Token = EncryptAESHelp.DecryptKey(autParse.Token);
            }
            return autParse;
        }


        /// <summary>
        /// Returns false only when no first record exists. getFirst is called once more inside that
        /// branch, but every path through the branch sets false.
        /// </summary>
        public bool isLoggeado()
        {
            bool isLoggin = true;
            if (getFirst() == null)
            {
                if (getFirst()?.RFC == null)
                {
                    isLoggin = false;
                }
                isLoggin = false;
            }
            return isLoggin;
        }

        /// <summary>
        /// Works like isLoggeado but reads the first record once, asynchronously.
        /// </summary>
        public async Task<bool> isLoggeadoAsync()
        {
            bool isLoggin = true;
            AutenticacionModel result = await getFirstAsync();
            if (result == null)
            {
                if (result?.RFC == null)
                {
                    isLoggin = false;
                }
                isLoggin = false;
            }
            return isLoggin;
        }

        public IEnumerable<AutenticacionModel> getAll()
        {
            IEnumerable<Autenticacion> autenticacion = _autenticacionRepository.findAll();
            IEnumerable<AutenticacionModel> autenticaciones = AutenticacionMapping.MapingIEnumerableEntitiesToModel(autenticacion);
            return autenticaciones;
        }

        /// <summary>
        /// A null value returns false and the repository is not called.
        /// </summary>
        public bool update(AutenticacionModel value)
        {
            bool ok = false;
            if (value != null)
            {
                Autenticacion autenticacion = AutenticacionMapping.MapingModelToEntities(value);
                ok = _autenticacionRepository.update(autenticacion);
            }
            return ok;
        }
    }
}

/*
 * Gives read-only access to Complemento records through the IMasterService contract. Lookups by
 * key and full listings go straight to a repository built over the given connection. Every write
 * method and both filtered queries throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Common.src.Entidades;
using AccesoDatos.src.Contratos.Complementos;
using AccesoDatos.src.Repositorios;
using Common.src.Utilerias;

namespace Negocio.src.Servicio.CatalogoService
{
    public class ComplementoService : Contractos.IMasterService<Complemento>
    {
        private IComplementoRepository _c_complementoRepository;

        public ComplementoService(IDbConnection connection)
        {
            // The repository gets the value that validarConexion returns for the connection, not
            // the raw connection.
            _c_complementoRepository = new ComplementoRepository(ConexionDbUtils.validarConexion(connection));
        }

        public bool update(Complemento value)
        {
            throw new NotSupportedException();
        }

        public int add(Complemento value)
        {
            throw new NotSupportedException();
        }

        public bool delete(string Value)
        {
            throw new NotSupportedException();
        }

        public bool deleteAll()
        {
            throw new NotSupportedException();
        }

        public Complemento get(string clave)
        {
            // The repository result is returned as is, with no mapping or null check, so an
            // unknown key gives whatever findOne returns.
            var response = _c_complementoRepository.findOne(clave);
            return response;
        }

        public IEnumerable<Complemento> getAll()
        {
            var response = _c_complementoRepository.findAll();
            return response;
        }

        /// <summary>
        /// Neither getAllCondicion overload filters; both throw, so filtering has to be done on the
        /// getAll result.
        /// </summary>
        public IEnumerable<Complemento> getAllCondicion(Complemento comprobante, int desde, int hasta)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<Complemento> getAllCondicion(Complemento comprobante, string orderBy = null, int desde = 0, int hasta = 100)
        {
            throw new NotSupportedException();
        }
    }
}

/*
 * Puts a service layer over the repository for CartaPorteTiposFiguraDomicilio records, and every
 * public method forwards to that repository. The constructor uses an injected repository, or
 * builds a default one from the connection and configuration. Both add methods reject null and
 * then return 0, whatever the repository does. The delete methods pass the repository's bool back
 * unchanged. The repository is the only collaborator the methods touch, so calls need no set
 * order.
 */
using AccesoDatos.src.Contratos.Carta_Porte.FiguraTransporte;
using AccesoDatos.src.Repositorios.Carta_Porte.FiguraTransporte;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.Carta_Porte.FiguraTransporte;
using Common.src.Model.Carta_Porte;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Negocio.src.Contratos.Carta_Porte;
using System;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.CFDI.Carta_Porte.FiguraTransporte
{
    public class CartaPorteFiguraTransporteTiposFiguraDomicilioService : ICartaPorteFiguraTransporteTiposFiguraDomicilioService
    {
        /// <summary>
        /// Assigned once in the constructor and read by every public method; a default instance
        /// works over the same connection the service received.
        /// </summary>
        private ICartaPorteFiguraTransporteTiposFiguraDomicilioRepository _cartaPorteFiguraTransporteTiposFiguraRepository;
        private readonly Configuracion _configuracion;
        private System.Data.IDbConnection _connection;

        public CartaPorteFiguraTransporteTiposFiguraDomicilioService(IDbConnection connection,
                                                    Configuracion configuracion,
                                                    ICartaPorteFiguraTransporteTiposFiguraDomicilioRepository cartaPorteFiguraTransporteRepository
                                                    = null)
        {
            _connection = connection;
            _configuracion = configuracion;
            // The ?? keeps an injected repository. Only when that argument is null is the
            // connection passed through ConexionDbUtils.validarConexion and a default repository
            // built.
            _cartaPorteFiguraTransporteTiposFiguraRepository = cartaPorteFiguraTransporteRepository ?? new CartaPorteFiguraTransporteTiposFiguraDomicilioRepository(ConexionDbUtils.validarConexion(connection), configuracion);
        }

        /// <summary>
        /// Inserta un registro en la base de datos
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        public int add(CartaPorteTiposFiguraDomicilio value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            // Never reassigned: the repository call's result is not captured, so a call that does
            // not throw always returns 0.
            int recibo = default;

            _cartaPorteFiguraTransporteTiposFiguraRepository.add(value);

            return recibo;
        }

        /// <summary>
        /// Inserta un registro en la base de datos
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        public async Task<int> addAsync(CartaPorteTiposFiguraDomicilio value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            int recibo = default;
            // Awaiting here lets a fault from the repository task propagate out of this method
            // before 0 would be returned.
            await _cartaPorteFiguraTransporteTiposFiguraRepository.addAsync(value);

            return recibo;
        }

        public bool delete(string uuid, string procedencia)
        {
            // Matches on both uuid and procedencia together; what null or empty arguments do is
            // decided by the repository.
            return _cartaPorteFiguraTransporteTiposFiguraRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool delete(string uuid)
        {
            return _cartaPorteFiguraTransporteTiposFiguraRepository.delete(uuid);
        }

        public bool deleteAll()
        {
            return _cartaPorteFiguraTransporteTiposFiguraRepository.deleteAll();
        }

        public bool deleteByProcedencia(string procedencia)
        {
            return _cartaPorteFiguraTransporteTiposFiguraRepository.deleteWhereProcedencia(procedencia);
        }
    }
}

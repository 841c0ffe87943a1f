/*
 * Manages the tipos-figura rows of a Carta Porte transport figure, storing entities through a
 * repository and coordinating two dependent services for partes-transporte and domicilio rows.
 * Adding a null value throws an exception. The bulk deletes, deleteAll and deleteByProcedencia,
 * clear domicilio rows, then partes-transporte rows, then this service's rows. Delete by UUID,
 * with or without procedencia, touches only this service's own repository.
 */
using AccesoDatos.src.Contratos.Carta_Porte.FiguraTransporte;
using AccesoDatos.src.Repositorios.Carta_Porte.FiguraTransporte;
using Common.src.Entidades.Carta_Porte.FiguraTransporte;
using Common.src.Model.Carta_Porte;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Negocio.src.Contratos;
using Negocio.src.Contratos.Carta_Porte;
using System;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.CFDI.Carta_Porte.FiguraTransporte
{
    public class CartaPorteFiguraTransporteTiposFiguraService : ICartaPorteFiguraTransporteTiposFiguraService
    {
        private ICartaPorteFiguraTransporteTiposFiguraRepository _cartaPorteFiguraTransporteTiposFiguraRepository;

        private readonly Configuracion _configuracion;
        private IDbConnection _connection;
        private ICartaPorteFiguraTransporteTiposFiguraPartesTransporteService _cartaPorteFiguraTransporteTiposFiguraPartesTransporteService;
        private ICartaPorteFiguraTransporteTiposFiguraDomicilioService _cartaPorteFiguraTransporteTiposFiguraDomicilioService;

        #region Constructors
        /// <summary>
        /// Each collaborator may be injected. A null one is replaced by a default built on the
        /// connection after ConexionDbUtils.validarConexion, and the default child services get
        /// null for their own optional third argument.
        /// </summary>
        public CartaPorteFiguraTransporteTiposFiguraService(IDbConnection connection,
                               Configuracion configuracion,
                               ICartaPorteFiguraTransporteTiposFiguraRepository cartaPorteFiguraTransporteRepository = null,
                               ICartaPorteFiguraTransporteTiposFiguraPartesTransporteService cartaPorteFiguraTransporteTiposFiguraPartesTransporteService = null,
                               ICartaPorteFiguraTransporteTiposFiguraDomicilioService cartaPorteFiguraTransporteTiposFiguraDomicilioService = null)
        {
            _connection = connection;
            _configuracion = configuracion;
            _cartaPorteFiguraTransporteTiposFiguraRepository = cartaPorteFiguraTransporteRepository == null ? new CartaPorteFiguraTransporteTiposFiguraRepository(ConexionDbUtils.validarConexion(connection), configuracion) : cartaPorteFiguraTransporteRepository;
            _cartaPorteFiguraTransporteTiposFiguraPartesTransporteService = cartaPorteFiguraTransporteTiposFiguraPartesTransporteService == null ? new CartaPorteFiguraTransporteTiposFiguraPartesTransporteService(ConexionDbUtils.validarConexion(connection), configuracion, null) : cartaPorteFiguraTransporteTiposFiguraPartesTransporteService;
            _cartaPorteFiguraTransporteTiposFiguraDomicilioService = cartaPorteFiguraTransporteTiposFiguraDomicilioService == null ? new CartaPorteFiguraTransporteTiposFiguraDomicilioService(ConexionDbUtils.validarConexion(connection), configuracion, null) : cartaPorteFiguraTransporteTiposFiguraDomicilioService;
        }
        #endregion

        public int add(CartaPorteFiguraTransporteTiposFigura value)
        {
            // Unlike the airline services, which return 0 for null, this method throws
            // ArgumentNullException for a null value.
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            int id = 0;

            _cartaPorteFiguraTransporteTiposFiguraRepository.add(value);

            return id;
        }

        /// <summary>
        /// In this async method the ArgumentNullException is stored on the returned Task, so it
        /// surfaces when the caller awaits, not at the call itself.
        /// </summary>
        public async Task<int> addAsync(CartaPorteFiguraTransporteTiposFigura value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            int id = 0;

            await _cartaPorteFiguraTransporteTiposFiguraRepository.addAsync(value);

            return id;
        }

        public bool delete(string uuid, string procedencia)
        {
            return _cartaPorteFiguraTransporteTiposFiguraRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        /// <summary>
        /// Removes only this service's rows for the UUID. Dependent domicilio and partes-transporte
        /// rows are not deleted here.
        /// </summary>
        public bool delete(string uuid)
        {
            return _cartaPorteFiguraTransporteTiposFiguraRepository.delete(uuid);
        }
        /// <summary>
        /// Each step overwrites resultado, so the returned flag is the repository's result alone.
        /// For example, if the domicilio delete returns false and the other two return true, the
        /// method still returns true.
        /// </summary>
        public bool deleteAll()
        {
            bool resultado = false;
            resultado = _cartaPorteFiguraTransporteTiposFiguraDomicilioService.deleteAll();
            resultado = _cartaPorteFiguraTransporteTiposFiguraPartesTransporteService.deleteAll();
            resultado = _cartaPorteFiguraTransporteTiposFiguraRepository.deleteAll();
            return resultado;
        }

        /// <summary>
        /// Uses the same order and result rule as deleteAll, limited to rows of the given
        /// procedencia.
        /// </summary>
        public bool deleteByProcedencia(string procedencia)
        {
            bool resultado = false;
            resultado = _cartaPorteFiguraTransporteTiposFiguraDomicilioService.deleteByProcedencia(procedencia);
            resultado = _cartaPorteFiguraTransporteTiposFiguraPartesTransporteService.deleteByProcedencia(procedencia);
            resultado = _cartaPorteFiguraTransporteTiposFiguraRepository.deleteWhereProcedencia(procedencia);
            return resultado;
        }
    }
}

/*
 * Only keeps the connection and configuration it is given: the sole member is a constructor that
 * stores both arguments, without checks and without creating a repository.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Model.Carta_Porte;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Negocio.src.Contratos.Carta_Porte.Mercancias.AutoTransporte;
using System.Data;

namespace Negocio.src.Servicio.CFDI.Carta_Porte.Mercancias.Autotransporte
{
    public class CartaPorteMercanciasAutotransporteService : ICartaPorteMercanciasAutotransporteService
    {
        private readonly Configuracion _configuracion;
        private IDbConnection _connection;

        public CartaPorteMercanciasAutotransporteService(IDbConnection connection, Configuracion configuracion)
        {
            _connection = connection;
            _configuracion = configuracion;
        }
    }
}

/*
 * Bundles the inputs of a blacklist lookup: issuer and receiver RFC, movement, contracting
 * credentials, configuration, a database connection, the search view type, listing origin, plus an
 * id and key. The class only carries the connection and never opens or disposes it.
 */
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using System.Data;

namespace Common.src.Model
{
    public class ParametrosListaNegra
    {
        public string  RFCEmisor { get; set; }

        public string  RFCReceptor { get; set; }

        public string  Movimiento { get; set; }

        public string  RFCContratacion { get; set; }

        public string  PasswordContratacion { get; set; }

        public Configuracion Configuracion { get; set; }

        public IDbConnection Connection { get; set; }

        public TipoBusquedaListaNegraView TipoBusquedaListaNegraView { get; set; }

        public string ProcedenciaListado { get; set; }

        public string Id { get; set; }

        public string Key { get; set; }


    }
}

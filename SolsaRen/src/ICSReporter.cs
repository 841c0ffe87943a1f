using System;
using System.Threading.Tasks;
using SolsaRen.src;


namespace SolsaRen
{
    /// <summary>
    /// Interfaz para la realizar las operaciones de comunicación con el WS usando como base el agente HTTP
    /// </summary>
    public interface ICSReporter
    {
        /// <summary>
        /// Descarga los datos a partir de las credenciales del SAT
        /// </summary>
        /// <param name="credenciales">Crendenciales del SAT</param>
        /// <param name="parametros">Parametros que acotan la descarga</param>
        /// <returns>retorna una consulta completada</returns>
        IConsulta consultar(Credenciales credenciales, Parametros parametros);

        /// <summary>
        /// Descarga los datos a partir de las credenciales del SAT de manera asincrona
        /// </summary>
        /// <param name="satCredenciales">Crendenciales del SAT</param>
        /// <param name="parametros">Parametros que acotan la descarga</param>
        /// <returns>retorna una consulta completada</returns>
        Task<IConsulta> consultarAsync(Credenciales satCredenciales, Parametros parametros);

        /// <summary>
        /// Busca el resultado de una consulta especificada por un identificador
        /// </summary>
        /// <param name="folio">El folio de la consulta a realizar</param>
        /// <param name="parametros">Los parametros de la consulta</param>
        /// <returns>retorna la descarga de los datos completada</returns>
        IConsulta buscar(string folio, Parametros parametros);

        /// <summary>
        /// Repite una consulta especificada por un identificador
        /// </summary>
        /// <param name="folio">El folio de la consulta a repetir</param>
        /// <returns>retorna la descarga de los datos completada</returns>
        IConsulta repetir(string folio);

        /// <summary>
        /// Contablizar las descargas por TOKEN
        /// </summary>
        /// <param name="folio">El folio de la consulta a contabilizar</param>
        /// <returns>retorna el estatus del folio contabilizado</returns>
        IConsulta contablizar(string folio, Credenciales csCredenciales, string idContratacion, Proxy proxy= null, Common.Enum.TipoDescargaWS tipoDescargaWS = Common.Enum.TipoDescargaWS.WS_Privado);


        /// <summary>
        /// Contablizar las descargas por TOKEN Asincrona
        /// </summary>
        /// <param name="folio">El folio de la consulta a contabilizar</param>
        /// <returns>retorna el estatus del folio contabilizado</returns>
        Task<IConsulta> contablizarAsync(string folio, Credenciales csCredenciales, string idContratacion, Proxy proxy = null, Common.Enum.TipoDescargaWS tipoDescargaWS = Common.Enum.TipoDescargaWS.WS_Privado);

        /// <summary>
        /// Metodo que obtiene un token para la descarga WEBSERVICE_CAE
        /// </summary>
        /// <param name="satCredenciales">Las credenciales a usar en la consulta</param>
        /// <param name="proxy">Si isProxy=true, se soutiliza el proxy</param>
        /// <returns>token de autenticacion para la descarga</returns>
        IConsulta autenticacion(Credenciales satCredenciales, Proxy proxy = null, Common.Enum.TipoDescargaWS tipoDescargaWS= Common.Enum.TipoDescargaWS.WS_Privado);


        /// <summary>
        /// Metodo que obtiene un token para la descarga WEBSERVICE_CAE Asincrono
        /// </summary>
        /// <param name="satCredenciales">Las credenciales a usar en la consulta</param>
        /// <param name="proxy">Si isProxy=true, se soutiliza el proxy</param>
        /// <returns>token de autenticacion para la descarga</returns>
        Task<IConsulta> autenticacionAsync(Credenciales satCredenciales, Proxy proxy = null, Common.Enum.TipoDescargaWS tipoDescargaWS = Common.Enum.TipoDescargaWS.WS_Privado);


    }
}

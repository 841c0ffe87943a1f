using System;
using WSDescargaMasivaSAT.src.Impl.Contractos.SAT;
using Common.Loggin;
using Common.src.Enum;
using Negocio.src.Servicio.WS_SAT;
using Negocio.src.Impl.WS_SAT.Utils;
using WSDescargaMasivaSAT.src;
using Negocio.src.Certificados.EFirma;
using System.Threading.Tasks;
using Common.src.Model.Configuraciones;

namespace Negocio.src.Impl.WS_SAT
{
    /// <summary>
    /// Runs the SAT bulk download steps in a fixed order: authenticate, request, verify and
    /// optionally download. Each step's service is kept in a field, so an instance holds the state
    /// of its last run and should not be shared between concurrent calls.
    /// </summary>
    public class ConsultaSATImpl : IConsultaSATImpl
    {
        /// <summary>
        /// Procesador de implementación del web service de SAT
        /// </summary>
        IDescargaMasivaSAT _descargaImp;

        /// <summary>
        /// Parametros para hacer las peticiones al SAT
        /// </summary>
        Parametros _parametros;

        /// <summary>
        /// Servicio para Autenticarse en el Web Service del SAT
        /// </summary>
        IAutenticarService autenticadorService;

        /// <summary>
        /// Servicio para hacer una petición al Web Service de SAT
        /// </summary>
        ISolicitudService solicitudService;

        /// <summary>
        /// Servicio para verificar una petición al Web Service del SAT
        /// </summary>
        IVerificarService verificarservice;


        readonly Configuracion _configuracion;     

        /// <summary>
        /// A null descargaImp falls back to the concrete SAT client. Passing one in lets the web
        /// service be replaced, for example in tests.
        /// </summary>
        public ConsultaSATImpl(Configuracion configuracion, IDescargaMasivaSAT descargaImp = null)
        {
            _descargaImp = (descargaImp == null) ? new WSDescargaMasivaSAT.src.Impl.DescargaMasivaSATImpl() : descargaImp;
            _configuracion = configuracion;
        }

        /// <summary>
        /// Método en el que se consume los servicios necesarios para hacer una petición al WS del SAT
        /// </summary>
        /// <param name="parametros">Parametros de solicitud de una descarga al SAT</param>  
        public void consultaAutenticaciónAndSolicitudAndVerificarImpl(ParametrosBusquedaWSSAT parametros)
        {
            if (parametros == null)
            {
                throw new ArgumentNullException("Los parametros de busqueda no deben venir vacios");
            }

            LoggerService.LogInfo("Se inicio la consultar al WS del SAT");

            LoggerService.LogInfo("RFC de búsqueda: " + parametros.RFC);
            LoggerService.LogInfo("Fecha inicio: " + parametros.FechaInicio);
            LoggerService.LogInfo("Fecha final: " + parametros.FechaFinal);
            LoggerService.LogInfo("Tipo: " + (parametros.Tipo == "1" ? "Emitido" : "Recibidos"));

            // The configuration is copied onto the caller's parameters before the factory runs,
            // because the factory reads the proxy settings from it. A null configuration leaves
            // whatever the caller already set.
            if (_configuracion != null)
            {
                parametros.Configuracion = _configuracion;
            }

            ParametrosSATWSFactory newParamSatWS = new ParametrosSATWSFactory(parametros);

            _parametros = newParamSatWS.newParametros();

            // The order matters: the request needs the token from authentication, and verification
            // needs both the token and the request.
            var autenticar = this.autenticar(_parametros);

            LoggerService.LogDebug("Token obtenido");

            var solicitud = this.solicitud(_parametros, autenticar);

            LoggerService.LogInfo("Solicitud:" + solicitud.getSolicitud());

            var verificacion = this.verificar(_parametros, autenticar, solicitud);

            LoggerService.LogInfo("Verificar:" + verificacion.getMensaje());

        }

        /// <summary>
        /// Método en el que se consume los servicios necesarios para hacer una petición al WS del SAT
        /// </summary>
        /// <param name="parametros">Parametros de solicitud de una descarga al SAT</param>  
        public async Task consultaAutenticaciónAndSolicitudAndVerificarImplAsync(ParametrosBusquedaWSSAT parametros)
        {
            if (parametros == null)
            {
                throw new ArgumentNullException("Los parametros de busqueda no deben venir vacios");
            }

            // Builds a " | "-separated list only for the log. A null RFCReceptores throws here,
            // before any call to SAT is made.
            var rfcs = "";
            LoggerService.LogInfo("Se inicio la consultar al WS del SAT");
            LoggerService.LogDebug("RFC de búsqueda: " + parametros.RFC);

            LoggerService.LogInfo("RFC de búsqueda: " + parametros.RFC);
            LoggerService.LogInfo("Fecha inicio: " + parametros.FechaInicio);
            LoggerService.LogInfo("Fecha final: " + parametros.FechaFinal);
            LoggerService.LogInfo("Tipo: " + (parametros.Tipo == "1" ? "Emitido" : "Recibidos"));

            LoggerService.LogInfo("Tipo Comprobante: " + parametros?.TipoComprobante);
            LoggerService.LogInfo("Estado Comprobante: " + parametros?.EstadoComprobante + "( 1=Vigente | 0=Cancelado)");

            foreach (var rfc in parametros.RFCReceptores)
            {
                rfcs += rfc + " | ";
            }
            
            LoggerService.LogInfo("RFC Receptores: " + rfcs);
            LoggerService.LogInfo("RfcACuentaTerceros: " + parametros.RfcACuentaTerceros);
            LoggerService.LogInfo("UUID: " + parametros?.UUID);
            LoggerService.LogInfo("Complemento: " + parametros?.Complemento);
            LoggerService.LogInfo("Tipo Solicitud: " + parametros.TipoSolicitud + " (1=XML | 0=Metadata)");         

            if (_configuracion != null)
            {
                parametros.Configuracion = _configuracion; 
            }

            ParametrosSATWSFactory newParamSatWS = new ParametrosSATWSFactory(parametros);

            _parametros = newParamSatWS.newParametros();

            // Building the parameters already read the certificate file. An unreadable file or a
            // wrong password fails before this line.
            LoggerService.LogInfo("Fecha de caducidad de la eFirma :" + this._parametros.certificado.getX509Certificate2().GetExpirationDateString());

            var autenticarseImp = await this.autenticarAsync(_parametros);

            var solicitudImp = await this.solicitudAsync(_parametros, autenticarseImp);

            LoggerService.LogInfo("Solicitud :" + solicitudImp.getSolicitud());
            
            var verificarImp = await this.verificarAsync(_parametros, autenticarseImp, solicitudImp);

            LoggerService.LogInfo("Verificar Solicitud :" + verificarImp.getMensaje());

        }


        /// <summary>
        /// Método en el que se consume los servicios necesarios para hacer una Actualización de una petición en el WS del SAT
        /// </summary>
        /// <param name="parametros">Parametros de solicitud de una descarga al SAT</param>  
        /// <param name="uuid">id único en el SAT para la búsqueda</param>  
        public void consultaAutenticaciónAndVerificarImpl(ParametrosBusquedaWSSAT parametros, string uuid)
        {
            if (parametros == null)
            {
                throw new NullReferenceException("Los parametros de busqueda no deben venir vacios");
            }

            if (uuid == null)
            {
                throw new NullReferenceException("El UUID de consulta no declarado");
                
            }

            LoggerService.LogInfo("Se inicio la Actualización de la consulta");
            LoggerService.LogInfo("UUID: " + uuid);

            if (_configuracion != null)
            {
                parametros.Configuracion = _configuracion;
            }

            ParametrosSATWSFactory newParamSatWS = new ParametrosSATWSFactory(parametros);

            this._parametros = newParamSatWS.newParametros();

            var autenticar = this.autenticar(_parametros);

            LoggerService.LogDebug("Token obtenido");

            var verificacion = this.verificar(_parametros, autenticar, uuid);

            LoggerService.LogInfo("Verificar:" + verificacion.getMensaje());

        }

        /// <summary>
        /// Método en el que se consume los servicios necesarios para hacer una Actualización de una petición en el WS del SAT
        /// </summary>
        /// <param name="parametros">Parametros de solicitud de una descarga al SAT</param>  
        /// <param name="uuid">id único en el SAT para la búsqueda</param>  
        public async Task consultaAutenticaciónAndVerificarImplAsync(ParametrosBusquedaWSSAT parametros, string uuid )
        {
            if (parametros == null)
            {
                throw new NullReferenceException("Los parametros de busqueda no deben venir vacios");
            }

            if (uuid == null)
            {
                throw new NullReferenceException("El UUID de consulta no declarado");
                
            }

            LoggerService.LogInfo("Se inicio la Actualización de la consulta");
            LoggerService.LogInfo("UUID: " + uuid);

            if (_configuracion != null)
            {
                parametros.Configuracion = _configuracion;
            }

            ParametrosSATWSFactory newParamSat = new ParametrosSATWSFactory(parametros);

            this._parametros = newParamSat.newParametros();

            var autenticarseImp = await this.autenticarAsync(_parametros);

            LoggerService.LogDebug("Token obtenido");

            var verificarImp = await verificarAsync(_parametros, autenticarseImp, uuid);

            LoggerService.LogInfo("Verificar:" + verificarImp.getMensaje());

        }

        /// <summary>
        /// Método en el que se consume los servicios necesarios para hacer una Actualización de una petición en el WS del SAT
        /// </summary>
        /// <param name="parametros">Parametros de solicitud de una descarga al SAT</param>  
        /// <param name="uuid">id único en el SAT para la búsqueda</param>  
        public IDescargaService consultaAutenticaciónAndVerificarAndDescargaImpl(ParametrosBusquedaWSSAT parametros, string uuid)
        {
            if (parametros == null)
            {
                throw new NullReferenceException("Los parametros de busqueda no deben venir vacios");

            }

            if (uuid == null)
            {
                throw new NullReferenceException("El UUID de consulta no declarado");

            }

            LoggerService.LogInfo("Se inicio la Actualización de la consulta");
            LoggerService.LogInfo("UUID: " + uuid);

            if (_configuracion != null)
            {
                parametros.Configuracion = _configuracion;
            }

            ParametrosSATWSFactory newParamSat = new ParametrosSATWSFactory(parametros);

            this._parametros = newParamSat.newParametros();

            var autenticar = this.autenticar(_parametros);

            LoggerService.LogDebug("Token obtenido");

            var verificacion = this.verificar(_parametros, autenticar, uuid);

            LoggerService.LogInfo("Verificar:" + verificacion.getMensaje());

            var descarga = this.descargar(_parametros, autenticar, uuid, verificacion);

            return descarga;
        }


        /// <summary>
        /// Método en el que se consume los servicios necesarios para hacer una Actualización de una petición en el WS del SAT
        /// </summary>
        /// <param name="parametros">Parametros de solicitud de una descarga al SAT</param>  
        /// <param name="uuid">id único en el SAT para la búsqueda</param>  
        public async Task<IDescargaService> consultaAutenticaciónAndVerificarAndDescargaImplAsync(ParametrosBusquedaWSSAT parametros, string uuid)
        {
            if (parametros == null)
            {
                throw new NullReferenceException("Los parametros de busqueda no deben venir vacios");

            }

            if (uuid == null)
            {
                throw new NullReferenceException("El UUID de consulta no declarado");

            }

            LoggerService.LogInfo("Se inicio la Actualización de la consulta");
            LoggerService.LogInfo("UUID: " + uuid);

            if (_configuracion != null)
            {
                parametros.Configuracion = _configuracion;
            }

            ParametrosSATWSFactory newParamSat = new ParametrosSATWSFactory(parametros);

            this._parametros = newParamSat.newParametros();


            var autenticarseImp = await this.autenticarAsync(_parametros);

            LoggerService.LogDebug("Token obtenido");

            var verificarImp = await verificarAsync(_parametros, autenticarseImp, uuid);

            LoggerService.LogInfo("Verificar:" + verificarImp.getMensaje());

            var descargaImp = this.descargar(_parametros, autenticarseImp, uuid, verificarImp);


            return descargaImp;
        }


        /// <summary>
        /// Método que hace el proceso de Autenticar
        /// </summary>
        /// <param name="parametros">Parámetros para realizar la autenticación</param>  
        public IAutenticarService autenticar(Parametros parametros)
        {

            autenticadorService = new AutenticarService(_descargaImp, parametros);
            autenticadorService.Auticarse();

            return autenticadorService;
        }

        /// <summary>
        /// Método que hace el proceso de Autenticar
        /// </summary>
        /// <param name="parametros">Parámetros para realizar la autenticación</param>  
        public async Task<IAutenticarService> autenticarAsync(Parametros parametros)
        {

            autenticadorService = new AutenticarService(_descargaImp, parametros);
            await autenticadorService.AuticarseAsync();

            return autenticadorService;
        }

        /// <summary>
        /// Método que hace el proceso de solicitud al WS de SAT
        /// </summary>
        /// <param name="parametros">Parámetros para realizar la autenticación</param>  
        /// <param name="autenticadorService">Servicio de autenticador para recuperar el token</param>  
        public ISolicitudService solicitud(Parametros parametros, IAutenticarService autenticadorService)
        {

            solicitudService = new SolicitudService(_descargaImp, parametros, autenticadorService);
            solicitudService.Solicitar();

            return solicitudService;

        }

        /// <summary>
        /// Método que hace el proceso de solicitud al WS de SAT
        /// </summary>
        /// <param name="autenticadorService">Servicio de autenticador para recuperar el token</param>  
        /// <param name="parametros">Parámetros para realizar la autenticación</param>  
        public async Task<ISolicitudService> solicitudAsync(Parametros parametros, IAutenticarService autenticadorService)
        {

            solicitudService = new SolicitudService(_descargaImp, parametros, autenticadorService);
            await solicitudService.SolicitarAsync();

            return solicitudService;

        }

        /// <summary>
        /// Método que hace el proceso de verificación
        /// </summary>
        /// <param name="parametros">Parámetros para realizar la autenticación</param>  
        /// <param name="autenticadorService">Servicio de autenticador para recuperar el token</param>  
        /// <param name="solicitud">Servicio para verificar de hacer la solicitud</param>  
        public IVerificarService verificar(Parametros parametros, IAutenticarService autenticadorService, ISolicitudService solicitud)
        {

            verificarservice = new VerificarService(_descargaImp, parametros, autenticadorService, solicitud);
            verificarservice.verificar();

            return verificarservice;

        }

        /// <summary>
        /// Método que hace el proceso de verificación
        /// </summary>
        /// <param name="parametros">Parámetros para realizar la autenticación</param>  
        /// <param name="autenticadorService">Servicio de autenticador para recuperar el token</param> 
        /// <param name="solicitud">Servicio para verificar de hacer la solicitud</param> 
        public async Task<IVerificarService> verificarAsync(Parametros parametros, IAutenticarService autenticadorService, ISolicitudService solicitud)
        {

            verificarservice = new VerificarService(_descargaImp, parametros, autenticadorService, solicitud);
            await verificarservice.verificarAsync();

            return verificarservice;

        }

        /// <summary>
        /// Método que hace el proceso de verificación
        /// </summary>
        /// <param name="parametros">Parámetros para realizar la autenticación</param>  
        /// <param name="autenticadorService">Servicio de autenticador para recuperar el token</param>  
        /// <param name="solicitud">Servicio para verificar de hacer la solicitud</param>  
        public IVerificarService verificar(Parametros parametros, IAutenticarService autenticadorService, string solicitud)
        {

            verificarservice = new VerificarService(_descargaImp, parametros, autenticadorService, solicitud);
            verificarservice.verificar();

            return verificarservice;

        }

        /// <summary>
        /// Método que hace el proceso de verificación
        /// </summary>
        /// <param name="parametros">Parámetros para realizar la autenticación</param>  
        /// <param name="autenticadorService">Servicio de autenticador para recuperar el token</param> 
        /// <param name="solicitud">Servicio para verificar de hacer la solicitud</param> 
        public async Task<IVerificarService> verificarAsync(Parametros parametros, IAutenticarService autenticadorService, string solicitud)
        {

            verificarservice = new VerificarService(_descargaImp, parametros, autenticadorService, solicitud);
            await verificarservice.verificarAsync();

            return verificarservice;

        }
        /// <summary>
        /// Método que hace el proceso de descargar
        /// </summary>
        /// <param name="parametros">Parámetros para realizar la autenticación</param>  
        /// <param name="autenticadorService">Servicio de autenticador para recuperar el token</param>  
        /// <param name="solicitud">UUid de la verificación que espera a ser descargada</param>  
        /// <param name="verificar">Servicio para verificar de hacer la solicitud</param>  
        public IDescargaService descargar(Parametros parametros, IAutenticarService autenticadorService, string solicitud, IVerificarService verificar)
        {

            if (_configuracion == null)
            {
                throw new Exception("Las configuraciones no se han asignado");
            }

            parametros.Configuracion = _configuracion;

            IDescargaService descargaService = new DescargaService(_descargaImp, parametros, autenticadorService, solicitud, verificar, null);

            return descargaService;

        }

        /// <summary>
        /// Método para recuperar el servicio de autenticación
        /// </summary>
        /// <returns>Servicio de autenticación</returns>
        public IAutenticarService getAutenticarService()
        {
            return autenticadorService;
        }


        /// <summary>
        /// Método para recuperar el servicio de solicitud
        /// </summary>
        /// <returns>Servicio de solicitud</returns>
        public ISolicitudService getSolicitudService()
        {
            return solicitudService;
        }

        /// <summary>
        /// Método para recuperar el servicio de verificación
        /// </summary>
        /// <returns>Servicio de verificación</returns>
        public IVerificarService getVerificarService()
        {

            return verificarservice;

        }

        /// <summary>
        /// Método para obtener los parámetros de SAT
        /// </summary>
        /// <returns>Parámetros de SAT</returns>
        public Parametros getParametrosSAT()
        {

            return _parametros;

        }


    }
}

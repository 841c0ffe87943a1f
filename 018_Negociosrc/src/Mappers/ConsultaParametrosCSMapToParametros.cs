using SolsaRen;
using SolsaRen.src;
using Complementos = SolsaRen.ComplementoCFDI;

namespace Negocio.src.Mappers
{
    using Models = Negocio.src.Models.Builders;
    /// <summary>
    /// Turns the query parameters into Parametros for the download service, through the builder.
    /// </summary>
    public class ConsultaParametrosCSMapToParametros
	{
        /// <summary>
        /// Date-range query: dates, status, RFC search, type, document type, complement, service
        /// type, metadata flag, proxy and data key and id all go into one builder chain.
        /// </summary>
        public static Parametros MappingParametrosNormalWSCSMapToParametros(Models.ConsultaParametrosCS consultaParametrosCS)
        {
            Parametros parametros = null;
            try
            {
                // The result of Build() is cast to Parametros. If the cast or any step throws, the
                // method logs the error and returns null.
                parametros = (Parametros)new ParametrosBuilder()
                        .FechaInicio(consultaParametrosCS.FechaInicio)
                        .FechaFin(consultaParametrosCS.FechaFinal)
                        .Status(consultaParametrosCS.Status)
                        .Search(consultaParametrosCS.BusquedaRFC)
                        .Tipo(consultaParametrosCS.Tipo)
                        .TipoDoc(consultaParametrosCS.TipoDoc)
                        .Complemento(parseComplementoApiCFDI(consultaParametrosCS.Complemento)).addTipoWS(consultaParametrosCS.TipoDescargaWS)
                        .addIsMetadata(consultaParametrosCS.IsMetadata).addProxy(getProxy(consultaParametrosCS.Configuracion?.Proxy))
                        .addDataKey(consultaParametrosCS.DataKey).addDataId(consultaParametrosCS.DataID)
                  .Build();
            }
            catch (System.Exception e)
            {
                Common.Loggin.LoggerService.LogError("Mapper | MappingParametrosCSMapToParametros | " + e.Message, Common.src.Enum.TipoLog.OTHER);
            }
            return parametros;
        }

		/// <summary>
		/// Always returns a Proxy object and never null. Only the exact string "true" turns the
		/// proxy on, so "True" or "1" leave it off.
		/// </summary>
		public static Proxy getProxy(Common.src.Model.Configuraciones.Proxy proxy) 
		{
			Proxy proxyResulte = new Proxy();
			try
            {
                if (proxy != null)
                {
					if (proxy.IsProxy == "true") 
					{
						proxyResulte.IsProxy = true;
						proxyResulte.Host = proxy.Host;
						// Convert.ToInt32 returns 0 for a null Port and throws on text that isn't
						// a number. When it throws, IsProxy and Host are already set, so the
						// caller still receives a proxy marked active with its port left at the
						// default.
						proxyResulte.Port = System.Convert.ToInt32(proxy.Port);
					}
				}
            }
			catch (System.Exception e)
            {
				Common.Loggin.LoggerService.LogError("Mapper | Error en extrar la informacion del proxy | " + e.Message, Common.src.Enum.TipoLog.OTHER);
            }
			return proxyResulte;
		}


        /// <summary>
        /// Folio query: the request type and search type are both FOLIO, and the list of folios
        /// takes the place of the date range and filters.
        /// </summary>
        public static Parametros MappingParametrosFolioWSCSMapToParametros(Models.ConsultaParametrosCS consultaParametrosCS)
        {
            Parametros parametros = null;
            try
            {
                parametros = (Parametros)new ParametrosBuilder().TipoPeticion(TipoPeticion.FOLIO).Folios(consultaParametrosCS.Folios)
                        .addTipoBusqueda(TipoBusqueda.FOLIO).addTipoWS(consultaParametrosCS.TipoDescargaWS).addProxy(getProxy(consultaParametrosCS.Configuracion?.Proxy))
                        .addDataKey(consultaParametrosCS.DataKey).addDataId(consultaParametrosCS.DataID)
                  .Build();
            }
            catch (System.Exception e)
            {
                Common.Loggin.LoggerService.LogError("Mapper | MappingParametrosFolioWSCSMapToParametros | " + e.Message, Common.src.Enum.TipoLog.OTHER);
            }
            return parametros;
        }

        /// <summary>
        /// Translates the common complement enum into the download library's enum, one case at a
        /// time. Several sources share a target; for example, VERSION_IMPRESA and
        /// PERSONAS_MORALES_PRIVADAS both give PRESTAMO_OTORGADO_O_RECIBIDO_SINTASA.
        /// </summary>
        public static Complementos.Complementos parseComplementoApiCFDI(Common.Enum.Complemento complemento)
        {
            Complementos.Complementos complementos = Complementos.Complementos.AEROLINEAS;

            switch (complemento)
            {
                case Common.Enum.Complemento.TODOS: complementos = Complementos.Complementos.AEROLINEAS; break;
                case Common.Enum.Complemento.NOMINA: complementos = Complementos.Complementos.AMORTIZACIONES; break;
                case Common.Enum.Complemento.PAGOS10: complementos = Complementos.Complementos.API; break;
                case Common.Enum.Complemento.PAGOS20: complementos = Complementos.Complementos.APUESTAS_SORTEOS; break;
                case Common.Enum.Complemento.CARTA_PORTE: complementos = Complementos.Complementos.ARRENDAMIENTO_EN_FIDEICOMISO; break;
                case Common.Enum.Complemento.IMPUESTOS_LOCALES: complementos = Complementos.Complementos.ASISTENCIA_MEDICA; break;
                case Common.Enum.Complemento.INE: complementos = Complementos.Complementos.CFDI_ASISTENCIA_ALIMENTARIA; break;
                case Common.Enum.Complemento.DONATARIAS: complementos = Complementos.Complementos.COMERCIO_EXTERIOR_11; break;
                case Common.Enum.Complemento.IEDU: complementos = Complementos.Complementos.COMERCIO_EXTERIOR; break;
                case Common.Enum.Complemento.ECONTABILIDAD: complementos = Complementos.Complementos.COMPRA_VENTA_DIVISAS; break;
                case Common.Enum.Complemento.TIMBRE_FISCAL_DIGITAL: complementos = Complementos.Complementos.COBRO_INTERESES_PARTE_RELACIONADA; break;
                case Common.Enum.Complemento.DERECHOS_AGRARIOS: complementos = Complementos.Complementos.SERVICIOS_PROFESIONALES; break;
                case Common.Enum.Complemento.PFIC: complementos = Complementos.Complementos.SERVICIOS_PARCIALES_CONSTRUCCION; break;
                case Common.Enum.Complemento.NOTARIOS_PUBLICOS: complementos = Complementos.Complementos.RENTA; break;
                case Common.Enum.Complemento.VENTA_VEHICULOS: complementos = Complementos.Complementos.RECEPCION_PAGOS; break;
                case Common.Enum.Complemento.SPEI: complementos = Complementos.Complementos.RECEPCION_DONATIVOS; break;
                case Common.Enum.Complemento.CANCELACION: complementos = Complementos.Complementos.PRESTAMOS_PARTE_RELACIONADA; break;
                case Common.Enum.Complemento.BALANZA: complementos = Complementos.Complementos.PRESTAMOS_O_INCREMENTO_ANTICIPOS; break;
                case Common.Enum.Complemento.ANTICIPOS: complementos = Complementos.Complementos.PRESTAMO_CELEBRADOS_CON_TERCEROS; break;
                case Common.Enum.Complemento.VERSION_IMPRESA: complementos = Complementos.Complementos.PRESTAMO_OTORGADO_O_RECIBIDO_SINTASA; break;
                case Common.Enum.Complemento.CONSULTA_ESTATUS: complementos = Complementos.Complementos.PRESTAMO_OTORGADO_O_RECIBIDO; break;
                case Common.Enum.Complemento.LEYENDAS_FISCALES: complementos = Complementos.Complementos.PRESTAMO_OTORGADO_O_RECIBIDO_A_INTERESES_SINTASA; break;
                case Common.Enum.Complemento.CFDI_RELACIONADOS: complementos = Complementos.Complementos.PRESTACION_SERVICIOS_FLETE; break;
                case Common.Enum.Complemento.DATO_RECTIFICADO: complementos = Complementos.Complementos.PRESTACION_SERVICIOS; break;
                case Common.Enum.Complemento.INFORMACION_ADUANERA: complementos = Complementos.Complementos.PREMIOS; break; 
                case Common.Enum.Complemento.RENOVACION_CERTIFICADO: complementos = Complementos.Complementos.PARCIALIDADES_CONSTRUCCION; break;
                case Common.Enum.Complemento.PERMISO_AIE: complementos = Complementos.Complementos.OTROS_INGRESOS_ENAJENACIÓN_INMUEBLES; break;
                case Common.Enum.Complemento.INE_GLOBAL_MENSUAL: complementos = Complementos.Complementos.OTROS_INGRESOS_ENAJENACIÓN_ACTIVOS_FIJOS; break;
                case Common.Enum.Complemento.INE_ELECTORAL: complementos = Complementos.Complementos.OTROS_INGRESOS; break;
                case Common.Enum.Complemento.CFDI_ESTADO_CUENTA_COMBUSTIBLE: complementos = Complementos.Complementos.ESTADO_CUENTA_COMBUSTIBLE; break;
                case Common.Enum.Complemento.REGISTRO_FISCAL_FORANEO: complementos = Complementos.Complementos.PRESTAMOS_TERCERO; break;
                case Common.Enum.Complemento.PERSONAS_MORALES_PRIVADAS: complementos = Complementos.Complementos.PRESTAMO_OTORGADO_O_RECIBIDO_SINTASA; break;
                case Common.Enum.Complemento.INTERNACIONAL: complementos = Complementos.Complementos.PAGOS_EXTRANJEROS; break;
                case Common.Enum.Complemento.FIDEICOMISO: complementos = Complementos.Complementos.DONATIVOS_RECIBIDOS_NO_DEDUCIBLES; break;
                case Common.Enum.Complemento.DIVIDENDOS: complementos = Complementos.Complementos.PRESTAMOS_OTORGADO_O_RECIBIDO_SINTASA; break;
                case Common.Enum.Complemento.IMPUESTOS_RETENIDOS: complementos = Complementos.Complementos.PRESTAMOS_A_INTERESES; break;
                case Common.Enum.Complemento.TURISTA: complementos = Complementos.Complementos.PRESTACION_SERVICIO; break;
                case Common.Enum.Complemento.INGRESOS_HIDROCARBUROS: complementos = Complementos.Complementos.INGRESOS_HIDROCARBUROS; break;
                case Common.Enum.Complemento.descargaNominaEmitidaReceptor: complementos = Complementos.Complementos.OTRAS_COMPENSACIONES; break;
                case Common.Enum.Complemento.OBRAS_ARTE: complementos = Complementos.Complementos.OBRAS_ARTE; break;
                case Common.Enum.Complemento.CONSUMO_COMBUSTIBLES: complementos = Complementos.Complementos.CONSUMO_COMBUSTIBLES; break;
                case Common.Enum.Complemento.VALES_DESPENSA: complementos = Complementos.Complementos.VALES_DESPENSA; break;
                case Common.Enum.Complemento.DETALLISTA: complementos = Complementos.Complementos.DETALLISTA; break;
                default:
                    return complementos = Complementos.Complementos.AEROLINEAS;
            }
            return complementos;
        }

        
    }
}

using AutoMapper;
using Common;
using Common.Loggin;
using Common.src;
using Common.src.Entidades;
using Common.src.Entidades.Comercio_Exterior;
using Common.src.Enum;
using Common.src.Model.Comercio_Exterior;
using System;
using System.Collections.Generic;
using CFDI.src.Complementos.Comercio_Exterior;

namespace Negocio.src.Mapping.CFDIApi.Comercio_Exterior
{
    /// <summary>
    /// Maps the foreign-trade header, ComercioExterior, in all three directions. A failure is
    /// logged, and the object is returned partly filled, or null for the sequence method.
    /// </summary>
    public static class ComercioExterioExtension
    {
        /// <summary>
        ///  Metodo de mapeo de los datos 
        /// provenientes de la libreria de CFDI que manda  el cliente   
        /// a entities para su persistencia en la base de datos 
        /// </summary>
        /// <param name="comercio"></param>
        /// <returns>   retorna entity de ComercioExterior     </returns>
        public static ComercioExterior MapingCFDIToModel(this ComercioExteriorCFDI comercio,
                                                        TipoProcedencia TipoProcedencia,
                                                        string uuid,
                                                        string IdGuidComprobante,
                                                        string IdGuidComercioExterior)
        {
            // The entity is built before the try so a getter that throws still leaves the caller
            // an object, carrying whatever fields were copied up to that point.
            ComercioExterior model = new ComercioExterior();

            try
            {
                model.Version = comercio.getVersion();
                model.MotivoTraslado = comercio.getMotivoTraslado();
                model.TipoOperacion = comercio.getTipoOperacion();
                model.ClaveDePedimento = comercio.getClaveDePedimento();
                model.CertificadoOrigen = comercio.getCertificadoOrigen();
                model.NumeroCertificadoOrigen = comercio.getNumeroCertificadoOrigen();
                model.NumeroExportadorConfiable = comercio.getNumeroExportadorConfiable();
                model.Incoterm = comercio.getIncoterm();
                model.Subdivision = comercio.getSubdivision();
                model.Observaciones = comercio.getObservaciones();
                // The exchange rate and the USD total are copied as the library returns them. No
                // rounding and no recalculation of one from the other happens here.
                model.TipoCambioUSD = comercio.getTipoCambioUSD();
                model.TotalUSD = comercio.getTotalUSD();
                // Procedencia is kept in the database as its string number form, taken from the
                // enum the caller passes.
                model.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                // IdGuidComprobante ties this header to its invoice row, and
                // idGuidComercioExterior is its own key. Emisor, receptor and destinatario rows
                // reference that second value, so it must be the same string passed to their
                // mappers.
                model.UUID = uuid;
                /*==================Id de la tabla de cfdi comprobante ==========*/
                model.IdGuidComprobante = IdGuidComprobante;
                /*==================Id de la tabla de cfdi Comercio Exterior ==========*/
                model.idGuidComercioExterior = IdGuidComercioExterior;
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapea ComercioExterior | " + e.Message, TipoLog.LOG_INFO);
            }

            return model;
        }


        /// <summary>
        ///  Metodo de mapeo de los datos provenientes de la base de datos 
        /// en entities al formato para su envio a la presentacion (cliente)
        /// </summary>
        /// <param name="comercioExterior"></param>
        /// <returns> retorna un model de ComercioExteriorModel  es el objeto a propagar a la presentación (cliente) </returns>
        public static ComercioExteriorModel MapingEntitiesToModel(this ComercioExterior comercioExterior)
        {
            ComercioExteriorModel model = new ComercioExteriorModel();

            try
            {
                // The configuration is rebuilt on every call and maps only same-named members of
                // this one pair of types.
                IMapper mapper = new MapperConfiguration(cfg => cfg.CreateMap<ComercioExterior, ComercioExteriorModel>()).CreateMapper();
                model = mapper.Map<ComercioExterior, ComercioExteriorModel>(comercioExterior);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear ComercioExterior | " + e.Message, TipoLog.LOG_INFO);
            }

            return model;
        }



        /// <summary>
        ///  Metodo de mapeo de los provenientes del modelo (cliente), 
        /// en formato model, a entities para mandar al negocio para su
        /// actualizacion en la base de datos
        /// </summary>
        /// <param name="model"></param>
        /// <returns>  retorna un entities de ComercioExterior     </returns>
        public static ComercioExterior MapingModelToEntities(this ComercioExteriorModel model)
        {
            // If AutoMapper throws, the blank entity created here is returned instead of a mapped
            // one.
            ComercioExterior entities = new ComercioExterior();

            try
            {
                IMapper mapper = new MapperConfiguration(cfg => cfg.CreateMap<ComercioExteriorModel, ComercioExterior>()).CreateMapper();
                entities = mapper.Map<ComercioExteriorModel, ComercioExterior>(model);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear ComercioExterior | " + e.Message, TipoLog.LOG_INFO);
            }

            return entities;
        }



        /// <summary>
        /// The result is null when mapping fails, and an empty input gives an empty sequence, so
        /// null is the only sign of an error.
        /// </summary>
        public static IEnumerable<ComercioExteriorModel> MapingIEnumerableEntitiesToModel(this IEnumerable<ComercioExterior> entidad)
        {
            IEnumerable<ComercioExteriorModel> model = null;

            try
            {
                IMapper mapper = new MapperConfiguration(cfg => cfg.CreateMap<ComercioExterior, ComercioExteriorModel>()).CreateMapper();
                model = mapper.Map<IEnumerable<ComercioExteriorModel>>(entidad);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear ComercioExterior | " + e.Message, TipoLog.LOG_INFO);
            }

            return model;
        }
    }
}

/*
 * Fills the DetalleDelServicio entity and DetalleDelServicioModel from the DetallesDelServicio
 * CFDI node, and converts between entity and model with AutoMapper. The CFDI overloads flatten
 * three nested groups, the transferred taxes, the government contribution and the service
 * commission, into prefixed flat fields. The last two groups are optional, while the transferred
 * tax group is read without a null check. The entity overload stamps the given uuid and a
 * Procedencia string from TipoProcedencia, and the model overload sets both to empty strings.
 * Every method logs and swallows its own exceptions, returning a partly filled object, an empty
 * object or null.
 */
using Common.Loggin;
using Common.src.Entidades.Retenciones;
using Common.src.Enum;
using Common.src.Model.Retencion;
using CFDI.src.Complementos.ServiciosPlataformasTecnologicas;
using AutoMapper;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mapping.Retencion
{
    public static class DetalleDelServicioExtension
    {
        /// <summary>
        /// Avilita el mapeo de DetallesDelServicio de Type CFDI a Type DetalleDelServicio
        /// </summary>
        /// <param name="detalles"></param>
        /// <returns></returns>
        public static DetalleDelServicio MapingCFDIToModel(this DetallesDelServicio detalles, string uuid, TipoProcedencia TipoProcedencia)
        {
            // The object is created before the try, so fields copied before a failure survive, and
            // the catch returns this object as it stands.
            DetalleDelServicio planes = new DetalleDelServicio();
            try
            {
                // With a null detalles, FormaPagoServ and TipoDeServ become null and the unguarded
                // SubTipServ call then throws. Only those two fields are set, and the rest, UUID
                // and Procedencia included, remain unset.
                planes.FormaPagoServ = detalles?.getFormaPagoServ();
                planes.TipoDeServ = detalles?.getTipoDeServ();
                planes.SubTipServ = detalles.getSubTipServ();
                planes.RFCTerceroAutorizado = detalles?.getRFCTerceroAutorizado();
                planes.FechaServ = detalles.getFechaServ();
                planes.PrecioServSinIVA = detalles.getPrecioServSinIVA();
                // The transferred tax group is read without a null check. If it is missing, this
                // call throws and the catch logs it. Every field from here on, including the
                // contribution, commission, UUID and Procedencia, then stays unset.
                planes.ImpuestosTrasladadosBase = detalles.getImpuestosTrasladadosdelServicio().getBase();
                // Impuesto and TipoFactor use null-conditional calls. Because Base above has
                // already dereferenced the group, these lines are only reached when the group
                // exists.
                planes.ImpuestosTrasladadosImpuesto = detalles?.getImpuestosTrasladadosdelServicio()?.getImpuesto();
                planes.ImpuestosTrasladadosTipoFactor = detalles?.getImpuestosTrasladadosdelServicio()?.getTipoFactor();
                planes.ImpuestosTrasladadosTasaCuota = detalles.getImpuestosTrasladadosdelServicio().getTasaOCuota();
                planes.ImpuestosTrasladadosImporte = detalles.getImpuestosTrasladadosdelServicio().getImporte();
                // A missing ContribucionGubernamental group leaves its two fields unset.
                if (detalles.getContribucionGubernamental() != null)
                {
                    planes.ImpContrib = detalles.getContribucionGubernamental().getImpContrib();
                    planes.EntidadDondePagaLaContribucion = detalles.getContribucionGubernamental().getEntidadDondePagaLaContribucion();
                }
                // A missing ComisionDelServicio group leaves its three fields unset.
                if (detalles.getComisionDelServicio() != null)
                {
                    // Porcentaje is read with null-conditional calls while Base and Importe are
                    // not. Inside this null check, all three read the same non-null group.
                    planes.ComisionDelServicioBase = detalles.getComisionDelServicio().getBase();
                    planes.ComisionDelServicioPorcentaje = detalles?.getComisionDelServicio()?.getPorcentaje();
                    planes.ComisionDelServicioImporte = detalles.getComisionDelServicio().getImporte();
                }
                // UUID is set after every getter, so any earlier exception leaves it and
                // Procedencia unset.
                planes.UUID = uuid;
                planes.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);

            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear el DetallesDelServicio | " + e.Message, TipoLog.LOG_INFO);
            }
            return planes;
        }

        /// <summary>
        /// Avilita el mapeo de DetallesDelServicio de Type CFDI a Type DetalleDelServicioModel
        /// </summary>
        /// <param name="detalles"></param>
        /// <returns></returns>
        public static DetalleDelServicioModel MapingCFDIToModel(this DetallesDelServicio detalles)
        {
            // This overload follows the same reading order and null handling as the entity
            // overload, but has no uuid or origin parameters.
            DetalleDelServicioModel planes = new DetalleDelServicioModel();
            try
            {
                planes.FormaPagoServ = detalles?.getFormaPagoServ();
                planes.TipoDeServ = detalles?.getTipoDeServ();
                planes.SubTipServ = detalles.getSubTipServ();
                planes.RFCTerceroAutorizado = detalles?.getRFCTerceroAutorizado();
                planes.FechaServ = detalles.getFechaServ();
                planes.PrecioServSinIVA = detalles.getPrecioServSinIVA();
                planes.ImpuestosTrasladadosBase = detalles.getImpuestosTrasladadosdelServicio().getBase();
                planes.ImpuestosTrasladadosImpuesto = detalles?.getImpuestosTrasladadosdelServicio()?.getImpuesto();
                planes.ImpuestosTrasladadosTipoFactor = detalles?.getImpuestosTrasladadosdelServicio()?.getTipoFactor();
                planes.ImpuestosTrasladadosTasaCuota = detalles.getImpuestosTrasladadosdelServicio().getTasaOCuota();
                planes.ImpuestosTrasladadosImporte = detalles.getImpuestosTrasladadosdelServicio().getImporte();
                if (detalles.getContribucionGubernamental() != null)
                {
                    planes.ImpContrib = detalles.getContribucionGubernamental().getImpContrib();
                    planes.EntidadDondePagaLaContribucion = detalles.getContribucionGubernamental().getEntidadDondePagaLaContribucion();
                }
                if (detalles.getComisionDelServicio() != null)
                {
                    planes.ComisionDelServicioBase = detalles.getComisionDelServicio().getBase();
                    planes.ComisionDelServicioPorcentaje = detalles?.getComisionDelServicio()?.getPorcentaje();
                    planes.ComisionDelServicioImporte = detalles.getComisionDelServicio().getImporte();
                }
                // No uuid or origin is passed in, so both fields are filled with empty strings.
                // They are only reached if nothing above throws.
                planes.Procedencia = "";
                planes.UUID = "";

            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear el DetallesDelServicio | " + e.Message, TipoLog.LOG_INFO);
            }
            return planes;
        }

        /// <summary>
        /// Avilita el mapeo de DetallesDelServicioModel de Type DetalleDelServicioModel a Type DetalleDelServicio
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static DetalleDelServicio MapingModelToEntities(this DetalleDelServicioModel model)
        {
            // A failed mapping returns this new empty entity, not null.
            DetalleDelServicio detalle = new DetalleDelServicio();

            try
            {
                // A fresh configuration with just this pair is built per call. AutoMapper copies
                // members with matching names, so the flat prefixed fields carry over as long as
                // both types use the same names.
                var config = new MapperConfiguration(cfg => {
                    cfg.CreateMap<DetalleDelServicioModel, DetalleDelServicio>();
                });

                IMapper mapper = config.CreateMapper();
                detalle = mapper.Map<DetalleDelServicioModel, DetalleDelServicio>(model);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear el DetallesDelServicioModel | " + e.Message, TipoLog.LOG_INFO);
            }
            return detalle;
        }

        /// <summary>
        /// Avilita el mapeo de DetallesDelServicioModel de Type DetalleDelServicio a Type DetalleDelServicioModel
        /// </summary>
        /// <param name="entidad"></param>
        /// <returns>IEnumerable<DetalleDelServicioModel></returns>
        public static IEnumerable<DetalleDelServicioModel> MapingIEnumerableEntitiesToModel(this IEnumerable<DetalleDelServicio> entidad)
        {

            // The result stays null when mapping fails, so callers receive null instead of an
            // empty sequence.
            IEnumerable<DetalleDelServicioModel> detallesModel = null;
            try
            {
                var config = new MapperConfiguration(cfg => {
                    cfg.CreateMap<DetalleDelServicio, DetalleDelServicioModel>();
                });

                IMapper mapper = config.CreateMapper();
                // AutoMapper maps each element through the single registered pair to build the
                // sequence.
                detallesModel = mapper.Map<IEnumerable<DetalleDelServicioModel>>(entidad);

            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear el DetallesDelServicioModel | " + e.Message, TipoLog.LOG_INFO);
            }

            return detallesModel;
        }

        /// <summary>
        /// Mapea de DetalleDelServicio a DetalleDelServicioModel
        /// </summary>
        /// <param name="inmueble"></param>
        /// <returns></returns>
        public static DetalleDelServicioModel MapingEntitiesToModel(this DetalleDelServicio inmueble)
        {

            // This method returns null on failure, unlike MapingModelToEntities, which returns an
            // empty entity.
            DetalleDelServicioModel detallesModel = null;
            try
            {
                var config = new MapperConfiguration(cfg => {
                    cfg.CreateMap<DetalleDelServicio, DetalleDelServicioModel>();
                });

                IMapper mapper = config.CreateMapper();
                detallesModel = mapper.Map<DetalleDelServicio, DetalleDelServicioModel>(inmueble);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear el DetallesDelServicio | " + e.Message, TipoLog.LOG_INFO);
            }

            return detallesModel;
        }
    }
}

/*
 * Converts the application's ParametrosConsultaModel into ConsultaEstatusCFDI.ParametrosConsulta,
 * the type used to query an invoice's status, copying members that share a name through a
 * configuration built on each call. If mapping throws, the error is logged and the empty object
 * created first is returned.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using ConsultaEstatusCFDI;
using System;

namespace Negocio.src.Mappers.StatusSAT
{
    public static class StatusSATExtension
    {
        public static ConsultaEstatusCFDI.ParametrosConsulta mapping(this ParametrosConsultaModel parametroModel)
        {
            ConsultaEstatusCFDI.ParametrosConsulta retorno = new ConsultaEstatusCFDI.ParametrosConsulta();

            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<ParametrosConsultaModel, ConsultaEstatusCFDI.ParametrosConsulta>());

                IMapper mapper = config.CreateMapper();

                retorno = mapper.Map<ParametrosConsultaModel, ConsultaEstatusCFDI.ParametrosConsulta>(parametroModel);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear el status | " + ex.Message, TipoLog.LOG_INFO);
            }

            return retorno;
        }
    }
}

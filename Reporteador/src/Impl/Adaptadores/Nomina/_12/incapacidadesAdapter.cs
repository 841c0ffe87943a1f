/*
 * Loads incapacity records for one origin type and serves them per receipt or as a sorted header
 * list. The origin enum becomes a string code once in the constructor, and every service call
 * filters on that code. loadAll must fill the cache before extraer, which hands the cache to the
 * service to select one receipt's records. getEncabezados goes to the service directly, so it
 * works without loadAll.
 */
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Nomina._1_2;
using Common.src.Model.Parametros;
using Negocio.src.Contratos.Nomina.Nomina12;
using Negocio.Servicio.NominaService.Nomina12;
using System;
using System.Collections.Generic;
using System.Data;

namespace Reporteador.src.Impl.Adaptadores.Nomina._12
{
    public class IncapacidadesAdapter : IDisposable
    {
        private IIncapacidadesService _incapacidadService;
        /// <summary>
        /// Null until loadAll runs; extraer passes it to the service without checking.
        /// </summary>
        private IEnumerable<IncapacidadModel> _incapacidades;

        private string _tipoProcedencia;
        private readonly ParametrosBusquedaSQL parametrosBusquedaSQL;

        public IncapacidadesAdapter(IDbConnection connection, TipoProcedencia tipoProcedencia, Configuracion configuracion, ParametrosBusquedaSQL parametrosBusquedaSQL, IIncapacidadesService incapacidadModel = null)
        {
            _tipoProcedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(tipoProcedencia);
            // The service is injected or built on the shared connection and configuration.
            _incapacidadService = incapacidadModel ?? new IncapacidadesService(connection, configuracion);
            this.parametrosBusquedaSQL = parametrosBusquedaSQL;
        }

        public void loadAll()
        {
            _incapacidades = _incapacidadService.getAllProcedenciaCFDIFull(_tipoProcedencia, parametrosBusquedaSQL);
        }

        public IEnumerable<IncapacidadModel> getEncabezados(TipoclaveNomina tipoclaveNomina)
        {
            // Starts true, so any mode other than internal key is treated like external key.
            bool cleanClave = true;
            switch (tipoclaveNomina)
            {
                case TipoclaveNomina.CLAVE_INTERNA:
                    cleanClave = false;
                    break;
                case TipoclaveNomina.CLAVE_EXTERNA:
                    cleanClave = true;
                    break;
                default:
                    break;
            }
            // Ascending order is fixed by the literal argument.
            return _incapacidadService.findAllProcedenciaClaveFull(_tipoProcedencia, cleanClave, parametrosBusquedaSQL, "ASC");
        }

        public IEnumerable<IncapacidadModel> extraer(string idNomina, string uuid)
        {
            IEnumerable<IncapacidadModel> result = null;
            try
            {
                // The service receives uuid before idNomina, the reverse of this method's
                // parameter order.
                result = _incapacidadService.getListWhereUUIDAndIdGuidAndTipoProcedencia(_incapacidades, uuid, idNomina, _tipoProcedencia);
            }
            catch (Exception)
            {
                throw;
            }

            return result;
        }

        public void Dispose()
        {
            if (_incapacidades != null)
            {
                // Only the reference is dropped, so the records can be collected once no caller
                // holds them.
                _incapacidades = null;
            }

        }
    }
}

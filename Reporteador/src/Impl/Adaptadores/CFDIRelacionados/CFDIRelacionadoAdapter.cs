/*
 * Loads all related-CFDI rows once, at construction, and filters them per comprobante by uuid and
 * related id. The procedencia string chooses which of two service filters extraer uses. The
 * service is the injected one, or one built from the connection and configuration. Dispose nulls
 * the cache, and extraer does not check for that, so calls made afterwards hand null to the
 * service.
 */
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Negocio.Servicio;
using Negocio.src.Contratos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Reporteador.src.Impl.Adaptadores.CFDIRelacionados
{
    /// <summary>
    /// Adapter intermedio facilitador para el acceso a datos para la extracción de la información correpondiente al comprobante relacionado de un CFDI
    /// </summary>
    public class CFDIRelacionadoAdapter : IDisposable
    {
        private readonly ICFDIRelacionadoService _cfdiRelacionadoService;
        private readonly Configuracion configuracion;
        private IEnumerable<CFDIRelacionadoModel> _cfdiRelacionados;

        private string _tipoProcedencia;

        public CFDIRelacionadoAdapter(IDbConnection connection, TipoProcedencia tipoProcedencia, Configuracion configuracion,
            ICFDIRelacionadoService cfdiRelacionadoService = null)
        {
            _tipoProcedencia = tipoProcedencia.parceTipoProcedenciaToStringnumero();
            _cfdiRelacionadoService = cfdiRelacionadoService != null ? cfdiRelacionadoService :
                new CFDIRelacionadoService(connection, configuracion: configuracion);
            // The full table is read here, not per lookup, so every extraer call works on this
            // snapshot.
            _cfdiRelacionados = _cfdiRelacionadoService.getAll();
            this.configuracion = configuracion;
        }
        /// <summary>
        /// extrear los cfdi's relacionados asociados a un comprobante
        /// </summary>
        /// <param name="idCFDIRelacionados"></param>
        /// <param name="uuid"></param>
        /// <returns></returns>
        /// <exception cref="Common.src.Exceptions.AdvertenciaException"></exception>
        public IEnumerable<CFDIRelacionadoModel> extraer(String idCFDIRelacionados, String uuid)
        {
            IEnumerable<CFDIRelacionadoModel> list = null;
            // The choice depends on the converted procedencia string. For example, a procedencia
            // whose string is "12" is filtered by uuid and idCFDIRelacionados alone, while one
            // whose string is "3" also has to match "3".
            if (_tipoProcedencia == "12")
            {
                list = _cfdiRelacionadoService.getListWhereUUIDAndIdProcedenciaSinTipoProcedencia(_cfdiRelacionados, uuid, idCFDIRelacionados);
            }
            else
            {
                list = _cfdiRelacionadoService.getListWhereUUIDAndIdProcedenciaAndTipoProcedencia(_cfdiRelacionados, uuid, idCFDIRelacionados, _tipoProcedencia);
            }
            return list;
        }

        public void Dispose()
        {
            if (_cfdiRelacionados != null)
            {
                _cfdiRelacionados.ToList().Clear();
                _cfdiRelacionados = null;
            }
        }
    }
}

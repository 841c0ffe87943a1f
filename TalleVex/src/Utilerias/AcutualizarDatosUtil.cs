/*
 * Copies field values between related comprobante records that share a UUID and writes them back
 * through data services. It copies UsoCFDI from receptor records onto CFDI rows, and Movimiento
 * from CFDI rows onto payment comprobantes. The constructor builds every service on the same
 * connection and configuration, so both methods write through that one connection. Each method
 * runs its loop inside a try, so the first exception stops the loop, shows a message box and logs
 * it. Rows already updated before that point stay updated, because no transaction is opened here.
 */
using Common.src.Enum;
using Common.Loggin;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Pago;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using TalleVex.src.Utilerias;

namespace TalleVex.src.Utilerias
{
    public class AcutualizarDatosUtil
    {
        
        private Negocio.src.Contratos.Listados.ICFDITodosService _CFDITodosService;
        private Negocio.src.Contratos.ICFDISATService _CFDISATService;
        private Negocio.src.Contratos.ICFDILocalService _CFDILocalService;
        private IDbConnection _connection;
        private Negocio.src.Contratos.Pagos.IComprobantePagosService _comprobantePagosService;
        private Negocio.src.Contratos.IReceptorService _ReceptorService;
        public AcutualizarDatosUtil(IDbConnection connection, Configuracion configuracion)
        {
            _connection = connection;
            _CFDISATService = new Negocio.src.Servicio.CFDISATService(_connection, configuracion, null);
            _CFDILocalService = new Negocio.src.Servicio.CFDILocalService(_connection, configuracion, null);
            _CFDITodosService = new Negocio.src.Servicio.CFDITodosService(_connection, configuracion, null);
            _comprobantePagosService = new Negocio.src.Servicio.CFDI.PagoService.ComprobantePagosService(_connection, configuracion, null, null,null,null);
            _ReceptorService = new Negocio.Servicio.ReceptorService(_connection, configuracion, null);
        }

        /// <summary>
        /// Looks up the first receptor with the same UUID for each CFDI, scanning the whole
        /// receptor list each time. A null receptores updates nothing. A null cfdiTodos with
        /// non-null receptores throws inside the try and ends in the error message.
        /// </summary>
        public void setUsoCFDITodos(IEnumerable<CFDITodosModel> cfdiTodos, IEnumerable<ReceptorModel> receptores)
        {
            try
            {
                int cont = 0;
                if(receptores != null)
                {
                    foreach (CFDITodosModel model in cfdiTodos)
                    {
                        // Falls back to an empty string when no receptor matches or its UsoCFDI is
                        // null, so the stored value is overwritten with "" instead of being left
                        // alone.
                        string UsoCFDI = "";
                        string UUID = model.UUID;
                        var receptor = receptores.FirstOrDefault(x => x.UUID == model.UUID);
                        if (receptor != null)
                        {
                            if(receptor.UsoCFDI != null)
                            {
                                UsoCFDI = receptor.UsoCFDI;
                            }
                        }
                        if (model.OrigenProcedencia == "1")
                        {
                            _CFDILocalService.updateUsoCFDI(UUID, UsoCFDI);
                            _CFDISATService.updateUsoCFDI(UUID, UsoCFDI);
                        }
                        else if (model.OrigenProcedencia == "4")
                        {
                            _CFDILocalService.updateUsoCFDI(UUID, UsoCFDI);
                        }
                        else
                        {
                            _CFDISATService.updateUsoCFDI(UUID, UsoCFDI);
                        }
                        _CFDITodosService.updateUsoCFDI(UUID, UsoCFDI);
                    
                        // cont starts at 0, so the first record logged is numbered 0.
                        LoggerService.LogInfo("Actualizando el uso CFDI del Comprobante " + cont.ToString() + " - " + UUID, TipoLog.LOG_INFO);
                        cont++;
                    }
                }
              
            }
            catch (Exception exe)
            {
                MessageBox.Show("Error al actualizar el uso CFDI de los comprobantes | Mensaje: " + exe.Message);
                LoggerService.LogError("Error al actualizar el uso CFDI de los comprobantes | Mensaje: " + exe.Message, TipoLog.LOG_INFO);
            }
        }
        /// <summary>
        /// Works in the opposite direction to setUsoCFDITodos. It iterates the payment
        /// comprobantes, finds the first CFDI with the same UUID and copies its Movimiento onto the
        /// payment, or "" when none is found or the value is null. A null payment list does
        /// nothing, and a null cfdiTodos with any payment throws into the catch.
        /// </summary>
        public void setMovimiento(IEnumerable<CFDITodosModel> cfdiTodos, IEnumerable<ComprobantePagosModel> _comprobantesPagosTodos)
        {
            try
            {
                int cont = 0;
                if (_comprobantesPagosTodos != null)
                {
                    foreach (ComprobantePagosModel pagosModel in _comprobantesPagosTodos)
                    {
                        string UUID = pagosModel.UUID;
                        string Movimiento = "";
                        var todos = cfdiTodos.FirstOrDefault(x => x.UUID == pagosModel.UUID);
                        if (todos != null)
                        {
                            if (todos.Movimiento != null)
                            {
                                Movimiento = todos.Movimiento;
                            }
                        }
                        _comprobantePagosService.updateMovimientoComprobantePago(UUID, Movimiento);
                        LoggerService.LogInfo("Actualizando el movimiento del Comprobante listado Pagos " + cont.ToString() + " - " + UUID, TipoLog.LOG_INFO);
                        cont++;
                    }
                }
            }
            catch (Exception exe)
            {
                MessageBox.Show("Error al actualizar el movimiento de los comprobantes del listado Pagos | Mensaje: " + exe.Message);
                LoggerService.LogError("Error al actualizar el movimiento de los comprobantes del listado Pagos| Mensaje: " + exe.Message, TipoLog.LOG_INFO);
            }
        }
    }
}

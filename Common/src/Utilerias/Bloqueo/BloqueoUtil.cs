/*
 * Decides whether a CFDI must be blocked, using its type, version, RFCs, movement and a
 * retained-tax flag, checked against _configuracion.Bloqueo. The constructor stores the inputs
 * with nulls turned into empty strings. bloquear then runs a fixed chain of private checks that
 * all write the shared _isBloqueo field and returns its final value. The type checks can set it
 * true or back to false. The retained-tax and movement checks only set it true, so they run last
 * and cannot be undone.
 */
using Common.src.Clave;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias.CFDI;
using Common.src.Utilerias.Security;

namespace Common.src.Utilerias.Bloqueo
{
    public class BloqueoUtil
    {
        private readonly Configuracion _configuracion;
        private string _RFCEmisor = "";
        private string _RFCReceptor = "";
        private string _RFCEmpresa = "";
        private string _Movimiento = "";
        private string _tipoComprobante = "";
        private string _version = "";
        private bool _isBloqueo = false;
        private string empresasUsadas = "";
        private bool _isImpuestosRetenidos = false;

        public BloqueoUtil(Configuracion configuracion, string RFCEmisor, string RFCReceptor, string tipoComprobante, string version, bool isImpuestosRetenidos, string Movimiento = null, string RFCEmpresa = null)
        {
            // A null configuration becomes a default instance, and each string becomes empty, so
            // the later ToUpper calls on these fields never meet null.
            _configuracion = configuracion ?? new Configuracion();
            _RFCEmpresa = RFCEmpresa ?? "";
            _RFCEmisor = RFCEmisor ?? "";
            _RFCReceptor = RFCReceptor ?? "";
            _Movimiento = Movimiento ?? "";
            _tipoComprobante = tipoComprobante ?? "";
            _version = version ?? "";
            _isImpuestosRetenidos = isImpuestosRetenidos;
        }

        /// <summary>
        /// Metodo principal que maneja el bloqueo por RFC
        /// </summary>
        public bool bloquear()
        {
            // Reset so a second call on the same instance does not keep the previous result.
            _isBloqueo = false;
            // Must run before bloquearMovimiento, which reads _Movimiento; a derived value stays
            // in the field for later calls.
            verificarMovimiento();
            // Decrypted once per call. The RFC checks use plain substring Contains, so an RFC
            // matches anywhere in this text, and an empty RFC always matches because Contains of
            // an empty string is true.
            empresasUsadas = EncryptAESHelp.DecryptKey(_configuracion.Bloqueo.EmpresasUsadas);
            // Order matters for a version 3.2 egreso: it passes both bloquearEgresos and
            // bloquearNomina, and the later nómina check overwrites the flag when its setting is
            // on.
            bloquearIngresos();
            bloquearEgresos();
            bloquearTraslados();
            bloquearNomina();
            bloquearPagos();
            bloquearTodoMenosImpuestosRetenidosIVA();
            bloquearMovimiento();
            return _isBloqueo;
        }

        private void verificarMovimiento()
        {
            // Only a blank movement is recomputed from the company, issuer and receiver RFCs; a
            // value given to the constructor is kept.
            if (string.IsNullOrWhiteSpace(_Movimiento))
            {
                //Si no hay null lo volvemos a determinar
                _Movimiento = CFDIUtil.convertTipoRecibidoOEmitido(_RFCEmpresa, _RFCEmisor, _RFCReceptor);
            }
        }

        /// <summary>
        /// Sirve para bloquear los ingresos
        /// </summary>
        private void bloquearIngresos()
        {
            // The type is upper-cased first, so "i", "I" and "ingreso" all enter.
            if (_tipoComprobante.ToUpper() == "I" || _tipoComprobante.ToUpper() == "INGRESO")
            {
                //SI es igual a true realizamos las operaciones de bloqueo
                if (_configuracion.Bloqueo.Ingreso == SeguridadComprobante.INGRESO_TRUE)
                {
                    // Blocked when the upper-cased issuer or receiver RFC occurs in the list; when
                    // neither occurs, the flag is written false explicitly.
                    if (empresasUsadas.Contains(_RFCEmisor.ToUpper()))
                    {
                        _isBloqueo = true;
                    }
                    else if (empresasUsadas.Contains(_RFCReceptor.ToUpper()))
                    {
                        _isBloqueo = true;
                    }
                    else
                    {
                        _isBloqueo = false;
                    }

                }
            }

        }

        /// <summary>
        /// Sirve para bloquear por movimiento
        /// </summary>
        private void bloquearMovimiento()
        {
            //Solo si tenemos algo como moviento realizamos las acciones de guardado
            if (!string.IsNullOrWhiteSpace(_Movimiento))
            {
                //Preguntamos por la propiedad de emitidos
                if (_configuracion.Bloqueo.IsEmitido == SeguridadComprobante.EMITIDO_TRUE)
                {
                    // Exact, case-sensitive comparison: only EMITIDA and RECIBIDA trigger a block,
                    // and the two settings are checked independently.
                    if (_Movimiento == "EMITIDA")
                    {
                        _isBloqueo = true;
                    }
                }
                //Preguntamos por la propiedad de los recibdos
                if (_configuracion.Bloqueo.IsRecibido == SeguridadComprobante.RECIBIDO_TRUE)
                {
                    if (_Movimiento == "RECIBIDA")
                    {
                        _isBloqueo = true;
                    }
                }
            }

        }

        /// <summary>
        /// Sirve para bloquear los egresos
        /// </summary>
        private void bloquearEgresos()
        {
            // Same pattern as ingresos, for "E" or "EGRESO".
            if (_tipoComprobante.ToUpper() == "E" || _tipoComprobante.ToUpper() == "EGRESO")
            {
                //SI es igual a true realizamos las operaciones de bloqueo
                if (_configuracion.Bloqueo.Egreso == SeguridadComprobante.EGRESO_TRUE)
                {
                    if (empresasUsadas.Contains(_RFCEmisor.ToUpper()))
                    {
                        _isBloqueo = true;
                    }
                    else if (empresasUsadas.Contains(_RFCReceptor.ToUpper()))
                    {
                        _isBloqueo = true;
                    }
                    else
                    {
                        _isBloqueo = false;
                    }


                }
            }

        }

        /// <summary>
        /// Sirve para bloquear los nominas
        /// </summary>
        private void bloquearNomina()
        {

            // Entered for the nómina type names or for any version 3.2 document; a 3.2 type other
            // than egreso or nómina falls through both branches unchanged.
            if (_tipoComprobante.ToUpper() == "N" || _tipoComprobante.ToUpper() == "NOMINA" || _tipoComprobante.ToUpper() == "NÓMINA" || _version == "3.2")
            {
                //verificamos que la nomina 3.2 en su tipo de comprobante sea egreso
                if (_version == "3.2" && (_tipoComprobante.ToUpper() == "E" || _tipoComprobante.ToUpper() == "EGRESO"))
                {
                    //SI es igual a true realizamos las operaciones de bloqueo
                    if (_configuracion.Bloqueo.Nomina == SeguridadComprobante.NOMINA_TRUE)
                    {
                        if (empresasUsadas.Contains(_RFCEmisor.ToUpper()))
                        {
                            _isBloqueo = true;
                        }
                        else if (empresasUsadas.Contains(_RFCReceptor.ToUpper()))
                        {
                            _isBloqueo = true;
                        }
                        else
                        {
                            _isBloqueo = false;
                        }
                    }
                }
                else if (_configuracion.Bloqueo.Nomina == SeguridadComprobante.NOMINA_TRUE)
                {

                    if (_tipoComprobante.ToUpper() == "N" || _tipoComprobante.ToUpper() == "NOMINA" || _tipoComprobante.ToUpper() == "NÓMINA")
                    {
                        if (empresasUsadas.Contains(_RFCEmisor.ToUpper()))
                        {
                            _isBloqueo = true;
                        }
                        else if (empresasUsadas.Contains(_RFCReceptor.ToUpper()))
                        {
                            _isBloqueo = true;
                        }
                        else
                        {
                            _isBloqueo = false;
                        }
                    }
                }

            }
        }
        /// <summary>
        /// Sirve para bloquear los pagos
        /// </summary>
        private void bloquearPagos()
        {
            // Same pattern as ingresos, for "P" or "PAGO" with the Pago setting.
            if (_tipoComprobante.ToUpper() == "P" || _tipoComprobante.ToUpper() == "PAGO")
            {
                //SI es igual a true realizamos las operaciones de bloqueo
                if (_configuracion.Bloqueo.Pago == SeguridadComprobante.PAGO_TRUE)
                {
                    if (empresasUsadas.Contains(_RFCEmisor.ToUpper()))
                    {
                        _isBloqueo = true;
                    }
                    else if (empresasUsadas.Contains(_RFCReceptor.ToUpper()))
                    {
                        _isBloqueo = true;
                    }
                    else
                    {
                        _isBloqueo = false;
                    }


                }
            }

        }
        /// <summary>
        /// Sirve para bloquear los traslados
        /// </summary>
        private void bloquearTraslados()
        {
            // Same pattern as ingresos, for "T" or "TRASLADO" with the Traslado setting.
            if (_tipoComprobante.ToUpper() == "T" || _tipoComprobante.ToUpper() == "TRASLADO")
            {
                //SI es igual a true realizamos las operaciones de bloqueo
                if (_configuracion.Bloqueo.Traslado == SeguridadComprobante.TRASLADO_TRUE)
                {
                    if (empresasUsadas.Contains(_RFCEmisor.ToUpper()))
                    {
                        _isBloqueo = true;
                    }
                    else if (empresasUsadas.Contains(_RFCReceptor.ToUpper()))
                    {
                        _isBloqueo = true;
                    }
                    else
                    {
                        _isBloqueo = false;
                    }
                }
            }
        }

        /// <summary>
        /// Sirve para bloquear todos los CFDI menos impuestos retenidos
        /// </summary>
        private void bloquearTodoMenosImpuestosRetenidosIVA()
        {
            //SI es igual a true realizamos las operaciones de bloqueo
            if (!_isImpuestosRetenidos)
            {
                // Compared with the literal string "true"; when the document has no retained taxes
                // and this is set, it is blocked regardless of type or RFC.
                if (_configuracion.Bloqueo.IsImpuestosRetenidosIVA == "true")
                {
                    _isBloqueo = true;
                }
            }
        }

    }
}

/*
 * Answers licensing questions for a session token: product name and key, header texts, validity
 * and start dates, payment status, consumable counts and feature flags. On the CSUATH path each
 * getter first runs contratacion or contratacionAsync, which fetches a fresh contract through
 * IAuthenticationImp into the one shared field, and only then reads that field, so each query
 * costs a service round trip. Other licensing types skip the fetch and the token check and get a
 * hardcoded fallback that differs per method: empty text, zero, 100000, 10000, true or false.
 */
using Common.src.Enum;
using DrariVex;
using DrariVex.Impl;
using Negocio.src.Contratos.DrariVex;
using Negocio.src.Mapping.DrariVex;
using System;
using System.Threading.Tasks;



namespace Negocio.src.Servicio.DrariVex
{
    /// <summary>
    /// Facade over the licensing client for plan, dates, quotas and feature flags. For CSUATH
    /// every query calls the service again and replaces the stored contract. Any other licensing
    /// type never contacts the service and gets the fixed defaults coded in each method.
    /// </summary>
    public class ContratacionLoginService: IContratacionLoginService
    {
        //SE DEFINEN SERVICIOS A UTILIZAR

        private readonly IAuthenticationImp _authenticationImp;
        /// <summary>
        /// Holds the contract from the most recent CSUATH query and is overwritten by every
        /// such query. With overlapping calls on one instance, a value read here may come from
        /// another call. It stays null until the first CSUATH query.
        /// </summary>
        private GarvoTra.Impl.IContratacionImpl? _contratacionImp;

        /// <summary>
        /// Falls back to a new AuthenticationImp when no client is injected; a substitute client
        /// can be passed in instead. The client is kept for the life of the instance and shared by
        /// every query.
        /// </summary>
        public ContratacionLoginService(IAuthenticationImp? authenticationImp = null, IAutenticacionService autenticacionService =null)
        {
            _authenticationImp = authenticationImp ?? new AuthenticationImp();
        }

        /// <summary>
        /// Fetches the contract for the token and keeps it in _contratacionImp. For any type other
        /// than CSUATH nothing is fetched and the previous contract, if any, is kept. The
        /// getters below rely on this having run first.
        /// </summary>
        public void contratacion(string token, TipoLicenciamiento tipoLicenciamiento)
        {
            if(tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                // Only the CSUATH path checks the token. A null token throws a plain Exception
                // before any service call, so the previously stored contract stays in place.
                if(token == null)
                {
                    throw new Exception("Token no declarado");
                }

                // The field is replaced before the checks run, so if one of the following calls
                // throws, the field already holds the new contract.
                _contratacionImp = _authenticationImp.contratacion(token);
                // The boolean results of these two checks are not used here; only what the calls
                // do inside the client, including any exception, reaches the caller.
                _contratacionImp.isContratacion();
                _contratacionImp.isCuentaActiva();
            }
               

        }

        /// <summary>
        /// Returns false for every licensing type other than CSUATH, without calling the
        /// service. For CSUATH it returns the service's own automatic-contract check.
        /// </summary>
        public bool contratacionAuto(string token, TipoLicenciamiento tipoLicenciamiento)
        {
            bool validador = false;
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                if (token == null)
                {
                    throw new Exception("Token no declarado");
                }

                // Stores the automatic-contract result in the same field the getters read;
                // isContratacion and isCuentaActiva are not called on this path.
                _contratacionImp = _authenticationImp.contratacionAuto(token);
                validador = _contratacionImp.isContratacionAuto();
            }

            return validador;

        }

        /// <summary>
        /// Async twin of contratacion: same token check, same field assignment after the await,
        /// same two checks with their results ignored. Because the field is written after the
        /// await, overlapping calls on one instance can leave it holding whichever response
        /// finished last.
        /// </summary>
        public async Task contratacionAsync(string token, TipoLicenciamiento tipoLicenciamiento)
        {
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                if(token == null)
                {
                    throw new Exception("Token no declarado");
                }

                _contratacionImp = await _authenticationImp.contratacionAsync(token);
                _contratacionImp.isContratacion();
                _contratacionImp.isCuentaActiva();
            }
                

        }


        /// <summary>
        /// Returns the plan name for CSUATH, or the fixed product name for other types. The
        /// result is empty when the contract has no detail, and may be null when the name itself is
        /// null.
        /// </summary>
        public string getDetalleProducto(string token, TipoLicenciamiento tipoLicenciamiento)
        {
            string? detalle = "";
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                contratacion(token, tipoLicenciamiento);
                if (_contratacionImp?.getDetalleContratacion() != null)
                {
                    // producto is dereferenced without a null-conditional, so this relies on every
                    // detail returned by the client carrying a producto.
                    detalle = _contratacionImp?.getDetalleContratacion()?.producto.nombre;
                }
            }
            else
            {
                // This branch never looks at the token, so a null token is accepted for non-CSUATH
                // types.
                detalle = "CSReporter Corporativo";
            }

            return detalle;
        }

        /// <summary>
        /// Same flow as getDetalleProducto but reads producto.clave. Non-CSUATH types get the same
        /// fixed product name that getDetalleProducto returns, not a key, and a CSUATH contract
        /// without detail gives an empty string.
        /// </summary>
        public string getClaveProducto(string token, TipoLicenciamiento tipoLicenciamiento)
        {
            string? detalle = "";
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                contratacion(token, tipoLicenciamiento);
                if (_contratacionImp?.getDetalleContratacion() != null)
                {
                    detalle = _contratacionImp?.getDetalleContratacion()?.producto.clave;
                }
            }
            else
            {
                detalle = "CSReporter Corporativo";
            }

            return detalle;
        }

        /// <summary>
        /// Awaits contratacionAsync before reading, so the detail checked is the one just fetched
        /// unless another call on the instance replaced it in between. Results match
        /// getClaveProducto case by case.
        /// </summary>
        public async Task<string> getClaveProductoAsync(string token, TipoLicenciamiento tipoLicenciamiento)
        {
            string? detalle = "";
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                await contratacionAsync(token, tipoLicenciamiento);
                if (_contratacionImp?.getDetalleContratacion() != null)
                    detalle = _contratacionImp?.getDetalleContratacion()?.producto.clave;
            }
            else
            {
                detalle = "CSReporter Corporativo";
            }
            return detalle;
        }

        /// <summary>
        /// Async form of getDetalleProducto with the same three outcomes: the fixed product name
        /// for other types, an empty string when the contract has no detail, otherwise
        /// producto.nombre, which may be null.
        /// </summary>
        public async Task<string?> getDetalleProductoAsync(string token, TipoLicenciamiento tipoLicenciamiento)
        {
            string? detalle = "";
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                await contratacionAsync(token, tipoLicenciamiento);
                if(_contratacionImp?.getDetalleContratacion() != null)
                   detalle = _contratacionImp?.getDetalleContratacion()?.producto.nombre;
            }
            else
            {
                 detalle = "CSReporter Corporativo";
            }
            return detalle;
        }

        /// <summary>
        /// Builds the plan header fragment. For CSUATH the wrapper is always applied, e.g. a plan
        /// named Basico gives "(Plan: Basico) " and a missing detail gives "(Plan: ) ". Other types
        /// return an empty string, with no fixed name unlike getDetalleProducto.
        /// </summary>
        public string? getPlanEncabezado(string token, TipoLicenciamiento tipoLicenciamiento)
        {
            string? detalle = "";
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                contratacion(token, tipoLicenciamiento);
                if (_contratacionImp?.getDetalleContratacion() != null)
                {
                    detalle = _contratacionImp?.getDetalleContratacion()?.producto.nombre;
                }

                // Concatenation turns a null name into empty text, so this line never yields null;
                // the trailing space separates the fragment from the text placed after it.
                detalle = "(Plan: " + detalle +") ";
            }
                

            return detalle;
        }

        


        /// <summary>
        /// Same results as getPlanEncabezado, including the "(Plan: ) " case, using the async
        /// fetch.
        /// </summary>
        public async Task<string?> getPlanEncabezadoAsync(string token, TipoLicenciamiento tipoLicenciamiento)
        {
            string? detalle = "";
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                await contratacionAsync(token, tipoLicenciamiento);
                if (_contratacionImp?.getDetalleContratacion() != null)
                    detalle = _contratacionImp?.getDetalleContratacion()?.producto.nombre;

                detalle = "(Plan: " + detalle + ") ";
            }
            return detalle;
        }


        /// <summary>
        /// Builds the validity header for CSUATH; other types get an empty string. The stored
        /// validity text is parsed and rewritten in a fixed day-month-year form.
        /// </summary>
        public string? getFechaContracionEncabezado(string token, TipoLicenciamiento tipoLicenciamiento)
        {
            string? fecha = "";
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                contratacion(token, tipoLicenciamiento);
                if (_contratacionImp?.getDetalleContratacion() != null)
                {
                    fecha = _contratacionImp?.getDetalleContratacion()?.fecha_vigencia;
                }

                // DateTime.Parse reads fecha with the current culture and throws when fecha is
                // null, empty or not a recognizable date; that includes the empty string left when
                // the contract has no detail.
                DateTime miFecha = DateTime.Parse(fecha);
                // The invariant culture and fixed pattern make the output independent of machine
                // settings: day 5 of month 3 comes out as "05-03-" followed by the four-digit
                // year, then wrapped as "(Vigencia: ...)".
                string fechaFormateada = miFecha.ToString("dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                fecha = "(Vigencia: " + fechaFormateada + ")";
                    
            }
                

            return fecha;
        }

        /// <summary>
        /// Unlike the synchronous version, the raw fecha_vigencia text is inserted without parsing
        /// or reformatting, and a missing detail yields "(Vigencia: )" instead of an exception, so
        /// the two methods can render the same contract differently.
        /// </summary>
        public async Task<string?> getFechaContracionEncabezadoAsync(string token, TipoLicenciamiento tipoLicenciamiento)
        {
            string? fecha = "";
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                await contratacionAsync(token, tipoLicenciamiento);
                if (_contratacionImp?.getDetalleContratacion() != null)
                    fecha = _contratacionImp?.getDetalleContratacion()?.fecha_vigencia;

                fecha = "(Vigencia: " + fecha + ")";
            }
            return fecha;
        }

        /// <summary>
        /// Returns the contracted quantity of one consumable type for CSUATH. Zero comes back for
        /// other licensing types, for a contract without detail, for a detail whose consumibles is
        /// null, and for any TipoConsumible value outside the five cases, since cantidad starts at
        /// 0.
        /// </summary>
        public int getConsumibles(TipoConsumible tipoConsumible, string token, TipoLicenciamiento tipoLicenciamiento)
        {
            int cantidad = 0;
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                contratacion(token, tipoLicenciamiento);
                // No null-conditional is used here. This relies on contratacion having just
                // assigned _contratacionImp for CSUATH.
                if (_contratacionImp.getDetalleContratacion() != null)
                {
                    // Each case reads the same-named field of consumibles, e.g. NEMPR maps to
                    // consumibles.NEMPR; a new enum member needs its own case or it yields 0.
                    switch (tipoConsumible)
                    {
                        case TipoConsumible.NDESC:
                            // The consumibles null test turns a detail without quantities into 0
                            // instead of a NullReferenceException.
                            cantidad = _contratacionImp.getDetalleContratacion().consumibles == null ? 0 : _contratacionImp.getDetalleContratacion().consumibles.NDESC;
                            break;
                        case TipoConsumible.NEMPR:
                            cantidad = _contratacionImp.getDetalleContratacion().consumibles == null ? 0 : _contratacionImp.getDetalleContratacion().consumibles.NEMPR;
                            break;
                        case TipoConsumible.NINST:
                            cantidad = _contratacionImp.getDetalleContratacion().consumibles == null ? 0 : _contratacionImp.getDetalleContratacion().consumibles.NINST;
                            break;
                        case TipoConsumible.NDESF:
                            cantidad = _contratacionImp.getDetalleContratacion().consumibles == null ? 0 : _contratacionImp.getDetalleContratacion().consumibles.NDESF;
                            break;
                        case TipoConsumible.NCONS:
                            cantidad = _contratacionImp.getDetalleContratacion().consumibles == null ? 0 : _contratacionImp.getDetalleContratacion().consumibles.NCONS;
                            break;
                    }
                }
                    
            }

            return cantidad;
        }

        /// <summary>
        /// Async form of getConsumibles with identical zero fallbacks; it also dereferences
        /// _contratacionImp directly, relying on contratacionAsync having just assigned it.
        /// </summary>
        public async Task<int> getConsumiblesAsync(TipoConsumible tipoConsumible, string token, TipoLicenciamiento tipoLicenciamiento)
        {
            int cantidad = 0;
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                await contratacionAsync(token, tipoLicenciamiento);
                if (_contratacionImp.getDetalleContratacion() != null)
                {
                    switch (tipoConsumible)
                    {
                        case TipoConsumible.NDESC:
                            cantidad = _contratacionImp.getDetalleContratacion().consumibles == null ? 0 :  _contratacionImp.getDetalleContratacion().consumibles.NDESC;
                            break;
                        case TipoConsumible.NEMPR:
                            cantidad = _contratacionImp.getDetalleContratacion().consumibles == null ? 0 : _contratacionImp.getDetalleContratacion().consumibles.NEMPR;
                            break;
                        case TipoConsumible.NINST:
                            cantidad = _contratacionImp.getDetalleContratacion().consumibles == null ? 0 : _contratacionImp.getDetalleContratacion().consumibles.NINST;
                            break;
                        case TipoConsumible.NDESF:
                            cantidad = _contratacionImp.getDetalleContratacion().consumibles == null ? 0 : _contratacionImp.getDetalleContratacion().consumibles.NDESF;
                            break;
                        case TipoConsumible.NCONS:
                            cantidad = _contratacionImp.getDetalleContratacion().consumibles == null ? 0 : _contratacionImp.getDetalleContratacion().consumibles.NCONS;
                            break;
                    }
                }
                    
            }

            return cantidad;
        }

        /// <summary>
        /// Returns the additional quantity of one consumable type, read from
        /// getConsumiblesAdicionales rather than from the detail. The detail is still the gate, so
        /// a contract without detail returns 0 whatever the additional set holds; a null additional
        /// set, other licensing types and unlisted enum values also give 0.
        /// </summary>
        public int getConsumiblesAdicionales(TipoConsumible tipoConsumible, string token, TipoLicenciamiento tipoLicenciamiento)
        {
            int cantidad = 0;
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                contratacion(token, tipoLicenciamiento);
                if (_contratacionImp.getDetalleContratacion() != null)
                {
                    switch (tipoConsumible)
                    {
                        case TipoConsumible.NDESC:
                            // Each case calls getConsumiblesAdicionales twice, once for the null
                            // test and once to read the field.
                            cantidad = _contratacionImp.getConsumiblesAdicionales() == null ? 0 : _contratacionImp.getConsumiblesAdicionales().NDESC;
                            break;
                        case TipoConsumible.NEMPR:
                            cantidad = _contratacionImp.getConsumiblesAdicionales() == null ? 0 : _contratacionImp.getConsumiblesAdicionales().NEMPR;
                            break;
                        case TipoConsumible.NINST:
                            cantidad = _contratacionImp.getConsumiblesAdicionales() == null ? 0 : _contratacionImp.getConsumiblesAdicionales().NINST;
                            break;
                        case TipoConsumible.NDESF:
                            cantidad = _contratacionImp.getConsumiblesAdicionales() == null ? 0 : _contratacionImp.getConsumiblesAdicionales().NDESF;
                            break;
                        case TipoConsumible.NCONS:
                            cantidad = _contratacionImp.getConsumiblesAdicionales() == null ? 0 : _contratacionImp.getConsumiblesAdicionales().NCONS;
                            break;
                    }
                }
                    
            }

            return cantidad;
        }

        /// <summary>
        /// Async form of getConsumiblesAdicionales with the same detail gate and zero fallbacks.
        /// </summary>
        public async Task<int> getConsumiblesAdicionalesAsync(TipoConsumible tipoConsumible, string token, TipoLicenciamiento tipoLicenciamiento)
        {
            int cantidad = 0;
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                await contratacionAsync(token, tipoLicenciamiento);
                if (_contratacionImp.getDetalleContratacion() != null)
                {
                    switch (tipoConsumible)
                    {
                        case TipoConsumible.NDESC:
                            cantidad = _contratacionImp.getConsumiblesAdicionales() == null ? 0 : _contratacionImp.getConsumiblesAdicionales().NDESC;
                            break;
                        case TipoConsumible.NEMPR:
                            cantidad = _contratacionImp.getConsumiblesAdicionales() == null ? 0 : _contratacionImp.getConsumiblesAdicionales().NEMPR;
                            break;
                        case TipoConsumible.NINST:
                            cantidad = _contratacionImp.getConsumiblesAdicionales() == null ? 0 : _contratacionImp.getConsumiblesAdicionales().NINST;
                            break;
                        case TipoConsumible.NDESF:
                            cantidad = _contratacionImp.getConsumiblesAdicionales() == null ? 0 : _contratacionImp.getConsumiblesAdicionales().NDESF;
                            break;
                        case TipoConsumible.NCONS:
                            cantidad = _contratacionImp.getConsumiblesAdicionales() == null ? 0 : _contratacionImp.getConsumiblesAdicionales().NCONS;
                            break;
                    }
                }
                    
            }

            return cantidad;
        }

        /// <summary>
        /// Returns the remaining quantity of one consumable type. For CSUATH the gate is the
        /// available set itself, not the detail, and the result is 0 when that set is null or the
        /// enum value is unlisted. Other licensing types get a fixed 100000 instead.
        /// </summary>
        public int getDisponibles(TipoConsumible tipoConsumible, string token, TipoLicenciamiento tipoLicenciamiento)
        {
            int cantidad = 0;
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                contratacion(token, tipoLicenciamiento);
                // Both the gate and each case call getConsumiblesDisponibles, so the set is
                // requested from the contract twice per query.
                if (_contratacionImp.getConsumiblesDisponibles() != null)
                {
                    switch (tipoConsumible)
                    {
                        case TipoConsumible.NDESC:
                            cantidad = _contratacionImp.getConsumiblesDisponibles().NDESC;
                            break;
                        case TipoConsumible.NEMPR:
                            cantidad = _contratacionImp.getConsumiblesDisponibles().NEMPR;
                            break;
                        case TipoConsumible.NINST:
                            cantidad = _contratacionImp.getConsumiblesDisponibles().NINST;
                            break;
                        case TipoConsumible.NDESF:
                            cantidad = _contratacionImp.getConsumiblesDisponibles().NDESF;
                            break;
                        case TipoConsumible.NCONS:
                            cantidad = _contratacionImp.getConsumiblesDisponibles().NCONS;
                            break;
                    }
                }
                    
            }else
            {
                cantidad = 100000;
            }

            return cantidad;
        }

        /// <summary>
        /// Async form of getDisponibles; the same 0 and 100000 fallbacks apply.
        /// </summary>
        public async Task<int> getDisponiblesAsync(TipoConsumible tipoConsumible, string token, TipoLicenciamiento tipoLicenciamiento)
        {
            int cantidad = 0;
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                await contratacionAsync(token, tipoLicenciamiento);
                if (_contratacionImp.getConsumiblesDisponibles() != null)
                {
                    switch (tipoConsumible)
                    {
                        case TipoConsumible.NDESC:
                            cantidad = _contratacionImp.getConsumiblesDisponibles().NDESC;
                            break;
                        case TipoConsumible.NEMPR:
                            cantidad = _contratacionImp.getConsumiblesDisponibles().NEMPR;
                            break;
                        case TipoConsumible.NINST:
                            cantidad = _contratacionImp.getConsumiblesDisponibles().NINST;
                            break;
                        case TipoConsumible.NDESF:
                            cantidad = _contratacionImp.getConsumiblesDisponibles().NDESF;
                            break;
                        case TipoConsumible.NCONS:
                            cantidad = _contratacionImp.getConsumiblesDisponibles().NCONS;
                            break;
                    }
                }
                    
            }
            else
            {
                cantidad = 100000;
            }

            return cantidad;
        }

        /// <summary>
        /// Returns the raw validity text for CSUATH without parsing: an empty string for other
        /// types or when there is no detail, and null when the field itself is null.
        /// </summary>
        public string getFechaVigencia(string token, TipoLicenciamiento tipoLicenciamiento)
        {
            string? fecha = "";
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                contratacion(token, tipoLicenciamiento);
                if (_contratacionImp?.getDetalleContratacion() != null)
                {
                    fecha = _contratacionImp?.getDetalleContratacion()?.fecha_vigencia;
                }
            }
                

            return fecha;
        }

        /// <summary>
        /// Same pattern as getFechaVigencia, reading fecha_inicial instead.
        /// </summary>
        public string getFechaInicial(string token, TipoLicenciamiento tipoLicenciamiento)
        {
            string fecha = "";
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                contratacion(token, tipoLicenciamiento);
                if (_contratacionImp?.getDetalleContratacion() != null)
                {
                    fecha = _contratacionImp?.getDetalleContratacion()?.fecha_inicial;
                }
            }
               

            return fecha;
        }

        /// <summary>
        /// Returns the payment status text from the detail for CSUATH; other types and contracts
        /// without detail get an empty string, not a default status.
        /// </summary>
        public string getEstatusPago(string token, TipoLicenciamiento tipoLicenciamiento)
        {
            string? detalle = "";
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                contratacion(token, tipoLicenciamiento);
                if (_contratacionImp?.getDetalleContratacion() != null)
                {
                    detalle =  _contratacionImp?.getDetalleContratacion()?.estatus_pago;
                }
            }
                

            return detalle;
        }

        /// <summary>
        /// Async form of getFechaVigencia with the same empty-string and null outcomes.
        /// </summary>
        public async Task<string?> getFechaVigenciaAsync(string token, TipoLicenciamiento tipoLicenciamiento)
        {
            string? fecha = "";
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                await contratacionAsync(token, tipoLicenciamiento);
                if (_contratacionImp?.getDetalleContratacion() != null)
                    fecha = _contratacionImp?.getDetalleContratacion()?.fecha_vigencia;
            }
            return fecha;
        }


        /// <summary>
        /// Returns the NDESC count from the available set, the same figure getDisponibles gives for
        /// NDESC. Here the gate is the detail rather than the available set, and other licensing
        /// types get 10000, whereas getDisponibles gives them 100000.
        /// </summary>
        public int getTransaccionesDisponibles(string token, TipoLicenciamiento tipoLicenciamiento)
        {
            int transacciones = 0;
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                contratacion(token, tipoLicenciamiento);
                if (_contratacionImp?.getDetalleContratacion() != null)
                {
                    // getConsumiblesDisponibles is dereferenced directly, so this needs the
                    // available set to be non-null whenever the detail is.
                    transacciones = _contratacionImp.getConsumiblesDisponibles().NDESC;
                }
            }
            else
            {
                transacciones = 10000;
            }


            return transacciones;
        }

        /// <summary>
        /// Async form of getTransaccionesDisponibles with the same detail gate and the 10000
        /// fallback.
        /// </summary>
        public async Task<int> getTransaccionesDisponiblesAsync(string token, TipoLicenciamiento tipoLicenciamiento)
        {
            int transacciones = 0;
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                await contratacionAsync(token, tipoLicenciamiento);
                if (_contratacionImp?.getDetalleContratacion() != null)
                {
                    transacciones = _contratacionImp.getConsumiblesDisponibles().NDESC;
                }
            }
            else
            {
                transacciones = 10000;
            }


            return transacciones;
        }

        /// <summary>
        /// Multiple-database flag. Non-CSUATH types are treated as having it enabled; for CSUATH
        /// the answer comes from the freshly fetched contract.
        /// </summary>
        public bool isVariasBD(string token, TipoLicenciamiento tipoLicenciamiento)
        {
            bool isBD = false ;
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                contratacion(token, tipoLicenciamiento);
                // Always non-null for CSUATH after contratacion returns. The check only
                // matters if the client returned null.
                if (_contratacionImp != null)
                {
                    isBD = _contratacionImp.isVariasBD();
                }
            }
            else
            {
                isBD = true;
            }


            return isBD;
        }

        /// <summary>
        /// Async form of isVariasBD with the same true default for other types.
        /// </summary>
        public async Task<bool> isVariasBDAsync(string token, TipoLicenciamiento tipoLicenciamiento)
        {
            bool isBD = false;
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                await contratacionAsync(token, tipoLicenciamiento);
                if (_contratacionImp != null)
                {
                    isBD = _contratacionImp.isVariasBD();
                }
            }
            else
            {
                isBD = true;
            }


            return isBD;
        }


        /// <summary>
        /// Flag read from isDCIEC on the contract. Non-CSUATH types default to true, as with
        /// isVariasBD, isDFIEL and isWSSAT; the local named isBD holds this flag.
        /// </summary>
        public bool isDCIEC(string token, TipoLicenciamiento tipoLicenciamiento)
        {
            bool isBD = false;
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                contratacion(token, tipoLicenciamiento);
                if (_contratacionImp != null)
                {
                    isBD = _contratacionImp.isDCIEC();
                }
            }
            else
            {
                isBD = true;
            }


            return isBD;
        }

        /// <summary>
        /// Async form of isDCIEC with the same true default.
        /// </summary>
        public async Task<bool> isDCIECAsync(string token, TipoLicenciamiento tipoLicenciamiento)
        {
            bool isBD = false;
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                await contratacionAsync(token, tipoLicenciamiento);
                if (_contratacionImp != null)
                {
                    isBD = _contratacionImp.isDCIEC();
                }
            }
            else
            {
                isBD = true;
            }


            return isBD;
        }

        /// <summary>
        /// Flag read from isDFIEL on the fetched contract; other licensing types get true.
        /// </summary>
        public bool isDFIEL(string token, TipoLicenciamiento tipoLicenciamiento)
        {
            bool isBD = false;
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                contratacion(token, tipoLicenciamiento);
                if (_contratacionImp != null)
                {
                    isBD = _contratacionImp.isDFIEL();
                }
            }
            else
            {
                isBD = true;
            }


            return isBD;
        }

        /// <summary>
        /// Async form of isDFIEL with the same true default.
        /// </summary>
        public async Task<bool> isDFIELAsync(string token, TipoLicenciamiento tipoLicenciamiento)
        {
            bool isBD = false;
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                await contratacionAsync(token, tipoLicenciamiento);
                if (_contratacionImp != null)
                {
                    isBD = _contratacionImp.isDFIEL();
                }
            }
            else
            {
                isBD = true;
            }


            return isBD;
        }

        /// <summary>
        /// Flag read from isWSSAT on the fetched contract; other licensing types get true.
        /// </summary>
        public bool isWSSAT(string token, TipoLicenciamiento tipoLicenciamiento)
        {
            bool isBD = false;
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                contratacion(token, tipoLicenciamiento);
                if (_contratacionImp != null)
                {
                    isBD = _contratacionImp.isWSSAT();
                }
            }
            else
            {
                isBD = true;
            }


            return isBD;
        }

        /// <summary>
        /// Async form of isWSSAT with the same true default.
        /// </summary>
        public async Task<bool> isWSSATAsync(string token, TipoLicenciamiento tipoLicenciamiento)
        {
            bool isWS = false;
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                await contratacionAsync(token, tipoLicenciamiento);
                if (_contratacionImp != null)
                {
                    isWS = _contratacionImp.isWSSAT();
                }
            }
            else
            {
                isWS = true;
            }

            return isWS;
        }

        /// <summary>
        /// Flag read from isLFIEL. Unlike the four flags above, non-CSUATH types default to false,
        /// as do isRPERS and isFNAME; the else branch only restates the initial value.
        /// </summary>
        public bool isLFIEL(string token, TipoLicenciamiento tipoLicenciamiento)
        {
            bool isBD = false;
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                contratacion(token, tipoLicenciamiento);
                if (_contratacionImp != null)
                {
                    isBD = _contratacionImp.isLFIEL();
                }
            }
            else
            {
                isBD = false;
            }


            return isBD;
        }

        /// <summary>
        /// Async form of isLFIEL with the same false default.
        /// </summary>
        public async Task<bool> isLFIELAsync(string token, TipoLicenciamiento tipoLicenciamiento)
        {
            bool isWS = false;
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                await contratacionAsync(token, tipoLicenciamiento);
                if (_contratacionImp != null)
                {
                    isWS = _contratacionImp.isLFIEL();
                }
            }
            else
            {
                isWS = false;
            }

            return isWS;
        }

        /// <summary>
        /// Flag read from isRPERS on the fetched contract; other licensing types get false.
        /// </summary>
        public bool isRPERS(string token, TipoLicenciamiento tipoLicenciamiento)
        {
            bool isBD = false;
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                contratacion(token, tipoLicenciamiento);
                if (_contratacionImp != null)
                {
                    isBD = _contratacionImp.isRPERS();
                }
            }
            else
            {
                isBD = false;
            }


            return isBD;
        }

        /// <summary>
        /// Flag read from isFNAME on the fetched contract; other licensing types get false.
        /// </summary>
        public bool isFNAME(string token, TipoLicenciamiento tipoLicenciamiento)
        {
            bool isBD = false;
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                contratacion(token, tipoLicenciamiento);
                if (_contratacionImp != null)
                {
                    isBD = _contratacionImp.isFNAME();
                }
            }
            else
            {
                isBD = false;
            }


            return isBD;
        }

        /// <summary>
        /// Async form of isRPERS with the same false default.
        /// </summary>
        public async Task<bool> isRPERSAsync(string token, TipoLicenciamiento tipoLicenciamiento)
        {
            bool isWS = false;
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                await contratacionAsync(token, tipoLicenciamiento);
                if (_contratacionImp != null)
                {
                    isWS = _contratacionImp.isRPERS();
                }
            }
            else
            {
                isWS = false;
            }

            return isWS;
        }

        /// <summary>
        /// Async form of isFNAME with the same false default.
        /// </summary>
        public async Task<bool> isFNAMEAsync(string token, TipoLicenciamiento tipoLicenciamiento)
        {
            bool isWS = false;
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                await contratacionAsync(token, tipoLicenciamiento);
                if (_contratacionImp != null)
                {
                    isWS = _contratacionImp.isFNAME();
                }
            }
            else
            {
                isWS = false;
            }

            return isWS;
        }

    }
}

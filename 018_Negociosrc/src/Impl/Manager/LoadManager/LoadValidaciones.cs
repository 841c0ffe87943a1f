using Common.Loggin;
using Common.src.Utilerias.ExcelUtilerias.ErroresCFDI;
using Negocio.src.Impl.Manager.LoadManager.LoadGenericObject;
using Negocio.src.Impl.GenericObject.Impl.xmlns.cfdi.CFDv4;
using Negocio.src.Impl.GenericObject.Impl.xmlns.cfdi.CFDv33;
using Negocio.src.Impl.GenericObject.Impl.xmlns.nomina12;
using Negocio.src.Impl.GenericObject.Impl.xmlns.cartaporte30;
using Negocio.src.Impl.GenericObject.Impl.xmlns.pagos10;
using Negocio.src.Impl.GenericObject.Impl.xmlns.cartaporte20;
using Negocio.src.Impl.GenericObject.Impl.xmlns.nomina11;
using Negocio.src.Impl.GenericObject.Impl.xmlns.pagos20;
using Negocio.src.Impl.GenericObject.Impl.xmlns.cfdi.CFDv33._SAT.SelloDigital4;
using Negocio.src.Impl.GenericObject.Impl.xmlns.cfdi.CFDv33._SAT.FacturaAgenciaAduanas;
using Negocio.src.Impl.GenericObject.Impl.xmlns.cfdi.CFDv33._SAT.Parcial_Construccion;
using Negocio.src.Impl.GenericObject.Impl.xmlns.cfdi.CFDv33._SAT.Aerolineas;
using Negocio.src.Impl.GenericObject.Impl.xmlns.cfdi.CFDv33._SAT.Impuesto_Locales2;
using Negocio.src.Impl.GenericObject.Impl.xmlns.cfdi.CFDv33._SAT.Leyendas_Fiscales;

namespace Negocio.src.Impl.Manager.LoadManager
{
    /// <summary>
    /// Holds no state or behavior, and its constructor does nothing.
    /// </summary>
    public class LoadValidaciones
    {
        

        public LoadValidaciones() { }
    }
}

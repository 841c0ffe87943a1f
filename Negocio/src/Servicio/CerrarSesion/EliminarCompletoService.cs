/*
 * Wipes the program's stored data. It first counts the stored invoices (local plus SAT) and the
 * registered companies. Only when either count is nonzero does it empty every table through a
 * per-table service and then delete the storage directories named in the configuration. The
 * constructor builds all of these services over the same connection and configuration, so the
 * calls share one database. The boolean it returns reflects only the table wipe, never the
 * directory deletion.
 */
using System;
using System.Linq;
using System.Data;
using Negocio.src.Contratos;
using Negocio.src.Contratos.Listados;
using Negocio.src.Contratos.BlackList;
using Negocio.src.Contratos.Catalogos;
using Negocio.src.Contratos.Pagos;
using Negocio.src.Contratos.Metadata_;
using Negocio.src.Contratos.Certificados;
using Common.src.Model.Configuraciones;
using Negocio.src.Servicio;
using Negocio.src.Servicio.BlackList;
using Negocio.src.Servicio.CatalogoService;
using Negocio.src.Servicio.CFDI.PagoService;
using Negocio.src.Servicio.Metadata_;
using Negocio.src.Servicio.IO;
using Negocio.src.Servicio.Certificados;
using Negocio.src.Contratos.Empresas;
using Negocio.src.Servicio.Empresas_;
using Common.src.Entidades;
using Common.src.Model.Certificados;

namespace Negocio.src.Servicio.CerrarSesion
{
	public class EliminarCompletoService : IEliminarCompletoService
	{
		private IDbConnection _connection;
		private readonly Configuracion _configuracion;
    private ICFDILocalService _serviceLocal;
    private ICFDITodosService _CFDITodosService;
    private CFDISATService _CFDISATService;
    private CFDILocalService _CFDILocalService;
    private IBlackContribuyenteService _blackContribuyenteService;
    private IComprobanteService _comprobanteService;
    private IClienteService _clienteService;
    private IEmpleadoService _empleadoService;
    private IProveedorService _proveedorService;
    private IComprobantePagosService _comprobantePagoService;
    private IMetadataService _metadataService;
    private IEmpresaDalrozoService _empresaDALROZO;
    private IEmpresasService _empresa;
    private IFirmaService _empresaFIEL;
    private IConsultasWSSATService _consultasWSSATService;
    private Negocio.src.Contratos.DrariVex.IAutenticacionService _autenticacionService;
    private Negocio.src.Contratos.DrariVex.ITokensService _tokensService;

    /// <summary>
    /// Every service is created here, so a call to eliminarTodoCompleto needs no setup beyond the
    /// constructor. _configuracion is kept so that vaciarDirectorios can read the storage paths
    /// later.
    /// </summary>
    public EliminarCompletoService(IDbConnection connection, Configuracion configuracion)
		{
			_connection = connection;
			_configuracion = configuracion;
      _CFDITodosService = new CFDITodosService(connection, configuracion);
      _CFDISATService = new CFDISATService(connection, configuracion);
      _CFDILocalService = new CFDILocalService(connection, configuracion);
      _comprobanteService = new Negocio.Servicio.ComprobanteService(connection, configuracion);
      _blackContribuyenteService = new BlackContribuyenteService(connection, configuracion);
      _clienteService = new ClienteService(connection, configuracion);
      _proveedorService = new ProveedorService(connection, configuracion);
      _empleadoService = new EmpleadoService(connection, configuracion);
      _comprobantePagoService = new ComprobantePagosService(connection, configuracion);
      _metadataService = new MetadataService(connection, configuracion);
      _empresaDALROZO = new global::src.Negocio.Servicio.EmpresaDalrozoService(_connection, configuracion);
      _empresaFIEL = new FirmaService(_connection, configuracion);
      _empresa = new EmpresasService(_connection, configuracion);
      _consultasWSSATService = new ConsultasWSSATService(_connection, configuracion);
      _autenticacionService = new Negocio.src.Servicio.DrariVex.AutenticacionService(_connection, configuracion);
      _tokensService = new Negocio.src.Servicio.Auth.TokenService(_connection, configuracion);
    }
    /// <summary>
    /// Metodo que vacia todas las
    /// Tablas y directorios del programa
    /// </summary>
    /// <returns></returns>
    public bool eliminarTodoCompleto()
    {
			bool result = false;
			int NoComprobantesAlmacenados = 0;
			int NoEmpresasAlmacenadas = 0;
			// Anything is wiped when invoices or companies are stored.
			NoComprobantesAlmacenados = getTotalComprobantesAlmacenados();
			NoEmpresasAlmacenadas = getTotalEmpresaRegistradas();
			// The wipe runs when any count is nonzero. With 0 local invoices, 0 SAT invoices and 0
			// companies, no table or directory is touched and false is returned. With 3 SAT
			// invoices and 0 companies, the full wipe runs.
			if (NoComprobantesAlmacenados != 0 || NoEmpresasAlmacenadas != 0)
			{
				result = vaciarDatosTodasTablasBD();
				// Directories are deleted whatever value the table wipe returned, and that result
				// is not folded into the return value.
				vaciarDirectorios();
			}
			return result;
		}
    /// <summary>
    /// Metodo que obtiene el total de comprobantes(CFDI)
    /// almacenados en la base de datos
    /// </summary>
    /// <returns></returns>
    public Int32 getTotalComprobantesAlmacenados()
    {
			// The total adds only the local and SAT counts. Rows held by the other invoice,
			// payment or metadata services do not count toward the condition in
			// eliminarTodoCompleto.
			int cont_comprobantesLocales = _CFDILocalService.count();
			int cont_comprobateSAT = _CFDISATService.count();
			int totalCopmrobantes = cont_comprobantesLocales + cont_comprobateSAT;
			return totalCopmrobantes;
		}
    /// <summary>
    /// Metodo que obtiene el total de empresas registradas 
    /// almacenados en la base de datos
    /// </summary>
    /// <returns></returns>
    public Int32 getTotalEmpresaRegistradas()
    {
			Int32 totalEmpresaRegistradas = 0;
			// _empresa is always assigned in the constructor, so this check normally passes. If it
			// were null, the company total would be 0. The count is taken by loading every company
			// through getAll and counting the result.
			if (_empresa != null)
			{
				totalEmpresaRegistradas = _empresa.getAll().Count();
			}
			return totalEmpresaRegistradas;
		}
    /// <summary>
    /// Metodo que vacia todas las tablas de la base de datos
    /// </summary>
    /// <returns></returns>
    public bool vaciarDatosTodasTablasBD()
    {
			// Each deleteAll call overwrites result, so the value returned is only that of the
			// last call, _autenticacionService.deleteAll. A false from an earlier table is lost,
			// and the remaining tables are still processed after it.
			bool result = false;
			result = _empleadoService.deleteAll(); //Empleado
      result = _clienteService.deleteAll(); //Cliente
      result = _proveedorService.deleteAll(); //Proveedor
      result = _blackContribuyenteService.deleteAll(); //BlackContribuyente
      result = _comprobanteService.deleteAll(); //Comprobante.
      result = _CFDILocalService.deleteAll(); //CFDILocal
      result = _CFDITodosService.deleteAll(); //CFDITodos
      result = _CFDISATService.deleteAll(); //CFDISAT
      result = _metadataService.deleteAll(); //Metadatos
      result = _comprobantePagoService.deleteAll(); //ComprobntesPagos
      result = _empresaDALROZO.deleteAll(); //EmpresaDALROZO
      // The company table is cleared after the companion company table above and before the
      // signature table. Keep this order in mind if any of these tables gain dependencies on one
      // another.
      result = _empresa.deleteAll(); //Empresa
      result = _empresaFIEL.deleteAll(); //Empresa_FIEL
      result = _consultasWSSATService.deleteAll(); //WS_SAT
      // Tokens and authentication data are cleared last, after all business data has been emptied.
      result = _tokensService.deleteAll(); //Negocio_Tokens
      result = _autenticacionService.deleteAll(); //Negocio_Auth
      return result;
		}

		/// <summary>
		/// Metodo que vacia los directorios del programa
		/// </summary>
		/// <returns></returns>
		public void vaciarDirectorios()
		{
			// A new DirectoryInfoService is created on each call. The five paths come from
			// _configuracion.Storage and are deleted one after another in the order shown.
			Negocio.src.Servicio.IO.DirectoryInfoService directoryInfoService = new Negocio.src.Servicio.IO.DirectoryInfoService();
			string PathXMLs = _configuracion.Storage.PathXMLs;
			string PathZIP = _configuracion.Storage.PathZIP;
			string PathZIPWSSAT = _configuracion.Storage.PathZIPWSSAT;
			string PathCertificadoPFX = _configuracion.Storage.PathCertificadoPFX;
			string PathRespaldos = _configuracion.Storage.PathRespaldos;
			directoryInfoService.delete(PathXMLs);
			directoryInfoService.delete(PathZIP);
			directoryInfoService.delete(PathZIPWSSAT);
			// The certificate folder is among the deleted paths, so any stored signature files are
			// removed along with the XML, ZIP and backup folders.
			directoryInfoService.delete(PathCertificadoPFX);
			directoryInfoService.delete(PathRespaldos);
		}
  }
}

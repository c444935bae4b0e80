-- Schema of both SQLite files (saasBritevo.sqlite and Grupo3lupa.sqlite): the tables and columns
-- that the data layer's SQL names. Dates that the code writes as culture text, or compares with
-- the '01/01/1900' sentinel, are TEXT columns, and so are the brand settings, which the setters
-- write as doubles in the current culture ('12,5').
CREATE TABLE Cajas (Id INTEGER PRIMARY KEY AUTOINCREMENT, Nombre TEXT);
CREATE TABLE Usuarios (Id INTEGER PRIMARY KEY AUTOINCREMENT, Nombre TEXT, Usuario TEXT, password TEXT);
CREATE TABLE CajaRegistro (Id INTEGER PRIMARY KEY AUTOINCREMENT, CajaId INTEGER, UsuarioId INTEGER,
  FechaApertura TEXT, FechaCierre TEXT);
CREATE TABLE CajaMovimientos (Id INTEGER PRIMARY KEY AUTOINCREMENT, Borrado INTEGER DEFAULT 0,
  ComprobanteId INTEGER, ComprobanteTipo INTEGER, DocumentoId INTEGER, DocumentoTipo INTEGER,
  FechaRegistro TEXT, Importe REAL, CajaRegistroId INTEGER);
CREATE TABLE MovimientosEntreCajas (Id INTEGER PRIMARY KEY AUTOINCREMENT, FechaBorrado TEXT,
  IngresoUsuarioId INTEGER, IngresaCajaRegistroId INTEGER, EgresoUsuarioId INTEGER,
  EgresoCajaRegistroId INTEGER, FechaRegistro TEXT, Importe REAL, ComprobanteTipo INTEGER DEFAULT 0,
  ComprobanteId INTEGER DEFAULT 0);
CREATE TABLE BancosMovimientos (Id INTEGER PRIMARY KEY AUTOINCREMENT, ImporteConciliado REAL DEFAULT 0);
CREATE TABLE Articulos (Id INTEGER PRIMARY KEY AUTOINCREMENT, Codigo TEXT, Nombre TEXT, CodigoBarra TEXT,
  Dun INTEGER, Activo INTEGER DEFAULT 0, Inactivo INTEGER DEFAULT 0,
  Costo REAL DEFAULT 0, Precio REAL DEFAULT 0, PrecioNeto REAL DEFAULT 0, Utilidad REAL DEFAULT 0,
  Recargo REAL DEFAULT 0, Iva INTEGER DEFAULT 0, PjeIva REAL DEFAULT 0, SePesa INTEGER DEFAULT 0,
  ProveedorId INTEGER DEFAULT 0, RubroId INTEGER DEFAULT 0, LineaId INTEGER DEFAULT 0, MarcaId TEXT,
  Stock INTEGER DEFAULT 0, StockMinimo INTEGER DEFAULT 0, StockPedido INTEGER DEFAULT 0,
  StockEnDuda INTEGER DEFAULT 0, UnidadesBulto INTEGER DEFAULT 0, PuntoPedido INTEGER DEFAULT 0,
  _id INTEGER, CodigoParticular TEXT, CodigoArticulo TEXT, CodigoGrupoAlternativo TEXT,
  Stock_Pico INTEGER DEFAULT 0, Stock_Mdp INTEGER DEFAULT 0);
CREATE TABLE ListasPrecios (Id INTEGER PRIMARY KEY AUTOINCREMENT, Nombre TEXT, Abreviacion TEXT,
  DescuentoVisible INTEGER DEFAULT 0, Activo INTEGER DEFAULT 0, Bonificacion REAL DEFAULT 0);
CREATE TABLE ListasPreciosArticulos (Id INTEGER PRIMARY KEY AUTOINCREMENT, ListaPreciosId INTEGER,
  ArticuloId INTEGER, FactorPrecio REAL DEFAULT 0);
CREATE TABLE Lineas (Id INTEGER PRIMARY KEY AUTOINCREMENT, Nombre TEXT);
CREATE TABLE Marcas (Id INTEGER PRIMARY KEY AUTOINCREMENT, Nombre TEXT, Descuento REAL DEFAULT 0,
  Coef1 REAL DEFAULT 0, Coef2 REAL DEFAULT 0, ListaId TEXT, MarcaId TEXT, Fijo REAL DEFAULT 0,
  CodigoMarca TEXT, Descripcion TEXT);
CREATE TABLE MarcasDescuentos (Id INTEGER PRIMARY KEY AUTOINCREMENT, MarcaId TEXT, Descuento TEXT, Marcas TEXT);
CREATE TABLE MarcasRentabilidad (Id INTEGER PRIMARY KEY AUTOINCREMENT, MarcaId TEXT, Rentabilidad TEXT, Marcas TEXT);
CREATE TABLE MarcasVista (Id INTEGER PRIMARY KEY AUTOINCREMENT, MarcaId TEXT, Ver REAL, Marcas TEXT);
CREATE TABLE RubrosVista (Id INTEGER PRIMARY KEY AUTOINCREMENT, RubroId TEXT, Ver REAL, Rubros TEXT);
CREATE TABLE Ventas (Id INTEGER PRIMARY KEY AUTOINCREMENT, Numero INTEGER, FechaComprobante TEXT,
  FechaRegistro TEXT, EnProceso INTEGER DEFAULT 0, Total REAL DEFAULT 0, UsuarioId INTEGER,
  ClienteId INTEGER, ComprobanteTipo INTEGER DEFAULT 0, ListaPrecioId INTEGER, MontoExento REAL DEFAULT 0);
CREATE TABLE VentasRenglones (Id INTEGER PRIMARY KEY AUTOINCREMENT, VentaId INTEGER, ArticuloId INTEGER,
  Cantidad REAL DEFAULT 0, Precio REAL DEFAULT 0);
CREATE TABLE VentasPedidosRenglones (Id INTEGER PRIMARY KEY AUTOINCREMENT, VentaId INTEGER,
  ArticuloId TEXT, Nombre TEXT, Cantidad REAL DEFAULT 0, Precio REAL DEFAULT 0);
CREATE TABLE StockMovimientosInternos (Id INTEGER PRIMARY KEY AUTOINCREMENT, ArticuloId INTEGER, Fecha TEXT,
  ArticuloEstadoId INTEGER, Cantidad REAL, StockOrigenId INTEGER, StockDestinoId INTEGER, FechaVencimiento TEXT);
CREATE TABLE Clientes (Id INTEGER PRIMARY KEY AUTOINCREMENT, Nombre TEXT, NombreComercial TEXT,
  RazonSocial TEXT, Cuit TEXT, Domicilio TEXT, Telefono TEXT, Celular TEXT, Fax TEXT,
  Email TEXT, ProvinciaId TEXT, LocalidadId TEXT, CodigoPostal TEXT, TipoCliente TEXT, Estado INTEGER DEFAULT 0,
  FechaAlta TEXT, FechaUltimoMovimiento TEXT, Bancos TEXT, Contacto TEXT, NumeroDeTarjeta TEXT,
  DireccionDeEntrega TEXT, DireccionDeCobro TEXT, IngresosBrutos TEXT, TipoDeNegocio INTEGER DEFAULT 0,
  VendedorId INTEGER DEFAULT 0, Cobrador INTEGER DEFAULT 0,
  Sector INTEGER DEFAULT 0, ClienteRestringido INTEGER DEFAULT 0, FormaPago INTEGER DEFAULT 0,
  PlazoDeCancelacion INTEGER DEFAULT 0, Observaciones TEXT,
  CondicionIva INTEGER DEFAULT 0, ListaPrecioId INTEGER DEFAULT 0, CreditoMaximo REAL DEFAULT 0,
  PermiteBonificacion INTEGER DEFAULT 0);
CREATE TABLE Variables (ConsumidorFinalId INTEGER);
CREATE TABLE ComprobantesDocumentos (Id INTEGER PRIMARY KEY, Nombre TEXT, Abreviacion TEXT);
CREATE TABLE ListasPrecio (Id INTEGER PRIMARY KEY AUTOINCREMENT, Nombre TEXT, Abreviacion TEXT,
  AgruparResumen INTEGER DEFAULT 0, CondicionPropiaTablaFicha TEXT);
CREATE TABLE CuentaCorrienteClientes (Id INTEGER PRIMARY KEY AUTOINCREMENT, ClienteId INTEGER,
  FechaRegistro TEXT, FechaVencimiento TEXT, CompDocTipo INTEGER, CompDocId INTEGER,
  Debe REAL DEFAULT 0, Haber REAL DEFAULT 0, Saldo REAL DEFAULT 0, Cuota INTEGER DEFAULT 0,
  Borrado INTEGER DEFAULT 0);
CREATE TABLE Cobros (Id INTEGER PRIMARY KEY AUTOINCREMENT, Numero INTEGER, ClienteId INTEGER,
  UsuarioId INTEGER, FechaComprobante TEXT, FechaRegistro TEXT, Saldo REAL DEFAULT 0, Observaciones TEXT,
  FechaBorrado TEXT DEFAULT '01/01/1900');
CREATE TABLE CobrosCuentaCorriente (Id INTEGER PRIMARY KEY AUTOINCREMENT, CobroId INTEGER,
  CuentaCorrienteId INTEGER, Importe REAL DEFAULT 0, Borrado INTEGER DEFAULT 0);
CREATE TABLE ChequesRecibidos (Id INTEGER PRIMARY KEY AUTOINCREMENT, ComprobanteTipo INTEGER,
  Comprobante INTEGER, Deposito TEXT, Emision TEXT, Concepto TEXT, Importe REAL, Nro TEXT, Entidad TEXT);
CREATE TABLE VentasPedidos (Id INTEGER PRIMARY KEY AUTOINCREMENT, Numero INTEGER, FechaComprobante TEXT,
  FechaRegistro TEXT, EnProceso INTEGER DEFAULT 0, Total REAL DEFAULT 0, UsuarioId INTEGER,
  PagadorId INTEGER, Cae TEXT, ClienteId INTEGER, ListaPrecioId INTEGER, ComprobanteTipo INTEGER DEFAULT 0,
  Formulario INTEGER DEFAULT 0, MontoGravado REAL DEFAULT 0, MontoExento REAL DEFAULT 0,
  MontoIvaInscripto REAL DEFAULT 0);
CREATE TABLE Proveedores (Id INTEGER PRIMARY KEY AUTOINCREMENT, Nombre TEXT, NombreComercial TEXT,
  RazonSocial TEXT, Cuit TEXT, Direccion TEXT, Telefono TEXT, Email TEXT, Observaciones TEXT,
  CondicionIva INTEGER DEFAULT 0);
CREATE TABLE Compras (Id INTEGER PRIMARY KEY AUTOINCREMENT, Numero INTEGER, FechaComprobante TEXT,
  FechaRegistro TEXT, EnProceso INTEGER DEFAULT 0, ProveedorId INTEGER, UsuarioId INTEGER,
  Descripcion TEXT, Gastos INTEGER DEFAULT 0, Importe REAL DEFAULT 0, Total REAL DEFAULT 0,
  ComprobanteTipo INTEGER DEFAULT 0, Formulario INTEGER DEFAULT 0, MontoGravado REAL DEFAULT 0,
  MontoNoGravado REAL DEFAULT 0, MontoExento REAL DEFAULT 0, MontoIvaInscripto REAL DEFAULT 0,
  PercIngBrutos REAL DEFAULT 0);
CREATE TABLE ComprasRenglones (Id INTEGER PRIMARY KEY AUTOINCREMENT, CompraId INTEGER, ArticuloId INTEGER,
  Cantidad REAL DEFAULT 0, Precio REAL DEFAULT 0, Costo REAL DEFAULT 0, Iva INTEGER DEFAULT 0);
CREATE TABLE ArticulosMovimientos (Id INTEGER PRIMARY KEY AUTOINCREMENT, ArticuloId INTEGER,
  OperacionId INTEGER, Cantidad REAL, Fecha TEXT, UsuarioId INTEGER);
CREATE TABLE CuentaCorrienteProveedores (Id INTEGER PRIMARY KEY AUTOINCREMENT, ProveedorId INTEGER,
  FechaRegistro TEXT, FechaVencimiento TEXT, CompDocTipo INTEGER, CompDocId INTEGER,
  Debe REAL DEFAULT 0, Haber REAL DEFAULT 0, Saldo REAL DEFAULT 0, Borrado INTEGER DEFAULT 0);
CREATE TABLE Retenciones (Id INTEGER PRIMARY KEY AUTOINCREMENT, RetencionTipoId INTEGER DEFAULT 0,
  ComprobanteID INTEGER DEFAULT 0, Comprobante INTEGER DEFAULT 0, Fecha TEXT, Localidad TEXT,
  ObraSocialId INTEGER DEFAULT 0, BaseImponible REAL DEFAULT 0, Monto REAL DEFAULT 0);
CREATE TABLE ComprasIva (Id INTEGER PRIMARY KEY AUTOINCREMENT, Fecha TEXT, Cpbte TEXT, Tipo TEXT,
  Num_Cpbte INTEGER, ProveedorId INTEGER, Cuit TEXT, Neto REAL, Iva REAL, Iva_Recar REAL,
  ConcNoGrav REAL, Op_Exen REAL, Percepcion REAL, Cred_Fisca REAL, Total REAL);
CREATE TABLE VentasIva (Id INTEGER PRIMARY KEY AUTOINCREMENT, Fecha TEXT, Tipo TEXT, Num_Cpbte INTEGER,
  ClienteId INTEGER, Cuit TEXT, Neto REAL, Iva REAL, Iva_Recar REAL, ConcNoGrav REAL, Op_Exen REAL,
  Percepcion REAL, Deb_Fiscal REAL, Total REAL);
CREATE TABLE Empresa (id INTEGER PRIMARY KEY, ventaspedidosnumeracion INTEGER DEFAULT 0,
  ventasnumeracion INTEGER DEFAULT 0, comprasnumeracion INTEGER DEFAULT 0, CondicionIva DOUBLE NOT NULL DEFAULT 0,
  Fantasia VARCHAR DEFAULT '', RazonSocial VARCHAR DEFAULT '', Cuit VARCHAR DEFAULT '',
  Direccion VARCHAR DEFAULT '', Email VARCHAR DEFAULT '', Localidad VARCHAR DEFAULT '',
  Provincia VARCHAR DEFAULT '', Telefono VARCHAR DEFAULT '', CodigoPostal VARCHAR DEFAULT '',
  web VARCHAR DEFAULT '', FechaAlta VARCHAR DEFAULT '01/01/1900', INGRESOSBRUTOS VARCHAR DEFAULT '',
  ventasA INTEGER NOT NULL DEFAULT 0, ventasB INTEGER NOT NULL DEFAULT 0, ventasC INTEGER NOT NULL DEFAULT 0,
  ComprasA INTEGER NOT NULL DEFAULT 0, ComprasB INTEGER NOT NULL DEFAULT 0, ComprasC INTEGER NOT NULL DEFAULT 0,
  VentasPedidosA INTEGER NOT NULL DEFAULT 0, VentasPedidosB INTEGER NOT NULL DEFAULT 0,
  VentasPedidosC INTEGER NOT NULL DEFAULT 0, NC_A INTEGER NOT NULL DEFAULT 0, NC_B INTEGER NOT NULL DEFAULT 0,
  NC_C INTEGER NOT NULL DEFAULT 0, Deposito TEXT, TipoMenu INTEGER DEFAULT 0, Dto1 REAL DEFAULT 0,
  Dto2 REAL DEFAULT 0, RentabilidadGral REAL DEFAULT 0, RentabilidadGral2 REAL DEFAULT 0, IVA REAL DEFAULT 0,
  MostrarPDto1 INTEGER DEFAULT 0, MostrarPDto2 INTEGER DEFAULT 0, MostrarDtoxMarca INTEGER DEFAULT 0,
  MostrarRentabilidad2 INTEGER DEFAULT 0, MPPcIva INTEGER DEFAULT 0, MPPsIva INTEGER DEFAULT 0,
  MPcIva INTEGER DEFAULT 0, MSPico INTEGER DEFAULT 0, MSMDP INTEGER DEFAULT 0, MPP INTEGER DEFAULT 0,
  MPMDP INTEGER DEFAULT 0, EnviarPedidoMDP INTEGER DEFAULT 0, EnviarPedidoPico INTEGER DEFAULT 0,
  pass TEXT, npreciodto TEXT, npreciocompraiva TEXT, nprecioventa TEXT, nprecioventaiva TEXT,
  nprecioventaiva2 TEXT, ofertas TEXT, novedades TEXT, comiencecon TEXT);
CREATE TABLE Cliente (Id INTEGER PRIMARY KEY AUTOINCREMENT, RazonSocial TEXT, CodigoParticular TEXT, Cuit TEXT);
CREATE TABLE Personal (Id INTEGER PRIMARY KEY AUTOINCREMENT, Nombre TEXT, NombreComercial TEXT,
  RazonSocial TEXT, Cuit TEXT, Direccion TEXT, Telefono TEXT, Email TEXT, Observaciones TEXT,
  CondicionIva INTEGER DEFAULT 0, Matricula TEXT, DatosBancarios TEXT, EspecialidadId INTEGER DEFAULT 0,
  TipoEmpleadoId INTEGER DEFAULT 0, Activo INTEGER DEFAULT 0);
CREATE TABLE Especialidades (Id INTEGER PRIMARY KEY AUTOINCREMENT, Nombre TEXT);
CREATE TABLE Rubros (Id INTEGER PRIMARY KEY AUTOINCREMENT, Nombre TEXT);
CREATE TABLE TiposIvas (Id INTEGER PRIMARY KEY AUTOINCREMENT, Nombre REAL);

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
  CodigoBarras TEXT, Dun INTEGER, Activo INTEGER DEFAULT 0, Inactivo INTEGER DEFAULT 0,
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
  ArticuloId INTEGER, FactorPrecio REAL DEFAULT 0, FactorPrecioReal REAL DEFAULT 0);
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
  RazonSocial TEXT, Cuit TEXT, Domicilio TEXT, Direccion TEXT, Telefono TEXT, Celular TEXT, Fax TEXT,
  Email TEXT, ProvinciaId TEXT, LocalidadId TEXT, CodigoPostal TEXT, TipoCliente TEXT, Estado INTEGER DEFAULT 0,
  FechaAlta TEXT, FechaUltimoMovimiento TEXT, Bancos TEXT, Contacto TEXT, NumeroDeTarjeta TEXT,
  DireccionDeEntrega TEXT, DireccionDeCobro TEXT, IngresosBrutos TEXT, TipoDeNegocio INTEGER DEFAULT 0,
  Vendedor INTEGER DEFAULT 0, VendedorId INTEGER DEFAULT 0, Cobrador INTEGER DEFAULT 0,
  Sector INTEGER DEFAULT 0, ClienteRestringido INTEGER DEFAULT 0, FormaDePago INTEGER DEFAULT 0,
  FormaPago INTEGER DEFAULT 0, PlazoDeCancelacion INTEGER DEFAULT 0, Observaciones TEXT,
  CondicionIva INTEGER DEFAULT 0, ListaPrecioId INTEGER DEFAULT 0, CreditoMaximo REAL DEFAULT 0,
  PermiteBonificacion INTEGER DEFAULT 0);
CREATE TABLE Pacientes (Id INTEGER PRIMARY KEY AUTOINCREMENT, Nombre TEXT);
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

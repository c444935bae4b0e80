-- Schema of both SQLite files (saasBritevo.sqlite and Grupo3lupa.sqlite): the tables and columns
-- that the data layer's SQL names. Dates that the code writes as culture text, or compares with
-- the '01/01/1900' sentinel, are TEXT columns.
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

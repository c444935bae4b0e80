-- Schema of both SQLite files (saasBritevo.sqlite and Grupo3lupa.sqlite): the tables and columns
-- that the data layer's SQL names.
CREATE TABLE Cajas (Id INTEGER PRIMARY KEY AUTOINCREMENT, Nombre TEXT);

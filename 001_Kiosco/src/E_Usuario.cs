/*
 * Describes a user as a mutable record with pass-through properties. E_Usuarios is a
 * List<E_Usuario> subclass that adds no members, so it accepts duplicates and nulls just as List
 * does. All text fields, including Id, start as null, and the two dates start as
 * DateTime.MinValue.
 */
using System;
using System.Collections.Generic;

namespace Kiosco
{
public class E_Usuarios : List<E_Usuario> {}

public class E_Usuario
{
	string mNombre;
	string mTelefono;
	string mDireccion;
	string mContraseña;
	string mId;
	string mUsuario;
	string mCuit;
	string mTipoUsuario;
	DateTime mFechaCaducidad;
	DateTime mFechaUltimoLogin;
	/// <summary>
	/// This field is public and is also wrapped by Autorizado, so a write through either the field
	/// or the property changes the same value. It starts false.
	/// </summary>
	public bool mAutorizado = false;
	public bool Autorizado { get { return mAutorizado; } set { mAutorizado = value; } }
	public string Nombre {
		get { return mNombre; }
		set { mNombre = value; }
	}
	public string Telefono {
		get { return mTelefono; }
		set { mTelefono = value; }
	}
	public string Direccion {
		get { return mDireccion; }
		set { mDireccion = value; }
	}
	public string Contraseña {
		get { return mContraseña; }
		set { mContraseña = value; }
	}
	public string Id {
		get { return mId; }
		set { mId = value; }
	}
	public string Usuario {
		get { return mUsuario; }
		set { mUsuario = value; }
	}
	public string Cuit {
		get { return mCuit; }
		set { mCuit = value; }
	}
	public string TipoUsuario {
		get { return mTipoUsuario; }
		set { mTipoUsuario = value; }
	}
	public DateTime FechaCaducidad {
		get { return mFechaCaducidad; }
		set { mFechaCaducidad = value; }
	}
	public DateTime FechaUltimoLogin {
		get { return mFechaUltimoLogin; }
		set { mFechaUltimoLogin = value; }
	}
}
}

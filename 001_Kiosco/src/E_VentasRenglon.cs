/*
 * Holds one sale line as a mutable record, with E_VentasRenglones as a List subclass that adds
 * nothing. VentaId is decimal like E_Venta.Id, ArticuloId is a long and Precio is a double. Each
 * property only reads or writes its field, and every field starts at 0.
 */
using System.Collections.Generic;

namespace Kiosco
{
public class E_VentasRenglones : List<E_VentasRenglon> {}

public class E_VentasRenglon
{
	private decimal mId = 0;
	private decimal mVentaId = 0;
	private long mArticuloId = 0;
	private int mCantidad = 0;
	private int mProveedorId = 0;
	private int mRubroId = 0;
	private double mPrecio = 0;
	public decimal Id {
		get { return mId; }
		set { mId = value; }
	}
	public double Precio {
		get { return mPrecio; }
		set { mPrecio = value; }
	}
	public decimal VentaId {
		get { return mVentaId; }
		set { mVentaId = value; }
	}
	public int Cantidad {
		get { return mCantidad; }
		set { mCantidad = value; }
	}
	public long ArticuloId {
		get { return mArticuloId; }
		set { mArticuloId = value; }
	}
	public int RubroId {
		get { return mRubroId; }
		set { mRubroId = value; }
	}
	public int ProveedorId {
		get { return mProveedorId; }
		set { mProveedorId = value; }
	}
}
}

/*
 * Carries one sale's header data as a mutable record, with E_Ventas as a List<E_Venta> subclass
 * that adds nothing to List. Every property directly reads or writes its field. No total is
 * computed from the amounts, no date range is checked and no state change is enforced, so callers
 * fill and read the values themselves. Numeric and bool fields start at 0 or false, strings at
 * null and dates at DateTime.MinValue.
 */
using System;
using System.Collections.Generic;

namespace Kiosco
{
public class E_Ventas : List<E_Venta> {}

public class E_Venta
{
	/// <summary>
	/// Id is decimal, matching the VentaId type used by E_VentasRenglon, so a line can take a
	/// sale's Id without a conversion.
	/// </summary>
	private decimal mId = 0;
	private int mClienteId = 0;
	private DateTime mFechaComprobante;
	private int mFormulario = 0;
	private decimal mNumero = 0;
	private int mComprobanteTipo = 0;
	private decimal mCostoExento = 0;
	private decimal mMontoExento = 0;
	private decimal mMontoGravado = 0;
	private decimal mMontoIvaInscripto = 0;
	private decimal mMontoIvaNoInscripto = 0;
	private decimal mMontoDescuento = 0;
	private int mListaPrecioId = 0;
	private decimal mDescuento = 0;
	/// <summary>
	/// Total is a double while the other amounts are decimal. Moving a value between them needs an
	/// explicit cast in C#, and the two types round differently: 0.1 + 0.2 is 0.30000000000000004
	/// as a double but exactly 0.3 as a decimal.
	/// </summary>
	private double mTotal = 0;
	private DateTime mFechaRegistro;
	private DateTime mFechaAnulado;
	private bool mEnProceso = false;
	private int mUsuarioId = 0;
	private int mFormaPagoId;
	private string mCae;
	private string mObservaciones;
	/// <summary>
	/// Sesiones has no initializer but, being an int, still starts at 0. FechaDesde and FechaHasta
	/// below are declared beside their properties rather than with the other fields, and nothing
	/// checks their order.
	/// </summary>
	private int mSesiones;
	
	public int Sesiones {
		get { return mSesiones; }
		set { mSesiones = value; }
	}
	private DateTime mFechaDesde;
	public DateTime FechaDesde {
		get { return mFechaDesde; }
		set { mFechaDesde = value; }
	}
	private DateTime mFechaHasta;
	public DateTime FechaHasta {
		get { return mFechaHasta; }
		set { mFechaHasta = value; }
	}	
	public string Cae {
		get { return mCae; }
		set { mCae = value; }
	}
	public string Observaciones {
		get { return mObservaciones; }
		set { mObservaciones = value; }
	}
	public decimal Id {
		get { return mId; }
		set { mId = value; }
	}
	public double Total {
		get { return mTotal; }
		set { mTotal = value; }
	}
	public int FormaPagoId {
		get { return mFormaPagoId; }
		set { mFormaPagoId = value; }
	}
	public int ClienteId {
		get { return mClienteId; }
		set { mClienteId = value; }
	}
	public int UsuarioId {
		get { return mUsuarioId; }
		set { mUsuarioId = value; }
	}
    public DateTime FechaComprobante {
        get { return mFechaComprobante; }
        set { mFechaComprobante = value; }
    }
    public int Formulario {
        get { return mFormulario; }
        set { mFormulario = value; }
    }
    public decimal Numero {
        get { return mNumero; }
        set { mNumero = value; }
    }
    public int ComprobanteTipo {
        get { return mComprobanteTipo; }
        set { mComprobanteTipo = value; }
    }
    public decimal CostoExento {
        get { return mCostoExento; }
        set { mCostoExento = value; }
    }
    public decimal MontoExento {
        get { return mMontoExento; }
        set { mMontoExento = value; }
    }
    public decimal MontoGravado {
        get { return mMontoGravado; }
        set { mMontoGravado = value; }
    }
    public decimal MontoIvaInscripto {
        get { return mMontoIvaInscripto; }
        set { mMontoIvaInscripto = value; }
    }
    public decimal MontoIvaNoInscripto {
        get { return mMontoIvaNoInscripto; }
        set { mMontoIvaNoInscripto = value; }
    }
    public decimal MontoDescuento {
        get { return mMontoDescuento; }
        set { mMontoDescuento = value; }
    }
    public int ListaPrecioId {
        get { return mListaPrecioId; }
        set { mListaPrecioId = value; }
    }
    public decimal Descuento {
        get { return mDescuento; }
        set { mDescuento = value; }
    }
    public DateTime FechaRegistro {
        get { return mFechaRegistro; }
        set { mFechaRegistro = value; }
    }
    public DateTime FechaAnulado {
        get { return mFechaAnulado; }
        set { mFechaAnulado = value; }
    }
    public bool EnProceso {
        get { return mEnProceso; }
        set { mEnProceso = value; }
    }

}
}

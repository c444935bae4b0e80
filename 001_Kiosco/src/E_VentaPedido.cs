/*
 * Holds one order's header data as a mutable record, with E_VentasPedidos as a List<E_VentaPedido>
 * subclass that adds no members. It has the same property names as E_Venta except for
 * Observaciones, which it lacks. Here MontoIvaInscripto, MontoIvaNoInscripto and Descuento are
 * double rather than decimal. Properties only read and write their fields, with defaults of 0,
 * false, null and DateTime.MinValue.
 */
using System;
using System.Collections.Generic;

namespace Kiosco
{
public class E_VentasPedidos : List<E_VentaPedido> {}

public class E_VentaPedido
{
	/// <summary>
	/// Id is decimal, like E_Venta.Id and the VentaId of E_VentasPedidoRenglon, so the same value
	/// can pass between them without conversion.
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
	/// <summary>
	/// These two IVA amounts and Descuento are double, so copying them to or from their decimal
	/// counterparts in E_Venta needs an explicit (decimal) or (double) cast. Arithmetic on them
	/// uses binary floating point, so a sum such as 0.1 + 0.2 gives 0.30000000000000004 rather than
	/// 0.3.
	/// </summary>
	private double mMontoIvaInscripto = 0;
	private double mMontoIvaNoInscripto = 0;
	private decimal mMontoDescuento = 0;
	private int mListaPrecioId = 0;
	private double mDescuento = 0;
	private double mTotal = 0;
	private DateTime mFechaRegistro;
	private DateTime mFechaAnulado;
	private bool mEnProceso = false;
	private int mUsuarioId = 0;
	/// <summary>
	/// mFormaPagoId, mSesiones and the two range dates have no initializer: the ints start at 0 and
	/// the dates at DateTime.MinValue. Nothing here checks that FechaDesde precedes FechaHasta.
	/// </summary>
	private int mFormaPagoId;
	private string mCae;
	private int mSesiones;
	private DateTime mFechaDesde;
	private DateTime mFechaHasta;
	public int Sesiones {
		get { return mSesiones; }
		set { mSesiones = value; }
	}
	public DateTime FechaDesde {
		get { return mFechaDesde; }
		set { mFechaDesde = value; }
	}
	public DateTime FechaHasta {
		get { return mFechaHasta; }
		set { mFechaHasta = value; }
	}	
	public string Cae {
		get { return mCae; }
		set { mCae = value; }
	}
	public int FormaPagoId {
		get { return mFormaPagoId; }
		set { mFormaPagoId = value; }
	}
	public decimal Id {
		get { return mId; }
		set { mId = value; }
	}
	public double Total {
		get { return mTotal; }
		set { mTotal = value; }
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
    public double MontoIvaInscripto {
        get { return mMontoIvaInscripto; }
        set { mMontoIvaInscripto = value; }
    }
    public double MontoIvaNoInscripto {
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
    public double Descuento {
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

/*
 * Holds one appointment's data as a plain mutable object: each property reads or writes its
 * backing field directly, with no checks or side effects, so any value a caller assigns is kept as
 * given. Numeric ids start at 0 and Presente at false. The DateTime and string fields have no
 * initializer, so they begin as DateTime.MinValue and null.
 */
using System;

namespace Kiosco
{
public class E_Turno
	{
		private decimal mId = 0;
		private int mPacienteId = 0;
		private int mObraSocialId = 0;
		private DateTime mFechaRegistro;
		private DateTime mFechaAnulado;
		private bool mPresente = false;
		private int mUsuarioId = 0;
		/// <summary>
		/// Times are stored as free strings, and nothing here parses them or checks that HoraDesde
		/// comes before HoraHasta.
		/// </summary>
		private string mHoraDesde;
		private string mHoraHasta;
		private int mProfesionalId = 0;
		private string mTitulo;
		public string Titulo {
			get { return mTitulo; }
			set { mTitulo = value; }
		}
		public int ObraSocialId {
			get { return mObraSocialId; }
			set { mObraSocialId = value; }
		}
		public int PacienteId {
			get { return mPacienteId; }
			set { mPacienteId = value; }
		}
		public DateTime FechaRegistro {
			get { return mFechaRegistro; }
			set { mFechaRegistro = value; }
		}
		public DateTime FechaAnulado {
			get { return mFechaAnulado; }
			set { mFechaAnulado = value; }
		}
		public bool Presente {
			get { return mPresente; }
			set { mPresente = value; }
		}
		public string HoraDesde {
			get { return mHoraDesde; }
			set { mHoraDesde = value; }
		}
		public string HoraHasta {
			get { return mHoraHasta; }
			set { mHoraHasta = value; }
		}
		public decimal Id {
			get { return mId; }
			set { mId = value; }
		}
		public int ProfesionalId {
			get { return mProfesionalId; }
			set { mProfesionalId = value; }
		}
		public int UsuarioId {
			get { return mUsuarioId; }
			set { mUsuarioId = value; }
		}
		
	}
}

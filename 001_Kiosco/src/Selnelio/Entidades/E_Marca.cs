/*
 * Defines a plain data record holding a name, a numeric id, two string ids and four double values,
 * plus a named list type for collections of those records; every value is a private field exposed
 * through a get/set property that stores and returns it unchanged, with no checks.
 */
namespace Selnelio.Entidades {
    using System.Collections.Generic;


    /// <summary>
    /// Adds no members, so it behaves as List&lt;E_Marca&gt; and accepts duplicates and null
    /// entries.
    /// </summary>
    public class E_Marcas : List<E_Marca> {

    }

     /// <summary>
     /// Until set, string properties return null and numeric ones return 0.
     /// </summary>
     public class E_Marca {
        string mNombre;
        long mId;
        /// <summary>
        /// Held separately from the long mId; setting one never changes the other.
        /// </summary>
        string mMarcaId;
        string mListaId;
        double mDescuento;
        double mFijo;
        double mCoef1;
        double mCoef2;

        public string ListaId {
            set { this.mListaId = value; }
            get { return this.mListaId; }
        }

        public string MarcaId {
            set { this.mMarcaId = value; }
            get { return this.mMarcaId; }
        }
        public double Fijo {
            set { this.mFijo = value; }
            get { return this.mFijo; }
        }
        public double Descuento {
            set { this.mDescuento = value; }
            get { return this.mDescuento; }
        }
        public double Coef1 {
            set { this.mCoef1 = value; }
            get { return this.mCoef1; }
        }
        public double Coef2 {
            set { this.mCoef2 = value; }
            get { return this.mCoef2; }
        }
        public string Nombre {
            set { this.mNombre = value; }
            get { return this.mNombre;}
        }
        public long Id {
            set { this.mId = value; }
            get { return this.mId; }
        }
    }
}

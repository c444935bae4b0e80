/*
 * Passes cash-register movement operations straight to a new D_CajaMovimientos per call: listing
 * detail, opening a register, recording a movement and annulling one. RegistrarMovimiento and
 * AnularMovimiento catch any exception and throw it again to the caller.
 */
using System;
using Kiosco.Datos;
using System.Data;

namespace Kiosco.Negocios
{
    public class N_CajaMovimientos
    {
        D_Manager objBD = new D_Manager();

        /// <summary>
        /// CajaCentral is forwarded unchanged with the register id; the data layer decides what it
        /// selects.
        /// </summary>
        public DataTable GetDetalle(int CajaRegistroId, bool CajaCentral)
        {
            Kiosco.Datos.D_CajaMovimientos data = new Kiosco.Datos.D_CajaMovimientos();
            return data.GetDetalle(CajaRegistroId, CajaCentral);
        }

        public void Abrecaja(int CajaId, int Usuarioid)
        {
            Kiosco.Datos.D_CajaMovimientos data = new Kiosco.Datos.D_CajaMovimientos();
            data.AbreCaja(CajaId, Usuarioid);
        }
        /// <summary>
        /// Registra un movimiento en la caja
        /// </summary>
        public void RegistrarMovimiento(double pComprobanteId, int pComprobanteTipo,
                                int pDocumentoTipo, int pDocumentoId,
                                DateTime pFecha, double pImporte,
                                bool pIngreso, int pCajaRegistroId)
        {
            try
            {
                Kiosco.Datos.D_CajaMovimientos data = new Kiosco.Datos.D_CajaMovimientos();
                // Arguments are forwarded in the order received; no validation happens here.
                data.RegistrarMovimiento(pComprobanteId, pComprobanteTipo, 
                                pDocumentoTipo, pDocumentoId, 
                                pFecha, pImporte, pIngreso, pCajaRegistroId);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Anula un movimiento en bd
        /// </summary>
        public void AnularMovimiento(double pComprobanteID, int pComprobanteTipo)
        {
            try
            {
                Kiosco.Datos.D_CajaMovimientos data = new Kiosco.Datos.D_CajaMovimientos();
                // The movement is identified only by comprobante id and type.
                data.AnularMovimiento(pComprobanteID, pComprobanteTipo);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}

/*
 * Declares the COM-visible contract, under a fixed GUID, that KNmParcf implements by forwarding
 * each call to a remote service channel.
 */
using System;
using System.Runtime.InteropServices;

namespace KNmParcfBD
{
    [Guid("AC40B805-8F77-47C7-92A4-2D3876C543D8")]
    [ComVisible(true)]
    public interface IKNmParcf
    {
		/// <summary>
		/// Call this before any other member: KNmParcf builds its service channel here and keeps
		/// both values to reconnect later.
		/// </summary>
		void Set_Appserver(string servidor, string servicio);
		/// <summary>
		/// KNmParcf keeps the input from the last call and sends it again to log back in after
		/// reconnecting.
		/// </summary>
		int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);
		int Generic(object pDataIN, out object pDataOUT);
		DateTime BuscarFechaServidor();
		void ActualizarSalidas(string pStCodProg);
		void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);
		int GenerarRMT(object pDataIN);
		void AsignaEmpresa(object pDataIN);
		int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
    }
}

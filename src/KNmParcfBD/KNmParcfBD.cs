#pragma warning disable 1591

namespace KNmParcfBD {
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.GuidAttribute("DE0190DF-DF46-4598-B849-FBD7E412DDFE")]
    [System.Runtime.InteropServices.ProgIdAttribute("KNmParcfBD.KNmParcf")]
    public partial class KNmParcf : IKNmParcf, Midas.IAppServer, System.IDisposable {
        private string Message="El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData) {
            System.Diagnostics.Stopwatch reloj = System.Diagnostics.Stopwatch.StartNew();
            try {
                object rt;
                rt = com.AS_ApplyUpdates(ProviderName,Delta,MaxErrors,out  ErrorCount,ref OwnerData);
                if (rt == null) {
                    return System.DBNull.Value;
                }
                return rt;
            }
            catch(System.ServiceModel.FaultException e) {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch(System.ServiceModel.CommunicationException) {
                InicializaServer();
                object rt1;
                rt1 = com.AS_ApplyUpdates(ProviderName,Delta,MaxErrors,out  ErrorCount,ref OwnerData);
                if (rt1 == null) {
                    return System.DBNull.Value;
                }
                return rt1;
            }
            catch(System.TimeoutException e) {
                // No reply in the whole wait: the server may have applied the Delta, so it is not sent again (a sooner timeout is a dropped connection, as Mono reports one).
                bool vencido = reloj.Elapsed >= (com as System.ServiceModel.IContextChannel).OperationTimeout;
                InicializaServer();
                if (vencido) {
                    throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);
                }
                object rt2;
                rt2 = com.AS_ApplyUpdates(ProviderName,Delta,MaxErrors,out  ErrorCount,ref OwnerData);
                if (rt2 == null) {
                    return System.DBNull.Value;
                }
                return rt2;
            }
            catch(System.Exception e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }
        }
        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData) {
            if (CommandText == null)
            {
                CommandText = "";
            }
            if (Params is System.DBNull)
            {
                Params = "";
            }
            object[] valores; 
            if (Params is object[])
            {
                valores = (object[])Params;
            }
            else
            {
                valores = new object[1];
                valores[0] = Params;
            }

            try {
                object rt;
                rt = com.AS_GetRecords(ProviderName,Count,out RecsOut,Options,CommandText,ref valores,ref OwnerData);
                Params = "";
                return rt;
            }
            catch(System.ServiceModel.FaultException e) {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch(System.ServiceModel.CommunicationException) {
                InicializaServer();
                object rt1;
                rt1 = com.AS_GetRecords(ProviderName,Count,out RecsOut,Options,CommandText,ref valores,ref OwnerData);
                Params = "";
                return rt1;
            }
            catch (System.TimeoutException)
            {
                InicializaServer();
                object rt2;
                rt2 = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref valores, ref OwnerData);
                Params = "";
                return rt2;
            }
            catch(System.Exception e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }
        }
        public object AS_DataRequest(string ProviderName, object Data) {
            object[] valores;
            if (!(Data is System.DBNull))
            {
                valores = (object[])Data;
            }
            else
            {
                valores = new object[1];
                valores[0] = "";
            }

            try {
                return com.AS_DataRequest(ProviderName,valores);
            }
            catch(System.ServiceModel.FaultException e) {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch(System.ServiceModel.CommunicationException) {
                InicializaServer();
                return com.AS_DataRequest(ProviderName,valores);
            }
            catch(System.TimeoutException e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);
            }
            catch(System.Exception e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }
        }
        public object AS_GetProviderNames() {
            try {
                return com.AS_GetProviderNames();
            }
            catch(System.ServiceModel.FaultException e) {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch(System.ServiceModel.CommunicationException) {
                InicializaServer();
                return com.AS_GetProviderNames();
            }
            catch(System.TimeoutException e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);
            }
            catch(System.Exception e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }
        }
        public object AS_GetParams(string ProviderName, ref object OwnerData) {
            try {
                return com.AS_GetParams(ProviderName,ref OwnerData);
            }
            catch(System.ServiceModel.FaultException e) {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch(System.ServiceModel.CommunicationException) {
                InicializaServer();
                return com.AS_GetParams(ProviderName,ref OwnerData);
            }
            catch(System.TimeoutException e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);
            }
            catch(System.Exception e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }
        }
        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData) {
            try {
                return com.AS_RowRequest(ProviderName,Row,RequestType,ref OwnerData);
            }
            catch(System.ServiceModel.FaultException e) {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch(System.ServiceModel.CommunicationException) {
                InicializaServer();
                return com.AS_RowRequest(ProviderName,Row,RequestType,ref OwnerData);
            }
            catch(System.TimeoutException e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);
            }
            catch(System.Exception e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }
        }
        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData) {
            try {
                com.AS_Execute(ProviderName,CommandText,ref Params,ref OwnerData);
            }
            catch(System.ServiceModel.FaultException e) {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch(System.ServiceModel.CommunicationException e) {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch(System.TimeoutException e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);
            }
            catch(System.Exception e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }
        }
        private KNmParcfBD.ServiceReference.IAppServerWcfService com;
        private object g_data_in;
        private object g_data_out; string g_Txterror;
        public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError) {
            try {
                g_data_in = p_data_in;
                object[] datain = (object[])p_data_in;
                object[] dataout;int _rtn;
                _rtn = com.ProgramLogin(datain,out dataout,out p_txtError);
                p_data_out = dataout; return _rtn;
            }
            catch(System.ServiceModel.FaultException e) {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch(System.ServiceModel.CommunicationException e) {
                p_data_out = 0;
                p_txtError = e.Message;
                return 0;
            }
            catch(System.TimeoutException e) {
                p_data_out = 0;
                p_txtError = e.Message;
                return 0;
            }
            catch(System.Exception e) {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
        }
        public int Generic(object pDataIN, out object pDataOUT) {
            object[] pDataINVar;
            if (pDataIN is System.DBNull)
            {
                pDataINVar = new object[1];
                pDataINVar[0] = "";
            }
            else
            {
                pDataINVar = (object[])pDataIN;
            }
            try {
                object[] dataout;int _rtn;
                _rtn = com.Generic(pDataINVar,out dataout);
                pDataOUT = dataout; return _rtn;
            }
            catch(System.ServiceModel.FaultException e) {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch(System.ServiceModel.CommunicationException e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);
            }
            catch(System.TimeoutException e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);
            }
            catch(System.Exception e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }
        }
        public System.DateTime BuscarFechaServidor() {
            try {
                return com.BuscarFechaServidor();
            }
            catch(System.ServiceModel.FaultException e) {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch(System.ServiceModel.CommunicationException e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName+"  "+Message);
            }
            catch(System.TimeoutException e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName+"  "+Message);
            }
            catch(System.Exception e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName+"  "+e.Message);
            }
        }
        public void ActualizarSalidas(string pStCodProg) {
            try {
                com.ActualizarSalidas(pStCodProg);
            }
            catch(System.ServiceModel.FaultException e) {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch(System.ServiceModel.CommunicationException e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName+"  "+Message);
            }
            catch(System.TimeoutException e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName+"  "+Message);
            }
            catch(System.Exception e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName+"  "+e.Message);
            }
        }
        public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT) {
            try {
                object[] pArrProgramaVar = (object[])pArrPrograma;
                object[] dataout;
                com.BuscarPathProgramaArreglo(pArrProgramaVar,pStParams,pStTipUsua,pStCodUsua,out dataout);
                pDataOUT = dataout;
            }
            catch(System.ServiceModel.FaultException e) {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch(System.ServiceModel.CommunicationException e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName+"  "+Message);
            }
            catch(System.TimeoutException e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName+"  "+Message);
            }
            catch(System.Exception e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName+"  "+e.Message);
            }
        }
        public int GenerarRMT(object pDataIN) {
            try {
                object[] pDataINVar = (object[])pDataIN;
                return com.GenerarRMT(pDataINVar);
            }
            catch(System.ServiceModel.FaultException e) {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch(System.ServiceModel.CommunicationException e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName+"  "+Message);
            }
            catch(System.TimeoutException e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName+"  "+Message);
            }
            catch(System.Exception e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName+"  "+e.Message);
            }
        }
        public void AsignaEmpresa(object pDataIN) {
            try {
                object[] pDataINVar = (object[])pDataIN;
                com.AsignaEmpresa(pDataINVar);
            }
            catch(System.ServiceModel.FaultException e) {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch(System.ServiceModel.CommunicationException e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName+"  "+Message);
            }
            catch(System.TimeoutException e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName+"  "+Message);
            }
            catch(System.Exception e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName+"  "+e.Message);
            }
        }
        public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError) {
            System.Diagnostics.Stopwatch reloj = System.Diagnostics.Stopwatch.StartNew();
            try {
                object[] pDataINVar = (object[])pDataIN;
                object[] dataout;
                int _rtn;
                _rtn = com.EjecutarSQL(pDataINVar,out dataout,out pStError);
                pDataOUT = dataout;
                return _rtn;
            }
            catch(System.ServiceModel.FaultException e) {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch(System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                object[] pDataINVar = (object[])pDataIN;
                object[] dataout;
                int _rtn;
                _rtn = com.EjecutarSQL(pDataINVar,out dataout,out pStError);
                pDataOUT = dataout;
                return _rtn;
            }
            catch (System.TimeoutException e)
            {
                // No reply in the whole wait: the server may have executed the statement, so it is not sent again (a sooner timeout is a dropped connection, as Mono reports one).
                bool vencido = reloj.Elapsed >= (com as System.ServiceModel.IContextChannel).OperationTimeout;
                InicializaServer();
                if (vencido)
                {
                    throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
                }
                object[] pDataINVar = (object[])pDataIN;
                object[] dataout;
                int _rtn;
                _rtn = com.EjecutarSQL(pDataINVar, out dataout, out pStError);
                pDataOUT = dataout;
                return _rtn;
            }
            catch (System.Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + e.Message);
            }
        }
        private string g_servidor;
        private string g_servicio;
        private void InicializaServer() {
            Set_Appserver(g_servidor,g_servicio);
            if (ProgramLogin(g_data_in,out g_data_out,out g_Txterror) == 1)
            {
                throw new System.Runtime.InteropServices.COMException(g_Txterror);
            }
        }
        public KNmParcf() {
        }
        public void Set_Appserver(string servidor, string servicio) {
            g_servidor = servidor;
            g_servicio = servicio;
            com = new KactusDiscovery.ServiceWrapper<KNmParcfBD.ServiceReference.IAppServerWcfService>(servidor,servicio).Channel;
        }
        private void OnChannelFaulted(object sender, System.EventArgs e) {
        }
        public void Dispose() {
            if ((com != null)) {
                if ((com as System.ServiceModel.IClientChannel).State == System.ServiceModel.CommunicationState.Faulted) {
                    (com as System.ServiceModel.IClientChannel).Abort();
                }
                else {
                    (com as System.ServiceModel.IClientChannel).Close();
                }
            }
        }
    }
    namespace ServiceReference {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        [System.ServiceModel.ServiceContractAttribute(Namespace="http://kactus", ConfigurationName="ServiceReference.IKNmParcfWCF", SessionMode=System.ServiceModel.SessionMode.Required)]
        public interface IAppServerWcfService {
            
            [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmParcfWCF/AS_ApplyUpdates", ReplyAction="http://kactus/IKNmParcfWCF/AS_ApplyUpdatesResponse")]
            [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
            object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData);
            
            [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmParcfWCF/AS_GetRecords", ReplyAction="http://kactus/IKNmParcfWCF/AS_GetRecordsResponse")]
            [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
            object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData);
            
            [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmParcfWCF/AS_DataRequest", ReplyAction="http://kactus/IKNmParcfWCF/AS_DataRequestResponse")]
            [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
            object AS_DataRequest(string ProviderName, object[] Data);
            
            [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmParcfWCF/AS_GetProviderNames", ReplyAction="http://kactus/IKNmParcfWCF/AS_GetProviderNamesResponse")]
            object AS_GetProviderNames();
            
            [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmParcfWCF/AS_GetParams", ReplyAction="http://kactus/IKNmParcfWCF/AS_GetParamsResponse")]
            [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
            object AS_GetParams(string ProviderName, ref object OwnerData);
            
            [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmParcfWCF/AS_RowRequest", ReplyAction="http://kactus/IKNmParcfWCF/AS_RowRequestResponse")]
            [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
            object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData);
            
            [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmParcfWCF/AS_Execute", ReplyAction="http://kactus/IKNmParcfWCF/AS_ExecuteResponse")]
            [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
            void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData);
            
            [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmParcfWCF/ProgramLogin", ReplyAction="http://kactus/IKNmParcfWCF/ProgramLoginResponse")]
            [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
            int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError);
            
            [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmParcfWCF/Generic", ReplyAction="http://kactus/IKNmParcfWCF/GenericResponse")]
            [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
            int Generic(object[] pDataIN, out object[] pDataOUT);
            
            [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmParcfWCF/BuscarFechaServidor", ReplyAction="http://kactus/IKNmParcfWCF/BuscarFechaServidorResponse")]
            System.DateTime BuscarFechaServidor();
            
            [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmParcfWCF/ActualizarSalidas", ReplyAction="http://kactus/IKNmParcfWCF/ActualizarSalidasResponse")]
            void ActualizarSalidas(string pStCodProg);

            [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKNmParcfWCF/BuscarPathProgramaArreglo",
               ReplyAction = "http://kactus/IKNmParcfWCF/BuscarPathProgramaArregloResponse")]
            [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
            void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT);

            [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKNmParcfWCF/GenerarRMT", ReplyAction = "http://kactus/IKNmParcfWCF/GenerarRMTResponse")]
            [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
            int GenerarRMT(object[] pDataIN);

            [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKNmParcfWCF/AsignaEmpresa", ReplyAction = "http://kactus/IKNmParcfWCF/AsignaEmpresaResponse")]
            [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
            void AsignaEmpresa(object[] pDataIN);

            [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKNmParcfWCF/EjecutarSQL", ReplyAction = "http://kactus/IKNmParcfWCF/EjecutarSQLResponse")]
            [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
            int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError);
        }
    }
}
#pragma warning restore 1591

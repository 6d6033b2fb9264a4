namespace KactusDiscovery {
    public class ServiceWrapper<T> {
        public T Channel;
        public ServiceWrapper(string servidor, string servicio) {
            System.ServiceModel.NetTcpBinding binding = new System.ServiceModel.NetTcpBinding(System.ServiceModel.SecurityMode.None);
            System.ServiceModel.EndpointAddress address = new System.ServiceModel.EndpointAddress("net.tcp://" + servidor + "/" + servicio);
            Channel = new System.ServiceModel.ChannelFactory<T>(binding, address).CreateChannel();
        }
    }
}

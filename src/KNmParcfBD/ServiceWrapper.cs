namespace KactusDiscovery {
    public class ServiceWrapper<T> {
        public T Channel;
        public ServiceWrapper(string valueA, string valueB) {
            System.ServiceModel.NetTcpBinding binding = new System.ServiceModel.NetTcpBinding(System.ServiceModel.SecurityMode.None);
            System.ServiceModel.EndpointAddress address = new System.ServiceModel.EndpointAddress("net.tcp://" + valueA + "/" + valueB);
            Channel = new System.ServiceModel.ChannelFactory<T>(binding, address).CreateChannel();
        }
    }
}

namespace CydeTec.Core.Logging.LoggingWebservice
{
    /// <summary>
    /// WCF client of the logging service. The parameterless constructor takes its endpoint from the
    /// host's configuration (system.serviceModel/client, contract "LoggingWebservice.LoggingService").
    /// </summary>
    public partial class LoggingServiceClient : System.ServiceModel.ClientBase<LoggingService>, LoggingService {
        
        public LoggingServiceClient() {
        }
        
        public LoggingServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public LoggingServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public void LogMessage(string message) {
            base.Channel.LogMessage(message);
        }
        
        public void Log(LoggingServiceData data) {
            base.Channel.Log(data);
        }
    }
}

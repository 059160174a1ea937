namespace CydeTec.Core.Logging.LoggingWebservice
{
    /// <summary>
    /// Service used for logging messages and performance to database
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://logging.example/services", ConfigurationName="LoggingWebservice.LoggingService")]
    public interface LoggingService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://logging.example/services/LoggingService/LogMessage", ReplyAction="http://logging.example/services/LoggingService/LogMessageResponse")]
        void LogMessage(string message);

        [System.ServiceModel.OperationContractAttribute(Action="http://logging.example/services/LoggingService/Log", ReplyAction="http://logging.example/services/LoggingService/LogResponse")]
        void Log(LoggingServiceData data);
    }
}

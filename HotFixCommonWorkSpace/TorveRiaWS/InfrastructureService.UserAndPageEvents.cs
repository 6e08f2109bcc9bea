namespace HotFixCommonWorkSpace.TorveRiaWS {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class InfrastructureService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public event ReadRegistryValueCompletedEventHandler ReadRegistryValueCompleted;
        
        /// <remarks/>
        public event UpdateUserPersonalizationCompletedEventHandler UpdateUserPersonalizationCompleted;
        
        /// <remarks/>
        public event UpdateUserPersonalization1CompletedEventHandler UpdateUserPersonalization1Completed;

        /// <remarks/>
        public event UpdateUserPersonalizationForControlCompletedEventHandler UpdateUserPersonalizationForControlCompleted;
        
        /// <remarks/>
        public event GetUserPersonalizationCompletedEventHandler GetUserPersonalizationCompleted;
        
        /// <remarks/>
        public event GetUserPersonalization1CompletedEventHandler GetUserPersonalization1Completed;
        
        /// <remarks/>
        public event GetUserPersonalizationForControlCompletedEventHandler GetUserPersonalizationForControlCompleted;

        /// <remarks/>
        public event AddAuthorizationEntriesCompletedEventHandler AddAuthorizationEntriesCompleted;
        
        /// <remarks/>
        public event DeleteAuthorizationEntriesCompletedEventHandler DeleteAuthorizationEntriesCompleted;
        
        /// <remarks/>
        public event UpdateAuthorizationEntriesCompletedEventHandler UpdateAuthorizationEntriesCompleted;
        
        /// <remarks/>
        public event ReadAllAuthorizationEntriesCompletedEventHandler ReadAllAuthorizationEntriesCompleted;

        /// <remarks/>
        public event CreateSolutionPageCompletedEventHandler CreateSolutionPageCompleted;
        
        /// <remarks/>
        public event DeleteSolutionPagesCompletedEventHandler DeleteSolutionPagesCompleted;
        
        /// <remarks/>
        public event GetSolutionPageCompletedEventHandler GetSolutionPageCompleted;
        
        /// <remarks/>
        public event SaveVersionCompletedEventHandler SaveVersionCompleted;
        
        /// <remarks/>
        public event DeleteVersionCompletedEventHandler DeleteVersionCompleted;
        
        /// <remarks/>
        public event GetVersionDetailsCompletedEventHandler GetVersionDetailsCompleted;

        /// <remarks/>
        public event CreateSandboxCompletedEventHandler CreateSandboxCompleted;
        
        /// <remarks/>
        public event UpdateSandboxCompletedEventHandler UpdateSandboxCompleted;
        
        /// <remarks/>
        public event AbortSandboxCompletedEventHandler AbortSandboxCompleted;

        /// <remarks/>
        public event SetObjectIDSeriesCompletedEventHandler SetObjectIDSeriesCompleted;
        
        /// <remarks/>
        public event GetNextIDInSeriesCompletedEventHandler GetNextIDInSeriesCompleted;
        
        /// <remarks/>
        public event GetNextIDInSeriesByIDCompletedEventHandler GetNextIDInSeriesByIDCompleted;
        
        /// <remarks/>
        public event DeleteObjectIDSeriesCompletedEventHandler DeleteObjectIDSeriesCompleted;
        
        /// <remarks/>
        public event RegisterUserAndStampNotificationCompletedEventHandler RegisterUserAndStampNotificationCompleted;
        
        /// <remarks/>
        public event IsDataTransferConfigurationExistCompletedEventHandler IsDataTransferConfigurationExistCompleted;
    }
}
#pragma warning restore 1591

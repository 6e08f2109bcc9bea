namespace HotFixCommonWorkSpace.TorveRiaWS {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    public partial class InfrastructureService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <remarks/>
        public event CreateDataTransferConfigurationCompletedEventHandler CreateDataTransferConfigurationCompleted;

        /// <remarks/>
        public event UpdateDataTransferConfigurationCompletedEventHandler UpdateDataTransferConfigurationCompleted;

        /// <remarks/>
        public event DeleteDataTransferConfigurationsCompletedEventHandler DeleteDataTransferConfigurationsCompleted;

        /// <remarks/>
        public event CreateEntityInstanceCompletedEventHandler CreateEntityInstanceCompleted;

        /// <remarks/>
        public event CreateUpdateEntityInstancesCompletedEventHandler CreateUpdateEntityInstancesCompleted;

        /// <remarks/>
        public event BatchUpdateEntityFacetInstancesCompletedEventHandler BatchUpdateEntityFacetInstancesCompleted;

        /// <remarks/>
        public event UpdateEntityInstanceCompletedEventHandler UpdateEntityInstanceCompleted;

        /// <remarks/>
        public event DeleteEntityInstanceCompletedEventHandler DeleteEntityInstanceCompleted;

        /// <remarks/>
        public event CreateImportJobCompletedEventHandler CreateImportJobCompleted;

        /// <remarks/>
        public event UpdateImportJobCompletedEventHandler UpdateImportJobCompleted;

        /// <remarks/>
        public event ExecuteDBScriptsCompletedEventHandler ExecuteDBScriptsCompleted;

        /// <remarks/>
        public event CreateDatabaseCompletedEventHandler CreateDatabaseCompleted;

        /// <remarks/>
        public event UpdateDefaultLanguageForUserCompletedEventHandler UpdateDefaultLanguageForUserCompleted;

        /// <remarks/>
        public event IsDatabaseExistsCompletedEventHandler IsDatabaseExistsCompleted;

        /// <remarks/>
        public event IsTablesExistsCompletedEventHandler IsTablesExistsCompleted;

        /// <remarks/>
        public event GetWebServiceSharedDrivePathCompletedEventHandler GetWebServiceSharedDrivePathCompleted;

        /// <remarks/>
        public event IsServiceRunningCompletedEventHandler IsServiceRunningCompleted;

        /// <remarks/>
        public event StampEventCompletedEventHandler StampEventCompleted;

        /// <remarks/>
        public event StampApplicationTypeEventCompletedEventHandler StampApplicationTypeEventCompleted;

        /// <remarks/>
        public event UpdateEventCompletedEventHandler UpdateEventCompleted;

        /// <remarks/>
        public event GenerateImportExcelTemplateForFacetSeriesCompletedEventHandler GenerateImportExcelTemplateForFacetSeriesCompleted;

        /// <remarks/>
        public event ImportExcelForFacetSeriesCompletedEventHandler ImportExcelForFacetSeriesCompleted;

        /// <remarks/>
        public event GenerateExcelForFacetSeriesCompletedEventHandler GenerateExcelForFacetSeriesCompleted;

        /// <remarks/>
        public event GetStatusLogForFacetSeriesExcelGenerationCompletedEventHandler GetStatusLogForFacetSeriesExcelGenerationCompleted;

        /// <remarks/>
        public event SetStatusLogForFacetSeriesExcelGenerationCompletedEventHandler SetStatusLogForFacetSeriesExcelGenerationCompleted;
    }
}

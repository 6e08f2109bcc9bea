/*
 * Declares the types that report the completion of the infrastructure web service's asynchronous
 * calls, plus an empty SOAP header type that carries no fields of its own. Connect,
 * IsSessionValid, SignOut and InvalidateOMCache each have a handler delegate and an event-args
 * class that keeps the raw results array and exposes its first slot as a string Result. Every
 * other operation's delegate takes plain AsyncCompletedEventArgs, so its completion reports only
 * Error, Cancelled and UserState. Each args class is built from a results array, an error, a
 * cancel flag and a user state, and a handler has to check Error and Cancelled before it reads
 * Result, because a failed or cancelled call makes Result throw.
 */
namespace HotFixCommonWorkSpace.TorveRiaWS {
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://tempuri.org/", IsNullable=false)]
    public partial class ALServiceHeader : System.Web.Services.Protocols.SoapHeader {
    }
    
    /// <remarks/>
    public delegate void ConnectCompletedEventHandler(object sender, ConnectCompletedEventArgs e);
    
    /// <remarks/>
    public partial class ConnectCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Holds the Connect operation's return values as they were handed to the constructor; only
        /// slot 0 is ever read, so an empty array makes Result throw instead of returning a value.
        /// </summary>
        private object[] results;
        
        /// <summary>
        /// Internal, so only code inside this assembly can create a Connect completion; exception,
        /// cancelled and userState go to AsyncCompletedEventArgs, which exposes them as Error,
        /// Cancelled and UserState.
        /// </summary>
        internal ConnectCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            // Stores the array reference itself, so the contents are not copied here and any later
            // change to that array shows through Result.
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            // Gives the first return value as a string; the value is not cached, so every read
            // repeats the check and the lookup below.
            get {
                // Runs before the array is touched: if Error is set it throws a
                // TargetInvocationException wrapping that error, and if the call was cancelled it
                // throws an InvalidOperationException, so Result is only reachable after a
                // successful call.
                this.RaiseExceptionIfNecessary();
                // A plain cast of slot 0: a null element gives null, a non-string element throws
                // InvalidCastException, and an empty array throws IndexOutOfRangeException; for
                // example, an array holding one string s gives back s.
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    public delegate void IsSessionValidCompletedEventHandler(object sender, IsSessionValidCompletedEventArgs e);
    
    /// <remarks/>
    public partial class IsSessionValidCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Raw return values of an IsSessionValid completion; element 0 is the only one exposed.
        /// </summary>
        private object[] results;
        
        /// <summary>
        /// Same contract as the Connect args: the error and cancel flag passed here decide whether
        /// a later read of Result throws or returns.
        /// </summary>
        internal IsSessionValidCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            // Kept as given; a null results array is accepted here and only fails, with a
            // NullReferenceException, when Result is read after a successful call.
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            // Exposes the reply as a string, with no parsing or conversion to another type.
            get {
                // With Error null and Cancelled false this returns without effect; otherwise the
                // read stops here and slot 0 is never reached, so a bad array cannot hide the
                // original error.
                this.RaiseExceptionIfNecessary();
                // Reads slot 0 again on every access, so repeated reads of Result see the array's
                // current content.
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    public delegate void SignOutCompletedEventHandler(object sender, SignOutCompletedEventArgs e);
    
    /// <remarks/>
    public partial class SignOutCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Return values of a SignOut completion, indexed in the same way as in the other args
        /// classes.
        /// </summary>
        private object[] results;
        
        /// <summary>
        /// userState is the object the caller attached to the asynchronous call; it comes back
        /// unchanged as UserState, which lets one handler tell several pending SignOut calls apart.
        /// </summary>
        internal SignOutCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            // The only field this class adds to its base; everything else about the completion
            // lives in AsyncCompletedEventArgs.
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            // Typed string because the reply is kept as object in the array and cast on the way
            // out.
            get {
                // Cancellation is checked only after the error check inside the base method, so a
                // call that both failed and was cancelled surfaces its error.
                this.RaiseExceptionIfNecessary();
                // Throws InvalidCastException if slot 0 holds anything other than a string or
                // null.
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    public delegate void InvalidateOMCacheCompletedEventHandler(object sender, InvalidateOMCacheCompletedEventArgs e);
    
    /// <remarks/>
    public partial class InvalidateOMCacheCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Return values of an InvalidateOMCache completion; slot 0 carries the string reply.
        /// </summary>
        private object[] results;
        
        /// <summary>
        /// Internal like the other completion args, so handlers receive instances of this class but
        /// cannot build them.
        /// </summary>
        internal InvalidateOMCacheCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            // No validation of the array happens at construction; any problem with its shape shows
            // up only when Result is read.
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            // Reading this property is the only way to reach the reply; the underlying array stays
            // private.
            get {
                // Guards the read so that a handler which ignores Error gets an exception instead
                // of a missing value.
                this.RaiseExceptionIfNecessary();
                // Slot 0 cast to string, under the same rules as the other Result getters: null
                // stays null, and a wrong type or an empty array throws.
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    public delegate void AbortSandboxCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void AddAuthorizationEntriesCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void BatchUpdateEntityFacetInstancesCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void BatchUpdateEntityFacetInstancesInJobCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void ChangePasswordCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void CopyEntityInstanceCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void CreateDataTransferConfigurationCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void CreateDatabaseCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void CreateEntityInstanceCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void CreateEntityInstanceAndExecuteSPCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void CreateImportJobCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void CreateSandboxCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void CreateSolutionPageCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void CreateUpdateEntityInstancesCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void DeleteAuthorizationEntriesCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void DeleteDataTransferConfigurationsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void DeleteEntityInstanceCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void DeleteEntityInstanceAndExecuteSPCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void DeleteEntityInstancesCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void DeleteFacetInstancesCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void DeleteObjectIDSeriesCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void DeleteSolutionPagesCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void DeleteVersionCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void ExecuteDBScriptsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void GenerateExcelForFacetSeriesCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void GenerateImportExcelTemplateForEntityCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void GenerateImportExcelTemplateForFacetSeriesCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void GetAllProtectedFoldersCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void GetAllTenantsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void GetFormattedUserNameCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void GetNextIDInSeriesCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void GetNextIDInSeriesByIDCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void GetPasswordPoliciesCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void GetProductLicenseInfoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void GetRegisteryKeyCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void GetSolutionPageCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void GetStatusLogForFacetSeriesExcelGenerationCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void GetTenantSettingCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void GetTenantSettingNodeCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void GetTenantXmlCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void GetUserPasswordCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void GetUserPersonalizationCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void GetUserPersonalization1CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void GetUserPersonalizationForControlCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void GetVersionDetailsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void GetWebServiceSharedDrivePathCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void ImpersonateUserCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void ImportExcelForFacetSeriesCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void IsDataTransferConfigurationExistCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void IsDatabaseExistsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void IsServiceRunningCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void IsTablesExistsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void ProcessChangeXMLForRelationshipCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void RaiseLicenseRelatedAlertsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void ReadAllAuthorizationEntriesCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void ReadRegistryValueCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void RegisterUserCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void RegisterUserAndStampNotificationCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void SaveVersionCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void SetObjectIDSeriesCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void SetStatusLogForFacetSeriesExcelGenerationCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void StampApplicationTypeEventCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void StampEventCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void StampEvent1CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void SynchronizeFileOnWebServiceMachineCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void SynchronizeTenantCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void SynchronizeTenantBusinessEventsServerCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void SystemConnectCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void UpdateAuthorizationEntriesCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void UpdateDataTransferConfigurationCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void UpdateDefaultLanguageForUserCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void UpdateEntityInstanceCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void UpdateEntityInstanceAndExecuteSPCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void UpdateEventCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void UpdateImportJobCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void UpdateSandboxCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void UpdateUserPersonalizationCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void UpdateUserPersonalization1CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void UpdateUserPersonalization2CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void UpdateUserPersonalizationForControlCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void UpdateWCFConfigurationCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
}

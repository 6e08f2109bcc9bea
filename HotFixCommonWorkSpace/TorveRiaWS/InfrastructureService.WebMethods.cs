/*
 * A SOAP client proxy class: each web method is called either synchronously through Invoke or
 * asynchronously through InvokeAsync, and both use the operation name and an argument array in
 * parameter order. For synchronous calls, the response array holds the method's return string at
 * index 0, followed by every ref parameter's new value in declaration order, and the method copies
 * these back to the caller. For async calls, a completion callback is created once per operation
 * and kept in a field. That callback raises the public Completed event with the raw results, so
 * handlers must be attached before the call finishes. Warning 1591 is turned off for the file
 * because most public members carry only empty remarks tags.
 */
#pragma warning disable 1591

namespace HotFixCommonWorkSpace.TorveRiaWS {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    public partial class InfrastructureService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Each of these private delegate fields backs one public Completed event below. A field
        /// stays null until the first handler is added, and goes back to null once the last handler
        /// is removed.
        /// </summary>
        private DeleteEntityInstancesCompletedEventHandler deleteEntityInstancesCompletedHandlers;
        
        private GenerateImportExcelTemplateForEntityCompletedEventHandler generateImportExcelTemplateForEntityCompletedHandlers;
        
        private CopyEntityInstanceCompletedEventHandler copyEntityInstanceCompletedHandlers;
        
        private DeleteFacetInstancesCompletedEventHandler deleteFacetInstancesCompletedHandlers;
        
        private StampEvent1CompletedEventHandler stampEvent1CompletedHandlers;
        
        private GetTenantSettingNodeCompletedEventHandler getTenantSettingNodeCompletedHandlers;
        
        private SynchronizeFileOnWebServiceMachineCompletedEventHandler synchronizeFileOnWebServiceMachineCompletedHandlers;
        
        private UpdateWCFConfigurationCompletedEventHandler updateWCFConfigurationCompletedHandlers;
        
        private GetAllProtectedFoldersCompletedEventHandler getAllProtectedFoldersCompletedHandlers;
        
        private CreateEntityInstanceAndExecuteSPCompletedEventHandler createEntityInstanceAndExecuteSPCompletedHandlers;
        
        private UpdateEntityInstanceAndExecuteSPCompletedEventHandler updateEntityInstanceAndExecuteSPCompletedHandlers;
        
        private DeleteEntityInstanceAndExecuteSPCompletedEventHandler deleteEntityInstanceAndExecuteSPCompletedHandlers;
        
        private GetProductLicenseInfoCompletedEventHandler getProductLicenseInfoCompletedHandlers;
        
        private RaiseLicenseRelatedAlertsCompletedEventHandler raiseLicenseRelatedAlertsCompletedHandlers;
        
        private BatchUpdateEntityFacetInstancesInJobCompletedEventHandler batchUpdateEntityFacetInstancesInJobCompletedHandlers;
        
        private ProcessChangeXMLForRelationshipCompletedEventHandler processChangeXMLForRelationshipCompletedHandlers;
        
        private GetFormattedUserNameCompletedEventHandler getFormattedUserNameCompletedHandlers;
        
        private UpdateUserPersonalization2CompletedEventHandler updateUserPersonalization2CompletedHandlers;
        
        /// <summary>
        /// This is the last backing field of the set; it stores the combined handler list for
        /// GetRegisteryKeyCompleted, like the fields above it.
        /// </summary>
        private GetRegisteryKeyCompletedEventHandler getRegisteryKeyCompletedHandlers;
        
        /// <remarks/>
        public event DeleteEntityInstancesCompletedEventHandler DeleteEntityInstancesCompleted {
            // Adding a handler combines it onto the backing field with plain delegate addition. If
            // the same handler is added twice, it runs twice, and a single remove takes off only
            // one copy.
            add { this.deleteEntityInstancesCompletedHandlers += value; }
            // Removing a handler that was never added leaves the field unchanged, without an
            // error.
            remove { this.deleteEntityInstancesCompletedHandlers -= value; }
        }
        
        /// <remarks/>
        public event GenerateImportExcelTemplateForEntityCompletedEventHandler GenerateImportExcelTemplateForEntityCompleted {
            add { this.generateImportExcelTemplateForEntityCompletedHandlers += value; }
            remove { this.generateImportExcelTemplateForEntityCompletedHandlers -= value; }
        }
        
        /// <remarks/>
        public event CopyEntityInstanceCompletedEventHandler CopyEntityInstanceCompleted {
            add { this.copyEntityInstanceCompletedHandlers += value; }
            remove { this.copyEntityInstanceCompletedHandlers -= value; }
        }
        
        /// <remarks/>
        public event DeleteFacetInstancesCompletedEventHandler DeleteFacetInstancesCompleted {
            add { this.deleteFacetInstancesCompletedHandlers += value; }
            remove { this.deleteFacetInstancesCompletedHandlers -= value; }
        }
        
        /// <remarks/>
        public event StampEvent1CompletedEventHandler StampEvent1Completed {
            add { this.stampEvent1CompletedHandlers += value; }
            remove { this.stampEvent1CompletedHandlers -= value; }
        }
        
        /// <remarks/>
        public event GetTenantSettingNodeCompletedEventHandler GetTenantSettingNodeCompleted {
            add { this.getTenantSettingNodeCompletedHandlers += value; }
            remove { this.getTenantSettingNodeCompletedHandlers -= value; }
        }
        
        /// <remarks/>
        public event SynchronizeFileOnWebServiceMachineCompletedEventHandler SynchronizeFileOnWebServiceMachineCompleted {
            add { this.synchronizeFileOnWebServiceMachineCompletedHandlers += value; }
            remove { this.synchronizeFileOnWebServiceMachineCompletedHandlers -= value; }
        }
        
        /// <remarks/>
        public event UpdateWCFConfigurationCompletedEventHandler UpdateWCFConfigurationCompleted {
            add { this.updateWCFConfigurationCompletedHandlers += value; }
            remove { this.updateWCFConfigurationCompletedHandlers -= value; }
        }
        
        /// <remarks/>
        public event GetAllProtectedFoldersCompletedEventHandler GetAllProtectedFoldersCompleted {
            add { this.getAllProtectedFoldersCompletedHandlers += value; }
            remove { this.getAllProtectedFoldersCompletedHandlers -= value; }
        }
        
        /// <remarks/>
        public event CreateEntityInstanceAndExecuteSPCompletedEventHandler CreateEntityInstanceAndExecuteSPCompleted {
            add { this.createEntityInstanceAndExecuteSPCompletedHandlers += value; }
            remove { this.createEntityInstanceAndExecuteSPCompletedHandlers -= value; }
        }
        
        /// <remarks/>
        public event UpdateEntityInstanceAndExecuteSPCompletedEventHandler UpdateEntityInstanceAndExecuteSPCompleted {
            add { this.updateEntityInstanceAndExecuteSPCompletedHandlers += value; }
            remove { this.updateEntityInstanceAndExecuteSPCompletedHandlers -= value; }
        }
        
        /// <remarks/>
        public event DeleteEntityInstanceAndExecuteSPCompletedEventHandler DeleteEntityInstanceAndExecuteSPCompleted {
            add { this.deleteEntityInstanceAndExecuteSPCompletedHandlers += value; }
            remove { this.deleteEntityInstanceAndExecuteSPCompletedHandlers -= value; }
        }
        
        /// <remarks/>
        public event GetProductLicenseInfoCompletedEventHandler GetProductLicenseInfoCompleted {
            add { this.getProductLicenseInfoCompletedHandlers += value; }
            remove { this.getProductLicenseInfoCompletedHandlers -= value; }
        }
        
        /// <remarks/>
        public event RaiseLicenseRelatedAlertsCompletedEventHandler RaiseLicenseRelatedAlertsCompleted {
            add { this.raiseLicenseRelatedAlertsCompletedHandlers += value; }
            remove { this.raiseLicenseRelatedAlertsCompletedHandlers -= value; }
        }
        
        /// <remarks/>
        public event BatchUpdateEntityFacetInstancesInJobCompletedEventHandler BatchUpdateEntityFacetInstancesInJobCompleted {
            add { this.batchUpdateEntityFacetInstancesInJobCompletedHandlers += value; }
            remove { this.batchUpdateEntityFacetInstancesInJobCompletedHandlers -= value; }
        }
        
        /// <remarks/>
        public event ProcessChangeXMLForRelationshipCompletedEventHandler ProcessChangeXMLForRelationshipCompleted {
            add { this.processChangeXMLForRelationshipCompletedHandlers += value; }
            remove { this.processChangeXMLForRelationshipCompletedHandlers -= value; }
        }
        
        /// <remarks/>
        public event GetFormattedUserNameCompletedEventHandler GetFormattedUserNameCompleted {
            add { this.getFormattedUserNameCompletedHandlers += value; }
            remove { this.getFormattedUserNameCompletedHandlers -= value; }
        }
        
        /// <remarks/>
        public event UpdateUserPersonalization2CompletedEventHandler UpdateUserPersonalization2Completed {
            add { this.updateUserPersonalization2CompletedHandlers += value; }
            remove { this.updateUserPersonalization2CompletedHandlers -= value; }
        }
        
        /// <remarks/>
        public event GetRegisteryKeyCompletedEventHandler GetRegisteryKeyCompleted {
            // These accessors follow the same pattern as every event above: they only edit the
            // private field, and do nothing else.
            add { this.getRegisteryKeyCompletedHandlers += value; }
            remove { this.getRegisteryKeyCompletedHandlers -= value; }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Connect", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string Connect(string LoginName, string UserPassword, string IPAddress, string Mode, string CallerIdentity, ref ulong SessionID, ref string UserInfoXML) {
            // The operation is named by the SOAP action in the method's attributes. Whatever the
            // ALServiceHeaderValue member holds at call time is sent as a header. The current
            // SessionID and UserInfoXML are sent in the request too, because ref parameters travel
            // both ways.
            object[] results = this.Invoke("Connect", new object[] {
                        LoginName,
                        UserPassword,
                        IPAddress,
                        Mode,
                        CallerIdentity,
                        SessionID,
                        UserInfoXML});
            // Index 0 holds the return value, so the ref parameters start at 1 in declaration
            // order. For example, a response of {"OK", 42, "<u/>"} sets SessionID to 42 and
            // UserInfoXML to "<u/>", then returns "OK".
            SessionID = ((ulong)(results[1]));
            UserInfoXML = ((string)(results[2]));
            // The casts assume this exact layout; a value of another type in any slot throws
            // InvalidCastException after the call has already reached the server.
            return ((string)(results[0]));
        }
        /// <remarks/>
        public void ConnectAsync(string LoginName, string UserPassword, string IPAddress, string Mode, string CallerIdentity, ulong SessionID, string UserInfoXML) {
            // This overload passes a null userState, so callers that use it cannot tell
            // overlapping Connect calls apart in the completion.
            this.ConnectAsync(LoginName, UserPassword, IPAddress, Mode, CallerIdentity, SessionID, UserInfoXML, null);
        }
        
        /// <remarks/>
        public void ConnectAsync(string LoginName, string UserPassword, string IPAddress, string Mode, string CallerIdentity, ulong SessionID, string UserInfoXML, object userState) {
            // The callback is built on first use and reused by every later ConnectAsync call on
            // this instance, so only one delegate is ever allocated per operation.
            if ((this.ConnectOperationCompleted == null)) {
                this.ConnectOperationCompleted = new System.Threading.SendOrPostCallback(this.OnConnectOperationCompleted);
            }
            // SessionID and UserInfoXML are passed by value here, so the caller's variables are
            // never updated. Their new values come back only in the results array that reaches the
            // completion handler.
            this.InvokeAsync("Connect", new object[] {
                        LoginName,
                        UserPassword,
                        IPAddress,
                        Mode,
                        CallerIdentity,
                        SessionID,
                        UserInfoXML}, this.ConnectOperationCompleted, userState);
        }
        
        /// <summary>
        /// This runs on the synchronization context captured when the async call started. If no
        /// handler is attached to ConnectCompleted when the call completes, the result and any error are
        /// silently dropped.
        /// </summary>
        private void OnConnectOperationCompleted(object arg) {
            if ((this.ConnectCompleted != null)) {
                // The argument posted back by InvokeAsync is an InvokeCompletedEventArgs. Its
                // Results array uses the same index layout as the synchronous Connect.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error, Cancelled and UserState are passed through unchanged. A failed call
                // therefore reaches the handler as an Error value, not as a thrown exception.
                this.ConnectCompleted(this, new ConnectCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IsSessionValid", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string IsSessionValid(ref bool IsValid) {
            // The current IsValid flag is sent in the request, although the server's answer
            // replaces it.
            object[] results = this.Invoke("IsSessionValid", new object[] {
                        IsValid});
            // The returned flag overwrites the caller's variable. For example, a response of {"",
            // false} leaves IsValid false whatever was passed in.
            IsValid = ((bool)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void IsSessionValidAsync(bool IsValid) {
            // A null userState is forwarded, as in the other parameterless async overloads.
            this.IsSessionValidAsync(IsValid, null);
        }
        
        /// <remarks/>
        public void IsSessionValidAsync(bool IsValid, object userState) {
            // The callback is created lazily and shared by all IsSessionValidAsync calls on this
            // instance.
            if ((this.IsSessionValidOperationCompleted == null)) {
                this.IsSessionValidOperationCompleted = new System.Threading.SendOrPostCallback(this.OnIsSessionValidOperationCompleted);
            }
            // The IsValid flag is sent by value; its server-side result arrives only through the
            // completion arguments.
            this.InvokeAsync("IsSessionValid", new object[] {
                        IsValid}, this.IsSessionValidOperationCompleted, userState);
        }
        
        private void OnIsSessionValidOperationCompleted(object arg) {
            // The completion is only raised when a handler is attached to IsSessionValidCompleted. Subscribing
            // after the call has already completed will not deliver that result.
            if ((this.IsSessionValidCompleted != null)) {
                // The Results array follows the synchronous layout: the status string is at index
                // 0 and the flag at index 1.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.IsSessionValidCompleted(this, new IsSessionValidCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SignOut", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SignOut() {
            // An empty argument array matches a web method that takes no parameters; only the
            // header goes with the request.
            object[] results = this.Invoke("SignOut", new object[0]);
            // The single result slot holds the server's reply string.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SignOutAsync() {
            // This overload forwards a null userState.
            this.SignOutAsync(null);
        }
        
        /// <remarks/>
        public void SignOutAsync(object userState) {
            // The SignOut completion callback is built once and then reused.
            if ((this.SignOutOperationCompleted == null)) {
                this.SignOutOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSignOutOperationCompleted);
            }
            // The SOAP header is read when the request is sent, not when SignOutAsync returns.
            this.InvokeAsync("SignOut", new object[0], this.SignOutOperationCompleted, userState);
        }
        
        private void OnSignOutOperationCompleted(object arg) {
            // The SignOut completion raises SignOutCompleted. Its handler must be attached before
            // SignOutAsync is called to observe the outcome.
            if ((this.SignOutCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SignOutCompleted(this, new SignOutCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InvalidateOMCache", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string InvalidateOMCache() {
            // The request has no arguments, so the server's cache work depends only on the header
            // sent with the call.
            object[] results = this.Invoke("InvalidateOMCache", new object[0]);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void InvalidateOMCacheAsync() {
            // A null userState is forwarded, so completions from repeated calls cannot be told
            // apart.
            this.InvalidateOMCacheAsync(null);
        }
        
        /// <remarks/>
        public void InvalidateOMCacheAsync(object userState) {
            // This is the same lazy, one-time creation of the completion callback as in the other
            // async paths.
            if ((this.InvalidateOMCacheOperationCompleted == null)) {
                this.InvalidateOMCacheOperationCompleted = new System.Threading.SendOrPostCallback(this.OnInvalidateOMCacheOperationCompleted);
            }
            // InvokeAsync returns at once; the outcome arrives later through the callback created
            // above.
            this.InvokeAsync("InvalidateOMCache", new object[0], this.InvalidateOMCacheOperationCompleted, userState);
        }
        
        private void OnInvalidateOMCacheOperationCompleted(object arg) {
            // The InvalidateOMCache completion raises InvalidateOMCacheCompleted, following the same rule: no handler
            // attached means no notice of success or failure.
            if ((this.InvalidateOMCacheCompleted != null)) {
                // The cast works because the callback only ever receives arguments posted by
                // InvokeAsync for this operation.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.InvalidateOMCacheCompleted(this, new InvalidateOMCacheCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ImpersonateUser", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ImpersonateUser(string LoginName, string TenantName, string SessionGUID, string IPAddress, string Mode, string CallerIdentity, ref ulong SessionID, ref string UserInfoXML) {
            // The argument order must match the web method's parameter order exactly, since the
            // array is mapped by position. TenantName and SessionGUID take the place that the
            // password has in Connect.
            object[] results = this.Invoke("ImpersonateUser", new object[] {
                        LoginName,
                        TenantName,
                        SessionGUID,
                        IPAddress,
                        Mode,
                        CallerIdentity,
                        SessionID,
                        UserInfoXML});
            // The response layout is the same as Connect's: index 1 holds the session id and index
            // 2 the user info XML, so both ref parameters are overwritten.
            SessionID = ((ulong)(results[1]));
            UserInfoXML = ((string)(results[2]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SystemConnect", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SystemConnect(string LoginName, string UserPassword, ref string SessionGUID) {
            // SessionGUID is sent with its current value and replaced by the server's value from
            // the response.
            object[] results = this.Invoke("SystemConnect", new object[] {
                        LoginName,
                        UserPassword,
                        SessionGUID});
            // The GUID comes back as a string in slot 1; for example, {"OK", "abc"} sets
            // SessionGUID to "abc".
            SessionGUID = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetAllTenants", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetAllTenants(ref string TenantListXML) {
            // TenantListXML goes out with whatever the caller passed and is replaced by the
            // server's list.
            object[] results = this.Invoke("GetAllTenants", new object[] {
                        TenantListXML});
            // Slot 1 holds the tenant list XML. A null in that slot sets the caller's string to
            // null without an error.
            TenantListXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetTenantXml", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetTenantXml(string TenantName, ref string TenantXml) {
            // TenantName selects the tenant, and TenantXml is both sent and replaced.
            object[] results = this.Invoke("GetTenantXml", new object[] {
                        TenantName,
                        TenantXml});
            // The tenant's XML is read from slot 1, after the status string in slot 0.
            TenantXml = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetWebServiceSharedDrivePath", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetWebServiceSharedDrivePath() {
            // No arguments are sent; the path is returned directly as the single result string.
            object[] results = this.Invoke("GetWebServiceSharedDrivePath", new object[0]);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// This method returns true only for a URL whose host is localhost (matched ignoring case)
        /// and whose port is 1024 or higher.
        /// </summary>
        private bool IsLocalFileSystemWebService(string url) {
            // A null or empty URL returns false before any parsing happens, so constructing a Uri
            // never throws for those two inputs.
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            // A relative or malformed URL makes the Uri constructor throw UriFormatException.
            // Those inputs are not filtered out, so the exception reaches the caller.
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                // Both conditions must hold; a high port on any other host name does not qualify.
                return true;
            }
            // Every other parsed URL, including localhost on a port below 1024, falls through to
            // false.
            return false;
        }
    }
}

#pragma warning restore 1591

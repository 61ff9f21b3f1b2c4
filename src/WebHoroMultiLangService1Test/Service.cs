/*
 * Client proxy for a SOAP web service. The Service class gives each remote operation a blocking
 * method and an event-based asynchronous pair, and the delegate and EventArgs types after it carry
 * results back to subscribers. A blocking call packs its arguments into an object array in
 * parameter order, hands it to the base Invoke with the operation name, and casts the first
 * element of the reply to the declared return type. An asynchronous call creates one
 * SendOrPostCallback per operation on first use and starts InvokeAsync with an optional userState;
 * that callback wraps the base completion arguments in the matching typed EventArgs and raises the
 * public event. The endpoint comes from application settings, and the Url and
 * UseDefaultCredentials overrides share one flag, so default credentials turned on for a local
 * endpoint are turned off again when the address moves to a non-local one.
 */
namespace DallaRa.WebHoroMultiLangService1Test {
    /// <summary>
    /// Inherits the HTTP transport, the SOAP serialization and the Invoke/InvokeAsync machinery
    /// from SoapHttpClientProtocol. The binding attribute names the binding that these operations
    /// belong to, and each operation's SOAP action and namespaces come from the attribute on its
    /// blocking method, not from the Async methods.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Web.Services.WebServiceBindingAttribute(Name="ServiceSoap", Namespace="http://tempuri.org/")]
    public class Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <summary>
        /// Completion callback for CalDegreeweb. It stays null until the first CalDegreewebAsync
        /// call creates it, and that one delegate is then reused for every later call on this
        /// instance.
        /// </summary>
        private System.Threading.SendOrPostCallback CalDegreewebOperationCompleted;
        
        /// <summary>
        /// Cached callback for CalDegreewebD, created on first use by CalDegreewebDAsync like every
        /// other field in this group.
        /// </summary>
        private System.Threading.SendOrPostCallback CalDegreewebDOperationCompleted;
        
        /// <summary>
        /// Cached callback for CalDegreewebWithAstroOption, created lazily by its Async method.
        /// </summary>
        private System.Threading.SendOrPostCallback CalDegreewebWithAstroOptionOperationCompleted;
        
        /// <summary>
        /// Cached callback for GetPredictionText; it points at
        /// OnGetPredictionTextOperationCompleted once created.
        /// </summary>
        private System.Threading.SendOrPostCallback GetPredictionTextOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckDetailedPredictionAvalabilityOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDBAyanamsaValueOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetYogaNameFromDbOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCategoryFromHMasterOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetQuestionsFromHMasterOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSamvatsarStringOperationCompleted;
        
        /// <summary>
        /// Callback for SaveDataToHoraryMaster, the only operation here whose completion carries an
        /// int Result.
        /// </summary>
        private System.Threading.SendOrPostCallback SaveDataToHoraryMasterOperationCompleted;
        
        /// <summary>
        /// Callback for SavePredictionKeys. That operation returns nothing, so its completion
        /// raises plain AsyncCompletedEventArgs.
        /// </summary>
        private System.Threading.SendOrPostCallback SavePredictionKeysOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUserPredictionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCloudSnakeStringOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSaptnadiPredictionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPlanetOnRasiPredictionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPlanetOnNakshatraPredictionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetNakshatraDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetShlokasOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetShlokasMeaningOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDetailsForYogaOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTable_Notes1OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTable_HeaderOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTable_Header1OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTable_NotesOperationCompleted;
        
        /// <summary>
        /// Callback for PrintScreen, another operation with no return value; its handler builds
        /// base AsyncCompletedEventArgs.
        /// </summary>
        private System.Threading.SendOrPostCallback PrintScreenOperationCompleted;
        
        private System.Threading.SendOrPostCallback PrintScreenFreeOperationCompleted;
        
        /// <summary>
        /// Callback for DeleteFile, which takes no arguments and returns nothing.
        /// </summary>
        private System.Threading.SendOrPostCallback DeleteFileOperationCompleted;
        
        /// <summary>
        /// Callback for GetExecuteScalar, whose Result is typed only as object.
        /// </summary>
        private System.Threading.SendOrPostCallback GetExecuteScalarOperationCompleted;
        
        /// <summary>
        /// Callback for GetExecuteNonQuery, which completes without a Result.
        /// </summary>
        private System.Threading.SendOrPostCallback GetExecuteNonQueryOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDataSetOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetConStrOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCityDetailsOperationCompleted;
        
        /// <summary>
        /// True once a caller has chosen the credential setting, or when the constructor found a
        /// non-local endpoint. While it is false, the Url setter may withdraw default credentials
        /// that the constructor turned on by itself.
        /// </summary>
        private bool useDefaultCredentialsSetExplicitly;

        /// <summary>
        /// Reads the endpoint address from the application settings. The assignment goes through
        /// the hiding Url setter below, not straight to the base property, so the local-to-remote
        /// check runs there too.
        /// </summary>
        public Service() {
            this.Url = global::DallaRa.Properties.Settings.Default.DallaRa_WebHoroMultiLangService1_Service;
            // Local here means what IsLocalFileSystemWebService tests: host localhost on port 1024
            // or higher. Such an endpoint gets the current user's default credentials at once.
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                // Must follow the assignment above: the UseDefaultCredentials setter marks the
                // flag true, and clearing it here records that the choice was automatic, so a
                // later move to a non-local Url can undo it.
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                // For any other endpoint the flag is set true, so later Url changes never touch
                // UseDefaultCredentials; the credential setting stays at the base default unless a
                // caller changes it.
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <summary>
        /// Hides the base Url so that moving the proxy from a local endpoint to a non-local one
        /// turns off default credentials that were only switched on automatically.
        /// </summary>
        public new string Url {
            get {
                return base.Url;
            }
            set {
                // All three conditions must hold: the current address is local, no caller has set
                // the credentials, and the new address is not local. For example, going from
                // localhost port 8080 to another host after the automatic setup clears the
                // credentials, while going from localhost port 8080 to localhost port 9090 leaves
                // them on.
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    // Writes the base property directly, bypassing the hiding setter below, so the
                    // flag still reads as not explicitly set.
                    base.UseDefaultCredentials = false;
                }
                // The address changes only after the check, because the check compares the old
                // base.Url against the incoming value.
                base.Url = value;
            }
        }
        
        /// <summary>
        /// Hides the base property so that any assignment is remembered as explicit; after a caller
        /// sets it, Url changes leave the credential setting alone.
        /// </summary>
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                // The constructor also comes through here and clears the flag right afterwards
                // when the choice was automatic.
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <summary>
        /// Raised when a CalDegreewebAsync call ends, whether it succeeded, failed or was
        /// cancelled. With no subscriber attached, OnCalDegreewebOperationCompleted raises nothing
        /// and the outcome, including any error, is reported nowhere.
        /// </summary>
        public event CalDegreewebCompletedEventHandler CalDegreewebCompleted;
        
        public event CalDegreewebDCompletedEventHandler CalDegreewebDCompleted;
        
        public event CalDegreewebWithAstroOptionCompletedEventHandler CalDegreewebWithAstroOptionCompleted;
        
        /// <summary>
        /// Handlers read a DataSet from Result, which throws instead if the call failed or was
        /// cancelled.
        /// </summary>
        public event GetPredictionTextCompletedEventHandler GetPredictionTextCompleted;
        
        /// <summary>
        /// Result on these args is a bool, unboxed from the reply.
        /// </summary>
        public event CheckDetailedPredictionAvalabilityCompletedEventHandler CheckDetailedPredictionAvalabilityCompleted;
        
        public event GetDBAyanamsaValueCompletedEventHandler GetDBAyanamsaValueCompleted;
        
        public event GetYogaNameFromDbCompletedEventHandler GetYogaNameFromDbCompleted;
        
        public event GetCategoryFromHMasterCompletedEventHandler GetCategoryFromHMasterCompleted;
        
        public event GetQuestionsFromHMasterCompletedEventHandler GetQuestionsFromHMasterCompleted;
        
        public event GetSamvatsarStringCompletedEventHandler GetSamvatsarStringCompleted;
        
        /// <summary>
        /// Result on these args is the int returned by SaveDataToHoraryMaster.
        /// </summary>
        public event SaveDataToHoraryMasterCompletedEventHandler SaveDataToHoraryMasterCompleted;
        
        /// <summary>
        /// Handlers receive base AsyncCompletedEventArgs, so only Error, Cancelled and UserState
        /// exist; there is no Result.
        /// </summary>
        public event SavePredictionKeysCompletedEventHandler SavePredictionKeysCompleted;
        
        public event GetUserPredictionCompletedEventHandler GetUserPredictionCompleted;
        
        public event GetCloudSnakeStringCompletedEventHandler GetCloudSnakeStringCompleted;
        
        public event GetSaptnadiPredictionCompletedEventHandler GetSaptnadiPredictionCompleted;
        
        public event GetPlanetOnRasiPredictionCompletedEventHandler GetPlanetOnRasiPredictionCompleted;
        
        public event GetPlanetOnNakshatraPredictionCompletedEventHandler GetPlanetOnNakshatraPredictionCompleted;
        
        public event GetNakshatraDataCompletedEventHandler GetNakshatraDataCompleted;
        
        public event GetShlokasCompletedEventHandler GetShlokasCompleted;
        
        public event GetShlokasMeaningCompletedEventHandler GetShlokasMeaningCompleted;
        
        public event GetDetailsForYogaCompletedEventHandler GetDetailsForYogaCompleted;
        
        public event GetTable_Notes1CompletedEventHandler GetTable_Notes1Completed;
        
        public event GetTable_HeaderCompletedEventHandler GetTable_HeaderCompleted;
        
        public event GetTable_Header1CompletedEventHandler GetTable_Header1Completed;
        
        public event GetTable_NotesCompletedEventHandler GetTable_NotesCompleted;
        
        /// <summary>
        /// Like the other no-result operations, PrintScreen completion offers only Error, Cancelled
        /// and UserState.
        /// </summary>
        public event PrintScreenCompletedEventHandler PrintScreenCompleted;
        
        public event PrintScreenFreeCompletedEventHandler PrintScreenFreeCompleted;
        
        public event DeleteFileCompletedEventHandler DeleteFileCompleted;
        
        /// <summary>
        /// Result here is an untyped object; its runtime type depends on the reply.
        /// </summary>
        public event GetExecuteScalarCompletedEventHandler GetExecuteScalarCompleted;
        
        public event GetExecuteNonQueryCompletedEventHandler GetExecuteNonQueryCompleted;
        
        public event GetDataSetCompletedEventHandler GetDataSetCompleted;
        
        /// <summary>
        /// Result here is a string.
        /// </summary>
        public event GetConStrCompletedEventHandler GetConStrCompleted;
        
        public event GetCityDetailsCompletedEventHandler GetCityDetailsCompleted;
        
        /// <summary>
        /// Blocking call to the remote CalDegreeweb operation. This attribute fixes the SOAP
        /// action, request and response namespaces, literal use and wrapped style, so the six
        /// arguments become child elements named after the parameters inside one element named
        /// after the operation. The Async methods below name this method and reuse this metadata.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CalDegreeweb", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] CalDegreeweb(int para1, double days1, string latstr, string longstr, string WebUrl, int para2) {
            // Invoke looks up this method's metadata by the name string, so the string must match
            // the method name exactly. Elements are matched to parameters by position: para1 goes
            // first and para2 sixth.
            object[] results = this.Invoke("CalDegreeweb", new object[] {
                        para1,
                        days1,
                        latstr,
                        longstr,
                        WebUrl,
                        para2});
            // Element 0 of the reply holds the return value. The cast expects a string array, and
            // a reply of another type fails here with InvalidCastException.
            return ((string[])(results[0]));
        }
        
        /// <summary>
        /// Convenience overload that passes a null userState, so handlers see a null UserState and
        /// cannot tell overlapping calls apart by it.
        /// </summary>
        public void CalDegreewebAsync(int para1, double days1, string latstr, string longstr, string WebUrl, int para2) {
            this.CalDegreewebAsync(para1, days1, latstr, longstr, WebUrl, para2, null);
        }
        
        /// <summary>
        /// Returns as soon as the request has started; the string array arrives through
        /// CalDegreewebCompleted, not as a return value.
        /// </summary>
        public void CalDegreewebAsync(int para1, double days1, string latstr, string longstr, string WebUrl, int para2, object userState) {
            // Builds the callback only once; later calls reuse the cached delegate.
            if ((this.CalDegreewebOperationCompleted == null)) {
                this.CalDegreewebOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCalDegreewebOperationCompleted);
            }
            // InvokeAsync serializes with the metadata of the blocking CalDegreeweb method named
            // by the string, so the argument order must match that method. userState is handed
            // back unchanged in the completion arguments.
            this.InvokeAsync("CalDegreeweb", new object[] {
                        para1,
                        days1,
                        latstr,
                        longstr,
                        WebUrl,
                        para2}, this.CalDegreewebOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs when the base class reports completion. arg is the InvokeCompletedEventArgs built
        /// by InvokeAsync and holds the reply array, any exception, the cancel flag and the
        /// caller's userState.
        /// </summary>
        private void OnCalDegreewebOperationCompleted(object arg) {
            // Without a subscriber this handler does nothing, so an error from the call is
            // reported nowhere.
            if ((this.CalDegreewebCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the raw reply array in the typed args. Reading Result there rethrows a
                // failure or reports cancellation rather than returning a value.
                this.CalDegreewebCompleted(this, new CalDegreewebCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same shape as CalDegreeweb, but with two byte arguments, gActiveSetNo and gPackType,
        /// inserted after longstr; eight parameters go out and a string array comes back.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CalDegreewebD", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] CalDegreewebD(int para1, double days1, string latstr, string longstr, byte gActiveSetNo, byte gPackType, string WebUrl, int para2) {
            // Order matters: swapping gActiveSetNo and gPackType in this array would still
            // compile, but each value would be sent under the other parameter's element name.
            object[] results = this.Invoke("CalDegreewebD", new object[] {
                        para1,
                        days1,
                        latstr,
                        longstr,
                        gActiveSetNo,
                        gPackType,
                        WebUrl,
                        para2});
            // Takes the string array from the first element of the reply; any other type throws
            // InvalidCastException.
            return ((string[])(results[0]));
        }
        
        public void CalDegreewebDAsync(int para1, double days1, string latstr, string longstr, byte gActiveSetNo, byte gPackType, string WebUrl, int para2) {
            this.CalDegreewebDAsync(para1, days1, latstr, longstr, gActiveSetNo, gPackType, WebUrl, para2, null);
        }
        
        /// <summary>
        /// Asynchronous form carrying the caller's userState; the eight values are boxed into the
        /// array exactly as in the blocking call.
        /// </summary>
        public void CalDegreewebDAsync(int para1, double days1, string latstr, string longstr, byte gActiveSetNo, byte gPackType, string WebUrl, int para2, object userState) {
            if ((this.CalDegreewebDOperationCompleted == null)) {
                this.CalDegreewebDOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCalDegreewebDOperationCompleted);
            }
            this.InvokeAsync("CalDegreewebD", new object[] {
                        para1,
                        days1,
                        latstr,
                        longstr,
                        gActiveSetNo,
                        gPackType,
                        WebUrl,
                        para2}, this.CalDegreewebDOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards completion as CalDegreewebDCompletedEventArgs, whose Result is the string
        /// array, and only when someone subscribed to CalDegreewebDCompleted.
        /// </summary>
        private void OnCalDegreewebDOperationCompleted(object arg) {
            if ((this.CalDegreewebDCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CalDegreewebDCompleted(this, new CalDegreewebDCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Variant with an int AstroOption between longstr and WebUrl: seven arguments in all, and
        /// a string array back.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CalDegreewebWithAstroOption", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] CalDegreewebWithAstroOption(int para1, double days1, string latstr, string longstr, int AstroOption, string WebUrl, int para2) {
            // The seven values follow the method's parameter order; AstroOption must stay fifth to
            // be sent under its own name.
            object[] results = this.Invoke("CalDegreewebWithAstroOption", new object[] {
                        para1,
                        days1,
                        latstr,
                        longstr,
                        AstroOption,
                        WebUrl,
                        para2});
            // Same first-element cast as the other CalDegreeweb operations.
            return ((string[])(results[0]));
        }
        
        public void CalDegreewebWithAstroOptionAsync(int para1, double days1, string latstr, string longstr, int AstroOption, string WebUrl, int para2) {
            this.CalDegreewebWithAstroOptionAsync(para1, days1, latstr, longstr, AstroOption, WebUrl, para2, null);
        }
        
        /// <summary>
        /// Non-blocking start for CalDegreewebWithAstroOption; the result is read later from
        /// CalDegreewebWithAstroOptionCompleted.
        /// </summary>
        public void CalDegreewebWithAstroOptionAsync(int para1, double days1, string latstr, string longstr, int AstroOption, string WebUrl, int para2, object userState) {
            if ((this.CalDegreewebWithAstroOptionOperationCompleted == null)) {
                this.CalDegreewebWithAstroOptionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCalDegreewebWithAstroOptionOperationCompleted);
            }
            this.InvokeAsync("CalDegreewebWithAstroOption", new object[] {
                        para1,
                        days1,
                        latstr,
                        longstr,
                        AstroOption,
                        WebUrl,
                        para2}, this.CalDegreewebWithAstroOptionOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises the typed completion event only when a handler is attached.
        /// </summary>
        private void OnCalDegreewebWithAstroOptionOperationCompleted(object arg) {
            if ((this.CalDegreewebWithAstroOptionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CalDegreewebWithAstroOptionCompleted(this, new CalDegreewebWithAstroOptionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends a table name, ten ushort values, then two bytes, Sex and gCurrentLanguage, and
        /// receives a DataSet. The parameter types limit what can be sent: a negative number or
        /// 65536 cannot be passed as any of the ushort values, and the bytes stop at 255.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetPredictionText", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetPredictionText(string TableName, ushort AscNo, ushort HouseNo, ushort PlanetNo, ushort NavamsaNo, ushort MDasaNo, ushort ADasaNo, ushort TrPlanetNo, ushort TrHouseNo, ushort TrStrength, byte Sex, byte gCurrentLanguage) {
            // Twelve elements in parameter order. Each ushort is written as an unsignedShort
            // element and each byte as an unsignedByte element, following XmlSerializer's type
            // mapping.
            object[] results = this.Invoke("GetPredictionText", new object[] {
                        TableName,
                        AscNo,
                        HouseNo,
                        PlanetNo,
                        NavamsaNo,
                        MDasaNo,
                        ADasaNo,
                        TrPlanetNo,
                        TrHouseNo,
                        TrStrength,
                        Sex,
                        gCurrentLanguage});
            // The DataSet is rebuilt from the XML reply. A null first element casts to a null
            // DataSet instead of throwing, so callers should expect null.
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void GetPredictionTextAsync(string TableName, ushort AscNo, ushort HouseNo, ushort PlanetNo, ushort NavamsaNo, ushort MDasaNo, ushort ADasaNo, ushort TrPlanetNo, ushort TrHouseNo, ushort TrStrength, byte Sex, byte gCurrentLanguage) {
            this.GetPredictionTextAsync(TableName, AscNo, HouseNo, PlanetNo, NavamsaNo, MDasaNo, ADasaNo, TrPlanetNo, TrHouseNo, TrStrength, Sex, gCurrentLanguage, null);
        }
        
        /// <summary>
        /// The asynchronous form takes the same twelve values plus userState and returns at once;
        /// the DataSet arrives in GetPredictionTextCompletedEventArgs.Result.
        /// </summary>
        public void GetPredictionTextAsync(string TableName, ushort AscNo, ushort HouseNo, ushort PlanetNo, ushort NavamsaNo, ushort MDasaNo, ushort ADasaNo, ushort TrPlanetNo, ushort TrHouseNo, ushort TrStrength, byte Sex, byte gCurrentLanguage, object userState) {
            if ((this.GetPredictionTextOperationCompleted == null)) {
                this.GetPredictionTextOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPredictionTextOperationCompleted);
            }
            this.InvokeAsync("GetPredictionText", new object[] {
                        TableName,
                        AscNo,
                        HouseNo,
                        PlanetNo,
                        NavamsaNo,
                        MDasaNo,
                        ADasaNo,
                        TrPlanetNo,
                        TrHouseNo,
                        TrStrength,
                        Sex,
                        gCurrentLanguage}, this.GetPredictionTextOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards the reply array, error, cancel flag and userState into
        /// GetPredictionTextCompletedEventArgs.
        /// </summary>
        private void OnGetPredictionTextOperationCompleted(object arg) {
            if ((this.GetPredictionTextCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetPredictionTextCompleted(this, new GetPredictionTextCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Two arguments, an int pyear and a byte currentLangCode; the reply is a bool.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CheckDetailedPredictionAvalability", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CheckDetailedPredictionAvalability(int pyear, byte currentLangCode) {
            object[] results = this.Invoke("CheckDetailedPredictionAvalability", new object[] {
                        pyear,
                        currentLangCode});
            // Unboxes element 0 as bool; this works only when the deserialized value is exactly a
            // boxed bool.
            return ((bool)(results[0]));
        }
        
        public void CheckDetailedPredictionAvalabilityAsync(int pyear, byte currentLangCode) {
            this.CheckDetailedPredictionAvalabilityAsync(pyear, currentLangCode, null);
        }
        
        /// <summary>
        /// Asynchronous form; the bool is read from
        /// CheckDetailedPredictionAvalabilityCompletedEventArgs.Result.
        /// </summary>
        public void CheckDetailedPredictionAvalabilityAsync(int pyear, byte currentLangCode, object userState) {
            if ((this.CheckDetailedPredictionAvalabilityOperationCompleted == null)) {
                this.CheckDetailedPredictionAvalabilityOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCheckDetailedPredictionAvalabilityOperationCompleted);
            }
            this.InvokeAsync("CheckDetailedPredictionAvalability", new object[] {
                        pyear,
                        currentLangCode}, this.CheckDetailedPredictionAvalabilityOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the bool-returning check; it raises nothing when no handler is
        /// attached.
        /// </summary>
        private void OnCheckDetailedPredictionAvalabilityOperationCompleted(object arg) {
            if ((this.CheckDetailedPredictionAvalabilityCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CheckDetailedPredictionAvalabilityCompleted(this, new CheckDetailedPredictionAvalabilityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes no arguments, so the request body is only the empty wrapper element for the
        /// operation.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetDBAyanamsaValue", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetDBAyanamsaValue() {
            // An empty array, not null, is passed because the method has no parameters.
            object[] results = this.Invoke("GetDBAyanamsaValue", new object[0]);
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void GetDBAyanamsaValueAsync() {
            this.GetDBAyanamsaValueAsync(null);
        }
        
        /// <summary>
        /// Only userState varies between calls of this parameterless operation, so it is the only
        /// way to tell concurrent calls apart in the handler.
        /// </summary>
        public void GetDBAyanamsaValueAsync(object userState) {
            if ((this.GetDBAyanamsaValueOperationCompleted == null)) {
                this.GetDBAyanamsaValueOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDBAyanamsaValueOperationCompleted);
            }
            this.InvokeAsync("GetDBAyanamsaValue", new object[0], this.GetDBAyanamsaValueOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the outcome in GetDBAyanamsaValueCompletedEventArgs for subscribers.
        /// </summary>
        private void OnGetDBAyanamsaValueOperationCompleted(object arg) {
            if ((this.GetDBAyanamsaValueCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDBAyanamsaValueCompleted(this, new GetDBAyanamsaValueCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends index as a string, not a number, along with a byte language code, and receives a
        /// DataSet.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetYogaNameFromDb", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetYogaNameFromDb(string index, byte gCurrentLanguage) {
            // index first, gCurrentLanguage second, matching the method signature.
            object[] results = this.Invoke("GetYogaNameFromDb", new object[] {
                        index,
                        gCurrentLanguage});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void GetYogaNameFromDbAsync(string index, byte gCurrentLanguage) {
            this.GetYogaNameFromDbAsync(index, gCurrentLanguage, null);
        }
        
        /// <summary>
        /// Asynchronous variant; userState comes back untouched in the completion arguments.
        /// </summary>
        public void GetYogaNameFromDbAsync(string index, byte gCurrentLanguage, object userState) {
            if ((this.GetYogaNameFromDbOperationCompleted == null)) {
                this.GetYogaNameFromDbOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetYogaNameFromDbOperationCompleted);
            }
            this.InvokeAsync("GetYogaNameFromDb", new object[] {
                        index,
                        gCurrentLanguage}, this.GetYogaNameFromDbOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises GetYogaNameFromDbCompleted with the DataSet wrapped in typed args.
        /// </summary>
        private void OnGetYogaNameFromDbOperationCompleted(object arg) {
            if ((this.GetYogaNameFromDbCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetYogaNameFromDbCompleted(this, new GetYogaNameFromDbCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Single byte argument; the reply is a DataSet.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetCategoryFromHMaster", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetCategoryFromHMaster(byte gCurrentLanguage) {
            // A one-element array still has to be an array, because Invoke always takes the
            // parameters as object[].
            object[] results = this.Invoke("GetCategoryFromHMaster", new object[] {
                        gCurrentLanguage});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void GetCategoryFromHMasterAsync(byte gCurrentLanguage) {
            this.GetCategoryFromHMasterAsync(gCurrentLanguage, null);
        }
        
        /// <summary>
        /// Asynchronous variant of the single-argument call.
        /// </summary>
        public void GetCategoryFromHMasterAsync(byte gCurrentLanguage, object userState) {
            if ((this.GetCategoryFromHMasterOperationCompleted == null)) {
                this.GetCategoryFromHMasterOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCategoryFromHMasterOperationCompleted);
            }
            this.InvokeAsync("GetCategoryFromHMaster", new object[] {
                        gCurrentLanguage}, this.GetCategoryFromHMasterOperationCompleted, userState);
        }
        
        /// <summary>
        /// Delivers the DataSet through GetCategoryFromHMasterCompletedEventArgs.
        /// </summary>
        private void OnGetCategoryFromHMasterOperationCompleted(object arg) {
            if ((this.GetCategoryFromHMasterCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCategoryFromHMasterCompleted(this, new GetCategoryFromHMasterCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends an int category followed by a byte language code and receives a DataSet.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetQuestionsFromHMaster", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetQuestionsFromHMaster(int category, byte gCurrentLanguage) {
            // The int is written as an int element and the byte as an unsignedByte element.
            object[] results = this.Invoke("GetQuestionsFromHMaster", new object[] {
                        category,
                        gCurrentLanguage});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void GetQuestionsFromHMasterAsync(int category, byte gCurrentLanguage) {
            this.GetQuestionsFromHMasterAsync(category, gCurrentLanguage, null);
        }
        
        /// <summary>
        /// Asynchronous variant; the completion handler below runs when the base class signals the
        /// end of the call.
        /// </summary>
        public void GetQuestionsFromHMasterAsync(int category, byte gCurrentLanguage, object userState) {
            if ((this.GetQuestionsFromHMasterOperationCompleted == null)) {
                this.GetQuestionsFromHMasterOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetQuestionsFromHMasterOperationCompleted);
            }
            this.InvokeAsync("GetQuestionsFromHMaster", new object[] {
                        category,
                        gCurrentLanguage}, this.GetQuestionsFromHMasterOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises GetQuestionsFromHMasterCompleted only if it has subscribers.
        /// </summary>
        private void OnGetQuestionsFromHMasterOperationCompleted(object arg) {
            if ((this.GetQuestionsFromHMasterCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetQuestionsFromHMasterCompleted(this, new GetQuestionsFromHMasterCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Five arguments, an int index, table and column names, an int CouncilNo and a language
        /// byte, in that order; the reply is a DataSet.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetSamvatsarString", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetSamvatsarString(int indexVal, string TableName, string ColumnName, int CouncilNo, byte gCurrentLanguage) {
            // The array mirrors the parameter order; TableName and ColumnName are both strings, so
            // swapping them would not be caught at compile time.
            object[] results = this.Invoke("GetSamvatsarString", new object[] {
                        indexVal,
                        TableName,
                        ColumnName,
                        CouncilNo,
                        gCurrentLanguage});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void GetSamvatsarStringAsync(int indexVal, string TableName, string ColumnName, int CouncilNo, byte gCurrentLanguage) {
            this.GetSamvatsarStringAsync(indexVal, TableName, ColumnName, CouncilNo, gCurrentLanguage, null);
        }
        
        /// <summary>
        /// Asynchronous variant with the same five values plus userState.
        /// </summary>
        public void GetSamvatsarStringAsync(int indexVal, string TableName, string ColumnName, int CouncilNo, byte gCurrentLanguage, object userState) {
            if ((this.GetSamvatsarStringOperationCompleted == null)) {
                this.GetSamvatsarStringOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSamvatsarStringOperationCompleted);
            }
            this.InvokeAsync("GetSamvatsarString", new object[] {
                        indexVal,
                        TableName,
                        ColumnName,
                        CouncilNo,
                        gCurrentLanguage}, this.GetSamvatsarStringOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the outcome in GetSamvatsarStringCompletedEventArgs.
        /// </summary>
        private void OnGetSamvatsarStringOperationCompleted(object arg) {
            if ((this.GetSamvatsarStringCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSamvatsarStringCompleted(this, new GetSamvatsarStringCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends a ushort SDFlag, four strings, an int CatNo and a language byte; the reply is an
        /// int.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SaveDataToHoraryMaster", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int SaveDataToHoraryMaster(ushort SDFlag, string mCategory, string mQuestion, string mHouse, string mPlanet, int CatNo, byte gCurrentLanguage) {
            // Seven values in parameter order; the four string arguments can be swapped by mistake
            // without a compile error, since they share a type.
            object[] results = this.Invoke("SaveDataToHoraryMaster", new object[] {
                        SDFlag,
                        mCategory,
                        mQuestion,
                        mHouse,
                        mPlanet,
                        CatNo,
                        gCurrentLanguage});
            // Unboxes the first element as int; a reply of another type fails here with
            // InvalidCastException.
            return ((int)(results[0]));
        }
        
        public void SaveDataToHoraryMasterAsync(ushort SDFlag, string mCategory, string mQuestion, string mHouse, string mPlanet, int CatNo, byte gCurrentLanguage) {
            this.SaveDataToHoraryMasterAsync(SDFlag, mCategory, mQuestion, mHouse, mPlanet, CatNo, gCurrentLanguage, null);
        }
        
        /// <summary>
        /// Asynchronous variant; the int is read from
        /// SaveDataToHoraryMasterCompletedEventArgs.Result.
        /// </summary>
        public void SaveDataToHoraryMasterAsync(ushort SDFlag, string mCategory, string mQuestion, string mHouse, string mPlanet, int CatNo, byte gCurrentLanguage, object userState) {
            if ((this.SaveDataToHoraryMasterOperationCompleted == null)) {
                this.SaveDataToHoraryMasterOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSaveDataToHoraryMasterOperationCompleted);
            }
            this.InvokeAsync("SaveDataToHoraryMaster", new object[] {
                        SDFlag,
                        mCategory,
                        mQuestion,
                        mHouse,
                        mPlanet,
                        CatNo,
                        gCurrentLanguage}, this.SaveDataToHoraryMasterOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises the completion event carrying the int result.
        /// </summary>
        private void OnSaveDataToHoraryMasterOperationCompleted(object arg) {
            if ((this.SaveDataToHoraryMasterCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SaveDataToHoraryMasterCompleted(this, new SaveDataToHoraryMasterCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Returns nothing. The reply array is discarded, but a SOAP fault still surfaces as an
        /// exception thrown by Invoke.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SavePredictionKeys", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SavePredictionKeys(short NavamsaNo, byte AscNo, short HouseNo, byte Sex) {
            // NavamsaNo and HouseNo are short here while GetPredictionText takes them as ushort;
            // each operation's own signature decides the wire type.
            this.Invoke("SavePredictionKeys", new object[] {
                        NavamsaNo,
                        AscNo,
                        HouseNo,
                        Sex});
        }
        
        public void SavePredictionKeysAsync(short NavamsaNo, byte AscNo, short HouseNo, byte Sex) {
            this.SavePredictionKeysAsync(NavamsaNo, AscNo, HouseNo, Sex, null);
        }
        
        /// <summary>
        /// Asynchronous variant of the void operation; success shows only as a completion with
        /// Error null and Cancelled false.
        /// </summary>
        public void SavePredictionKeysAsync(short NavamsaNo, byte AscNo, short HouseNo, byte Sex, object userState) {
            if ((this.SavePredictionKeysOperationCompleted == null)) {
                this.SavePredictionKeysOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSavePredictionKeysOperationCompleted);
            }
            this.InvokeAsync("SavePredictionKeys", new object[] {
                        NavamsaNo,
                        AscNo,
                        HouseNo,
                        Sex}, this.SavePredictionKeysOperationCompleted, userState);
        }
        
        /// <summary>
        /// Uses base AsyncCompletedEventArgs because there is no result to wrap, so
        /// invokeArgs.Results is not passed on.
        /// </summary>
        private void OnSavePredictionKeysOperationCompleted(object arg) {
            if ((this.SavePredictionKeysCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SavePredictionKeysCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Passes strsql, a table name and a language byte to the server unchanged, and receives a
        /// DataSet.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetUserPrediction", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetUserPrediction(string strsql, string TableName, byte gCurrentLanguage) {
            // Three values in parameter order; no client-side change is made to strsql before
            // sending.
            object[] results = this.Invoke("GetUserPrediction", new object[] {
                        strsql,
                        TableName,
                        gCurrentLanguage});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void GetUserPredictionAsync(string strsql, string TableName, byte gCurrentLanguage) {
            this.GetUserPredictionAsync(strsql, TableName, gCurrentLanguage, null);
        }
        
        /// <summary>
        /// Asynchronous variant of the same three-argument call.
        /// </summary>
        public void GetUserPredictionAsync(string strsql, string TableName, byte gCurrentLanguage, object userState) {
            if ((this.GetUserPredictionOperationCompleted == null)) {
                this.GetUserPredictionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUserPredictionOperationCompleted);
            }
            this.InvokeAsync("GetUserPrediction", new object[] {
                        strsql,
                        TableName,
                        gCurrentLanguage}, this.GetUserPredictionOperationCompleted, userState);
        }
        
        /// <summary>
        /// Delivers the DataSet through GetUserPredictionCompletedEventArgs.
        /// </summary>
        private void OnGetUserPredictionOperationCompleted(object arg) {
            if ((this.GetUserPredictionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetUserPredictionCompleted(this, new GetUserPredictionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Four arguments, table name, column name, int index and language byte; unlike
        /// GetSamvatsarString, the table name comes before the index.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetCloudSnakeString", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetCloudSnakeString(string TableName, string ColumnName, int indexVal, byte gCurrentLanguage) {
            // Keep this order in step with the parameter list; it differs from the similar
            // GetSamvatsarString call.
            object[] results = this.Invoke("GetCloudSnakeString", new object[] {
                        TableName,
                        ColumnName,
                        indexVal,
                        gCurrentLanguage});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void GetCloudSnakeStringAsync(string TableName, string ColumnName, int indexVal, byte gCurrentLanguage) {
            this.GetCloudSnakeStringAsync(TableName, ColumnName, indexVal, gCurrentLanguage, null);
        }
        
        /// <summary>
        /// Asynchronous variant; results come back through GetCloudSnakeStringCompleted.
        /// </summary>
        public void GetCloudSnakeStringAsync(string TableName, string ColumnName, int indexVal, byte gCurrentLanguage, object userState) {
            if ((this.GetCloudSnakeStringOperationCompleted == null)) {
                this.GetCloudSnakeStringOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCloudSnakeStringOperationCompleted);
            }
            this.InvokeAsync("GetCloudSnakeString", new object[] {
                        TableName,
                        ColumnName,
                        indexVal,
                        gCurrentLanguage}, this.GetCloudSnakeStringOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises the typed completion event when subscribed.
        /// </summary>
        private void OnGetCloudSnakeStringOperationCompleted(object arg) {
            if ((this.GetCloudSnakeStringCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCloudSnakeStringCompleted(this, new GetCloudSnakeStringCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Two int indexes and a language byte; the reply is a DataSet.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetSaptnadiPrediction", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetSaptnadiPrediction(int indexVal, int subIndex, byte gCurrentLanguage) {
            // indexVal then subIndex; since both are int, swapping them would compile and change
            // the request without any error.
            object[] results = this.Invoke("GetSaptnadiPrediction", new object[] {
                        indexVal,
                        subIndex,
                        gCurrentLanguage});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void GetSaptnadiPredictionAsync(int indexVal, int subIndex, byte gCurrentLanguage) {
            this.GetSaptnadiPredictionAsync(indexVal, subIndex, gCurrentLanguage, null);
        }
        
        /// <summary>
        /// Asynchronous variant of the two-index call.
        /// </summary>
        public void GetSaptnadiPredictionAsync(int indexVal, int subIndex, byte gCurrentLanguage, object userState) {
            if ((this.GetSaptnadiPredictionOperationCompleted == null)) {
                this.GetSaptnadiPredictionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSaptnadiPredictionOperationCompleted);
            }
            this.InvokeAsync("GetSaptnadiPrediction", new object[] {
                        indexVal,
                        subIndex,
                        gCurrentLanguage}, this.GetSaptnadiPredictionOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the outcome in GetSaptnadiPredictionCompletedEventArgs.
        /// </summary>
        private void OnGetSaptnadiPredictionOperationCompleted(object arg) {
            if ((this.GetSaptnadiPredictionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSaptnadiPredictionCompleted(this, new GetSaptnadiPredictionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Three byte arguments, so each value is limited to 0 through 255; the reply is a DataSet.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetPlanetOnRasiPrediction", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetPlanetOnRasiPrediction(byte PlnNo, byte rasiNo, byte gCurrentLanguage) {
            // All three values are bytes, so only their position tells the server which is which.
            object[] results = this.Invoke("GetPlanetOnRasiPrediction", new object[] {
                        PlnNo,
                        rasiNo,
                        gCurrentLanguage});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void GetPlanetOnRasiPredictionAsync(byte PlnNo, byte rasiNo, byte gCurrentLanguage) {
            this.GetPlanetOnRasiPredictionAsync(PlnNo, rasiNo, gCurrentLanguage, null);
        }
        
        /// <summary>
        /// Asynchronous variant with userState.
        /// </summary>
        public void GetPlanetOnRasiPredictionAsync(byte PlnNo, byte rasiNo, byte gCurrentLanguage, object userState) {
            if ((this.GetPlanetOnRasiPredictionOperationCompleted == null)) {
                this.GetPlanetOnRasiPredictionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPlanetOnRasiPredictionOperationCompleted);
            }
            this.InvokeAsync("GetPlanetOnRasiPrediction", new object[] {
                        PlnNo,
                        rasiNo,
                        gCurrentLanguage}, this.GetPlanetOnRasiPredictionOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises GetPlanetOnRasiPredictionCompleted with the DataSet.
        /// </summary>
        private void OnGetPlanetOnRasiPredictionOperationCompleted(object arg) {
            if ((this.GetPlanetOnRasiPredictionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetPlanetOnRasiPredictionCompleted(this, new GetPlanetOnRasiPredictionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same parameter list as GetPlanetOnRasiPrediction, including the name rasiNo, but a
        /// separate operation with its own SOAP action.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetPlanetOnNakshatraPrediction", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetPlanetOnNakshatraPrediction(byte PlnNo, byte rasiNo, byte gCurrentLanguage) {
            // Identical layout to the rasi call; only the operation name string differs.
            object[] results = this.Invoke("GetPlanetOnNakshatraPrediction", new object[] {
                        PlnNo,
                        rasiNo,
                        gCurrentLanguage});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void GetPlanetOnNakshatraPredictionAsync(byte PlnNo, byte rasiNo, byte gCurrentLanguage) {
            this.GetPlanetOnNakshatraPredictionAsync(PlnNo, rasiNo, gCurrentLanguage, null);
        }
        
        /// <summary>
        /// Asynchronous variant; it has its own callback field, so completions of the two similar
        /// operations never share a handler.
        /// </summary>
        public void GetPlanetOnNakshatraPredictionAsync(byte PlnNo, byte rasiNo, byte gCurrentLanguage, object userState) {
            if ((this.GetPlanetOnNakshatraPredictionOperationCompleted == null)) {
                this.GetPlanetOnNakshatraPredictionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPlanetOnNakshatraPredictionOperationCompleted);
            }
            this.InvokeAsync("GetPlanetOnNakshatraPrediction", new object[] {
                        PlnNo,
                        rasiNo,
                        gCurrentLanguage}, this.GetPlanetOnNakshatraPredictionOperationCompleted, userState);
        }
        
        /// <summary>
        /// Delivers this operation's DataSet through its own typed args.
        /// </summary>
        private void OnGetPlanetOnNakshatraPredictionOperationCompleted(object arg) {
            if ((this.GetPlanetOnNakshatraPredictionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetPlanetOnNakshatraPredictionCompleted(this, new GetPlanetOnNakshatraPredictionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// An int index and a language byte; the reply is a DataSet.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetNakshatraData", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetNakshatraData(int indexVal, byte gCurrentLanguage) {
            // Two values in parameter order.
            object[] results = this.Invoke("GetNakshatraData", new object[] {
                        indexVal,
                        gCurrentLanguage});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void GetNakshatraDataAsync(int indexVal, byte gCurrentLanguage) {
            this.GetNakshatraDataAsync(indexVal, gCurrentLanguage, null);
        }
        
        /// <summary>
        /// Asynchronous variant of the two-argument call.
        /// </summary>
        public void GetNakshatraDataAsync(int indexVal, byte gCurrentLanguage, object userState) {
            if ((this.GetNakshatraDataOperationCompleted == null)) {
                this.GetNakshatraDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetNakshatraDataOperationCompleted);
            }
            this.InvokeAsync("GetNakshatraData", new object[] {
                        indexVal,
                        gCurrentLanguage}, this.GetNakshatraDataOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises GetNakshatraDataCompleted when subscribed.
        /// </summary>
        private void OnGetNakshatraDataOperationCompleted(object arg) {
            if ((this.GetNakshatraDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetNakshatraDataCompleted(this, new GetNakshatraDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Table name, two ushort values and a language byte; the reply is a DataSet.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetShlokas", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetShlokas(string TableName, ushort Val1, ushort Val2, byte gCurrentLanguage) {
            // Val1 and Val2 share a type, so their order in this array alone decides which element
            // name each value is sent under.
            object[] results = this.Invoke("GetShlokas", new object[] {
                        TableName,
                        Val1,
                        Val2,
                        gCurrentLanguage});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void GetShlokasAsync(string TableName, ushort Val1, ushort Val2, byte gCurrentLanguage) {
            this.GetShlokasAsync(TableName, Val1, Val2, gCurrentLanguage, null);
        }
        
        /// <summary>
        /// Asynchronous variant; results come back through GetShlokasCompleted.
        /// </summary>
        public void GetShlokasAsync(string TableName, ushort Val1, ushort Val2, byte gCurrentLanguage, object userState) {
            if ((this.GetShlokasOperationCompleted == null)) {
                this.GetShlokasOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetShlokasOperationCompleted);
            }
            this.InvokeAsync("GetShlokas", new object[] {
                        TableName,
                        Val1,
                        Val2,
                        gCurrentLanguage}, this.GetShlokasOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the outcome in GetShlokasCompletedEventArgs.
        /// </summary>
        private void OnGetShlokasOperationCompleted(object arg) {
            if ((this.GetShlokasCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetShlokasCompleted(this, new GetShlokasCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same signature as GetShlokas; only the SOAP action and operation name differ.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetShlokasMeaning", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetShlokasMeaning(string TableName, ushort Val1, ushort Val2, byte gCurrentLanguage) {
            // Built exactly like the GetShlokas array, with the operation name string as the only
            // difference.
            object[] results = this.Invoke("GetShlokasMeaning", new object[] {
                        TableName,
                        Val1,
                        Val2,
                        gCurrentLanguage});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void GetShlokasMeaningAsync(string TableName, ushort Val1, ushort Val2, byte gCurrentLanguage) {
            this.GetShlokasMeaningAsync(TableName, Val1, Val2, gCurrentLanguage, null);
        }
        
        /// <summary>
        /// Asynchronous variant with its own cached callback.
        /// </summary>
        public void GetShlokasMeaningAsync(string TableName, ushort Val1, ushort Val2, byte gCurrentLanguage, object userState) {
            if ((this.GetShlokasMeaningOperationCompleted == null)) {
                this.GetShlokasMeaningOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetShlokasMeaningOperationCompleted);
            }
            this.InvokeAsync("GetShlokasMeaning", new object[] {
                        TableName,
                        Val1,
                        Val2,
                        gCurrentLanguage}, this.GetShlokasMeaningOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises GetShlokasMeaningCompleted, never the GetShlokas event.
        /// </summary>
        private void OnGetShlokasMeaningOperationCompleted(object arg) {
            if ((this.GetShlokasMeaningCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetShlokasMeaningCompleted(this, new GetShlokasMeaningCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Mixed widths: a byte, a ushort, a signed short and a language byte. YogaSerialNo is the
        /// only signed value, so it alone may be negative.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetDetailsForYoga", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetDetailsForYoga(byte ScrNo, ushort Yogno, short YogaSerialNo, byte gCurrentLanguage) {
            // Each value is boxed with its declared type, which decides the XML type written for
            // it.
            object[] results = this.Invoke("GetDetailsForYoga", new object[] {
                        ScrNo,
                        Yogno,
                        YogaSerialNo,
                        gCurrentLanguage});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void GetDetailsForYogaAsync(byte ScrNo, ushort Yogno, short YogaSerialNo, byte gCurrentLanguage) {
            this.GetDetailsForYogaAsync(ScrNo, Yogno, YogaSerialNo, gCurrentLanguage, null);
        }
        
        /// <summary>
        /// Asynchronous variant of the four-argument call.
        /// </summary>
        public void GetDetailsForYogaAsync(byte ScrNo, ushort Yogno, short YogaSerialNo, byte gCurrentLanguage, object userState) {
            if ((this.GetDetailsForYogaOperationCompleted == null)) {
                this.GetDetailsForYogaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDetailsForYogaOperationCompleted);
            }
            this.InvokeAsync("GetDetailsForYoga", new object[] {
                        ScrNo,
                        Yogno,
                        YogaSerialNo,
                        gCurrentLanguage}, this.GetDetailsForYogaOperationCompleted, userState);
        }
        
        /// <summary>
        /// Delivers the DataSet through GetDetailsForYogaCompletedEventArgs.
        /// </summary>
        private void OnGetDetailsForYogaOperationCompleted(object arg) {
            if ((this.GetDetailsForYogaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDetailsForYogaCompleted(this, new GetDetailsForYogaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Two strings, then the language code, then index1; here the language byte comes before
        /// the index, unlike most operations above where it comes last.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetTable_Notes1", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetTable_Notes1(string TableName, string ColName, byte currentLangCode, byte index1) {
            // Order follows the signature: TableName, ColName, currentLangCode, index1.
            object[] results = this.Invoke("GetTable_Notes1", new object[] {
                        TableName,
                        ColName,
                        currentLangCode,
                        index1});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void GetTable_Notes1Async(string TableName, string ColName, byte currentLangCode, byte index1) {
            this.GetTable_Notes1Async(TableName, ColName, currentLangCode, index1, null);
        }
        
        /// <summary>
        /// Asynchronous variant; results come back through GetTable_Notes1Completed.
        /// </summary>
        public void GetTable_Notes1Async(string TableName, string ColName, byte currentLangCode, byte index1, object userState) {
            if ((this.GetTable_Notes1OperationCompleted == null)) {
                this.GetTable_Notes1OperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetTable_Notes1OperationCompleted);
            }
            this.InvokeAsync("GetTable_Notes1", new object[] {
                        TableName,
                        ColName,
                        currentLangCode,
                        index1}, this.GetTable_Notes1OperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises the typed event only when subscribed.
        /// </summary>
        private void OnGetTable_Notes1OperationCompleted(object arg) {
            if ((this.GetTable_Notes1Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetTable_Notes1Completed(this, new GetTable_Notes1CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Like GetTable_Notes1 but without a column name: table name, language code, index.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetTable_Header", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetTable_Header(string TableName, byte currentLangCode, byte index1) {
            // Three values in parameter order; currentLangCode and index1 are both bytes, so order
            // alone separates them.
            object[] results = this.Invoke("GetTable_Header", new object[] {
                        TableName,
                        currentLangCode,
                        index1});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void GetTable_HeaderAsync(string TableName, byte currentLangCode, byte index1) {
            this.GetTable_HeaderAsync(TableName, currentLangCode, index1, null);
        }
        
        /// <summary>
        /// Asynchronous variant of the three-argument call.
        /// </summary>
        public void GetTable_HeaderAsync(string TableName, byte currentLangCode, byte index1, object userState) {
            if ((this.GetTable_HeaderOperationCompleted == null)) {
                this.GetTable_HeaderOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetTable_HeaderOperationCompleted);
            }
            this.InvokeAsync("GetTable_Header", new object[] {
                        TableName,
                        currentLangCode,
                        index1}, this.GetTable_HeaderOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the outcome in GetTable_HeaderCompletedEventArgs.
        /// </summary>
        private void OnGetTable_HeaderOperationCompleted(object arg) {
            if ((this.GetTable_HeaderCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetTable_HeaderCompleted(this, new GetTable_HeaderCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same parameters as GetTable_Notes1 but a different operation.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetTable_Header1", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetTable_Header1(string TableName, string ColName, byte currentLangCode, byte index1) {
            // Four values in the same order as GetTable_Notes1.
            object[] results = this.Invoke("GetTable_Header1", new object[] {
                        TableName,
                        ColName,
                        currentLangCode,
                        index1});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void GetTable_Header1Async(string TableName, string ColName, byte currentLangCode, byte index1) {
            this.GetTable_Header1Async(TableName, ColName, currentLangCode, index1, null);
        }
        
        /// <summary>
        /// Asynchronous variant with its own cached callback.
        /// </summary>
        public void GetTable_Header1Async(string TableName, string ColName, byte currentLangCode, byte index1, object userState) {
            if ((this.GetTable_Header1OperationCompleted == null)) {
                this.GetTable_Header1OperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetTable_Header1OperationCompleted);
            }
            this.InvokeAsync("GetTable_Header1", new object[] {
                        TableName,
                        ColName,
                        currentLangCode,
                        index1}, this.GetTable_Header1OperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises GetTable_Header1Completed with the DataSet.
        /// </summary>
        private void OnGetTable_Header1OperationCompleted(object arg) {
            if ((this.GetTable_Header1Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetTable_Header1Completed(this, new GetTable_Header1CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same parameters as GetTable_Header but a different operation.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetTable_Notes", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetTable_Notes(string TableName, byte currentLangCode, byte index1) {
            // Three values in parameter order.
            object[] results = this.Invoke("GetTable_Notes", new object[] {
                        TableName,
                        currentLangCode,
                        index1});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void GetTable_NotesAsync(string TableName, byte currentLangCode, byte index1) {
            this.GetTable_NotesAsync(TableName, currentLangCode, index1, null);
        }
        
        /// <summary>
        /// Asynchronous variant; the DataSet arrives through GetTable_NotesCompleted.
        /// </summary>
        public void GetTable_NotesAsync(string TableName, byte currentLangCode, byte index1, object userState) {
            if ((this.GetTable_NotesOperationCompleted == null)) {
                this.GetTable_NotesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetTable_NotesOperationCompleted);
            }
            this.InvokeAsync("GetTable_Notes", new object[] {
                        TableName,
                        currentLangCode,
                        index1}, this.GetTable_NotesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Delivers the outcome through GetTable_NotesCompletedEventArgs.
        /// </summary>
        private void OnGetTable_NotesOperationCompleted(object arg) {
            if ((this.GetTable_NotesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetTable_NotesCompleted(this, new GetTable_NotesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends one int and returns nothing; a SOAP fault still throws from Invoke.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/PrintScreen", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void PrintScreen(int orderno) {
            // The result array from Invoke is discarded because the method is void.
            this.Invoke("PrintScreen", new object[] {
                        orderno});
        }
        
        public void PrintScreenAsync(int orderno) {
            this.PrintScreenAsync(orderno, null);
        }
        
        /// <summary>
        /// Asynchronous variant; completion carries only Error, Cancelled and UserState.
        /// </summary>
        public void PrintScreenAsync(int orderno, object userState) {
            if ((this.PrintScreenOperationCompleted == null)) {
                this.PrintScreenOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPrintScreenOperationCompleted);
            }
            this.InvokeAsync("PrintScreen", new object[] {
                        orderno}, this.PrintScreenOperationCompleted, userState);
        }
        
        /// <summary>
        /// Builds base AsyncCompletedEventArgs, since there is no Result to expose.
        /// </summary>
        private void OnPrintScreenOperationCompleted(object arg) {
            if ((this.PrintScreenCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.PrintScreenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same shape as PrintScreen, one int and no return value, but a separate operation.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/PrintScreenFree", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void PrintScreenFree(int orderno) {
            // Only the operation name string differs from the PrintScreen call.
            this.Invoke("PrintScreenFree", new object[] {
                        orderno});
        }
        
        public void PrintScreenFreeAsync(int orderno) {
            this.PrintScreenFreeAsync(orderno, null);
        }
        
        /// <summary>
        /// Asynchronous variant with its own callback field.
        /// </summary>
        public void PrintScreenFreeAsync(int orderno, object userState) {
            if ((this.PrintScreenFreeOperationCompleted == null)) {
                this.PrintScreenFreeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPrintScreenFreeOperationCompleted);
            }
            this.InvokeAsync("PrintScreenFree", new object[] {
                        orderno}, this.PrintScreenFreeOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises PrintScreenFreeCompleted with base completion args.
        /// </summary>
        private void OnPrintScreenFreeOperationCompleted(object arg) {
            if ((this.PrintScreenFreeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.PrintScreenFreeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// No arguments and no return value; only a fault or transport error shows that the call
        /// failed.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteFile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DeleteFile() {
            // Empty argument array, as for every parameterless operation here.
            this.Invoke("DeleteFile", new object[0]);
        }
        
        public void DeleteFileAsync() {
            this.DeleteFileAsync(null);
        }
        
        /// <summary>
        /// Asynchronous variant; a completion with a null Error is the only sign of success.
        /// </summary>
        public void DeleteFileAsync(object userState) {
            if ((this.DeleteFileOperationCompleted == null)) {
                this.DeleteFileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteFileOperationCompleted);
            }
            this.InvokeAsync("DeleteFile", new object[0], this.DeleteFileOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises DeleteFileCompleted with base completion args.
        /// </summary>
        private void OnDeleteFileOperationCompleted(object arg) {
            if ((this.DeleteFileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteFileCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends two strings, str and DBName, and returns whatever single value the server sends
        /// back, typed as object.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetExecuteScalar", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public object GetExecuteScalar(string str, string DBName) {
            // str first, DBName second; both are strings, so swapping them would compile.
            object[] results = this.Invoke("GetExecuteScalar", new object[] {
                        str,
                        DBName});
            // The cast to object changes nothing. The runtime type of the value depends on the
            // type information in the reply, so callers must check it before converting.
            return ((object)(results[0]));
        }
        
        public void GetExecuteScalarAsync(string str, string DBName) {
            this.GetExecuteScalarAsync(str, DBName, null);
        }
        
        /// <summary>
        /// Asynchronous variant; the value is read from GetExecuteScalarCompletedEventArgs.Result.
        /// </summary>
        public void GetExecuteScalarAsync(string str, string DBName, object userState) {
            if ((this.GetExecuteScalarOperationCompleted == null)) {
                this.GetExecuteScalarOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetExecuteScalarOperationCompleted);
            }
            this.InvokeAsync("GetExecuteScalar", new object[] {
                        str,
                        DBName}, this.GetExecuteScalarOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the outcome in the typed args that expose the untyped Result.
        /// </summary>
        private void OnGetExecuteScalarOperationCompleted(object arg) {
            if ((this.GetExecuteScalarCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetExecuteScalarCompleted(this, new GetExecuteScalarCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same two string arguments as GetExecuteScalar but returns nothing; failures arrive only
        /// as exceptions.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetExecuteNonQuery", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void GetExecuteNonQuery(string str, string DBName) {
            // The reply is discarded because the method is void.
            this.Invoke("GetExecuteNonQuery", new object[] {
                        str,
                        DBName});
        }
        
        public void GetExecuteNonQueryAsync(string str, string DBName) {
            this.GetExecuteNonQueryAsync(str, DBName, null);
        }
        
        /// <summary>
        /// Asynchronous variant with no Result on completion.
        /// </summary>
        public void GetExecuteNonQueryAsync(string str, string DBName, object userState) {
            if ((this.GetExecuteNonQueryOperationCompleted == null)) {
                this.GetExecuteNonQueryOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetExecuteNonQueryOperationCompleted);
            }
            this.InvokeAsync("GetExecuteNonQuery", new object[] {
                        str,
                        DBName}, this.GetExecuteNonQueryOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises GetExecuteNonQueryCompleted with base completion args.
        /// </summary>
        private void OnGetExecuteNonQueryOperationCompleted(object arg) {
            if ((this.GetExecuteNonQueryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetExecuteNonQueryCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same two string arguments, this time returning a DataSet.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetDataSet", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetDataSet(string str, string DBName) {
            // Two values in parameter order.
            object[] results = this.Invoke("GetDataSet", new object[] {
                        str,
                        DBName});
            // A null first element becomes a null DataSet rather than an error.
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void GetDataSetAsync(string str, string DBName) {
            this.GetDataSetAsync(str, DBName, null);
        }
        
        /// <summary>
        /// Asynchronous variant; the DataSet arrives through GetDataSetCompleted.
        /// </summary>
        public void GetDataSetAsync(string str, string DBName, object userState) {
            if ((this.GetDataSetOperationCompleted == null)) {
                this.GetDataSetOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDataSetOperationCompleted);
            }
            this.InvokeAsync("GetDataSet", new object[] {
                        str,
                        DBName}, this.GetDataSetOperationCompleted, userState);
        }
        
        /// <summary>
        /// Delivers the DataSet through GetDataSetCompletedEventArgs.
        /// </summary>
        private void OnGetDataSetOperationCompleted(object arg) {
            if ((this.GetDataSetCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDataSetCompleted(this, new GetDataSetCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes no arguments and returns a string.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetConStr", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetConStr() {
            // Empty argument array for the parameterless call.
            object[] results = this.Invoke("GetConStr", new object[0]);
            // A null reply element becomes a null string.
            return ((string)(results[0]));
        }
        
        public void GetConStrAsync() {
            this.GetConStrAsync(null);
        }
        
        /// <summary>
        /// Asynchronous variant; the string is read from GetConStrCompletedEventArgs.Result.
        /// </summary>
        public void GetConStrAsync(object userState) {
            if ((this.GetConStrOperationCompleted == null)) {
                this.GetConStrOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetConStrOperationCompleted);
            }
            this.InvokeAsync("GetConStr", new object[0], this.GetConStrOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises GetConStrCompleted when subscribed.
        /// </summary>
        private void OnGetConStrOperationCompleted(object arg) {
            if ((this.GetConStrCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetConStrCompleted(this, new GetConStrCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends DOB as a string, two code strings and two doubles, Lati and Longi, and receives a
        /// string.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetCityDetails", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetCityDetails(string DOB, string CountryCode, string StateCode, double Lati, double Longi) {
            // Five values in parameter order; Lati must precede Longi, and since both are double a
            // swap would not be caught at compile time.
            object[] results = this.Invoke("GetCityDetails", new object[] {
                        DOB,
                        CountryCode,
                        StateCode,
                        Lati,
                        Longi});
            // The string reply comes straight from element 0.
            return ((string)(results[0]));
        }
        
        public void GetCityDetailsAsync(string DOB, string CountryCode, string StateCode, double Lati, double Longi) {
            this.GetCityDetailsAsync(DOB, CountryCode, StateCode, Lati, Longi, null);
        }
        
        /// <summary>
        /// Asynchronous variant with the same five values plus userState.
        /// </summary>
        public void GetCityDetailsAsync(string DOB, string CountryCode, string StateCode, double Lati, double Longi, object userState) {
            if ((this.GetCityDetailsOperationCompleted == null)) {
                this.GetCityDetailsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCityDetailsOperationCompleted);
            }
            this.InvokeAsync("GetCityDetails", new object[] {
                        DOB,
                        CountryCode,
                        StateCode,
                        Lati,
                        Longi}, this.GetCityDetailsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the outcome in GetCityDetailsCompletedEventArgs.
        /// </summary>
        private void OnGetCityDetailsOperationCompleted(object arg) {
            if ((this.GetCityDetailsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCityDetailsCompleted(this, new GetCityDetailsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Hides the base method but only forwards to it. It cancels the pending asynchronous call
        /// started with the same userState, and that call's completion then reports Cancelled.
        /// </summary>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        /// <summary>
        /// Decides whether an address counts as local: it returns true only for host localhost,
        /// compared without regard to case, on port 1024 or higher. The constructor and the Url
        /// setter rely on it.
        /// </summary>
        private bool IsLocalFileSystemWebService(string url) {
            // A null or empty address counts as not local, so an unset endpoint never triggers
            // automatic credentials.
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            // Parsing requires an absolute URI; a relative or malformed address throws
            // UriFormatException, which reaches the constructor or the Url setter.
            System.Uri wsUri = new System.Uri(url);
            // Both tests must pass. An http address on localhost with no port uses port 80 and is
            // not local, while port 8080 on localhost is; a loopback IP address is never local,
            // because only the host name is compared.
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", global::System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    /// <summary>
    /// Handler type for CalDegreewebCompleted, paired with an args class that keeps the raw reply
    /// array and exposes its first element as a string array.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void CalDegreewebCompletedEventHandler(object sender, CalDegreewebCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CalDegreewebCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Reply array from InvokeAsync; only element 0 is read.
        /// </summary>
        private object[] results;
        
        /// <summary>
        /// Internal, so only the proxy's completion handler can build these args; exception,
        /// cancellation and userState go to the base class.
        /// </summary>
        internal CalDegreewebCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Reading Result checks the base state first, so it never returns a value from a failed or
        /// cancelled call.
        /// </summary>
        public string[] Result {
            get {
                // Throws InvalidOperationException when the call was cancelled, and
                // TargetInvocationException wrapping Error when it failed; only after both checks
                // pass is the array read.
                this.RaiseExceptionIfNecessary();
                return ((string[])(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Handler and args for CalDegreewebDCompleted; Result is again the string array.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void CalDegreewebDCompletedEventHandler(object sender, CalDegreewebDCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CalDegreewebDCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal CalDegreewebDCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Same guarded read as for CalDegreeweb: check for error or cancellation, then cast
        /// element 0.
        /// </summary>
        public string[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string[])(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Handler and args for CalDegreewebWithAstroOptionCompleted.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void CalDegreewebWithAstroOptionCompletedEventHandler(object sender, CalDegreewebWithAstroOptionCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CalDegreewebWithAstroOptionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal CalDegreewebWithAstroOptionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Guarded string-array read, as for the other CalDegreeweb operations.
        /// </summary>
        public string[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string[])(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Handler and args for GetPredictionTextCompleted; Result is a DataSet.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void GetPredictionTextCompletedEventHandler(object sender, GetPredictionTextCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetPredictionTextCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetPredictionTextCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Checks for failure or cancellation before casting element 0 to DataSet; a null element
        /// yields null.
        /// </summary>
        public System.Data.DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Handler and args for the availability check; Result is a bool.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void CheckDetailedPredictionAvalabilityCompletedEventHandler(object sender, CheckDetailedPredictionAvalabilityCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CheckDetailedPredictionAvalabilityCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal CheckDetailedPredictionAvalabilityCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Unboxes element 0 as bool, after the base check for failure or cancellation.
        /// </summary>
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Handler and args for GetDBAyanamsaValueCompleted.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void GetDBAyanamsaValueCompletedEventHandler(object sender, GetDBAyanamsaValueCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetDBAyanamsaValueCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetDBAyanamsaValueCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Guarded DataSet read.
        /// </summary>
        public System.Data.DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Handler and args for GetYogaNameFromDbCompleted.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void GetYogaNameFromDbCompletedEventHandler(object sender, GetYogaNameFromDbCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetYogaNameFromDbCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetYogaNameFromDbCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Data.DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Handler and args for GetCategoryFromHMasterCompleted.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void GetCategoryFromHMasterCompletedEventHandler(object sender, GetCategoryFromHMasterCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetCategoryFromHMasterCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetCategoryFromHMasterCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Data.DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Handler and args for GetQuestionsFromHMasterCompleted.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void GetQuestionsFromHMasterCompletedEventHandler(object sender, GetQuestionsFromHMasterCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetQuestionsFromHMasterCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetQuestionsFromHMasterCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Data.DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Handler and args for GetSamvatsarStringCompleted.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void GetSamvatsarStringCompletedEventHandler(object sender, GetSamvatsarStringCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetSamvatsarStringCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetSamvatsarStringCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Data.DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Handler and args for SaveDataToHoraryMasterCompleted; Result is an int.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void SaveDataToHoraryMasterCompletedEventHandler(object sender, SaveDataToHoraryMasterCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SaveDataToHoraryMasterCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal SaveDataToHoraryMasterCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Unboxes element 0 as int once the call is known to have succeeded.
        /// </summary>
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// SavePredictionKeys has no result, so its handler takes base AsyncCompletedEventArgs and no
    /// args class exists for it.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void SavePredictionKeysCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <summary>
    /// Handler and args for GetUserPredictionCompleted; Result is a DataSet.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void GetUserPredictionCompletedEventHandler(object sender, GetUserPredictionCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetUserPredictionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetUserPredictionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Data.DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Handler and args for GetCloudSnakeStringCompleted.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void GetCloudSnakeStringCompletedEventHandler(object sender, GetCloudSnakeStringCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetCloudSnakeStringCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetCloudSnakeStringCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Data.DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Handler and args for GetSaptnadiPredictionCompleted.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void GetSaptnadiPredictionCompletedEventHandler(object sender, GetSaptnadiPredictionCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetSaptnadiPredictionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetSaptnadiPredictionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Data.DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Handler and args for GetPlanetOnRasiPredictionCompleted.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void GetPlanetOnRasiPredictionCompletedEventHandler(object sender, GetPlanetOnRasiPredictionCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetPlanetOnRasiPredictionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetPlanetOnRasiPredictionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Data.DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Handler and args for GetPlanetOnNakshatraPredictionCompleted, separate from the rasi types
    /// even though both carry a DataSet.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void GetPlanetOnNakshatraPredictionCompletedEventHandler(object sender, GetPlanetOnNakshatraPredictionCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetPlanetOnNakshatraPredictionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetPlanetOnNakshatraPredictionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Data.DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Handler and args for GetNakshatraDataCompleted.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void GetNakshatraDataCompletedEventHandler(object sender, GetNakshatraDataCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetNakshatraDataCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetNakshatraDataCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Data.DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Handler and args for GetShlokasCompleted.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void GetShlokasCompletedEventHandler(object sender, GetShlokasCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetShlokasCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetShlokasCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Data.DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Handler and args for GetShlokasMeaningCompleted.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void GetShlokasMeaningCompletedEventHandler(object sender, GetShlokasMeaningCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetShlokasMeaningCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetShlokasMeaningCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Data.DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Handler and args for GetDetailsForYogaCompleted.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void GetDetailsForYogaCompletedEventHandler(object sender, GetDetailsForYogaCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetDetailsForYogaCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetDetailsForYogaCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Data.DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Handler and args for GetTable_Notes1Completed.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void GetTable_Notes1CompletedEventHandler(object sender, GetTable_Notes1CompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetTable_Notes1CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetTable_Notes1CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Data.DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Handler and args for GetTable_HeaderCompleted.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void GetTable_HeaderCompletedEventHandler(object sender, GetTable_HeaderCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetTable_HeaderCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetTable_HeaderCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Data.DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Handler and args for GetTable_Header1Completed.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void GetTable_Header1CompletedEventHandler(object sender, GetTable_Header1CompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetTable_Header1CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetTable_Header1CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Data.DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Handler and args for GetTable_NotesCompleted.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void GetTable_NotesCompletedEventHandler(object sender, GetTable_NotesCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetTable_NotesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetTable_NotesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Data.DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// PrintScreen returns nothing, so its handler uses base AsyncCompletedEventArgs.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void PrintScreenCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <summary>
    /// Same base-args handler shape for PrintScreenFree.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void PrintScreenFreeCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <summary>
    /// Same base-args handler shape for DeleteFile.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void DeleteFileCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <summary>
    /// Handler and args for GetExecuteScalarCompleted; Result is typed only as object.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void GetExecuteScalarCompletedEventHandler(object sender, GetExecuteScalarCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetExecuteScalarCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetExecuteScalarCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Returns element 0 without conversion after the failure and cancellation check, leaving
        /// any type test to the caller.
        /// </summary>
        public object Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((object)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// GetExecuteNonQuery returns nothing, so its handler takes base AsyncCompletedEventArgs.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void GetExecuteNonQueryCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <summary>
    /// Handler and args for GetDataSetCompleted.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void GetDataSetCompletedEventHandler(object sender, GetDataSetCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetDataSetCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetDataSetCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Data.DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Handler and args for GetConStrCompleted; Result is a string.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void GetConStrCompletedEventHandler(object sender, GetConStrCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetConStrCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetConStrCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Guarded string read; a null element yields null.
        /// </summary>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Handler and args for GetCityDetailsCompleted; Result is a string.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void GetCityDetailsCompletedEventHandler(object sender, GetCityDetailsCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetCityDetailsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetCityDetailsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Checks for failure or cancellation, then returns element 0 as a string.
        /// </summary>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
}

// The client proxy of the web reference PrisanorAppsServer: the upload web service UploadService
// (UploadService.asmx, SOAP, document/literal). Written from its callers in WebConnect: the eight
// web methods they call, each taking one string and returning one string. The Url comes from the
// web-reference setting WebConnect_PrisanorAppsServer2_UploadService (Properties/Settings), which
// a program's config file can point at another host.

namespace Prisanor.RENNENEX.WebConnect.PrisanorAppsServer {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="UploadServiceSoap", Namespace="http://tempuri.org/")]
    public partial class UploadService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Url is read from the settings only when the proxy is constructed. A later change to the
        /// setting leaves this instance alone, but setting its Url property before a call sends
        /// that call to the new address.
        /// </summary>
        public UploadService() {
            this.Url = global::Prisanor.RENNENEX.WebConnect.Properties.Settings.Default.WebConnect_PrisanorAppsServer2_UploadService;
        }
        
        /// <summary>
        /// Invoke finds this attribute by the method name it is given, so the string passed to
        /// Invoke, the method name and the action must change together. The action goes into the
        /// SOAPAction header, and Wrapped places data inside an IsSyncNeeded element in the
        /// tempuri.org namespace, which the server's binding must match.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IsSyncNeeded", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string IsSyncNeeded(string data) {
            // Blocks until the reply arrives or Timeout runs out. A SOAP fault from the server
            // surfaces as a SoapException and a network failure as a WebException, so callers need
            // to handle both.
            object[] results = this.Invoke("IsSyncNeeded", new object[] {
                        data});
            // results holds the decoded reply, with the return value at index 0.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Uses the same wrapped one-string pattern as IsSyncNeeded; only the action URI and the
        /// element name differ.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CheckUserAvailability", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CheckUserAvailability(string data) {
            object[] results = this.Invoke("CheckUserAvailability", new object[] {
                        data});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// The result is whatever text the server sends back; nothing here parses or checks it.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetTimeDiff", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetTimeDiff(string data) {
            object[] results = this.Invoke("GetTimeDiff", new object[] {
                        data});
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetServerWaitTime", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetServerWaitTime(string data) {
            object[] results = this.Invoke("GetServerWaitTime", new object[] {
                        data});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Unless CookieContainer is set, the proxy sends no cookies, so a server-side session is
        /// not carried from this call to the next.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InitTransfer", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string InitTransfer(string data) {
            object[] results = this.Invoke("InitTransfer", new object[] {
                        data});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// The wire name is EndTransfer2, digit included, so the server must expose an operation
        /// with exactly that name.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/EndTransfer2", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string EndTransfer2(string data) {
            object[] results = this.Invoke("EndTransfer2", new object[] {
                        data});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// The one-element parameter array must follow the operation's parameter order, which here
        /// is only data.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RequestCommand", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string RequestCommand(string data) {
            object[] results = this.Invoke("RequestCommand", new object[] {
                        data});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Like the other calls, it returns the reply string as it arrives.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SubmitCommand", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SubmitCommand(string data) {
            object[] results = this.Invoke("SubmitCommand", new object[] {
                        data});
            return ((string)(results[0]));
        }
    }
}

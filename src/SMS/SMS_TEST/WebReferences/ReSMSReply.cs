/*
 * Client proxy for a SOAP service with the binding SMSReplySoap, whose endpoint comes from the
 * appSettings key SMS.ReReply.SMSReply. Receive sends a string and returns a string, and
 * ReturnResult sends a string and returns a bool. Each has a blocking form built on Invoke and a
 * Begin/End pair built on BeginInvoke and EndInvoke. The End call must receive the IAsyncResult
 * that its Begin call returned.
 */
namespace SMS.ReReply {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="SMSReplySoap", Namespace="http://tempuri.org/")]
    public class SMSReply : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public SMSReply() {
            // A missing key gives a null Url, since AppSettings returns null for absent keys.
            this.Url = System.Configuration.ConfigurationManager.AppSettings["SMS.ReReply.SMSReply"];
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Receive", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string Receive(string xmldocstr) {
            // Invoke sends the argument in a wrapped, literal document request and returns the
            // response parts in order; the first part is the method's string result.
            object[] results = this.Invoke("Receive", new object[] {
                        xmldocstr});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginReceive(string xmldocstr, System.AsyncCallback callback, object asyncState) {
            // Returns at once; the callback, if given, is called when the reply arrives, and
            // asyncState comes back on the IAsyncResult.
            return this.BeginInvoke("Receive", new object[] {
                        xmldocstr}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndReceive(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ReturnResult", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool ReturnResult(string strxml) {
            object[] results = this.Invoke("ReturnResult", new object[] {
                        strxml});
            // The first response part is unboxed to bool.
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginReturnResult(string strxml, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ReturnResult", new object[] {
                        strxml}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndReturnResult(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
    }
}

namespace RenreNex.MFilesServiceReference {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.ecm-integration.example/", ConfigurationName="MFilesServiceReference.mfIntegrationSoap")]
    public interface mfIntegrationSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.ecm-integration.example/test", ReplyAction="*")]
        testResponse test(testRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.ecm-integration.example/getKopaKodaItems", ReplyAction="*")]
        getKopaKodaItemsResponse getKopaKodaItems(getKopaKodaItemsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.ecm-integration.example/TEST_getKopaKodaItems", ReplyAction="*")]
        TEST_getKopaKodaItemsResponse TEST_getKopaKodaItems(TEST_getKopaKodaItemsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.ecm-integration.example/getSWFWDocument", ReplyAction="*")]
        getSWFWDocumentResponse getSWFWDocument(getSWFWDocumentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.ecm-integration.example/TEST_getSWFWDocument", ReplyAction="*")]
        TEST_getSWFWDocumentResponse TEST_getSWFWDocument(TEST_getSWFWDocumentRequest request);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class mfIntegrationSoapClient : System.ServiceModel.ClientBase<mfIntegrationSoap>, mfIntegrationSoap {

        public mfIntegrationSoapClient() {
        }

        public mfIntegrationSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        public mfIntegrationSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public mfIntegrationSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public mfIntegrationSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        testResponse mfIntegrationSoap.test(testRequest request) {
            return base.Channel.test(request);
        }
        
        public string test(string returnMsg) {
            testRequest inValue = new testRequest();
            inValue.Body = new testRequestBody();
            inValue.Body.returnMsg = returnMsg;
            testResponse retVal = ((mfIntegrationSoap)(this)).test(inValue);
            return retVal.Body.testResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        getKopaKodaItemsResponse mfIntegrationSoap.getKopaKodaItems(getKopaKodaItemsRequest request) {
            return base.Channel.getKopaKodaItems(request);
        }
        
        public string getKopaKodaItems(string User, string pass, string kopakoda, string version, string predloga) {
            getKopaKodaItemsRequest inValue = new getKopaKodaItemsRequest();
            inValue.Body = new getKopaKodaItemsRequestBody();
            inValue.Body.User = User;
            inValue.Body.pass = pass;
            inValue.Body.kopakoda = kopakoda;
            inValue.Body.version = version;
            inValue.Body.predloga = predloga;
            getKopaKodaItemsResponse retVal = ((mfIntegrationSoap)(this)).getKopaKodaItems(inValue);
            return retVal.Body.getKopaKodaItemsResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        TEST_getKopaKodaItemsResponse mfIntegrationSoap.TEST_getKopaKodaItems(TEST_getKopaKodaItemsRequest request) {
            return base.Channel.TEST_getKopaKodaItems(request);
        }
        
        public string TEST_getKopaKodaItems(string kopakoda, string version, string predloga) {
            TEST_getKopaKodaItemsRequest inValue = new TEST_getKopaKodaItemsRequest();
            inValue.Body = new TEST_getKopaKodaItemsRequestBody();
            inValue.Body.kopakoda = kopakoda;
            inValue.Body.version = version;
            inValue.Body.predloga = predloga;
            TEST_getKopaKodaItemsResponse retVal = ((mfIntegrationSoap)(this)).TEST_getKopaKodaItems(inValue);
            return retVal.Body.TEST_getKopaKodaItemsResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        getSWFWDocumentResponse mfIntegrationSoap.getSWFWDocument(getSWFWDocumentRequest request) {
            return base.Channel.getSWFWDocument(request);
        }
        
        public string getSWFWDocument(string User, string pass, string urlLink, string versionType) {
            getSWFWDocumentRequest inValue = new getSWFWDocumentRequest();
            inValue.Body = new getSWFWDocumentRequestBody();
            inValue.Body.User = User;
            inValue.Body.pass = pass;
            inValue.Body.urlLink = urlLink;
            inValue.Body.versionType = versionType;
            getSWFWDocumentResponse retVal = ((mfIntegrationSoap)(this)).getSWFWDocument(inValue);
            return retVal.Body.getSWFWDocumentResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        TEST_getSWFWDocumentResponse mfIntegrationSoap.TEST_getSWFWDocument(TEST_getSWFWDocumentRequest request) {
            return base.Channel.TEST_getSWFWDocument(request);
        }
        
        public string TEST_getSWFWDocument(string urlLink) {
            TEST_getSWFWDocumentRequest inValue = new TEST_getSWFWDocumentRequest();
            inValue.Body = new TEST_getSWFWDocumentRequestBody();
            inValue.Body.urlLink = urlLink;
            TEST_getSWFWDocumentResponse retVal = ((mfIntegrationSoap)(this)).TEST_getSWFWDocument(inValue);
            return retVal.Body.TEST_getSWFWDocumentResult;
        }
    }
}

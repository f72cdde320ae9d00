// The message contracts of the M-Files integration service reference (mfIntegrationSoap): the
// request and response wrappers and their bodies, which the client in Reference.cs fills and reads.
namespace RenreNex.MFilesServiceReference {
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class testRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="test", Namespace="http://www.ecm-integration.example/", Order=0)]
        public testRequestBody Body;
        
        public testRequest() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.ecm-integration.example/")]
    public partial class testRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string returnMsg;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class testResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="testResponse", Namespace="http://www.ecm-integration.example/", Order=0)]
        public testResponseBody Body;
        
        public testResponse() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.ecm-integration.example/")]
    public partial class testResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string testResult;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getKopaKodaItemsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getKopaKodaItems", Namespace="http://www.ecm-integration.example/", Order=0)]
        public getKopaKodaItemsRequestBody Body;
        
        public getKopaKodaItemsRequest() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.ecm-integration.example/")]
    public partial class getKopaKodaItemsRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string User;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string pass;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string kopakoda;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string version;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string predloga;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getKopaKodaItemsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getKopaKodaItemsResponse", Namespace="http://www.ecm-integration.example/", Order=0)]
        public getKopaKodaItemsResponseBody Body;
        
        public getKopaKodaItemsResponse() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.ecm-integration.example/")]
    public partial class getKopaKodaItemsResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string getKopaKodaItemsResult;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class TEST_getKopaKodaItemsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="TEST_getKopaKodaItems", Namespace="http://www.ecm-integration.example/", Order=0)]
        public TEST_getKopaKodaItemsRequestBody Body;
        
        public TEST_getKopaKodaItemsRequest() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.ecm-integration.example/")]
    public partial class TEST_getKopaKodaItemsRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string kopakoda;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string version;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string predloga;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class TEST_getKopaKodaItemsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="TEST_getKopaKodaItemsResponse", Namespace="http://www.ecm-integration.example/", Order=0)]
        public TEST_getKopaKodaItemsResponseBody Body;
        
        public TEST_getKopaKodaItemsResponse() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.ecm-integration.example/")]
    public partial class TEST_getKopaKodaItemsResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string TEST_getKopaKodaItemsResult;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getSWFWDocumentRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getSWFWDocument", Namespace="http://www.ecm-integration.example/", Order=0)]
        public getSWFWDocumentRequestBody Body;
        
        public getSWFWDocumentRequest() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.ecm-integration.example/")]
    public partial class getSWFWDocumentRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string User;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string pass;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string urlLink;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string versionType;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getSWFWDocumentResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getSWFWDocumentResponse", Namespace="http://www.ecm-integration.example/", Order=0)]
        public getSWFWDocumentResponseBody Body;
        
        public getSWFWDocumentResponse() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.ecm-integration.example/")]
    public partial class getSWFWDocumentResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string getSWFWDocumentResult;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class TEST_getSWFWDocumentRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="TEST_getSWFWDocument", Namespace="http://www.ecm-integration.example/", Order=0)]
        public TEST_getSWFWDocumentRequestBody Body;
        
        public TEST_getSWFWDocumentRequest() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.ecm-integration.example/")]
    public partial class TEST_getSWFWDocumentRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string urlLink;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class TEST_getSWFWDocumentResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="TEST_getSWFWDocumentResponse", Namespace="http://www.ecm-integration.example/", Order=0)]
        public TEST_getSWFWDocumentResponseBody Body;
        
        public TEST_getSWFWDocumentResponse() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.ecm-integration.example/")]
    public partial class TEST_getSWFWDocumentResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string TEST_getSWFWDocumentResult;
    }
    
}

namespace FenveLia.Revit.SmartBrowser.ProductVersionServiceReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLatestBuildVersion", WrapperNamespace="http://schemas.vendor.example/Tools4Revit/WebServices/SoftwareInformation", IsWrapped=true)]
    public partial class GetLatestBuildVersionRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://schemas.vendor.example/Tools4Revit/WebServices/SoftwareInformation", Order=0)]
        public string productCode;
        
        public GetLatestBuildVersionRequest() {
        }
        
        public GetLatestBuildVersionRequest(string productCode) {
            this.productCode = productCode;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLatestBuildVersionResponse", WrapperNamespace="http://schemas.vendor.example/Tools4Revit/WebServices/SoftwareInformation", IsWrapped=true)]
    public partial class GetLatestBuildVersionResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://schemas.vendor.example/Tools4Revit/WebServices/SoftwareInformation", Order=0)]
        public string GetLatestBuildVersionResult;
        
        public GetLatestBuildVersionResponse() {
        }
        
        public GetLatestBuildVersionResponse(string GetLatestBuildVersionResult) {
            this.GetLatestBuildVersionResult = GetLatestBuildVersionResult;
        }
    }
}

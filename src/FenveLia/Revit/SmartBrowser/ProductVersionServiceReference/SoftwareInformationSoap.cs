namespace FenveLia.Revit.SmartBrowser.ProductVersionServiceReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://schemas.vendor.example/Tools4Revit/WebServices/SoftwareInformation", ConfigurationName="ProductVersionServiceReference.SoftwareInformationSoap")]
    public interface SoftwareInformationSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.vendor.example/Tools4Revit/WebServices/SoftwareInformation/GetLatestBuildV" +
            "ersion", ReplyAction="*")]
        ProductVersionServiceReference.GetLatestBuildVersionResponse GetLatestBuildVersion(ProductVersionServiceReference.GetLatestBuildVersionRequest request);
    }
}

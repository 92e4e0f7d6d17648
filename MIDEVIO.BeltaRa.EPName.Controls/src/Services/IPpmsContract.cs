/*
 * Declares a WCF service contract in the tempuri.org namespace for three catalog lookups that
 * narrow step by step: categories by city, products by city and category, then crafts by city,
 * category and product, each returned as an array.
 */
namespace MIDEVIO.BeltaRa.EPName.Controls.Services {
    using MIDEVIO.BeltaRa.EPName.Controls.ApiPpms;
    using System.ServiceModel;
    
    
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://tempuri.org/")]
    internal interface IPpmsContract {
        
        [System.ServiceModel.OperationContractAttribute()]
        MIDEVIO.BeltaRa.EPName.Controls.ApiPpms.CC_EPWebCategory[] GetCategoryList(int cityID);
        
        [System.ServiceModel.OperationContractAttribute()]
        MIDEVIO.BeltaRa.EPName.Controls.ApiPpms.ProductInfo[] GetPrdouctList(int cityID, int categoryID);
        
        [System.ServiceModel.OperationContractAttribute()]
        MIDEVIO.BeltaRa.EPName.Controls.ApiPpms.CraftsType[] GetCraftList(int cityID, int categoryID, int productID);
    }
}

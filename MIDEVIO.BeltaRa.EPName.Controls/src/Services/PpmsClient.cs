/*
 * Forwards each of the three lookups straight to the WCF channel. The endpoint address is read
 * from SettingDB.ServiceUrl when a client is constructed, and PpmsService builds a new client for
 * every call, so a changed address applies from the next call.
 */
namespace MIDEVIO.BeltaRa.EPName.Controls.Services {
    using System.ServiceModel;
    using MIDEVIO.BeltaRa.EPName.Controls.ApiPpms;
    using MIDEVIO.BeltaRa.EPName.Controls.Ini;
    
    
    /// <summary>
    /// WCF client of the PPMS web service, over BasicHttpBinding at SettingDB.ServiceUrl.
    /// </summary>
    internal class PpmsClient : ClientBase<IPpmsContract>, IPpmsContract {
        
        /// <summary>
        /// Uses BasicHttpBinding with its default settings, including the default message size
        /// limits.
        /// </summary>
        public PpmsClient() :
                base(new BasicHttpBinding(), new EndpointAddress(SettingDB.ServiceUrl)) {
        }
        
        public CC_EPWebCategory[] GetCategoryList(int cityID) {
            return base.Channel.GetCategoryList(cityID);
        }
        
        public ProductInfo[] GetPrdouctList(int cityID, int categoryID) {
            return base.Channel.GetPrdouctList(cityID, categoryID);
        }
        
        public CraftsType[] GetCraftList(int cityID, int categoryID, int productID) {
            return base.Channel.GetCraftList(cityID, categoryID, productID);
        }
    }
}

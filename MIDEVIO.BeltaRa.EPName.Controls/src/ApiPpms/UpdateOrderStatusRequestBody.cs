namespace MIDEVIO.BeltaRa.EPName.Controls.ApiPpms {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    internal partial class UpdateOrderStatusRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ApiPpms.ArrayOfString orderNoList;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string handler;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public ApiPpms.ProduceStatus status;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string key;
        
        public UpdateOrderStatusRequestBody() {
        }
        
        public UpdateOrderStatusRequestBody(ApiPpms.ArrayOfString orderNoList, string handler, ApiPpms.ProduceStatus status, string key) {
            this.orderNoList = orderNoList;
            this.handler = handler;
            this.status = status;
            this.key = key;
        }
    }
}

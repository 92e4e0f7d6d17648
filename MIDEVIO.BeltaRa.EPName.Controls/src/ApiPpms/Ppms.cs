namespace MIDEVIO.BeltaRa.EPName.Controls.ApiPpms
{
    using System.CodeDom.Compiler;
    using System.Runtime.Serialization;
    using System.ServiceModel;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://tempuri.org/")]
    internal class UpdateOrderStatusSingleRequestBody
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 0)]
        public string orderNo;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 1)]
        public string handler;

        [System.Runtime.Serialization.DataMemberAttribute(Order = 2)]
        public ProduceStatus status;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 3)]
        public string key;

        public UpdateOrderStatusSingleRequestBody()
        { }

        public UpdateOrderStatusSingleRequestBody(string orderNo, string handler, ProduceStatus status, string key)
        {
            this.orderNo = orderNo;
            this.handler = handler;
            this.status = status;
            this.key = key;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://tempuri.org/")]
    internal class HBSFormulaPriceRequestBody
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 0)]
        public string ProductCode;

        [System.Runtime.Serialization.DataMemberAttribute(Order = 1)]
        public int PageCount;

        [System.Runtime.Serialization.DataMemberAttribute(Order = 2)]
        public int Num;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 3)]
        public string UserLevelCode;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 4)]
        public string key;

        public HBSFormulaPriceRequestBody()
        { }

        public HBSFormulaPriceRequestBody(string ProductCode, int PageCount, int Num, string UserLevelCode, string key)
        {
            this.ProductCode = ProductCode;
            this.PageCount = PageCount;
            this.Num = Num;
            this.UserLevelCode = UserLevelCode;
            this.key = key;
        }
    }
}

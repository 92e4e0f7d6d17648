namespace MIDEVIO.BeltaRa.EPName.Controls.ApiPpms {
    /// <summary>
    /// ProduceStatus
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProduceStatus", Namespace="http://tempuri.org/")]
    internal enum ProduceStatus : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        待生产 = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        生产中 = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        生产完成 = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        配送中 = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        生产取消 = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        待下生产单 = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        生产异常 = 6,
    }
    
    /// <summary>
    /// OrderStatus
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OrderStatus", Namespace="http://tempuri.org/")]
    internal enum OrderStatus : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        等待付款 = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        已付款未生产 = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        交易成功 = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        交易关闭 = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        生产中 = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        等待收货 = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        异常处理 = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        异常处理完毕 = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        生产异常 = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        配货中 = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        待生产 = 10,
    }
}

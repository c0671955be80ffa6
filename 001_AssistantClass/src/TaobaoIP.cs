using System;
namespace AssistantClass
{
    /// <summary>
    /// 返回结果
    /// </summary>
    public struct TaobaoIP
    {
        /// <summary>
        /// A default TaobaoIP has code 0.
        /// </summary>
        public int code;
        /// <summary>
        /// This is a struct, so data is never null; in an unset result every string in it is null.
        /// </summary>
        public TaobaoIP_Data data;
        /// <summary>
        /// Serializers that honour this attribute leave errorMsg out of what they write and read.
        /// </summary>
        [NonSerialized]
        public string errorMsg;
    }

    /// <summary>
    /// 结果描述
    /// </summary>
    public struct TaobaoIP_Data
    {
        /// <summary>
        /// IP
        /// </summary>
        public string ip; 
        /// <summary>
        /// 国家
        /// </summary>
        public string country; 
        /// <summary>
        /// 区域
        /// </summary>
        public string area; 
        /// <summary>
        /// 省份
        /// </summary>
        public string region; 
        /// <summary>
        /// 城市
        /// </summary>
        public string city; 
        /// <summary>
        /// 互联网服务提供商
        /// </summary>
        public string isp; 
        /// <summary>
        /// 国家ID
        /// </summary>
        public string country_id; 
        /// <summary>
        /// 区域ID
        /// </summary>
        public string area_id; 
        /// <summary>
        /// 省份ID
        /// </summary>
        public string region_id; 
        /// <summary>
        /// 城市ID
        /// </summary>
        public string city_id; 
        /// <summary>
        /// 县/镇/乡ID
        /// </summary>
        public string county_id; 
        /// <summary>
        /// 互联网服务提供商ID
        /// </summary>
        public string isp_id; 
    }
}

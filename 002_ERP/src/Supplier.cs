namespace ERP
{
    /// <summary>
    /// 联系人资料
    /// </summary>
    public class Supplier
    {
        #region 联系人属性
        /// <summary>
        /// 分组
        /// </summary>
        public string Group { get; set; }
        /// <summary>
        /// 手机
        /// </summary>
        public string Mobile { get; set; }
        /// <summary>
        /// 联系人姓名
        /// </summary>
        public string SupplierName { get; set; }
        /// <summary>
        /// 电话
        /// </summary>
        public string Telephone { get; set; }
        /// <summary>
        /// 邮箱
        /// </summary>
        public string Email { get; set; }
        /// <summary>
        /// 公司名称
        /// </summary>
        public string Company { get; set; }
        /// <summary>
        /// QQ
        /// </summary>
        public string QQ_Number { get; set; }
        /// <summary>
        /// 公司地址
        /// </summary>
        public string Address { get; set; }
        /// <summary>
        /// 第二联系人
        /// </summary>
        public string SupplierName2 { get; set; }
        /// <summary>
        /// Third contact name, paired with 第三联系人 below. Every property here is separate
        /// auto-property storage. The Chinese-named copies are not linked to the English ones, so
        /// writing one set leaves the other unchanged. All values are plain strings with no format
        /// checks. Mobile, Telephone, Email and QQ_Number keep whatever text is assigned, including
        /// null or empty.
        /// </summary>
        public string SupplierName3 { get; set; }
        /// <summary>
        /// 备用联系人
        /// </summary>
        public string SupplierName4 { get; set; }
        /// <summary>
        /// 其他信息
        /// </summary>
        public string OtherInfo { get; set; }
        /// <summary>
        /// 备注信息
        /// </summary>
        public string RemarkInfo { get; set; } 
        #endregion
        #region 供测试用的属性
        /// <summary>供测试用</summary>
        public string 分组 { get; set; }
        /// <summary>供测试用</summary>
        public string 手机 { get; set; }
        /// <summary>供测试用</summary>
        public string 联系人姓名 { get; set; }
        /// <summary>供测试用</summary>
        public string 电话 { get; set; }
        /// <summary>供测试用</summary>
        public string 邮箱 { get; set; }
        /// <summary>供测试用</summary>
        public string 公司名称 { get; set; }
        /// <summary>供测试用</summary>
        public string QQ { get; set; }
        /// <summary>供测试用</summary>
        public string 公司地址 { get; set; }
        /// <summary>供测试用</summary>
        public string 第二联系人 { get; set; }
        /// <summary>供测试用</summary>
        public string 第三联系人 { get; set; }
        /// <summary>供测试用</summary>
        public string 备用联系人 { get; set; }
        /// <summary>供测试用</summary>
        public string 其他信息 { get; set; }
        /// <summary>供测试用</summary>
        public string 备注信息 { get; set; } 
        #endregion
    }
}

namespace ECTD.BLL {
    /// <summary>
    /// 授权状态
    /// </summary>
    public enum LicenseState {
        /// <summary>
        /// 未激活
        /// </summary>
        UnActive = -1,
        /// <summary>
        /// 已经过期
        /// </summary>
        Overdue = 0,
        /// <summary>
        /// 可用
        /// </summary>
        Active = 1,
    }

    /// <summary>
    /// 授权申请方式
    /// </summary>
    public enum LicenseApplyWay {
        /// <summary>
        /// Numbering starts at 1, so an unset LicenseApplyWay is 0 and matches no member.
        /// </summary>
        OfficialWebsite = 1,
        Artificial = 2,
        Own = 3
    }
}

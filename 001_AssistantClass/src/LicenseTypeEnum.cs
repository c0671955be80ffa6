namespace AssistantClass {
    /// <summary>
    /// 授权类型
    /// </summary>
    public enum LicenseTypeEnum {
        /// <summary>
        /// Starts at 1; a default value of 0 names no member.
        /// </summary>
        Cycle = 1,
        Frequency = 2,
    }
}

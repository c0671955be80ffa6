namespace AssistantClass
{
    /// <summary>
    /// 编码旋转角度
    /// </summary>
    public enum RotationAngles
    {
        /// <summary>
        /// 竖向
        /// </summary>
        Zero_Degrees,

        /// <summary>
        /// 横向
        /// </summary>
        Ninety_Degrees,

        /// <summary>
        /// 竖向相反
        /// </summary>
        One_Hundred_Eighty_Degrees,

        /// <summary>
        /// 横向相反
        /// </summary>
        Two_Hundred_Seventy_Degrees
    }
}

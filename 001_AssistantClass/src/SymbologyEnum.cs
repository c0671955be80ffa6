/*
 * Declares, as enums with no logic, the barcode symbologies, the Code 128 character set choices
 * and the MD5 checksum kinds.
 */
namespace AssistantClass
{
    /// <summary>
    /// 编码类型
    /// </summary>
    public enum Symbologies
    {
        /// <summary>
        /// Codabar takes the implicit value 0, so it is what an unset Symbologies value holds.
        /// </summary>
        Codabar,
        Code11,
        Code128,
        Code39,
        Code39Ext,
        Code93,
        Code93Ext,
        Ean13,
        Ean8,
        Ind25,
        Interleaved25,
        Mat25,
        MSI,
        Postnet,
        Planet,
        Telepen,
        UPCa,
        UPCe
  
    }
    /// <summary>
    /// 编码ASCII字符集
    /// </summary>
    public enum Code128CharacterSets
    {
        /// <summary>
        /// Auto is 0, so an unset Code128CharacterSets value means Auto.
        /// </summary>
        Auto = 0,
        A = 1,
        B = 2,
        C = 3,
    }
    
    /// <summary>
    /// 校验和类型枚举
    /// </summary>
    public enum ChecksumType
    {
        /// <summary>
        /// 32位
        /// </summary>
        MD5_32 = 0,
        /// <summary>
        /// 47位
        /// </summary>
        MD5_47
    }
}

namespace AssistantClass.EntityView
{
    /// <summary>
    /// 字段实体（反射出的字段及其待翻译的标题）
    /// </summary>
    public class FieldEntity
    {
        /// <summary>
        /// 字段名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 标题（字段值）
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// 翻译后的标题
        /// </summary>
        public string TranslateCaption { get; set; }

        /// <summary>
        /// 语言类型
        /// </summary>
        public string LanguageType { get; set; }

        /// <summary>
        /// 语言名称
        /// </summary>
        public string LanguageName { get; set; }
    }

    /// <summary>
    /// 控件实体（界面控件及其待翻译的标题）
    /// </summary>
    public class ControlEntity
    {
        /// <summary>
        /// 控件名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 标题（控件文本）
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// 翻译后的标题
        /// </summary>
        public string TranslateCaption { get; set; }

        /// <summary>
        /// 控件类型名
        /// </summary>
        public string ControlTypeName { get; set; }

        /// <summary>
        /// 语言类型
        /// </summary>
        public LanguageType LanguageType { get; set; }

        /// <summary>
        /// 语言名称
        /// </summary>
        public string LanguageName { get; set; }

        /// <summary>
        /// 控件类型
        /// </summary>
        public ControlType ControlType { get; set; }
    }

    /// <summary>
    /// 语言字典
    /// </summary>
    public class Language_Dictionary
    {
    }

    /// <summary>
    /// 未翻译的语言字典
    /// </summary>
    public class Language_Empty_Dictionary
    {
    }
}

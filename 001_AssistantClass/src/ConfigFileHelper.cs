using System.Collections.Generic;
using System.IO;
using System.Text;

namespace AssistantClass
{
    /// <summary>
    /// 配置文件帮助类：UTF-8 文本，每行一个“键=值”，写入某个键时立即保存
    /// </summary>
    public class ConfigFileHelper
    {
        private readonly string _path;
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        private ConfigFileHelper(string path)
        {
            _path = path;
        }

        /// <summary>
        /// 读取配置文件，文件不存在时创建
        /// </summary>
        /// <param name="path">配置文件路径</param>
        public static ConfigFileHelper LoadOrCreateFile(string path)
        {
            ConfigFileHelper config = new ConfigFileHelper(path);
            if (!File.Exists(path))
            {
                config.Save();
            }
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                int index = line.IndexOf('=');
                if (index > 0)
                {
                    config._values[line.Substring(0, index)] = line.Substring(index + 1);
                }
            }
            return config;
        }

        /// <summary>
        /// 读取或写入配置项；不存在的键读出空字符串，写入后立即保存
        /// </summary>
        /// <param name="key">键</param>
        public string this[string key]
        {
            get
            {
                string value;
                return _values.TryGetValue(key, out value) ? value : string.Empty;
            }
            set
            {
                _values[key] = value ?? string.Empty;
                Save();
            }
        }

        /// <summary>
        /// 保存到配置文件
        /// </summary>
        private void Save()
        {
            StringBuilder content = new StringBuilder();
            foreach (KeyValuePair<string, string> item in _values)
            {
                content.Append(item.Key).Append('=').Append(item.Value).AppendLine();
            }
            File.WriteAllText(_path, content.ToString(), new UTF8Encoding(false));
        }
    }
}

/*
 * Checks library helpers that run without a host: ciphers and digests, serialization, number and
 * string conversions, query-string decoding, media player HTML, web list controls, thumbnails, id
 * and format checks, model filling, extension methods and ServiceWrap across an AppDomain. Most
 * tests pair an operation with its inverse or compare it with fixed expected values. The only
 * shared state touched is Encrypt.Encryption and Encrypt.MD5Key; L2 sets Encryption back to false
 * at its end so other tests get digests without the key.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml.Linq;
using Image = System.Drawing.Image;
using CheckBox = System.Web.UI.WebControls.CheckBox;
using AssistantClass;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 不需要宿主的类库任务：L1、L2、L4、L7、L10–L13、L20、L24–L28。
    /// </summary>
    public class HelperTests
    {
        [Fact]
        public void L1_CipherPairsRoundTrip()
        {
            const string text = "供应商 ABC-123";
            // Round trip with the built-in key; the next pair uses a 16-byte key of the values 1
            // to 16, and the two keys must give different ciphertext.
            Assert.Equal(text, Encrypt.DESDecrypt(Encrypt.DESEncrypt(text)));
            byte[] key = Enumerable.Range(1, 16).Select(i => (byte)i).ToArray();
            Assert.Equal(text, Encrypt.DESDecrypt(Encrypt.DESEncrypt(text, key), key));
            Assert.NotEqual(Encrypt.DESEncrypt(text), Encrypt.DESEncrypt(text, key));

            // DESASCIIEncrypt yields lowercase hex only, and the same eight-character key reverses
            // it.
            string hex = Encrypt.DESASCIIEncrypt(text, "12345678");
            Assert.Matches("^[0-9a-f]+$", hex);
            Assert.Equal(text, Encrypt.DESASCIIDecrypt(hex, "12345678"));

            string hashed = Encrypt.EncryptStrByHash("password");
            Assert.Equal("password", Encrypt.DecrypStrByHash(hashed));
            // The test expects ReEncryptStrByHash to equal everything after the first 16
            // characters of the hashed form.
            Assert.Equal(hashed.Substring(16), Encrypt.ReEncryptStrByHash("password"));
            // Empty input gives an empty result, and so does a string too short to be a hashed
            // form.
            Assert.Equal(string.Empty, Encrypt.EncryptStrByHash(""));
            Assert.Equal(string.Empty, Encrypt.DecrypStrByHash("too short"));
            Assert.Equal("密码 password", Encrypt.DecrypStrByHash(Encrypt.EncryptStrByHash("密码 password")));

            // Triple DES takes a 24-byte key and an 8-byte IV, both passed as Base64 strings.
            string desKey = Convert.ToBase64String(Enumerable.Range(1, 24).Select(i => (byte)i).ToArray());
            string desIv = Convert.ToBase64String(new byte[8]);
            Assert.Equal(text, Encrypt.Decrypt3DES(Encrypt.Encrypt3DES(text, desKey, desIv), desKey, desIv));

            // The English-letter pair turns abc into dcb and back; the Chinese pair changes its
            // text and restores it.
            Assert.Equal("dcb", Encrypt.EnCryptEnStr("abc"));
            Assert.Equal("abc", Encrypt.DeCryptEnStr("dcb"));
            Assert.Equal("中文", Encrypt.DeCryptCnStr(Encrypt.EnCryptCnStr("中文")));
            Assert.NotEqual("中文", Encrypt.EnCryptCnStr("中文"));
        }

        [Fact]
        public void L2_DigestsMatchKnownMd5Values()
        {
            // Md5To16 is characters 8 to 23 of the 32-digit form: 900150983CD24FB0D6963F7D28E17F72
            // gives 3CD24FB0D6963F7D.
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", Encrypt.Md5To32("abc"));
            Assert.Equal("3CD24FB0D6963F7D", Encrypt.Md5To16("abc"));
            // Md5 returns lowercase hex with a value of its own, unlike the two uppercase forms
            // above.
            Assert.Equal("a7a7c00afb50a5e38ec32b125193f55c", Encrypt.Md5("abc"));
            // The string overload gives the same digest as the checksum test's UTF-16LE string,
            // while the stream overload hashes the raw ASCII bytes and matches Md5To32.
            Assert.Equal("CE1473CF80C6B3FDA8E3DFC006ADC315", Encrypt.GetMD5CodeDirect("abc"));
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", Encrypt.GetMD5CodeDirect(new MemoryStream(Encoding.ASCII.GetBytes("abc"))));

            // With Encryption off, GetMD5Code gives the same value as GetMD5CodeDirect.
            Encrypt.Encryption = false;
            Assert.Equal("CE1473CF80C6B3FDA8E3DFC006ADC315", Encrypt.GetMD5Code("abc"));
            Encrypt.Encryption = true;
            Encrypt.MD5Key = "k";
            // 加上密钥后等于 "kabc" 的摘要
            Assert.Equal(Encrypt.GetMD5CodeDirect("kabc"), Encrypt.GetMD5Code("abc"));
            // Static settings are reset so later tests see digests without the key.
            Encrypt.Encryption = false;
        }

        [Fact]
        public void L4_SelvoraDesEncodeAndCreatedKey()
        {
            // Encode and Decode reverse each other on mixed Chinese and Latin text.
            Assert.Equal("数据 data", SelvoraDESHelper.Decode(SelvoraDESHelper.Encode("数据 data")));
            Assert.NotEqual("数据 data", SelvoraDESHelper.Encode("数据 data"));
            // Input that is not Base64 gives null instead of an exception.
            Assert.Null(SelvoraDESHelper.Decode("不是base64"));

            SelvoraDESHelper des = SelvoraDESHelper.CreateDES();
            Assert.Equal("数据 data", des.Decrypt(des.Encrypt("数据 data")));
            // Three bytes are not a whole 8-byte DES block, and Decrypt returns null for them.
            Assert.Null(des.Decrypt(new byte[] { 1, 2, 3 }));
        }

        [Serializable]
        public class Sample
        {
            public string Name;
            public List<int> Values = new List<int>();
        }

        [Fact]
        public void L7_SerializationRoundTripsAndDeepCopy()
        {
            Sample sample = new Sample { Name = "样本", Values = { 1, 2, 3 } };
            // Each serialize helper is paired with its matching deserializer, and all four restore
            // the data.
            Assert.Equal("样本", IOHelper.Deserialize<Sample>(IOHelper.Serialize(sample)).Name);
            Assert.Equal(new[] { 1, 2, 3 }, IOHelper.Deserialize<Sample>(IOHelper.SerializeToBytes(sample)).Values);
            Assert.Equal("样本", IOHelper.DeserializeFromBase64String<Sample>(IOHelper.SerializeToBase64String(sample)).Name);
            Assert.Equal("样本", IOHelper.Deserialize<Sample>(IOHelper.SerializeToString(sample)).Name);
            // Deserializing into the wrong type gives null instead of an exception.
            Assert.Null(IOHelper.Deserialize<string>(IOHelper.SerializeToBytes(sample)));

            // After the deep copy the list is a separate instance: adding to the copy leaves the
            // original with three items.
            Sample copy = (Sample)IOHelper.DeepCopy(sample);
            Assert.NotSame(sample, copy);
            copy.Values.Add(4);
            Assert.Equal(3, sample.Values.Count);
        }

        [Fact]
        public void L10_NumberChecks()
        {
            // IsNumber takes a sign and a leading dot, but not a trailing dot, two dots, letters
            // or an empty string.
            Assert.True(TypeConvertHelper.IsNumber("-12.5"));
            Assert.True(TypeConvertHelper.IsNumber(".5"));
            Assert.False(TypeConvertHelper.IsNumber("5."));
            Assert.False(TypeConvertHelper.IsNumber("1.2.3"));
            Assert.False(TypeConvertHelper.IsNumber("12a"));
            Assert.False(TypeConvertHelper.IsNumber(""));
            // IsNumeric takes a plus sign but not exponent notation, and IsNumericArray is false
            // for an empty array.
            Assert.True(TypeConvertHelper.IsNumeric("+1.5"));
            Assert.False(TypeConvertHelper.IsNumeric("1e5"));
            Assert.True(TypeConvertHelper.IsNumericArray(new[] { "1", "2.5" }));
            Assert.False(TypeConvertHelper.IsNumericArray(new string[0]));
            Assert.True(TypeConvertHelper.IsDouble("12.5"));
            // IsDouble rejects a negative value, and IsInt rejects a decimal point.
            Assert.False(TypeConvertHelper.IsDouble("-1"));
            Assert.True(TypeConvertHelper.IsInt("-42"));
            Assert.False(TypeConvertHelper.IsInt("4.2"));
            Assert.True(TypeConvertHelper.IsFraction("3/4"));
            // A zero denominator makes the fraction invalid.
            Assert.False(TypeConvertHelper.IsFraction("3/0"));
            Assert.True(TypeConvertHelper.IsUnsign("3.5"));
            Assert.False(TypeConvertHelper.IsUnsign("-3"));
            // Thousands groups must have three digits, so 1,23.5 fails.
            Assert.True(TypeConvertHelper.IsDecimal("1,234.5"));
            Assert.False(TypeConvertHelper.IsDecimal("1,23.5"));
            // Two decimal places pass with 2, three fail, and text that is not a number fails.
            Assert.True(TypeConvertHelper.IsMatchDigits("3.14", 2));
            Assert.False(TypeConvertHelper.IsMatchDigits("3.141", 2));
            Assert.False(TypeConvertHelper.IsMatchDigits("abc", 2));
        }

        [Fact]
        public void L10_Conversions()
        {
            // Trailing zeros are cut with the dot when nothing is left after it; a whole number
            // keeps its zeros.
            Assert.Equal("1.5", TypeConvertHelper.CutLastZero("1.500"));
            Assert.Equal("2", TypeConvertHelper.CutLastZero("2.000"));
            Assert.Equal("100", TypeConvertHelper.CutLastZero("100"));
            // 3/4 gives 0.75, a zero denominator or an empty string gives 0, and a plain number is
            // taken as is.
            Assert.Equal(0.75, TypeConvertHelper.TransactFraction("3/4"));
            Assert.Equal(0.0, TypeConvertHelper.TransactFraction("3/0"));
            Assert.Equal(0.0, TypeConvertHelper.TransactFraction(""));
            Assert.Equal(3.0, TypeConvertHelper.TransactFraction("3"));
            // Full-width digits become half-width; other characters are kept.
            Assert.Equal("2024年", TypeConvertHelper.ConversionSBCCaseTODBCCase("２０２４年"));
            Assert.Equal("1234", TypeConvertHelper.ReplaceNumberComma("1,234", null));
            // Nullable types are unwrapped; any other type, generic or not, is returned unchanged.
            Assert.Equal(typeof(int), TypeConvertHelper.GetUnderlyingType(typeof(int?)));
            Assert.Equal(typeof(string), TypeConvertHelper.GetUnderlyingType(typeof(string)));
            Assert.Equal(typeof(List<int>), TypeConvertHelper.GetUnderlyingType(typeof(List<int>)));
            // Matching is case-insensitive, so TRUE and False are read regardless of the default.
            Assert.True(TypeConvertHelper.StringToBool("TRUE", false));
            Assert.False(TypeConvertHelper.StringToBool("False", true));
            Assert.True(TypeConvertHelper.StringToBool("是", true));
            Assert.Equal(42, TypeConvertHelper.ObjectToInt("42", 0));
            Assert.Equal(-1, TypeConvertHelper.ObjectToInt(null, -1));
            Assert.Equal(2.5f, TypeConvertHelper.ObjectToFloat("2.5", 0f));
            // Eleven digits, a malformed number and a lone minus sign all fall back to the default
            // of 7.
            Assert.Equal(7f, TypeConvertHelper.ObjectToFloat("12345678901", 7f));
            Assert.Equal(7f, TypeConvertHelper.ObjectToFloat("1.x", 7f));
            Assert.Equal(7f, TypeConvertHelper.ObjectToFloat("-", 7f));
            Assert.Equal(3.25m, TypeConvertHelper.ObjectToDecimal("3.25", 0m));
            Assert.Equal(new DateTime(2024, 5, 6), TypeConvertHelper.ObjectToDateTime("2024-05-06", DateTime.MinValue));
            // Text that is not a date returns the given default.
            Assert.Equal(new DateTime(2000, 1, 1), TypeConvertHelper.ObjectToDateTime("不是日期", new DateTime(2000, 1, 1)));
        }

        [Fact]
        public void L11_StringExtensions()
        {
            // The slash is invalid in a file name and is removed.
            Assert.Equal("ab.txt", "a/b.txt".RemoveInvalidFileNameChars());
            Assert.Equal(string.Empty, ((string)null).EmptyIfNull());
            // Both CRLF and bare LF become <br/>, and two spaces become Const.HTML_SPACE.
            Assert.Equal("a<br/>b<br/>c", "a\r\nb\nc".ToHtml());
            Assert.Equal(Const.HTML_SPACE, "  ".ToHtml());
            // DeleteMM drops spaces and the mm unit and uppercases x; the second case turns ф into
            // Φ and a long dash into a hyphen.
            Assert.Equal("10X20", "10 x 20 mm".DeleteMM());
            Assert.Equal("Φ5-6", "ф5—6".DeleteMM());
            // Quote, newline and backslash are each escaped with a backslash.
            Assert.Equal("it\\'s\\n\\\\", "it's\n\\".ToJavaScriptString());
            Assert.Equal("abc", "abcdef".TextCut(3));
            Assert.True(((string)null).IsNullOrWhiteSpace());
            Assert.False(" a ".IsNullOrWhiteSpace());
            // The text is trimmed, cut to three characters and given ..., while Const.HTML_SPACE
            // comes back unchanged.
            Assert.Equal("abc...", "  abcdef ".TextTrimming(3));
            Assert.Equal(Const.HTML_SPACE, Const.HTML_SPACE.TextTrimming(2));
            Assert.Equal("a b", "a\u0001b".ReplaceInvalidXmlChar());
            // & is used when the URL already has a query, ? otherwise; a space becomes + and
            // non-ASCII text becomes lowercase UTF-8 percent codes.
            Assert.Equal("a.aspx?x=1&y=a+b", "a.aspx?x=1".AppendQueryString("y", "a b"));
            Assert.Equal("a.aspx?y=%e4%b8%ad", "a.aspx".AppendQueryString("y", "中"));
        }

        [Fact]
        public void L12_QueryStringsAndDecoding()
        {
            // Keys match without regard to case, a value keeps everything after the first =, and a
            // key without a value reads as null; a trailing & adds nothing.
            var query = UriHelper.GetQueryString("?a=1&B=x=y&c&d=");
            Assert.Equal("1", query["A"]);
            Assert.Equal("x=y", query["b"]);
            Assert.Null(query["c"]);
            Assert.Null(query["d"]);
            Assert.Equal("1", UriHelper.GetQueryString("a=1&")["a"]);

            // With true each value is decoded: name holds UTF-8 bytes, while city only decodes as
            // 北京 under GB2312, as the explicit-encoding call below shows.
            var encoded = UriHelper.GetQueryString("name=%E4%B8%AD%E6%96%87&city=%B1%B1%BE%A9", null, true);
            Assert.Equal("中文", encoded["name"]);
            Assert.Equal("北京", encoded["city"]);

            Assert.Equal("中文", UriHelper.GetQueryString("q=%E4%B8%AD%E6%96%87")["q"]);
            Assert.Equal("中文", UriHelper.MyUrlDeCode("%E4%B8%AD%E6%96%87", null));
            // Lowercase percent codes decode the same as uppercase, and null input gives null.
            Assert.Equal("中文", UriHelper.MyUrlDeCode("%e4%b8%ad%e6%96%87", null));
            Assert.Equal("北京", UriHelper.MyUrlDeCode("%B1%B1%BE%A9", null));
            Assert.Equal("北京", UriHelper.MyUrlDeCode("%B1%B1%BE%A9", Encoding.GetEncoding("gb2312")));
            Assert.Null(UriHelper.MyUrlDeCode(null, null));
        }

        [Fact]
        public void L13_RenderHtmlChoosesThePlayerByExtension()
        {
            // A blank path returns the failure text instead of markup.
            Assert.Equal("影音文件加载失败！", VideoPlayerHelper.RenderHtml(" "));
            // The extension is matched without regard to case, and the given size appears in the
            // markup.
            string avi = VideoPlayerHelper.RenderHtml("v/clip.AVI", 640, 480);
            Assert.Contains("<EMBED id=MediaPlayer", avi);
            Assert.Contains("width='640' height='480'", avi);
            // HTML5 video formats default to 380 by 220.
            Assert.Contains("<video width=\"380\" height=\"220\"", VideoPlayerHelper.RenderHtml("a.webm"));
            Assert.Contains("type=\"video/ogg\"", VideoPlayerHelper.RenderHtml("a.ogg"));
            Assert.Contains("FlashVars='init=yes&check=true'", VideoPlayerHelper.RenderHtml("a.swf"));
            // For mp3 the given 10 by 10 is replaced by 260 by 64, and both the path and the title
            // are HTML-encoded.
            string mp3 = VideoPlayerHelper.RenderHtml("a&<b>.mp3", 10, 10, "song & tune.mp3");
            Assert.Contains("height=\"64\" width=\"260\"", mp3);
            Assert.Contains("a&amp;&lt;b&gt;.mp3", mp3);
            Assert.Contains("value=\"song &amp; tune.mp3\"", mp3);
            // A path without an extension falls back to the Media Player plugin type.
            Assert.Contains("application/x-mplayer2", VideoPlayerHelper.RenderHtml("no-extension"));
            Assert.Contains("classid='clsid:D27CDB6E-AE6D-11cf-96B8-444553540000'", VideoPlayerHelper.RenderHtml("a.flv"));
            Assert.Contains("0055595A' id=MediaPlayer", VideoPlayerHelper.RenderHtml("a.mpg"));
            // The mp4 path is written into src exactly as given.
            Assert.Contains("src=\"v/clip.mp4\" align=", VideoPlayerHelper.RenderHtml("v/clip.mp4"));
        }

        [Fact]
        public void L20_WebListHelpers()
        {
            DropDownList list = new DropDownList();
            // Each item's value is its index in the source array.
            list.Items.AddRange(ControlHelper.GenerateListItem(new[] { "请选择", "甲", "乙" }));
            // With start 2 and count 2 the first item is kept at index 0 and items 2 and 3 follow,
            // giving values 0, 2 and 3.
            ListItem[] part = ControlHelper.GenerateListItem(new[] { "请选择", "甲", "乙", "丙", "丁" }, 2, 2);
            Assert.Equal(new[] { "请选择", "乙", "丙" }, part.Select(i => i.Text));
            Assert.Equal(new[] { "0", "2", "3" }, part.Select(i => i.Value));
            // The item is chosen by value, so 2 selects 乙.
            ControlHelper.SetSelectControlDefaultValue(list, "2");
            Assert.Equal("乙", list.SelectedItem.Text);
            ControlHelper.DeleteSelectControlValue(list, "1");
            Assert.Equal(new[] { "0", "2" }, list.Items.Cast<ListItem>().Select(i => i.Value));

            HtmlInputText input = new HtmlInputText();
            // Other controls take the value directly: a text input gets Value and a check box is
            // checked by true.
            ControlHelper.SetSelectControlDefaultValue(input, "值");
            Assert.Equal("值", input.Value);
            CheckBox check = new CheckBox();
            ControlHelper.SetSelectControlDefaultValue(check, "true");
            Assert.True(check.Checked);

            HtmlSelect select = new HtmlSelect();
            select.Items.Add(new ListItem("a", "1"));
            select.Items.Add(new ListItem("b", "1"));
            // With two items sharing value 1, only the first is removed from the HtmlSelect.
            ControlHelper.DeleteSelectControlValue(select, "1");
            Assert.Equal("b", select.Items.Cast<ListItem>().Single().Text);
            RadioButtonList radios = new RadioButtonList();
            radios.Items.Add(new ListItem("a", "1"));
            ControlHelper.DeleteSelectControlValue(radios, "1");
            Assert.Empty(radios.Items);

            // Start 1 and count 3 keep item 0 and then take items 1 to 3.
            ListItem[] items = ControlHelper.GenerateListItem(new[] { "a", "b", "c", "d", "e" }, 1, 3);
            Assert.Equal(new[] { "0", "1", "2", "3" }, items.Select(i => i.Value));
            // DeleteListItemValue removes every item with value x, leaving b and d.
            Assert.Equal(new[] { "b", "d" }, ControlHelper.DeleteListItemValue(new[] { new ListItem("a", "x"), new ListItem("b", "y"), new ListItem("c", "x"), new ListItem("d", "z") }, "x").Select(i => i.Text));

            // Spaces and punctuation are stripped while letters, digits, Chinese characters and
            // commas stay; with the pattern [a-z], every letter of 1a2B goes, leaving 12.
            Assert.Equal("1,2中", ControlHelper.GetComboCheckBoxValue("1, 2 中!"));
            Assert.Equal("xyz12", ControlHelper.GetComboCheckBoxValue("x;y<z> (1)+[2]"));
            Assert.Equal("12", ControlHelper.GetComboCheckBoxValue("1a2B", "[a-z]"));
        }

        [Fact]
        public void L24_ThumbnailKeepsTheAspectRatioAndNeverEnlarges()
        {
            using (Temp temp = new Temp())
            {
                using (Bitmap picture = new Bitmap(400, 200))
                {
                    using (Graphics g = Graphics.FromImage(picture))
                    {
                        g.Clear(Color.Red);
                    }
                    picture.Save(temp["a.png"]);
                }
                // 400 by 200 fitted into 100 by 100 scales by a quarter, giving 100 by 50.
                ThumbnailHelper.MakeThumbnail(temp["a.png"], temp["small.jpg"], 100, 100);
                using (Image small = Image.FromFile(temp["small.jpg"]))
                {
                    Assert.Equal(new Size(100, 50), small.Size);
                }
                // A box larger than the picture keeps it at 400 by 200 instead of enlarging it.
                ThumbnailHelper.MakeThumbnail(temp["a.png"], temp["same.jpg"], 800, 800);
                using (Image same = Image.FromFile(temp["same.jpg"]))
                {
                    Assert.Equal(new Size(400, 200), same.Size);
                }
                // A missing source throws an exception whose message starts with the helper's
                // error text, and no output file is left.
                Exception missing = Assert.ThrowsAny<Exception>(() => ThumbnailHelper.MakeThumbnail(temp["missing.png"], temp["none.jpg"], 100, 100));
                Assert.StartsWith("生成缩略图时出现错误", missing.Message);
                Assert.False(File.Exists(temp["none.jpg"]));
            }
        }

        [Fact]
        public void L25_BaseModelIdsAndChecks()
        {
            // Format N gives 32 lowercase hex digits, while the default format with hyphens gives
            // 36 characters.
            Assert.Matches("^[0-9a-f]{32}$", BaseModel.GetGuidStr("N"));
            Assert.Equal(36, BaseModel.GetGuidStr().Length);
            Assert.NotEqual(BaseModel.GetGuidLong(), BaseModel.GetGuidLong());
            Assert.Matches("^-?[0-9]+$", BaseModel.GetGuidLongStr());
            Assert.True(BaseModel.IsDigitOrLetter("abC12"));
            Assert.False(BaseModel.IsDigitOrLetter("ab_1"));
            Assert.True(BaseModel.IsMD5Format32(Encrypt.Md5To32("x")));
            Assert.False(BaseModel.IsMD5Format32("abc"));
            Assert.True(BaseModel.IsOnlyNumber("0123"));
            Assert.False(BaseModel.IsOnlyNumber("1.5"));
            // Matches are counted without overlap, so aaa contains aa once.
            Assert.Equal(3, BaseModel.SubstringCount("ababab", "ab"));
            Assert.Equal(1, BaseModel.SubstringCount("aaa", "aa"));
            Assert.Equal(0, BaseModel.SubstringCount("abc", "x"));
        }

        public class Model
        {
            public int Count { get; set; }
            public string Name { get; set; }
            public string Note { get; set; }
            public decimal Price { get; set; }
            public DateTime Day { get; set; }
            public int? Optional { get; set; }
            public string Fixed { get { return "固定"; } }
        }

        [Fact]
        public void L26_FillModelReplacesNullStringsAndKeepsValues()
        {
            Model model = new Model { Count = 5, Note = "备注", Price = 1.5m, Day = new DateTime(2024, 1, 2) };
            // FillTModel returns the same instance, turns null strings into empty ones and leaves
            // set values, the null int? and the read-only property untouched.
            Assert.Same(model, FillModel.FillTModel(model));
            Assert.Equal(string.Empty, model.Name);
            Assert.Equal("备注", model.Note);
            Assert.Equal(5, model.Count);
            Assert.Equal(1.5m, model.Price);
            Assert.Equal(new DateTime(2024, 1, 2), model.Day);
            Assert.Null(model.Optional);
            Assert.Equal("固定", model.Fixed);
        }

        [Fact]
        public void L27_Extensions()
        {
            DataTable table = new DataTable();
            table.Columns.Add("名称");
            table.Columns.Add("数量", typeof(int));
            DataRow row = table.Rows.Add("甲", null);
            // Keys are column names and a null cell comes back as DBNull; a null row gives an
            // empty dictionary.
            IDictionary<string, object> values = row.ToDictionary();
            Assert.Equal("甲", values["名称"]);
            Assert.Equal(DBNull.Value, values["数量"]);
            Assert.Empty(((DataRow)null).ToDictionary());

            // The name is COLUMN plus 32 hex digits and is not yet used in the table.
            string column = table.GeneralRandomColumnName();
            Assert.Matches("^COLUMN[0-9a-f]{32}$", column);
            Assert.False(table.Columns.Contains(column));

            ICollection<int> numbers = new List<int> { 1 };
            // AddRange accepts both a collection and a plain sequence, and a null target throws
            // ArgumentNullException.
            numbers.AddRange((ICollection<int>)new[] { 2, 3 });
            numbers.AddRange(Enumerable.Range(4, 2));
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, numbers);
            Assert.Throws<ArgumentNullException>(() => ((ICollection<int>)null).AddRange(Enumerable.Empty<int>()));

            XElement parent = XElement.Parse("<a><b>值</b><c/></a>");
            // An empty child element gives an empty string, while a missing one gives null.
            Assert.Equal("值", parent.SafeGetChildElementValue("b"));
            Assert.Equal(string.Empty, parent.SafeGetChildElementValue("c"));
            Assert.Null(parent.SafeGetChildElementValue("d"));
        }

        [Fact]
        public void L28_ServiceWrapCarriesTheErrorBackAlsoAcrossAppDomains()
        {
            // Run keeps the service's error in RunServiceException instead of throwing it.
            ServiceWrap local = new ServiceWrap(typeof(ServiceDummy));
            local.Run();
            Assert.Equal("local error!", local.RunServiceException.Message);

            // The new domain reuses the current setup information so it can load the test
            // assemblies.
            AppDomain domain = AppDomain.CreateDomain("服务", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // The public constructor taking the service type is called inside the other
                // domain.
                ServiceWrap remote = (ServiceWrap)domain.CreateInstanceAndUnwrap(typeof(ServiceWrap).Assembly.FullName, typeof(ServiceWrap).FullName,
                    false, BindingFlags.Public | BindingFlags.Instance, null, new object[] { typeof(ServiceDummy) }, null, null);
                remote.Run();
                Assert.Equal("local error!", remote.RunServiceException.Message);
                // The error comes back with its message and a stack trace that still names
                // DoSomeLogic.
                Assert.Contains("DoSomeLogic", remote.RunServiceException.StackTrace);
            }
            finally
            {
                // The domain is unloaded even when an assertion fails.
                AppDomain.Unload(domain);
            }
        }
    }
}

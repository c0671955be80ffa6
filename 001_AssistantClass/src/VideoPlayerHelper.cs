/*
 * Builds an HTML fragment that embeds a media player for one media URL and returns it as a string.
 * The file extension taken from the URL picks one of several player markups; anything it does not
 * recognize falls through to a generic object/embed block. Every branch wraps its markup in a
 * centered div and inserts the encoded URL. Most branches take the size from the width and height
 * arguments. A blank URL short-circuits to a plain text message instead of markup. The method
 * keeps no state between calls, and its output depends only on its arguments plus a fresh random
 * element id.
 */
using System;
using System.Linq;
using System.Net;
using System.Text;

namespace AssistantClass
{
    /// <summary>
    /// 视频播放helper
    /// </summary>
    public static class VideoPlayerHelper
    {
        /// <summary>
        /// 显示视频
        /// </summary>
        /// <param name="videoUrl">视频文件url</param>
        public static string RenderHtml(string videoUrl,int width=380,int height=220,string orignalFileName=null)
        {
            // The extension and player id are declared unassigned here and are filled only after
            // the blank-URL check passes.
            var html = new StringBuilder(); string extension ;string playerId;
            // Null, empty or whitespace-only input returns the failure text at once; no player
            // markup and no id are produced for it.
            if (!string.IsNullOrWhiteSpace(videoUrl))
            {
                // The last dot anywhere in the URL is used. For "v/a.MP4", index is 3 and the
                // substring is Substring(4, 7 - 3 - 1 = 3) = "MP4". With no dot, index is -1 and
                // the whole URL becomes the extension, which then lands in the default branch. A
                // query string stays attached, so "a.mp3?x=1" yields "mp3?x=1" and also goes to
                // default.
                var index = videoUrl.LastIndexOf(".");
                extension = videoUrl.Substring(index + 1, videoUrl.Length - index - 1);
            }else { html.Append("影音文件加载失败！"); return html.ToString(); }
 
            // A new GUID's string hash gives an id that differs from call to call, so several
            // players rendered on one page are unlikely to share an id. It is not stable, and
            // callers cannot predict it. It contains only letters and digits, which is why the
            // branches can write it without quotes.
            playerId = string.Format("MediaPlayer{0}", Math.Abs(System.Guid.NewGuid().ToString().GetHashCode()));
            // Lowercasing comes after the split so that "AVI" or "Mp3" still match the lowercase
            // case labels.
            extension = extension.ToLower();
            // The URL is HTML-encoded once, before the switch, so every branch below inserts the
            // same encoded string into its attributes. The method does no encoding of its own
            // after this point, except for orignalFileName.
            videoUrl = WebUtility.HtmlEncode(videoUrl);
            // Only exact lowercase matches hit a named case. Every other extension, including
            // common ones such as mp4, uses the default block.
            switch (extension)//根据扩展名不同分类处理
            {
                // These four extensions share one bare EMBED element carrying the player id. It
                // has no nested fallback markup.
                case "avi":
                case "wmv":
                case "asf":
                case "mov":
                    html.Append("<div style=\"text-align: center\">");
                    html.Append(" <EMBED id=" + playerId + " src='" + videoUrl + "' width='" + width + "' height='" + height + "' loop='false' auto_old='true' AutoStart='false'> </EMBED>");
                    html.Append("</div>");
                    break;
                // This group writes two OBJECT elements with the same classid, one after the
                // other, separated by a BR. The first is the picture area at width × height. The
                // second is a control strip at the same width.
                case "rm":
                case "ra":
                case "rmvb":
                case "ram":
                    html.Append("<div style=\"text-align: center\">");
                    html.Append(" <OBJECT height='" + height + "' width='" + width + "' classid=clsid:CFCDAA03-8BE4-11cf-B84B-0020AFBBCCFA>");
                    // The _ExtentX/_ExtentY values are fixed numbers and do not follow the width
                    // and height arguments.
                    html.Append(" <PARAM NAME='_ExtentX' VALUE='12700'>");
                    html.Append(" <PARAM NAME='_ExtentY' VALUE='9525'>");
                    html.Append(" <PARAM NAME='AUTOSTART' VALUE='0'>");
                    html.Append(" <PARAM NAME='SHUFFLE' VALUE='0'>");
                    html.Append(" <PARAM NAME='PREFETCH' VALUE='0'>");
                    html.Append(" <PARAM NAME='NOLABELS' VALUE='0'>");
                    // The source URL is given only to the first object. The second object below
                    // has no SRC parameter, and neither object gets the player id.
                    html.Append(" <PARAM NAME='SRC' VALUE='" + videoUrl + "'>");
                    html.Append(" <PARAM NAME='CONTROLS' VALUE='ImageWindow'>");
                    html.Append(" <PARAM NAME='CONSOLE' VALUE='Clip'>");
                    html.Append(" <PARAM NAME='LOOP' VALUE='0'>");
                    html.Append(" <PARAM NAME='NUMLOOP' VALUE='0'>");
                    html.Append(" <PARAM NAME='CENTER' VALUE='0'>");
                    html.Append(" <PARAM NAME='MAINTAINASPECT' VALUE='0'>");
                    html.Append(" <PARAM NAME='BACKGROUNDCOLOR' VALUE='#000000'>");
                    html.Append(" </OBJECT>");
                    html.Append(" <BR>");
                    // The control strip's height is fixed at 32 regardless of the height argument.
                    // Its CONTROLS value differs from the first object's ImageWindow.
                    html.Append(" <OBJECT height=32 width='" + width+ "' classid=clsid:CFCDAA03-8BE4-11cf-B84B-0020AFBBCCFA>");
                    html.Append(" <PARAM NAME='_ExtentX' VALUE='12700'>");
                    html.Append(" <PARAM NAME='_ExtentY' VALUE='847'>");
                    html.Append(" <PARAM NAME='AUTOSTART' VALUE='0'>");
                    html.Append(" <PARAM NAME='SHUFFLE' VALUE='0'>");
                    html.Append(" <PARAM NAME='PREFETCH' VALUE='0'>");
                    html.Append(" <PARAM NAME='NOLABELS' VALUE='0'>");
                    html.Append(" <PARAM NAME='CONTROLS' VALUE='ControlPanel,StatusBar'>");
                    html.Append(" <PARAM NAME='CONSOLE' VALUE='Clip'>");
                    html.Append(" <PARAM NAME='LOOP' VALUE='0'>");
                    html.Append(" <PARAM NAME='NUMLOOP' VALUE='0'>");
                    html.Append(" <PARAM NAME='CENTER' VALUE='0'>");
                    html.Append(" <PARAM NAME='MAINTAINASPECT' VALUE='0'>");
                    html.Append(" <PARAM NAME='BACKGROUNDCOLOR' VALUE='#000000'>");
                    html.Append(" </OBJECT>");
                    html.Append("</div>");
                    break;
                // The swf branch ignores width, height and the player id. The element takes
                // whatever size the browser gives it, with a fixed FlashVars string.
                case "swf":
                    html.Append("<div style=\"text-align: center\">");
                    html.Append(" <EMBED src='" + videoUrl + "' FlashVars='init=yes&check=true'></EMBED>");
                    html.Append("</div>");
                    break;
                // The flv branch nests an embed inside the object. Both carry the URL and the
                // requested size, so whichever element the browser handles gets the same source
                // and dimensions.
                case "flv":
                    html.Append("<div style=\"text-align: center\">");
                    html.Append(" <OBJECT codeBase='http://download.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=4,0,2,0' classid='clsid:D27CDB6E-AE6D-11cf-96B8-444553540000' width='" + width + "' height='" + height + "'> ");
                    html.Append(" <PARAM NAME='movie' VALUE='" + videoUrl + "'> ");
                    html.Append(" <PARAM NAME='play' VALUE='false'> ");
                    html.Append(" <PARAM NAME='quality' VALUE='high'> ");
                    html.Append(" <embed src='" + videoUrl + "' quality='high' pluginspage='http://www.macromedia.com/shockwave/download/index.cgi?P1_Prod_Version=ShockwaveFlash' type='application/x-shockwave-flash' width='" + width+ "' height='" + height + "'> </embed> ");
                    html.Append(" </OBJECT> ");
                    html.Append("</div>");
                    break;
                // The mpg branch is a single object with the player id. The URL goes into its
                // Filename parameter, and every other parameter is a fixed value.
                case "mpg":
                    html.Append("<div style=\"text-align: center\">");
		            html.Append(" <object classid='clsid:05589FA1-C356-11CE-BF01-00AA0055595A' id=" + playerId + " width='" + width + "' height='" + height + "'>");
                    html.Append(" <param name='Appearance' value='0'>");
			        html.Append(" <param name='AutoStart' value='0'>");
			        html.Append(" <param name='AllowChangeDisplayMode' value='-1'>");
			        html.Append(" <param name='AllowHideDisplay' value='0'>");
			        html.Append(" <param name='AllowHideControls' value='-1'>");
			        html.Append(" <param name='AutoRewind' value='-1'>");
			        html.Append(" <param name='Balance' value='0'>");
			        html.Append(" <param name='CurrentPosition' value='0'>");
			        html.Append(" <param name='DisplayBackColor' value='0'>");
			        html.Append(" <param name='DisplayForeColor' value='16777215'>");
			        html.Append(" <param name='DisplayMode' value='0'>");
			        html.Append(" <param name='Enabled' value='-1'>");
			        html.Append(" <param name='EnableContextMenu' value='-1'>");
			        html.Append(" <param name='EnablePositionControls' value='-1'>");
			        html.Append(" <param name='EnableSelectionControls' value='0'>");
			        html.Append(" <param name='EnableTracker' value='-1'>");
			        html.Append(" <param name='Filename' value='" + videoUrl + "' valuetype='ref'>");
			        html.Append(" <param name='FullScreenMode' value='0'>");
			        html.Append(" <param name='MovieWindowSize' value='0'>");
			        html.Append(" <param name='PlayCount' value='1'>");
			        html.Append(" <param name='Rate' value='1'>");
			        html.Append(" <param name='SelectionStart' value='-1'>");
			        html.Append(" <param name='SelectionEnd' value='-1'>");
			        html.Append(" <param name='ShowControls' value='-1'>");
			        html.Append(" <param name='ShowDisplay' value='-1'>");
			        html.Append(" <param name='ShowPositionControls' value='0'>");
			        html.Append(" <param name='ShowTracker' value='-1'>");
			        html.Append(" <param name='Volume' value='-480'>");
                    html.Append(" </object>");
                    html.Append("</div>");
                    break;
                // The smi branch puts the id on the object only. The nested embed repeats the URL
                // and size but has no id.
                case "smi":
                    html.Append("<div style=\"text-align: center\">");
                    html.Append(" <OBJECT id=" + playerId + " classid=clsid:CFCDAA03-8BE4-11cf-B84B-0020AFBBCCFA width='" + width + "' height='" + height + "'>");
                    html.Append(" <param name='_ExtentX' value='6350'>");
                    html.Append(" <param name='_ExtentY' value='4763'>");
                    html.Append(" <param name='AUTOSTART' value='0'>");
                    html.Append(" <param name='SHUFFLE' value='0'>");
                    html.Append(" <param name='PREFETCH' value='0'>");
                    html.Append(" <param name='NOLABELS' value='-1'>");
                    html.Append(" <param name='SRC' value='" + videoUrl + "'>");
                    html.Append(" <param name='CONTROLS' value='ImageWindow'>");
                    html.Append(" <param name='CONSOLE' value='console1'>");
                    html.Append(" <param name='LOOP' value='0'>");
                    html.Append(" <param name='NUMLOOP' value='0'>");
                    html.Append(" <param name='CENTER' value='0'>");
                    html.Append(" <param name='MAINTAINASPECT' value='0'>");
                    html.Append(" <param name='BACKGROUNDCOLOR' value='#000000'>");
                    html.Append(" <embed src='" + videoUrl + "' type='audio/x-pn-realaudio-plugin' console='Console1' controls='ImageWindow' height='" + height + "' width='" + width + "' auto_old='true'>");
                    html.Append(" </OBJECT>");
                    html.Append("</div>");
                    break;
                // The mp3 branch is written at a fixed 64 by 260 size, so the width and height
                // arguments have no effect here.
                case "mp3":
                    html.Append("<div style=\"text-align: center\">");
                    html.Append("<object id=" + playerId + " height=\"" + 64 + "\" width=\"" + 260 + "\" classid=\"CLSID:6BF52A52-394A-11d3-B153-00C04F79FAA6\">");
                    html.Append("<param name=\"AutoStart\" value=\"0\">");
                    html.Append("<param name=\"Balance\" value=\"0\"> ");
                    html.Append("<param name=\"enabled\" value=\"1\">");
                    html.Append("<param name=\"EnablePositionControls\" value=\"1\">");
                    html.Append("<param name=\"EnableContextMenu\" value=\"1\">");
                    html.Append("<param name=\"url\" value=\"" + videoUrl + "\">");
                    html.Append("<param name=\"PlayCount\" value=\"1\">");
                    html.Append("<param name=\"rate\" value=\"1\">");
                    html.Append("<param name=\"currentPosition\" value=\"0\">");
                    html.Append("<param name=\"currentMarker\" value=\"0\">");
                    html.Append("<param name=\"defaultFrame\" value=\"\">");
                    html.Append("<param name=\"invokeURLs\" value=\"0\">");
                    html.Append("<param name=\"baseURL\" value=\"\">");
                    html.Append("<param name=\"stretchToFit\" value=\"0\">");
                    html.Append("<param name=\"volume\" value=\"50\">");
                    html.Append("<param name=\"mute\" value=\"0\">");
                    html.Append("<param name=\"uiMode\" value=\"mini\">");
                    html.Append("<param name=\"windowlessVideo\" value=\"0\">");
                    html.Append("<param name=\"fullScreen\" value=\"0\">");
                    html.Append("<param name=\"enableErrorDialogs\" value=\"-1\">");
                    html.Append("<param name=\"SAMIStyle\" value=\"\">");
                    html.Append("<param name=\"SAMILang\" value=\"\">");
                    html.Append("<param name=\"SAMIFilename\" value=\"\">");
                    // The filename parameter is emitted only when a non-blank orignalFileName was
                    // supplied. It is encoded on its own because it did not go through the URL
                    // encoding above.
                    if (!string.IsNullOrWhiteSpace(orignalFileName))
                    {
                        html.Append("<param name=\"filename\" value=\"" + WebUtility.HtmlEncode(orignalFileName) + "\">");
                    }
                    html.Append("</object>");
                    html.Append("</div>");
                    break;
                // The ogg and webm branches use a native video element with controls. They differ
                // only in the source type, and neither carries the player id.
                case "ogg":
                    html.Append("<div style=\"text-align: center\">");
                    html.Append("<video width=\"" + width + "\" height=\"" + height + "\" controls=\"controls\">");
                    html.Append("<source src=\"" + videoUrl + "\" type=\"video/ogg\" /> ");
                    html.Append("</video>");
                    html.Append("</div>");
                    break;
                case "webm":
                    html.Append("<div style=\"text-align: center\">");
                    html.Append("<video width=\"" + width + "\" height=\"" + height + "\" controls=\"controls\">");
                    html.Append("<source src=\"" + videoUrl + "\" type=\"video/webm\" /> ");
                    html.Append("</video>");
                    html.Append("</div>");
                    break;
                // The fallback for every unmatched extension, including a URL with no dot, is an
                // object holding params followed by a nested embed.
                default:
                    html.Append("<div style=\"text-align: center\">");
                    // The id attribute on the object is unquoted, like the others. The standby
                    // attribute holds the loading text shown in Chinese.
                    html.Append("<object id=" + playerId + " width=\"" + width + "\" height=\"" + height + "\" classid=\"CLSID:22d6f312-b0f6-11d0-94ab-0080c74c7e95\" codebase=\"http://activex.microsoft.com/activex/controls/mplayer/en/nsmp2inf.cab#Version=6,4,5,715\" align=\"baseline\" border=\"0\" standby=\"播放器载入中...\" type=\"application/x-oleobject\" viewastext=viewastext>");
                    html.Append("<param name=\"Filename\" value=\"" + videoUrl + "\">");
                    html.Append("<param name=\"ShowControls\" value=\"1\">");
                    html.Append("<param name=\"ShowPositionControls\" value=\"0\">");
                    html.Append("<param name=\"ShowAudioControls\" value=\"1\">");
                    html.Append("<param name=\"ShowTracker\" value=\"1\">");
                    html.Append("<param name=\"ShowDisplay\" value=\"0\">");
                    html.Append("<param name=\"ShowStatusBar\" value=\"1\">");
                    html.Append("<param name=\"AutoSize\" value=\"0\">");
                    html.Append("<param name=\"ShowGotoBar\" value=\"0\">");
                    html.Append("<param name=\"ShowCaptioning\" value=\"0\">");
                    // The embed's own attributes further down are set separately from these
                    // params. For example, autostart is "1" on the embed while AutoStart is "0"
                    // here, so the two elements are not guaranteed to behave alike.
                    html.Append("<param name=\"AutoStart\" value=\"0\">");
                    html.Append("<param name=\"PlayCount\" value=\"1\">");
                    html.Append("<param name=\"AnimationAtStart\" value=\"0\">");
                    html.Append("<param name=\"TransparentAtStart\" value=\"0\">");
                    html.Append("<param name=\"AllowScan\" value=\"0\">");
                    html.Append("<param name=\"EnableContextMenu\" value=\"1\">");
                    html.Append("<param name=\"ClickToPlay\" value=\"1\">");
                    html.Append("<param name=\"InvokeURLs\" value=\"1\">");
                    html.Append("<param name=\"DefaultFrame\" value=\"datawindow\">");
                    html.Append("<param name=\"DisplaySize\" value=\"0\">");
                    html.Append("<param name=\"EnableFullScreenControls\" value=\"1\">");
                    // The embed tag is opened here and only closed with "/>" several appends
                    // later. Each fragment starts with a space so that attributes stay separated
                    // when concatenated.
                    html.Append("<embed src=\"" + videoUrl + "\"");
                    html.Append(" align=\"baseline\" border=\"0\"");
                    html.Append(" width=\"" + width + "\" height=\"" + height + "\" ");
                    html.Append(" type=\"application/x-mplayer2\"");
                    // The ampersands are already written as &amp; because this literal sits inside
                    // an attribute.
                    html.Append(" pluginspage=\"http://www.microsoft.com/isapi/redir.dll?prd=windows&amp;sbp=mediaplayer&amp;ar=media&amp;sba=plugin&amp;\"");
                    // The embed uses name rather than id for the player id, so the object and
                    // embed both expose the same identifier string.
                    html.Append(" name=" + playerId + " showcontrols=\"1\" showpositioncontrols=\"0\"");
                    html.Append(" showaudiocontrols=\"1\" showtracker=\"1\" showdisplay=\"0\"");
                    html.Append(" showstatusbar=\"1\"");
                    html.Append(" autosize=\"0\"");
                    html.Append(" showgotobar=\"0\" showcaptioning=\"0\" autostart=\"1\" autorewind=\"0\"");
                    html.Append(" animationatstart=\"0\" transparentatstart=\"0\" allowscan=\"1\"");
                    html.Append(" enablecontextmenu=\"0\" clicktoplay=\"0\" invokeurls=\"1\" EnableFullScreenControls=\"1\"");
                    html.Append(" defaultframe=\"datawindow\"");
                    html.Append(" />");
                    html.Append("</object>");
                    html.Append("</div>");
                    break;
            }
 
            // Every path that passed the blank check reaches this return with a single centered
            // div, because the switch has a default and no branch returns early.
            return html.ToString();
        }
    }
}

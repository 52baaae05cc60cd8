/*
 * Static string helpers: a numeric-text check, new GUID and timestamp strings, and HTML tag
 * stripping.
 */
using System;
using System.Drawing.Imaging;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;

namespace RaltaRo
{
    public class WebManage
    {
      
        /// <summary>
        /// 判断字符串是否为数值字符串
        /// </summary> 
        public static bool IsNumber(string strNumber)
        {
            Regex regexFloat = new Regex("[^0-9.-]");
            Regex regexPhone = new Regex("[0-9]*[.][0-9]*[.][0-9]*");
            Regex regexmobile = new Regex("[0-9]*[-][0-9]*[-][0-9]*");
            string formatFloat = "^([-]|[.]|[-.]|[0-9])[0-9]*[.]*[0-9]+$";
            string formatInt = "^[-]?[0-9]+$";

            Regex reg2 = new Regex("(" + formatFloat + ")|(" + formatInt +")");

            // All four tests must pass: only digits, dots and minus signs, no two dots or two
            // dashes anywhere, and a full match of one format. So "-5" and "3.14" pass, while
            // "1.2.3", "12a" and an empty string fail.
            return !regexFloat.IsMatch(strNumber) && !regexPhone.IsMatch(strNumber) && !regexmobile.IsMatch(strNumber) &&  reg2.IsMatch(strNumber);
        }

        public static string GetNewNewsGuid()
        {

            return System.Guid.NewGuid().ToString();
        }
        //获取系统时间
        public static string GetUniqueFileName()
        {
            return DateTime.Now.ToString("yyyyMMddHHmmssfff");
        }
        /// <summary>
        /// 去除html
        /// </summary>
        public static string striphtml(string strhtml)
        {
            string stroutput = strhtml;
            Regex regexp = new Regex("<[^>]+>|</[^>]+>");//正则化
            // Every run from "<" to the next ">" is removed, so "<b>Hi</b>" becomes "Hi".
            stroutput = regexp.Replace(stroutput, "");
            return stroutput;
        }
    }
}

/*
 * Reads rows of the Images table through DataManage and turns them into an Image control or a
 * delimited string.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Data;

namespace RaltaRo
{
    public class ImageManage
    {
        public enum PageType
        {
            Default = 0,
            Folder =1
           
        }
        public static Image ImageIDForImagesSet(string ImageID, int PageType)
        {
            Image i = new Image();
            string SelectSql = "select ImageID,ImageUrl,ImageTitle from Images where ImageID='" + ImageID.Replace("'", "''") + "'";//绑定页面Image的Url;  
            DataSet ds = DataManage.GetDSsql(SelectSql);
            if (ds.Tables[0].Rows.Count != 0)
            {
                // Any PageType other than Default (0) gets "../" prefixed, so the stored URL
                // resolves one directory up.
                if (PageType == (int)ImageManage.PageType.Default)
                    i.ImageUrl = ds.Tables[0].Rows[0]["ImageUrl"].ToString();
                else
                    i.ImageUrl = "../" + ds.Tables[0].Rows[0]["ImageUrl"].ToString();
                i.AlternateText = ds.Tables[0].Rows[0]["ImageTitle"].ToString();
            }
            // If no row matches, an Image with no URL or alt text is returned rather than null.
            return i;
        }
        public static string BindImageUrls()
        {
            string result = "";
            DataTable dtImage = DataManage.GetTablesql("select * from Images");
            foreach (DataRow dr in dtImage.Rows)
            {
                // Each row adds "url*title|", so two rows give "a.jpg*A|b.jpg*B|" with a trailing
                // bar, and an empty table gives an empty string.
                result = result + dr["ImageUrl"].ToString() + "*" + dr["ImageTitle"].ToString() + "|";
            }
            return result;
        }
    }
}

/*
 * Holds one news item. Every field, including the order number, time and state, is kept as a
 * string with no parsing or checking, so callers convert and validate values themselves.
 */
using System.Drawing.Imaging;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Xml.Serialization;
using System.Web.UI.WebControls;


using RaltaRo;


namespace RaltaRo
{
    public class NewsData
    {
         private string _NewsID;
         public string NewsID
         {
             get { return _NewsID; }
             set { _NewsID = value; }
         }
         private string _OrderID;
         public string OrderID
         {
             get { return _OrderID; }
             set { _OrderID = value; }
         }
         private string _NewsTitle;
         public string NewsTitle
         {
             get { return _NewsTitle; }
             set { _NewsTitle = value; }
         }
         private string _NewsHypoTitle;
         public string NewsHypoTitle
         {
             get { return _NewsHypoTitle; }
             set { _NewsHypoTitle = value; }
         }
         /// <summary>
         /// The time is stored as whatever text is assigned, so its format depends entirely on the
         /// code that sets it.
         /// </summary>
         private string _NewsTime;
         public string NewsTime
         {
             get { return _NewsTime; }
             set { _NewsTime = value; }
         }
         private string _NewsContent;
         public string NewsContent
         {
             get { return _NewsContent; }
             set { _NewsContent = value; }
         }
         /// <summary>
         /// State is free text as well; this class gives its values no meaning.
         /// </summary>
         private string _NewsState;
         public string NewsState
         {
             get { return _NewsState; }
             set { _NewsState = value; }
         }
    }
}

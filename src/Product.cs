/*
 * A product entity that mirrors its identity and name onto its own TreeNode, so a tree view can be
 * built by adding each product's Node. Setting ProductID writes Node.Value. Setting ProductName
 * writes Node.Text and Node.ToolTip, and ProductHypoName overwrites that ToolTip, so whichever of
 * the two is set last decides the tooltip.
 */
using System.Web;
using System.Xml.Serialization;
using System.Web.UI.WebControls;

namespace RaltaRo
{
    /// <summary>
    /// WebManage 产品 实体
    /// </summary>
    public class Product
    {
        public Product()
        { }

        private string _ProductID;

        public string ProductID
        {
            get { return _ProductID; }
            set
            {
                _ProductID = value;
                // Assigning null throws NullReferenceException from value.ToString(), after
                // _ProductID has already been set.
                Node.Value = value.ToString();
            }
        }
        private string _ParentID;

        public string ParentID
        {
            get { return _ParentID; }
            set { _ParentID = value; }
        }
        private int _OrderID;

        public int OrderID
        {
            get { return _OrderID; }
            set { _OrderID = value; }
        }
        private string _ProductName;

        public string ProductName
        {
            get { return _ProductName; }
            set
            {
                _ProductName = value;
                Node.Text = value;
                Node.ToolTip = value;
            }
        }
        private string _ProductHypoName;

        public string ProductHypoName
        {
            get { return _ProductHypoName; }
            set
            {
                _ProductHypoName = value;
                Node.ToolTip = value;
            }
        }
        /// <summary>
        /// This reference is kept independently of ParentID, and nothing here keeps the two in
        /// agreement.
        /// </summary>
        private Product _parentProduct;

        public Product parentProduct
        {
            get { return _parentProduct; }
            set { _parentProduct = value; }
        }
        private string _ProductInfo;

        public string ProductInfo
        {
            get { return _ProductInfo; }
            set { _ProductInfo = value; }
        }
        private string _ProductImagesID;

        public string ProductImagesID
        {
            get { return _ProductImagesID; }
            set { _ProductImagesID = value; }
        }
        /// <summary>
        /// Each product starts with its own node; replacing Node later does not copy earlier values
        /// onto the new one.
        /// </summary>
        private TreeNode _Node = new TreeNode();

        public TreeNode Node
        {
            get { return _Node; }
            set { _Node = value; }
        }

    }
}

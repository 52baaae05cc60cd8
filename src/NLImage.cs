/*
 * Holds one image's id, ordering number, title and URL, which NLImageCollections.findImage reads
 * back.
 */
using System.Web;

namespace RaltaRo
{
    public class NLImage
    {
        public NLImage()
        {
        }
        private string _ImageID;
        public string ImageID
        {
            get { return _ImageID; }
            set { _ImageID = value; }
        }
        private int _OrderID;
        public int OrderID
        {
            get { return _OrderID; }
            set { _OrderID = value; }
        }

        private string _ImageTitle;
        public string ImageTitle
        {
            get { return _ImageTitle; }
            set { _ImageTitle = value; }
        }

        private string _ImageUrl;
        public string ImageUrl
        {
            get { return _ImageUrl; }
            // The setter prepends "../", so assigning "a.jpg" reads back as "../a.jpg", and
            // copying that value back in adds the prefix again.
            set { _ImageUrl = "../" + value; }
        }
    }
}

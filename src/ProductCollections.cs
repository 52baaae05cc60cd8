/*
 * Holds a list of Product objects on CollectionBase with a linear lookup by ProductID.
 */
using System.Collections.Generic;
using System.Web;
using System.Xml.Serialization;
using System.Web.UI.WebControls;
using System.Collections;

namespace RaltaRo
{
    public class ProductCollections : CollectionBase
    {
        public void add(Product p)
        {
            InnerList.Add(p);
        }

        public void Romove(Product p)
        {
            InnerList.Remove(p);
        }

        public Product findProduct(string ProductID)
        {
            Product pret = null;
            foreach (Product p in this)
            {
                // The comparison is ordinal and case-sensitive; the first match is returned, or
                // null when none matches.
                if (p.ProductID == ProductID)
                {
                    pret = p;
                    break;
                }
            }
            return pret;
        }
    }
}

/*
 * Keeps NLImage objects in a CollectionBase list and looks one up by OrderID, returning it as an
 * Image web control.
 */
using System.Collections.Generic;
using System.Web;
using System.Collections;
using System.Xml.Serialization;
using System.Web.UI.WebControls;

namespace RaltaRo
{
    public class NLImageCollections : CollectionBase
    {
        public NLImageCollections()
        {
            ImageCount = 0;
        }
        /// <summary>
        /// This counter is separate from Count and is changed only by add, Romove and its public
        /// setter, so it can differ from Count if the list is changed through other CollectionBase
        /// members.
        /// </summary>
        private int _ImageCount;
        public void add(NLImage I)
        {
            ImageCount++;
            InnerList.Add(I);
        }
        public void Romove(NLImage I)
        {
            // The counter drops only when the item was present, so removing an absent image leaves
            // it unchanged.
            if (InnerList.Contains(I))
            {
                ImageCount--;
            }
            InnerList.Remove(I);
        }
        public int ImageCount
        {
            get
            {
                return _ImageCount;
            }
            set
            {
               _ImageCount = value;
            }
        }
        /// <summary>
        /// The first image whose OrderID matches has its title and URL copied into a new Image;
        /// with no match that Image comes back empty, never null.
        /// </summary>
        public Image findImage(int OrderID)
        {
            Image item = new Image();
            foreach (NLImage i in this)
            {
                if (i.OrderID == OrderID)
                {
                    item.AlternateText = i.ImageTitle;
                    item.ImageUrl = i.ImageUrl;
                    break;
                }

            }
            return item;
        }
    }
}

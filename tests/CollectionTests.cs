/*
 * Checks the in-memory image and product collections: adding, lookup by id and removal, and what
 * each lookup gives for an unknown id.
 */
using Xunit;

namespace RaltaRo.Tests
{
    public class CollectionTests
    {
        [Fact]
        public void ImageCollectionFindsAndRemovesImages()
        {
            NLImageCollections images = new NLImageCollections();
            NLImage logo = new NLImage { OrderID = 1, ImageTitle = "logo", ImageUrl = "images/logo.gif" };
            images.add(logo);
            images.add(new NLImage { OrderID = 2, ImageTitle = "map", ImageUrl = "images/map.gif" });
            Assert.Equal(2, images.ImageCount);

            System.Web.UI.WebControls.Image found = images.findImage(1);
            Assert.Equal("logo", found.AlternateText);
            // The stored URL comes back with a leading "../", so "images/logo.gif" becomes
            // "../images/logo.gif". An unknown id gives an image with an empty URL rather than
            // null.
            Assert.Equal("../images/logo.gif", found.ImageUrl);
            Assert.Equal("", images.findImage(9).ImageUrl);

            images.Romove(logo);
            Assert.Equal(1, images.ImageCount);
            Assert.Equal("", images.findImage(1).ImageUrl);
            Assert.Equal("map", images.findImage(2).AlternateText);
        }

        [Fact]
        public void ProductCollectionFindsAndRemovesProducts()
        {
            ProductCollections products = new ProductCollections();
            Product lamp = new Product { ProductID = "7", ProductName = "Lamp", ProductHypoName = "Desk lamp" };
            products.add(lamp);
            products.add(new Product { ProductID = "8", ProductName = "Chair" });

            // Lookup must return the very instance that was added, and null for an unknown id,
            // unlike findImage.
            Assert.Same(lamp, products.findProduct("7"));
            Assert.Null(products.findProduct("9"));
            // The tree node takes ProductID as Value, ProductName as Text and ProductHypoName as
            // ToolTip.
            Assert.Equal("7", lamp.Node.Value);
            Assert.Equal("Lamp", lamp.Node.Text);
            Assert.Equal("Desk lamp", lamp.Node.ToolTip);

            products.Romove(lamp);
            Assert.Null(products.findProduct("7"));
            Assert.Equal("Chair", products.findProduct("8").ProductName);
        }
    }
}

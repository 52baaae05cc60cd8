/*
 * Tests the data layer and the image lookups against a fresh SQLite file in the site's App_Data
 * folder. The Database fixture rebuilds that file once for the test class, from the Images.sql
 * script plus two seeded rows. Each test then runs its DataManage or ImageManage calls through
 * Site.Host, inside the site's own application domain, or requests a page.
 */
using System.IO;
using Mono.Data.Sqlite;
using Xunit;

namespace RaltaRo.Tests
{
    /// <summary>
    /// The data layer, run in the test site on a database made from src/Images.sql
    /// </summary>
    public class Database
    {
        public Database()
        {
            string db = Path.Combine(Site.Dir, "App_Data", "raltaro.db");
            Directory.CreateDirectory(Path.GetDirectoryName(db));
            // Deleting first makes every run start from the script alone, and File.Delete does not
            // throw when the file is absent.
            System.IO.File.Delete(db);
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + db))
            {
                conn.Open();
                new SqliteCommand(System.IO.File.ReadAllText(Path.Combine(Site.Dir, "..", "Images.sql")), conn).ExecuteNonQuery();
                // The rows are flat triples of id, URL and title: i = 0 gives (1, images/a.gif, A)
                // and i = 3 gives (2, images/b.gif, B).
                string[] rows = { "1", "images/a.gif", "A", "2", "images/b.gif", "B" };
                for (int i = 0; i < rows.Length; i += 3)
                {
                    SqliteCommand insert = new SqliteCommand("insert into Images (ImageID, ImageUrl, ImageTitle) values (@id, @url, @title)", conn);
                    insert.Parameters.AddWithValue("@id", rows[i]);
                    insert.Parameters.AddWithValue("@url", rows[i + 1]);
                    insert.Parameters.AddWithValue("@title", rows[i + 2]);
                    insert.ExecuteNonQuery();
                }
            }
        }
    }

    public class DataTests : IClassFixture<Database>
    {
        [Fact]
        public void NoQueryAndScalarSqlChangeAndReadTheDatabase()
        {
            Assert.Equal("C", Site.Host.Call(() =>
            {
                // Row 3 is deleted again before returning, so the test that counts rows still sees
                // only the two seeded ones.
                DataManage.ExcuteNoQuerySql("insert into Images values ('3', 'images/c.gif', 'C')");
                object title = DataManage.ExcuteScalarSql("select ImageTitle from Images where ImageID = '3'");
                DataManage.ExcuteNoQuerySql("delete from Images where ImageID = '3'");
                return title;
            }));
        }

        [Fact]
        public void DataSetAndTableHoldTheSelectedRows()
        {
            Assert.Equal("images/b.gif", Site.Host.Call(() => DataManage.GetDSsql("select * from Images where ImageID = '2'").Tables[0].Rows[0]["ImageUrl"]));
            Assert.Equal(2, Site.Host.Call(() => DataManage.GetTablesql("select * from Images").Rows.Count));
        }

        [Fact]
        public void ImageIDForImagesSetGivesTheImageForThePage()
        {
            // Mode 0 keeps the stored URL and mode 1 adds "../". An unknown id gives an empty URL
            // and empty text, which is why the expected string ends in a space.
            Assert.Equal("images/a.gif A|../images/a.gif A| ", Site.Host.Call(() =>
            {
                System.Web.UI.WebControls.Image root = ImageManage.ImageIDForImagesSet("1", 0);
                System.Web.UI.WebControls.Image folder = ImageManage.ImageIDForImagesSet("1", 1);
                System.Web.UI.WebControls.Image unknown = ImageManage.ImageIDForImagesSet("9", 0);
                return root.ImageUrl + " " + root.AlternateText + "|" + folder.ImageUrl + " " + folder.AlternateText + "|" + unknown.ImageUrl + " " + unknown.AlternateText;
            }));
        }

        [Fact]
        public void BindImageUrlsListsAllImages()
        {
            // Each row is expected as URL, "*", title and "|", in id order.
            Assert.Equal("images/a.gif*A|images/b.gif*B|", Site.Host.Call(() => ImageManage.BindImageUrls()));
        }

        [Fact]
        public void BadSqlInAPageWritesTheErrorAndEndsTheResponse()
        {
            // The query decodes to a lone "<", which the page runs as SQL. The test expects the
            // error prefix, the HTML-encoded SQLite message and no "not ended" text, because
            // ShowException ends the response.
            string response = Site.Get("Upload.aspx", "sql=%3C");
            Assert.StartsWith("连接数据出错！出错原因：", response);
            Assert.Contains("near &quot;&lt;&quot;: syntax error", response);
            Assert.DoesNotContain("not ended", response);
        }
    }
}

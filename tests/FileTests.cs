/*
 * Exercises the upload and file helpers. Uploads are posted to site/Upload.aspx with a job field,
 * and the response text is compared with the expected result; DeleteFile and FileCopy are called
 * directly on temporary folders. Png makes small valid images of a chosen size, and NewFolder
 * gives each test its own folder. Here File means RaltaRo.File, so the framework class has to be
 * written as System.IO.File.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Xunit;

namespace RaltaRo.Tests
{
    /// <summary>
    /// The upload helpers, posted back to site/Upload.aspx; the file helpers, called directly
    /// </summary>
    public class FileTests
    {
        /// <summary>
        /// Encodes a blank bitmap as PNG. The bitmap is disposed once saved, and ToArray copies the
        /// bytes out of the stream.
        /// </summary>
        private static byte[] Png(int width, int height)
        {
            MemoryStream stream = new MemoryStream();
            using (Bitmap bitmap = new Bitmap(width, height))
            {
                bitmap.Save(stream, ImageFormat.Png);
            }
            return stream.ToArray();
        }

        private static string NewFolder()
        {
            // The N format gives 32 hex digits with no hyphens, so every test gets a distinct
            // plain folder name.
            return "upload" + Guid.NewGuid().ToString("N");
        }

        [Fact]
        public void UploadChecksTakeImagesAndRefuseOtherFiles()
        {
            // The reply is the type check followed by the size check. Extensions match in any
            // case, and a name with no dot or an empty file fails the type check. A body one byte
            // over 5000 KB fails only the size check.
            Assert.Equal("True True", Site.Post("Upload.aspx", "a.png", Png(2, 2), "job", "check"));
            Assert.Equal("True True", Site.Post("Upload.aspx", "A.PNG", Png(2, 2), "job", "check"));
            Assert.Equal("False True", Site.Post("Upload.aspx", "png", Png(2, 2), "job", "check"));
            Assert.Equal("False True", Site.Post("Upload.aspx", "a.txt", new byte[] { 65 }, "job", "check"));
            Assert.Equal("False True", Site.Post("Upload.aspx", "", new byte[0], "job", "check"));
            Assert.Equal("True False", Site.Post("Upload.aspx", "big.png", new byte[5000 * 1024 + 1], "job", "check"));
        }

        [Fact]
        public void SaveFileMakesTheFolderAndSavesUnderATimeStampName()
        {
            string folder = NewFolder();
            byte[] png = Png(3, 3);
            string name = Site.Post("Upload.aspx", "a.png", png, "job", "save", "folder", folder);
            byte[] next = Png(4, 4);
            string nextName = Site.Post("Upload.aspx", "b.png", next, "job", "save", "folder", folder);
            // Seventeen digits fit a yyyyMMddHHmmssfff time stamp (4+2+2+2+2+2+3). Both files are
            // read back, so two quick saves must not share a name.
            Assert.Matches("^[0-9]{17}\\.png$", name);
            Assert.Equal(png, System.IO.File.ReadAllBytes(Path.Combine(Site.Dir, folder, name)));
            Assert.Equal(next, System.IO.File.ReadAllBytes(Path.Combine(Site.Dir, folder, nextName)));
            Assert.Matches("^[0-9]{17}$", Site.Post("Upload.aspx", "png", png, "job", "save", "folder", folder));
        }

        /// <summary>
        /// The thumbnail keeps its aspect ratio within 100 by 100. 300 by 150 is divided by 3 to
        /// give 100 by 50, 150 by 300 gives 50 by 100, and 40 by 30, already inside the limit,
        /// stays as is.
        /// </summary>
        [Theory]
        [InlineData(300, 150, 100, 50)]
        [InlineData(150, 300, 50, 100)]
        [InlineData(40, 30, 40, 30)]
        public void SaveFileWritesAJpegThumbnailWithinTheSize(int width, int height, int thumbWidth, int thumbHeight)
        {
            string folder = NewFolder();
            string name = Site.Post("Upload.aspx", "a.png", Png(width, height), "job", "thumb", "folder", folder);
            // The thumbnail sits beside the upload under a small_ prefix and must be JPEG, even
            // though the source is PNG.
            using (Image thumb = Image.FromFile(Path.Combine(Site.Dir, folder, "small_" + name)))
            {
                Assert.Equal(ImageFormat.Jpeg, thumb.RawFormat);
                Assert.Equal(new Size(thumbWidth, thumbHeight), thumb.Size);
            }
        }

        [Fact]
        public void CoverFileReplacesTheOldFile()
        {
            string folder = NewFolder();
            Directory.CreateDirectory(Path.Combine(Site.Dir, folder));
            System.IO.File.WriteAllText(Path.Combine(Site.Dir, folder, "old.png"), "old");
            byte[] png = Png(2, 2);
            string name = Site.Post("Upload.aspx", "new.png", png, "job", "cover", "folder", folder, "old", "old.png");
            string[] files = Directory.GetFiles(Path.Combine(Site.Dir, folder));
            // Only the new file may remain, so old.png must be gone rather than kept beside it.
            Assert.Single(files);
            Assert.Equal(png, System.IO.File.ReadAllBytes(Path.Combine(Site.Dir, folder, name)));
        }

        [Fact]
        public void DeleteFileByFolderAndNameOrByPath()
        {
            string folder = Path.Combine(Path.GetTempPath(), NewFolder());
            Directory.CreateDirectory(folder);
            System.IO.File.WriteAllText(Path.Combine(folder, "a.txt"), "a");
            System.IO.File.WriteAllText(Path.Combine(folder, "b.txt"), "b");
            File.DeleteFile(folder, "a.txt");
            Assert.Equal(new[] { Path.Combine(folder, "b.txt") }, Directory.GetFiles(folder));
            // The single-argument overload takes a full path instead of a folder and a name.
            File.DeleteFile(Path.Combine(folder, "b.txt"));
            Assert.Empty(Directory.GetFiles(folder));
        }

        [Fact]
        public void FileCopyCopiesTheFolderWithItsSubfolders()
        {
            string root = Path.Combine(Path.GetTempPath(), NewFolder());
            string source = Path.Combine(root, "source", "red");
            Directory.CreateDirectory(Path.Combine(source, "sub"));
            System.IO.File.WriteAllText(Path.Combine(source, "a.txt"), "a");
            System.IO.File.WriteAllText(Path.Combine(source, "sub", "b.txt"), "b");
            string[] before = Directory.GetFileSystemEntries(source, "*", SearchOption.AllDirectories);

            // The source's last folder keeps its name under the destination, so red lands at
            // dest/red with its subfolders. The source listing must be unchanged afterwards.
            File.FileCopy(source, Path.Combine(root, "dest"));

            Assert.Equal("a", System.IO.File.ReadAllText(Path.Combine(root, "dest", "red", "a.txt")));
            Assert.Equal("b", System.IO.File.ReadAllText(Path.Combine(root, "dest", "red", "sub", "b.txt")));
            Assert.Equal(before, Directory.GetFileSystemEntries(source, "*", SearchOption.AllDirectories));
        }
    }
}

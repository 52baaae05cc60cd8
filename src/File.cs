/*
 * Static helpers for handling uploads posted through an HtmlInputFile and for managing files on
 * disk. The extension and size checks are separate calls that the save methods never run, so
 * callers must invoke them before saving. Saving renames the upload to a millisecond timestamp
 * plus its original extension. The image overload then reopens that saved file, scales it with
 * NewSize and writes a "small_" copy beside it, while CoverFile deletes a previous file before
 * saving anew. The remaining methods delete single files and copy directory trees recursively,
 * joining paths with backslashes.
 */
using System;
using System.IO;
using System.Web.UI.HtmlControls;

using System.Drawing;
using System.Drawing.Imaging;

namespace RaltaRo
{
    public class File
    {
        /// <summary>
        /// 检查文件是扩展名是否合规
        /// </summary>
        /// <param name="inputFile">HtmlInputFile对象</param>
        /// <returns>布尔值(true/false)</returns>
        public static bool IsAllowedExtension(HtmlInputFile inputFile)
        {
            string fileName = "";

            string fileExtension = "";
            // The list is compared case-insensitively against everything from the last dot, so
            // "photo.JPG" yields ".JPG", matches ".jpg" and passes, while "archive.tar.gz" yields
            // ".gz" and fails.
            string[] allowedExtensions = { ".gif", ".jpg", ".jpeg", ".bmp", ".png" };

            if (inputFile.PostedFile.FileName != string.Empty)
            {
                fileName = inputFile.PostedFile.FileName;
                // A name with no dot leaves fileExtension empty, which matches no entry, so the
                // method returns false, as it also does when no file was chosen.
                if (fileName.LastIndexOf(".") >= 0)
                {
                    fileExtension = fileName.Substring(fileName.LastIndexOf("."));
                }
                for (int i = 0; i < allowedExtensions.Length; i++)
                {
                    if (fileExtension.Equals(allowedExtensions[i], StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 检查文件是否超出允许的长度
        /// </summary>
        /// <param name="inputFile">HtmlInputFile对象</param>
        /// <returns>布尔值(true/false)</returns>
        public static bool IsAllowedLength(HtmlInputFile inputFile)
        {
            //初始化文件最大值(KB)
            int maxLength = 5000;

            // ContentLength is in bytes, so the cap is 5000 * 1024 = 5,120,000 bytes; a file of
            // exactly that size is still allowed.
            if (inputFile.PostedFile.ContentLength > maxLength * 1024)
            {
                return false;
            }
            else
                return true;

        }

        #region 图片处理

        /// <summary>
        /// 根据指定的宽度和高度，返回自动调整为合适尺寸规格的实例
        /// </summary>
        private static Size NewSize(int maxWidth, int maxHeight, int width, int height)
        {
            double newWidth = 0;
            double newHeight = 0;
            double oldWidth = Convert.ToDouble(width);
            double oldHeight = Convert.ToDouble(height);
            double destWidth = Convert.ToDouble(maxWidth);
            double destHeight = Convert.ToDouble(maxHeight);

            // Images smaller than the box in both dimensions keep their size and are never
            // enlarged; an image exactly as wide or tall as the box goes through the scaling
            // branch, which returns the same size.
            if (oldWidth < destWidth && oldHeight < destHeight)
            {
                newWidth = oldWidth;
                newHeight = oldHeight;
            }
            else
            {
                // Compares aspect ratios to find the limiting side: an 800x400 image in a 200x150
                // box has ratio 2 > 1.33, so width becomes 200 and height 200 * 400 / 800 = 100; a
                // 300x600 image takes the else branch, giving height 150 and width 75.
                if ((oldWidth / oldHeight) > (destWidth / destHeight))
                {
                    newWidth = maxWidth;
                    newHeight = newWidth * oldHeight / oldWidth;
                }
                else
                {
                    newHeight = maxHeight;
                    newWidth = newHeight * oldWidth / oldHeight;
                }
            }

            // Convert.ToInt32 rounds half to even, so a computed 100.5 becomes 100 and 101.5
            // becomes 102.
            return new Size(Convert.ToInt32(newWidth), Convert.ToInt32(newHeight));
        }
        #endregion

        #region 文件操作
        /// <summary>
        /// 保存文件
        /// </summary>
        /// <param name="inputFile">HtmlInputFile对象</param>
        /// <param name="absolutePath">文件将要保存在的目录</param>
        /// <returns>保存后文件名</returns>
        public static string SaveFile(HtmlInputFile inputFile, string absolutePath)
        {
            string fileName = "";
            string fileExtension = "";
            // 文件名
            string uniqueFileName = "";
            // The directory is created before the posted name is checked, so it exists afterwards
            // even when no file was uploaded.
            if (!Directory.Exists(absolutePath))
            {
                // 在服务器上创建文件目录
                Directory.CreateDirectory(absolutePath);
            }
            // With no file chosen nothing is written and an empty string is returned, which
            // CoverFile passes on to its caller.
            if (inputFile.PostedFile.FileName != string.Empty)
            {
                // 获取文件名和扩展名
                fileName = inputFile.PostedFile.FileName;
                if (fileName.LastIndexOf(".") >= 0)
                {
                    fileExtension = fileName.Substring(fileName.LastIndexOf("."));
                }
                // 保存文件
                uniqueFileName = GetUniqueFileName() + fileExtension;
                if (absolutePath.LastIndexOf("\\") == absolutePath.Length - 1)
                {
                    inputFile.PostedFile.SaveAs(absolutePath + uniqueFileName);
                }
                else
                    inputFile.PostedFile.SaveAs(absolutePath + @"\" + uniqueFileName);
            }
            // Only the generated file name is returned, not the full path, so callers combine it
            // with the directory themselves.
            return uniqueFileName;
        }

        /// <summary>
        /// 保存图片并且生产缩略图
        /// </summary>
        public static string SaveFile(HtmlInputFile inputFile, string absolutePath, int maxWidth, int maxHeight)
        {
            // The original is saved first and its generated name reused, so the full-size file and
            // the thumbnail share one timestamp.
            string relativePath = SaveFile(inputFile, absolutePath);
            // Image.FromFile keeps the just-saved file locked until img is disposed further down.
            System.Drawing.Image img = System.Drawing.Image.FromFile(Path.Combine(absolutePath, relativePath));
            System.Drawing.Imaging.ImageFormat rawFormat = img.RawFormat;

            // Small images are copied at their own size, and larger ones are scaled to fit
            // maxWidth by maxHeight with the aspect ratio kept.
            Size size = NewSize(maxWidth, maxHeight, img.Width, img.Height);
            Bitmap bitmap = new Bitmap(size.Width, size.Height);
            Graphics g = Graphics.FromImage(bitmap);
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            // Drawing the whole source rectangle into the smaller target rectangle is what
            // performs the resize.
            g.DrawImage(
                img,
                new Rectangle(0, 0, size.Width, size.Height),
                0,
                0,
                img.Width,
                img.Height,
                GraphicsUnit.Pixel);
            g.Dispose();

            EncoderParameters ep = new EncoderParameters();
            long[] qy = new long[1];
            qy[0] = 100;
            EncoderParameter eParam = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, qy);
            ep.Param[0] = eParam;

            // Searches the installed encoders for one whose FormatDescription is exactly "JPEG";
            // jpegICIinfo stays null if none matches, and only then is the quality-100 parameter
            // unused.
            ImageCodecInfo[] arrayICI = ImageCodecInfo.GetImageEncoders();
            ImageCodecInfo jpegICIinfo = null;
            for (int x = 0; x < arrayICI.Length; x++)
            {
                if (arrayICI[x].FormatDescription.Equals("JPEG"))
                {
                    jpegICIinfo = arrayICI[x];
                    break;
                }
            }
            // The thumbnail sits beside the original as "small_" plus the generated name, keeping
            // the original extension whichever encoder writes it.
            string fileName = "small_" + relativePath;
            if (jpegICIinfo != null)
            {
                bitmap.Save(Path.Combine(absolutePath, fileName), jpegICIinfo, ep);
            }
            else
            {
                // Without a matching encoder the thumbnail is written in the source image's own
                // format.
                bitmap.Save(Path.Combine(absolutePath, fileName), rawFormat);
            }
            // Disposing releases the lock on the original file and the memory held by both images.
            img.Dispose();
            bitmap.Dispose();

            return relativePath;
        }
        /// <summary>
        /// 覆盖文件
        /// </summary>
        /// <param name="inputFile">HtmlInputFile对象</param>
        /// <param name="absolutePath">文件将要保存在的目录绝对路径</param>
        /// <param name="oldFileName">被覆盖的文件名</param>
        /// <returns>保存后文件名</returns>
        public static string CoverFile(HtmlInputFile inputFile, string absolutePath, string oldFileName)
        {
            string uniqueFileName = string.Empty;
            // When no new file was posted, the old file is left untouched and an empty string is
            // returned.
            if (inputFile.PostedFile.FileName != string.Empty)
            {
                if (oldFileName != string.Empty)
                {
                    // The old file is removed before the new one is written; an empty oldFileName
                    // skips deletion.
                    DeleteFile(absolutePath, oldFileName);
                }
                // The replacement gets a fresh timestamp name rather than oldFileName, so callers
                // must store the returned name.
                uniqueFileName = SaveFile(inputFile, absolutePath);
            }
            return uniqueFileName;
        }
        /// <summary>
        /// 根据传过来的的目录及文件名删除磁盘上的文件
        /// </summary>
        public static void DeleteFile(string absolutePath, string fileName)
        {
            // Uses the same trailing-backslash join as SaveFile; a file that does not exist is
            // skipped without error.
            if (absolutePath.LastIndexOf("\\") == absolutePath.Length - 1)
            {
                if (System.IO.File.Exists(absolutePath + fileName))
                {
                    System.IO.File.Delete(absolutePath + fileName);
                }
            }
            else
            {
                if (System.IO.File.Exists(absolutePath + @"\" + fileName))
                {
                    System.IO.File.Delete(absolutePath + @"\" + fileName);
                }
            }
        }
        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="absolutePath">文件的绝对路径</param>
        public static void DeleteFile(string absolutePath)
        {
            // Either way the file at the full path is deleted only if it exists, so a missing file
            // is ignored.
            if (absolutePath.LastIndexOf("\\") == absolutePath.Length)
            {
                if (System.IO.File.Exists(absolutePath))
                {
                    System.IO.File.Delete(absolutePath);
                }
            }
            else
            {
                if (System.IO.File.Exists(absolutePath))
                {
                    System.IO.File.Delete(absolutePath);
                }
            }
        }
        /// <summary>
        /// 文件复制
        /// </summary>
        /// <param name="sourceDirName">原文件路经</param>
        /// <param name="destDirName">新文件路经</param>
        public static void FileCopy(string sourceDirName, string destDirName)
        {
            // A missing source is created empty, which leads to an empty folder being made at the
            // destination instead of an exception.
            if (!Directory.Exists(sourceDirName))
            {
                Directory.CreateDirectory(sourceDirName);
            }
            // Path.GetFileName gives the last segment, "img" for "C:\site\img"; with a trailing
            // backslash it gives an empty string, so files land directly in destDirName.
            string dirName = Path.GetFileName(sourceDirName);

            if (!Directory.Exists(destDirName + "\\" + dirName))
            {
                Directory.CreateDirectory(destDirName + "\\" + dirName);
            }
            //复制文件列表
            string[] sourceFile = Directory.GetFiles(sourceDirName);
            for (int i = 0; i < sourceFile.Length; i++)
            {
                string filename = Path.GetFileName(sourceFile[i]);
                // Overwrite is true, so same-named files already in the target are replaced.
                System.IO.File.Copy(sourceFile[i], destDirName + "\\" + dirName + "\\" + filename, true);
            }
            //复制子目录
            DirectoryInfo sourceDir = new DirectoryInfo(sourceDirName);
            DirectoryInfo[] child_dir = sourceDir.GetDirectories();
            for (int i = 0; i < child_dir.Length; i++)
            {
                string childDirName = sourceDirName + "\\" + child_dir[i].Name;
                // Recursing with the new folder as destination copies C:\site\img\x to
                // D:\bak\img\x when copying C:\site\img into D:\bak.
                FileCopy(childDirName, destDirName + "\\" + dirName);
            }
        }
        /// <summary>
        /// 以唯一标示文件名作为文件名
        /// </summary>
        public static string GetUniqueFileName()
        {
            // The result is a 17-digit local-time stamp of zero-padded year, month, day, 24-hour
            // hour, minute, second and milliseconds; two calls in the same millisecond return the
            // same text.
            return DateTime.Now.ToString("yyyyMMddHHmmssfff");
        }
        #endregion
    }

}

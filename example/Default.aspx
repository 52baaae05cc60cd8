<%@ Page Language="C#" %>
<script runat="server">
    // 检查上传的图片，保存并显示缩略图
    protected void Send_Click(object sender, EventArgs e)
    {
        if (RaltaRo.File.IsAllowedExtension(upload) && RaltaRo.File.IsAllowedLength(upload))
        {
            string fileName = RaltaRo.File.SaveFile(upload, Server.MapPath("upload"), 120, 120);
            thumbnail.ImageUrl = "upload/small_" + fileName;
            thumbnail.Visible = true;
            message.Text = "Saved as " + fileName;
        }
        else
        {
            message.Text = "The file is refused: only .gif .jpg .jpeg .bmp .png images up to 5000 KB are taken.";
        }
    }
</script>
<html>
<head><title>Upload an image</title></head>
<body>
    <form runat="server" enctype="multipart/form-data">
        <input type="file" id="upload" runat="server" />
        <asp:Button ID="send" runat="server" Text="Upload" OnClick="Send_Click" />
        <p><asp:Label ID="message" runat="server" /></p>
        <asp:Image ID="thumbnail" runat="server" Visible="false" />
    </form>
</body>
</html>

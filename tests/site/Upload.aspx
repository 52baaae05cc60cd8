<%@ Page Language="C#" %>
<script runat="server">
    // Test page: runs the job named in the query (sql) or in the posted form on the posted file
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.QueryString["sql"] != null)
        {
            RaltaRo.DataManage.ExcuteNoQuerySql(Request.QueryString["sql"]);
            Response.Write("not ended");
        }
        if (!IsPostBack)
            return;
        string folder = Server.MapPath(Request.Form["folder"]);
        switch (Request.Form["job"])
        {
            case "check":
                Response.Write(RaltaRo.File.IsAllowedExtension(upload) + " " + RaltaRo.File.IsAllowedLength(upload));
                break;
            case "save":
                Response.Write(RaltaRo.File.SaveFile(upload, folder));
                break;
            case "thumb":
                Response.Write(RaltaRo.File.SaveFile(upload, folder, 100, 100));
                break;
            case "cover":
                Response.Write(RaltaRo.File.CoverFile(upload, folder, Request.Form["old"]));
                break;
        }
        Response.End();
    }
</script>
<form runat="server"><input type="file" id="upload" runat="server" /></form>

<%@ Page Language="C#" Inherits="_Default" %>
<%@ Register Assembly="Program" Namespace="DevExpress.Web.ASPxGridView" TagPrefix="dx" %>
<html>
<head>
    <style>.focused { background: yellow; }</style>
</head>
<body>
    <form runat="server">
        <asp:Label ID="lblCounter" runat="server" />
        <dx:ASPxGridView ID="gvList" runat="server" KeyFieldName="Key" SettingsPager-PageSize="10" />
    </form>
</body>
</html>

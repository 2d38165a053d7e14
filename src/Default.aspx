<%@ Page Language="C#" Inherits="_Default" %>
<html>
<body>
    <form runat="server">
        <asp:Label ID="lblCounter" runat="server" />
    </form>
</body>
</html>

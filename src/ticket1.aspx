<%@ Page Language="C#" Inherits="client_side_webform_ticket1" %>
<form id="form1" runat="server">
<asp:DataList ID="DataList1" runat="server">
<ItemTemplate>
PNR <%# Eval("prno") %><br />
Passenger <%# Eval("passenger") %><br />
Train <%# Eval("train") %><br />
From <%# Eval("from_station") %><br />
To <%# Eval("to_station") %><br />
Date <%# Eval("journey_date") %><br />
Fare <%# Eval("fare") %>
</ItemTemplate>
</asp:DataList>
<asp:ImageButton ID="ImageButton1" runat="server" AlternateText="Download" OnClick="ImageButton1_Click" />
</form>

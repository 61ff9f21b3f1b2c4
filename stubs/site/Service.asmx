<%@ WebService Language="C#" Class="DataServiceStandIn.Service" %>

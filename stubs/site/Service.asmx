<%-- The data service's stand-in (stubs/DataService.cs, built into bin/ by stubs/start). --%>
<%@ WebService Language="C#" Class="DataServiceStandIn.Service" %>

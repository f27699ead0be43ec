<%@ Page Language="C#" %>
<% HttpRuntime.UnloadAppDomain(); %>unloading

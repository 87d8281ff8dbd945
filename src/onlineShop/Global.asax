<%@ Application Codebehind="Global.asax.cs" Inherits="ONLINESHOP.MvcApplication" Language="C#" %>

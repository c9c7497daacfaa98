<%@ Application Codebehind="Global.asax.cs" Inherits="PelriDor.MvcApplication" Language="C#" %>

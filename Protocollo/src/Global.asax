<%@ Application Language="C#" Inherits="Protocollo.Global" %>

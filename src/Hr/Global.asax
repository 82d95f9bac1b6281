<%@ Application Language="C#" Inherits="Hr.Global" %>

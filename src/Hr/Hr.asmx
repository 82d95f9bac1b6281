<%@ WebService Language="C#" Class="Hr.Hr" %>

<%@ WebService Language="C#" Class="Valbeto.Evolution.Web.Utility.Core_Validator" %>

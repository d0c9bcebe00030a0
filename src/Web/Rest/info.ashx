<%@ WebHandler Language="C#" Class="Valbeto.Evolution.Rest.Resources.Info.InfoHandler" %>

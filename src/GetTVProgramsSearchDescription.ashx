<%@ WebHandler Class="TV4Home.WebInterface.UI.GetTVProgramsSearchDescription" %>

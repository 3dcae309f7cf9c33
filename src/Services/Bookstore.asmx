<%@ WebService Language="C#" Class="bookstore.Services.Bookstore" %>

<%@ Application Inherits="bookstore.Global" Language="C#" %>

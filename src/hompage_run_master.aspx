<%@ Page MasterPageFile="~/home.master" %>

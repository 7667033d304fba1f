<%@ Page MasterPageFile="~/MasterPage.master" %>

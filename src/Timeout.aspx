<%@ Page MasterPageFile="~/Session.master" %>

<%@ Page MasterPageFile="~/Homepage.master" %>

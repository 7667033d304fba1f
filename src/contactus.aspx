<%@ Page MasterPageFile="~/contactus.master" %>

<%@ Page MasterPageFile="~/Mstpage.master" ValidateRequest="false" %>

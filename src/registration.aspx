<%@ Page MasterPageFile="~/registration.master" %>

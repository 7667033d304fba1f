<%@ Page MasterPageFile="~/aboutus.master" %>

<%@ Page MasterPageFile="~/forgot_pass.master" %>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="ICD10.Layouts.ICD10.ICD10_Ajax" %>

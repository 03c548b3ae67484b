/*
 * Declares an empty class with no members; it converts nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace DashboardApplication.Converter
{
    public class TabControlTemplateConverters
    {
    }
}

/*
 * Holds a ValueMember/DisplayMember string pair and two flags that start false.
 */
using System;

namespace DashboardApplication.Converter
{
    public class ValueDisplayMember
    {
        public string ValueMember;
        public string DisplayMember;
        public bool isDuplicate=false;
        public bool isExist=false;
    }
}

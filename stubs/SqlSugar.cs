// Stand-in for the SqlSugar ORM: only the column attribute that GridExData carries.
using System;

namespace SqlSugar
{
    /// <summary>
    /// Marks how a property maps to a table column; IsIgnore keeps it out of the table.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SugarColumn : Attribute
    {
        public bool IsIgnore { get; set; }
    }
}

/*
 * Extension methods that fill a ComboBoxEdit with every value of enum type T, selecting the first,
 * and parse its current text back into T.
 */
using System;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;

namespace DevExpressEx
{
    public static class DevExtend
    {
        public static void EnumDataSour<T>(this ComboBoxEdit combox)
        {
            foreach (var item in Enum.GetValues(typeof(T)))
            {
                combox.Properties.Items.Add(item);
            }
            combox.SelectedIndex = 0;
        }
        public static T ToEnum<T>(this ComboBoxEdit combox)
        {
            // Enum.Parse throws when the text matches no member name of T.
            return (T)Enum.Parse(typeof(T), combox.Text);
        }
        
    }
}

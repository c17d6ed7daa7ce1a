using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace LockScreenCustomizer
{
    /// <summary>
    /// Lists the cultures that .NET knows by their display names. SelectedLocale is the selected
    /// culture's name, such as "en-US".
    /// </summary>
    public class LocalesCombo : ComboBox
    {
        public LocalesCombo()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            DisplayMember = "DisplayName";
            Items.AddRange(CultureInfo.GetCultures(CultureTypes.AllCultures).Where(x => x.Name.Length > 0).OrderBy(x => x.DisplayName).ToArray());
        }

        public string SelectedLocale
        {
            get { return SelectedItem == null ? "" : ((CultureInfo)SelectedItem).Name; }
            set { SelectedItem = Items.Cast<CultureInfo>().FirstOrDefault(x => string.Equals(x.Name, value, StringComparison.OrdinalIgnoreCase)); }
        }
    }
}

// Stand-in for the controls of the WinaeroControls library: the Windows Forms controls with the
// translation properties the designer sets, a form that translates them, and an owner-drawn
// combo box that shows a picture beside each item.
using System;
using System.Drawing;
using System.Windows.Forms;
using WinaeroControls.Classes;

namespace WinaeroControls
{
    /// <summary>
    /// A control whose Text comes from the translation under TranslatorID, unless it is marked as
    /// already Translated.
    /// </summary>
    internal interface ITranslatable
    {
        bool Translated { get; set; }
        string TranslatorID { get; set; }
    }

    public class FormEx : Form, ITranslatable
    {
        public bool Translated { get; set; }
        public string TranslatorID { get; set; }

        /// <summary>True while the form fills its controls from the settings.</summary>
        public bool Loading { get; set; }

        /// <summary>Fills the form's controls from the settings.</summary>
        public virtual void ReadSettings() { }

        protected override void OnLoad(EventArgs e)
        {
            Translate(this);
            base.OnLoad(e);
        }

        private static void Translate(Control control)
        {
            if (control is ITranslatable item && !item.Translated && !string.IsNullOrEmpty(item.TranslatorID))
                control.Text = Translator.TranslateMessage(item.TranslatorID, control.Text);
            foreach (Control child in control.Controls)
                Translate(child);
        }
    }

    public class ButtonEx : Button, ITranslatable
    {
        public bool Translated { get; set; }
        public string TranslatorID { get; set; }
    }

    public class CheckBoxEx : CheckBox, ITranslatable
    {
        public bool Translated { get; set; }
        public string TranslatorID { get; set; }
    }

    public class GroupBoxEx : GroupBox, ITranslatable
    {
        public bool Translated { get; set; }
        public string TranslatorID { get; set; }
    }

    public class LabelEx : Label, ITranslatable
    {
        public bool Translated { get; set; }
        public string TranslatorID { get; set; }
    }

    public class LinkLabelEx : LinkLabel, ITranslatable
    {
        public bool Translated { get; set; }
        public string TranslatorID { get; set; }
    }

    public class RadioButtonEx : RadioButton, ITranslatable
    {
        public bool Translated { get; set; }
        public string TranslatorID { get; set; }
    }

    public class ListViewEx : ListView, ITranslatable
    {
        public bool Translated { get; set; }
        public string TranslatorID { get; set; }
    }

    /// <summary>Draws item k with picture k of its ImageList, followed by the item's text.</summary>
    public class ColorComboBox : ComboBox, ITranslatable
    {
        public bool Translated { get; set; }
        public string TranslatorID { get; set; }
        public ImageList ImageList { get; set; }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                int left = e.Bounds.Left + 2;
                if (ImageList != null && e.Index < ImageList.Images.Count)
                {
                    Image image = ImageList.Images[e.Index];
                    e.Graphics.DrawImage(image, left, e.Bounds.Top + (e.Bounds.Height - image.Height) / 2);
                    left += image.Width + 4;
                }
                Rectangle text = new Rectangle(left, e.Bounds.Top, e.Bounds.Right - left, e.Bounds.Height);
                TextRenderer.DrawText(e.Graphics, Items[e.Index].ToString(), e.Font, text, e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }

    public class WinaeroStatusBar : StatusStrip { }
}

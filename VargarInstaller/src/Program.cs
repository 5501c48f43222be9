/*
 * Starts the setup program: one window with the language choice, preselected to the detected
 * system language, and the licence terms in the chosen language. Picking another language shows
 * that language's caption and terms.
 */
using System;
using System.Windows.Forms;

namespace VargarInstaller
{
    internal static class Program
    {
        [STAThread]
        public static void Main()
        {
            Form form = new Form { Width = 640, Height = 480 };
            ComboBox langBox = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
            TextBox termsBox = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
            langBox.Items.AddRange(WorldI18n.Languages);
            langBox.SelectedIndexChanged += delegate
            {
                string code = ((LangItem)langBox.SelectedItem).Code;
                form.Text = WorldI18n.Get(code, "winTitle");
                termsBox.Text = WorldI18n.Get(code, "terms");
            };
            // The list is added last so that it docks above the terms, and takes the focus.
            form.Controls.Add(termsBox);
            form.Controls.Add(langBox);
            form.ActiveControl = langBox;
            string detected = WorldI18n.DetectSystemLanguage();
            langBox.SelectedIndex = Array.FindIndex(WorldI18n.Languages, delegate(LangItem l) { return l.Code == detected; });
            Application.Run(form);
        }
    }
}

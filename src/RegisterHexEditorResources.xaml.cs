/*
 * A WPF resource dictionary backs a property-grid editor for a 32-bit register, where a hex text
 * box and 32 bit checkboxes mirror each other. When the text box loads, it stores this instance in
 * the shared PropertyControls.controls map under its property name, replacing any earlier entry.
 * Checking a box rebuilds the hex text and pushes it to the binding source. Editing the text
 * filters it to hex digits and resets the boxes. The freeze flag is set while the text box has
 * focus and blocks checkbox-driven rewrites of the text.
 */
using System;
using System.Activities.Presentation.PropertyEditing;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;

namespace Main_App
{
    public partial class RegisterHexEditorResources : ResourceDictionary
    {
        public TextBox valueText { get; private set; }
        public CheckBox[] checkbox { get; private set; }
        public RegisterHexEditorResources()
        {
            InitializeComponent();
            // Slots cover bits 0 to 31; each stays null until that checkbox's Loaded event fills
            // it.
            checkbox = new CheckBox[32];

            Debug_Log_RegHexEdit("---------------------------------Create");
        }
        private bool freeze = false;
        void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            Debug_Log_RegHexEdit("CheckBox_Checked");
            applyTextByCheck();
        }
        void hexTextBox_Loaded(object sender, RoutedEventArgs e)
        {
            Debug_Log_RegHexEdit("hexTextBox_Loaded");
            valueText = sender as TextBox;
            // Tag is read as the bound PropertyEntry, whose PropertyName keys the shared map.
            PropertyEntry entry = valueText.Tag as PropertyEntry;

            if (PropertyControls.controls == null)
                PropertyControls.controls = new Dictionary<string, RegisterHexEditorResources>();
            RegisterHexEditorResources value;
            if (!PropertyControls.controls.TryGetValue(entry.PropertyName, out value))
                PropertyControls.controls.Add(entry.PropertyName, this);
            else
                PropertyControls.controls[entry.PropertyName] = this;
            applyCheckByText();
        }


        void Checkbox_Loaded(object sender, RoutedEventArgs e)
        {
            Debug_Log_RegHexEdit("Checkbox_Loaded");
            // The bit index comes from the control name, e.g. "Checkbox_5" fills slot 5.
            UInt32 bitfieldNo = UInt32.Parse((sender as CheckBox).Name.Replace("Checkbox_", ""));

            checkbox[bitfieldNo] = (sender as CheckBox);

            applyCheckByText();
        }

        void applyTextByCheck()
        {
            Debug_Log_RegHexEdit("applyTextByCheck");
            if (!freeze)
            {
                if (valueText != null)
                {
                    UInt32 value = 0;
                    for (int idx = 0; idx < 32; ++idx)
                    {
                        if (checkbox[idx].IsChecked == true)
                        {
                            // Example: only boxes 0 and 4 checked gives 0x11, written as
                            // "00000011".
                            value |= ((UInt32)1 << idx);
                        }
                    }

                    valueText.Text = String.Format("{0:X08}", value);
                    // Pushes the new text to the bound property at once instead of waiting for the
                    // binding's own trigger.
                    valueText.GetBindingExpression(TextBox.TextProperty).UpdateSource();
                }
            }
        }

        void applyCheckByText()
        {
            Debug_Log_RegHexEdit("applyCheckByText");
            // Until all 32 checkboxes have loaded, the method returns without touching them.
            foreach (CheckBox item in checkbox)
            {
                if (item == null)
                    return;
            }

            try
            {
                // Empty text or text longer than eight hex digits fails to parse, and the catch
                // leaves the boxes as they were.
                UInt32 value = UInt32.Parse(valueText.Text, System.Globalization.NumberStyles.AllowHexSpecifier);

                for (int idx = 0; idx < 32; ++idx)
                {
                    if (checkbox[idx] != null)
                    {
                        // Bit idx of the value drives box idx, e.g. "80000000" checks only box 31.
                        if ((value >> idx & 1) != 0)
                            checkbox[idx].IsChecked = true;
                        else
                            checkbox[idx].IsChecked = false;
                    }
                }
            }
            catch
            {

            }
        }
        void hexTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            Debug_Log_RegHexEdit("hexTextBox_TextChanged");
            TextBox tb = sender as TextBox;
            int selStart = tb.SelectionStart;
            int selLength = tb.SelectionLength;
            string newText = String.Empty;
            foreach (char c in tb.Text.ToCharArray())
            {
                // Keeps only 0-9, a-f and A-F, so "0x1G2" becomes "012".
                if (Char.IsDigit(c) || (c >= 'a' && c <= 'f') || ((c >= 'A' && c <= 'F')))
                    newText += c.ToString();
            }
            tb.Text = newText;
            // The caret returns to its old index, clamped to the shorter filtered text; the
            // selection length is not restored.
            tb.SelectionStart = selStart <= tb.Text.Length ? selStart : tb.Text.Length;

            applyCheckByText();
        }
        void hexTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            Debug_Log_RegHexEdit("hexTextBox_GotFocus");
            freeze = true;
        }
        void hexTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            Debug_Log_RegHexEdit("hexTextBox_LostFocus");
            freeze = false;
        }

        void hexTextBox_TargetUpdated(object sender, DataTransferEventArgs e)
        {
            Debug_Log_RegHexEdit("hexTextBox_TargetUpdated");
            // Covers a binding update that arrives before the Loaded handler has stored the text
            // box.
            if (valueText == null)
                valueText = sender as TextBox;
        }



        static void Debug_Log_RegHexEdit(string Log_str)
        {

        }
    }

    public class RegisterHexPropertyValueEditor : ExtendedPropertyValueEditor
    {
        RegisterHexEditorResources res = new RegisterHexEditorResources();

        public RegisterHexPropertyValueEditor()
        {
            // Both templates are looked up by key in one resources instance, so they share its
            // state.
            this.InlineEditorTemplate = res["RegisterHexInlineEditorTemplate"] as DataTemplate;
            this.ExtendedEditorTemplate = res["RegisterHexInlineEditorExtendTemplate"] as DataTemplate;
        }
    }
}

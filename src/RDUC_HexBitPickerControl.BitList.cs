/*
 * Holds the picker's check-box items and keeps them tied to PickerHexValue. The constructor fills
 * PickerCheckList with one item per bit and binds the list view to it. When a check box changes,
 * the whole list is folded into a value through HexBitConverter and written to PickerHexValue, and
 * that property's change callback writes the bits back into the items. PickerCheckEventIgnore is
 * the shared flag that keeps that write-back from being treated as new user input, and the focus
 * handlers only track IsCurrentFocus.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;


namespace Main_App
{
    public partial class RDUC_HexBitPickerControl : UserControl
    {
        #region [BitPicker ValueList]

        /// <summary>
        /// PickerHexValueChangedCallBack sets this to true while it writes IsBitSet on the items,
        /// so BitPickerCheckBox_CheckedChanged skips recomputing the value during that sync.
        /// </summary>
        public bool PickerCheckEventIgnore = false;
        public ObservableCollection<HexBitPickerProp> PickerCheckList = new ObservableCollection<HexBitPickerProp>();

        public RDUC_HexBitPickerControl()
        {
            InitializeComponent();

            // This runs before any PickerSize set in markup or by binding is applied, so the list
            // length comes from the numeric value of the registered default.
            HexBitPickerList_Initialize((int)PickerSize);

            _listView_CheckList.ItemsSource = PickerCheckList;         
        }

        /// <summary>
        /// Builds a new collection in one of two ways. With addupList, only keys below count are
        /// kept. Without it, count cleared bits are created, and a count of 1 or less leaves the
        /// list empty. The list view keeps its old ItemsSource until PickerHexValueChangedCallBack
        /// assigns it again.
        /// </summary>
        public void PickerListCreate(int count, Dictionary<int, bool> addupList = null)
        {
            InnerDebugPrint.LocationInfo("[" + MethodBase.GetCurrentMethod().Name + "]", "", "");

            PickerCheckList = new ObservableCollection<HexBitPickerProp>();

            if (addupList != null)
            {
                foreach (KeyValuePair<int, bool> item in addupList)
                {
                    HexBitPickerProp new_item = new HexBitPickerProp();
                    if (item.Key < count)
                    {
                        new_item.BitIndex = item.Key;
                        new_item.IsBitSet = item.Value;
                        new_item.CheckBoxBackground = PickerColorMethod.GetColor(item.Key);
                        new_item.LeftMarginVisible = PickerMargin.GetVisibleControl(item.Key);
                        PickerCheckList.Insert(0, new_item);
                    }

                }
            }
            else if (count > 1)
            {
                for (int i = 0; i < count; i++)
                {
                    HexBitPickerProp new_item = new HexBitPickerProp();
                    new_item.BitIndex = i;
                    new_item.IsBitSet = false;
                    new_item.CheckBoxBackground = PickerColorMethod.GetColor(i);
                    new_item.LeftMarginVisible = PickerMargin.GetVisibleControl(i);
                    PickerCheckList.Insert(0, new_item);
                }
            }
        }

        private void HexBitPickerList_Initialize(int bitCount)
        {
            PickerCheckList = new ObservableCollection<HexBitPickerProp>();

            if(bitCount > 0)
            {
                for(int i = 0; i <  bitCount; i++)
                {
                    HexBitPickerProp new_item = new HexBitPickerProp();
                    new_item.BitIndex = i;
                    new_item.IsBitSet = false;
                    new_item.CheckBoxBackground = PickerColorMethod.GetColor(i);
                    new_item.LeftMarginVisible = PickerMargin.GetVisibleControl(i);
                    new_item.PropertyChanged += new PropertyChangedEventHandler(PickerCheckList_PropertyChanged);
                    // Inserting at index 0 puts the highest bit first. With 32 bits,
                    // PickerCheckList[0] holds BitIndex 31, which is why lookups match on BitIndex
                    // instead of position.
                    PickerCheckList.Insert(0, new_item);
                }
            }
        }

        private static void PickerCheckList_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            string SenderName = "Sender is " + Parser_ObjectValue.GetSenderElementType(sender);
            InnerDebugPrint.LocationInfo("[Inner Event Handler] " +"[" + MethodBase.GetCurrentMethod().Name + "] // " + SenderName, "", "");
        }

        private void BitPickerCheckBox_CheckedChanged(object sender, RoutedEventArgs e)
        {
 
            // The new value goes through PickerHexValue, so its change callback resyncs every
            // item, but only when the computed value differs from the current one.
            if(!PickerCheckEventIgnore)
            {
                HexBitConverter.DebugView_PickerPropList(new List<HexBitPickerProp>(PickerCheckList));
                PickerHexValue = HexBitConverter.GetPickerToHex(new List<HexBitPickerProp>(PickerCheckList));
            }
            
        }

        public bool IsCurrentFocus { get; set; }

        private void CheckBox_GotFocus(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("CheckBox_GotFocus");
            IsCurrentFocus = true;
        }

        private void CheckBox_LostFocus(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("CheckBox_LostFocus");
            IsCurrentFocus = false;
        }

        #endregion
    }
}

/*
 * Declares the control's dependency properties and the change callbacks that push their values
 * into named elements. PickerVisibility and SubDescVisibility show or hide two grid sections, and
 * SubDescStrings fills the sub-description text box. ItemIdName and PickerSize are stored values
 * with no callback. PickerHexValue is the central value: its callback splits it into bits and
 * writes each bit into the matching PickerCheckList item, working with the check-box handler
 * through PickerCheckEventIgnore so that values set from outside and values built from clicks stay
 * in step without looping.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;

namespace Main_App
{
    /// <summary>
    /// RDUC_HexBitPickerControl.xaml Interaction logic
    /// </summary>
    public partial class RDUC_HexBitPickerControl : UserControl
    {
        public static readonly string CUS_DATAGRID_CLASS_NAME_IS = "ROW-DETAIL-HEX-BIT-PICKER";
        public static readonly int DEPTH_IS = 5;

        /// <summary>
        /// One instance serves every control. It is built once from the feature constant, the class
        /// name and DEPTH_IS, and the list code uses it for logging.
        /// </summary>
        private static InnerDebugMsg InnerDebugPrint = new InnerDebugMsg(
            DataGridDebugFeature.RDUC_HEX_BIT_PICKER,
            CUS_DATAGRID_CLASS_NAME_IS,
            DEPTH_IS);

        //########################################################################################
        #region [BitPicker View]


        public static readonly DependencyProperty PickerVisibilityProperty = DependencyProperty.Register(
                "PickerVisibility", typeof(Visibility), typeof(RDUC_HexBitPickerControl),
                new UIPropertyMetadata(
                    RegDataGridConverter.Default_BitPickerViewEnable ?
                            Visibility.Visible : Visibility.Collapsed,
                            new PropertyChangedCallback(PickerVisibilityChangedCallBack)));
        /// <summary>
        /// The default is read from RegDataGridConverter.Default_BitPickerViewEnable once, when the
        /// property is registered. Changing that flag later affects only rows built by
        /// RegisterItemToGridItem, not this default.
        /// </summary>
        public Visibility PickerVisibility
        {
            get { return (Visibility)GetValue(PickerVisibilityProperty); }
            set { SetValue(PickerVisibilityProperty, value); }
        }

        /// <summary>
        /// This runs only when the value actually changes, so this code never pushes the default
        /// itself to _grid_BitPickerSection. The type checks leave other senders and values
        /// untouched.
        /// </summary>
        private static void PickerVisibilityChangedCallBack(
            DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            if (property is RDUC_HexBitPickerControl && args.NewValue is Visibility)
            {
                ((RDUC_HexBitPickerControl)property)._grid_BitPickerSection.Visibility = (Visibility)args.NewValue;
            }
        }


        public static readonly DependencyProperty SubDescVisibilityProperty = DependencyProperty.Register(
                "SubDescVisibility", typeof(Visibility), typeof(RDUC_HexBitPickerControl),
                new UIPropertyMetadata(
                    RegDataGridConverter.Default_SubDescriptionViewEnable ?
                            Visibility.Visible : Visibility.Collapsed,
                            new PropertyChangedCallback(SubDescVisibilityChangedCallBack)));
        /// <summary>
        /// The default comes from Default_SubDescriptionViewEnable at registration. Because that
        /// flag starts as false, the default is Collapsed unless the flag is set before this type's
        /// static initialization.
        /// </summary>
        public Visibility SubDescVisibility
        {
            get { return (Visibility)GetValue(SubDescVisibilityProperty); }
            set { SetValue(SubDescVisibilityProperty, value); }
        }

        private static void SubDescVisibilityChangedCallBack(
            DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            if (property is RDUC_HexBitPickerControl && args.NewValue is Visibility)
            {
                ((RDUC_HexBitPickerControl)property)._grid_SubDescSection.Visibility = (Visibility)args.NewValue;
            }
        }


        public static readonly DependencyProperty SubDescStringsProperty = DependencyProperty.Register(
                "SubDescStrings", typeof(string), typeof(RDUC_HexBitPickerControl),
                new UIPropertyMetadata(
                    "Sub-Description",
                    new PropertyChangedCallback(SubDescStringsChangedCallBack)));
        public string SubDescStrings
        {
            get { return (string)GetValue(SubDescStringsProperty); }
            set { SetValue(SubDescStringsProperty, value); }
        }

        private static void SubDescStringsChangedCallBack(
            DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            // This callback also reapplies SubDescVisibility, so setting the text shows the
            // section only when that property allows it.
            if (property is RDUC_HexBitPickerControl && args.NewValue is string)
            {
                ((RDUC_HexBitPickerControl)property)._grid_SubDescSection.Visibility = ((RDUC_HexBitPickerControl)property).SubDescVisibility;
                ((RDUC_HexBitPickerControl)property)._txtBox_SubDescription.Text = (string)args.NewValue;
            }
        }
        #endregion
        //########################################################################################

        //########################################################################################
        #region [Item ID]
        public static readonly DependencyProperty ItemIdNameProperty = DependencyProperty.Register(
                "ItemIdName", typeof(string), typeof(RDUC_HexBitPickerControl),
                new UIPropertyMetadata("TEST_DEFAULT_NAME"));
        /// <summary>
        /// The value is only stored; with no change callback, nothing in the control reacts when it
        /// changes.
        /// </summary>
        public string ItemIdName
        {
            get { return (string)GetValue(ItemIdNameProperty); }
            set { SetValue(ItemIdNameProperty, value); }
        }

        /// <summary>
        /// Because it is static, one value is shared by all instances rather than held per control.
        /// </summary>
        public static string ItemIdStringForView { get; set; } = "Unknown";



        #endregion
        //########################################################################################

        //########################################################################################
        #region[BitPicker Size]
        public static readonly DependencyProperty PickerSizeProperty = DependencyProperty.Register(
                "PickerSize", typeof(CustomBitPickSize), typeof(RDUC_HexBitPickerControl),
                new UIPropertyMetadata(CustomBitPickSize.BIT_32));

        /// <summary>
        /// Its numeric value is the number of bits the hex callback walks. It has no change
        /// callback, so altering it does not rebuild PickerCheckList, which the constructor sized.
        /// </summary>
        public CustomBitPickSize PickerSize
        {
            get { return (CustomBitPickSize)GetValue(PickerSizeProperty); }
            set { SetValue(PickerSizeProperty, value); }
        }
        #endregion
        //########################################################################################

        //########################################################################################
        //Value
        #region[Hex Value]
        public static readonly UInt32 DEFAULT_HEX_VALUE = 0xdeaddead;

        /// <summary>
        /// The default is DEFAULT_HEX_VALUE while the items start cleared. The callback fires only
        /// on a change, so the check boxes reflect a value only after a different one is set.
        /// </summary>
        public static readonly DependencyProperty PickerHexValueProperty = DependencyProperty.Register(
                "PickerHexValue", typeof(UInt32), typeof(RDUC_HexBitPickerControl),
                new UIPropertyMetadata(DEFAULT_HEX_VALUE,
                new PropertyChangedCallback(PickerHexValueChangedCallBack)));
    

        public UInt32 PickerHexValue
        {
            get { return (UInt32)GetValue(PickerHexValueProperty); }
            set { SetValue(PickerHexValueProperty, value); }
        }

        private static void PickerHexValueChangedCallBack(
            DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            // The ignore flag is raised around the loop so that check-box events caused by these
            // IsBitSet writes do not rebuild PickerHexValue and re-enter this callback.
            // ItemsSource is then assigned again so the list view shows the current
            // PickerCheckList, including a collection replaced by PickerListCreate.
            if (property is RDUC_HexBitPickerControl && args.NewValue is UInt32)
            {
                Dictionary<int, bool> tempList = HexBitConverter.GetBitResults
                                        ((UInt32)args.NewValue, (int)((RDUC_HexBitPickerControl)property).PickerSize);
                
                ((RDUC_HexBitPickerControl)property).PickerCheckEventIgnore = true;
                // For each bit i from 0 up to the PickerSize count, the bit is computed as (value
                // >> i) & 1 and given to the item whose BitIndex is i. Example: a value of 0x5
                // with four items checks BitIndex 0 and 2 and clears 1 and 3.
                for (int i = 0; i < (int)((RDUC_HexBitPickerControl)property).PickerSize; i++)
                {
                    UInt32 bitCheckVal = (UInt32)((UInt32)args.NewValue >> i) & 1;
                    bool bitState = false;

                    if (bitCheckVal != 0)
                        bitState = true;

                    int listCnt = ((RDUC_HexBitPickerControl)property).PickerCheckList.Count;

                    // The search is linear by BitIndex because the list is stored highest bit
                    // first. A bit with no matching item, as when the list is shorter than
                    // PickerSize, is skipped.
                    for (int idx = 0; idx < listCnt; idx++)
                    {
                        if (((RDUC_HexBitPickerControl)property).PickerCheckList[idx].BitIndex == i)
                        {
                            ((RDUC_HexBitPickerControl)property).PickerCheckList[idx].IsBitSet = bitState;
                            // The search stops at the first match, relying on BitIndex being
                            // unique, since both list builders create one item per index.
                            break;
                        }
                    }
                }
                ((RDUC_HexBitPickerControl)property).PickerCheckEventIgnore = false;
                ((RDUC_HexBitPickerControl)property)._listView_CheckList.ItemsSource = ((RDUC_HexBitPickerControl)property).PickerCheckList;
            }
        }
        #endregion
        //########################################################################################

        //########################################################################################
    }
}

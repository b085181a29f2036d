/*
 * Edits a 32-bit unsigned cell value as one or two text parts that accept only hex digits, joined
 * by a dot and framed by optional prefix and suffix labels. SetContentProperties takes the cell's
 * properties, rebuilds the text boxes from the format string and loads the stored value.
 * HexSourceValue splits that value into InlineText_MSB and InlineText_LSB, and typing into the
 * bound boxes merges the parts back into the value on every change. Enter, Tab and losing focus
 * push the value into InnerCellProperties through Upload_CellObjectValue, which can raise
 * Evt_CustomCellCtrlCommand. CommanderType decides whether leaving a box commits the edit or
 * restores the value held when the box got focus.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Input;
using System.Globalization;


namespace Main_App
{
	public partial class CUC_SpecialStringEditor : UserControl, ICellContentControl, INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// CallerMemberName fills in the calling property's name, so each setter below can call
		/// this with no argument. Copying the handler to a local first means a listener removed
		/// between the null check and the call cannot cause a null invocation.
		/// </summary>
		protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
			{
				PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
				handler(this, e);
			}
		}
		#region // << Special Format String >>
		/// <summary>
		/// The prefix and suffix values below are bound from XAML through the DataContext set in
		/// the constructor. SpecialFormatBuildAsync resets them on every format change and makes a
		/// label visible only when the parsed format has text for it.
		/// </summary>
		private Visibility _prefixVisible = Visibility.Collapsed;
		public Visibility PrefixVisible
		{
			get
			{
				return _prefixVisible;
			}
			set
			{
				_prefixVisible = value;
				OnPropertyChanged();
			}
		}
		private Brush _prefixForeground = Brushes.Black;
		public Brush PrefixForeground
		{
			get
			{
				return _prefixForeground;
			}
			set
			{
				_prefixForeground = value;
				OnPropertyChanged();
			}
		}
		private string _prefixString = "";
		public string PrefixString
		{
			get
			{
				return _prefixString;
			}
			set
			{
				_prefixString = value;
				OnPropertyChanged();
			}
		}

		private Visibility _suffixVisible = Visibility.Collapsed;
		public Visibility SuffixVisible
		{
			get
			{
				return _suffixVisible;
			}
			set
			{
				_suffixVisible = value;
				OnPropertyChanged();
			}
		}
		private Brush _suffixForeground = Brushes.Black;
		public Brush SuffixForeground
		{
			get
			{
				return _suffixForeground;
			}
			set
			{
				_suffixForeground = value;
				OnPropertyChanged();
			}
		}
		private string _suffixString = "";
		public string SuffixString
		{
			get
			{
				return _suffixString;
			}
			set
			{
				_suffixString = value;
				OnPropertyChanged();
			}
		}
		#endregion // << Special Format String >>

		#region // << On Parent Event Control Properties >>

		private uint _hexSourceValue = 0x00000000;
		/// <summary>
		/// The setter raises no PropertyChanged itself. The display changes because it assigns the
		/// two InlineText properties, and they raise the notifications. The split happens only
		/// after a format has set NumberingFormat.Source; without one, only the stored number and
		/// CellObjectValue change.
		/// </summary>
		public uint HexSourceValue
		{
			get
			{
				return _hexSourceValue;
			}
			set
			{
				_hexSourceValue = value;
				_currObjectValue = _hexSourceValue;
				if (!String.IsNullOrEmpty(this.NumberingFormat.Source))
				{
					SpecialNumStr divValues = Parser_SpecialFormatString.GetDivSpecNumStr(_hexSourceValue, this.NumberingFormat);
					this.InlineText_MSB = divValues.MSB;
					this.InlineText_LSB = divValues.LSB;
				}

				InnerDebugPrint.LocationInfo("Element Property Change :: " + Parser_ObjectValue.GetObjValStringWithObjectType(_hexSourceValue));
			}
		}
		private string _inlineText_MSB = "";
		/// <summary>
		/// The two-way binding writes here on every keystroke. Each write merges the new MSB text
		/// with the current LSB text through the parser, so CellObjectValue always follows what is
		/// on screen. When HexSourceValue assigns MSB and then LSB, the value in between combines
		/// the new MSB with the old LSB until the LSB assignment re-merges both.
		/// </summary>
		public string InlineText_MSB
		{
			get
			{
				return _inlineText_MSB;
			}
			set
			{
				_inlineText_MSB = value;
				_hexSourceValue = Parser_SpecialFormatString.GetInlineTextMergeToHexValue(_inlineText_MSB, _inlineText_LSB, this.NumberingFormat);
				_currObjectValue = _hexSourceValue;
				OnPropertyChanged();
			}
		}
		private string _inlineText_LSB = "";
		/// <summary>
		/// This mirrors InlineText_MSB. Whichever part changes, both texts are merged again against
		/// the current NumberingFormat.
		/// </summary>
		public string InlineText_LSB
		{
			get
			{
				return _inlineText_LSB;
			}
			set
			{
				_inlineText_LSB = value;
				_hexSourceValue = Parser_SpecialFormatString.GetInlineTextMergeToHexValue(_inlineText_MSB, _inlineText_LSB, this.NumberingFormat);
				_currObjectValue = _hexSourceValue;
				OnPropertyChanged();
			}
		}
		#endregion

		public static readonly String CUS_DATAGRID_CLASS_NAME_IS = "CELL_CONTROL_SPECIAL_STRING";
		public static readonly int DEPTH_IS = 4;

		/// <summary>
		/// Static readonly fields are set before instance field initializers run, so the class name
		/// and depth are available here.
		/// </summary>
		InnerDebugMsg InnerDebugPrint = new InnerDebugMsg(DataGridDebugFeature.CUC_SPEC_STR_EDIT, CUS_DATAGRID_CLASS_NAME_IS, DEPTH_IS);
		public CUC_SpecialStringEditor()
		{
			this.InitializeComponent();
			// Pointing the DataContext at the control itself lets both the XAML bindings and the
			// path-only Bindings created in SpecialFormatBuildAsync resolve against this control's
			// own properties.
			this.DataContext = this;
			this.InnerCellProperties = new CellControlProperties();

			// The control starts read-only until SetContentProperties copies the cell's real edit
			// level.
			IsEditLevel = EditLevel.ReadOnly;
		}

		private EditLevel _isEditLevel;
		public EditLevel IsEditLevel
		{
			get
			{
				return _isEditLevel;
			}
			set
			{
				_isEditLevel = value;
				OnPropertyChanged();
			}
		}
		private EditorCommander _commanderType = EditorCommander.ONLY_SYNC;
		public EditorCommander CommanderType
		{
			get
			{
				return _commanderType;
			}
			set
			{
				_commanderType = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// This holds the live edited value. The hex and inline-text setters update it as the user
		/// types, while InnerCellProperties.ObjectValue changes only through
		/// Upload_CellObjectValue. Setting CellObjectValue raises no change notification.
		/// </summary>
		private Object _currObjectValue = (uint)0;
		public Object CellObjectValue
		{
			get
			{
				return _currObjectValue;
			}
			set
			{
				_currObjectValue = value;
				InnerDebugPrint.LocationInfo("CurrentObjectValue Property Change :: " + Parser_ObjectValue.GetObjValString(_currObjectValue));
			}
		}
		public CellControlProperties InnerCellProperties { get; set; }
		/// <summary>
		/// Creating content is the same as applying a first set of properties.
		/// </summary>
		public bool CreateContent(CellControlProperties init_item)
		{
			InnerDebugPrint.LocationInfo("[" + System.Reflection.MethodBase.GetCurrentMethod().Name + "] // From : " + Parser_ObjectValue.GetContentControlName(this));

			return SetContentProperties(init_item);
		}
		public event EventHandler Evt_CustomCellCtrlCommand;
		/// <summary>
		/// This returns the stored properties instance itself, so changes the caller makes are seen
		/// by this control. The optional argument is ignored.
		/// </summary>
		public CellControlProperties GetContentProperties(object extended_option = null)
		{
			InnerDebugPrint.LocationInfo("[" + System.Reflection.MethodBase.GetCurrentMethod().Name + "] // From : " + Parser_ObjectValue.GetContentControlName(this));

			return this.InnerCellProperties;
		}

		public object GetCellObjectValue()
		{
			string log_func_arg = Parser_ObjectValue.GetObjValStringWithObjectType(this.CellObjectValue);
			InnerDebugPrint.LocationInfo("[" + System.Reflection.MethodBase.GetCurrentMethod().Name + "] // From : " + Parser_ObjectValue.GetContentControlName(this), log_func_arg);


			return this.CellObjectValue;
		}

		public bool SetContentProperties(CellControlProperties newItem, object extended_option = null)
		{
			InnerDebugPrint.LocationInfo("[" + System.Reflection.MethodBase.GetCurrentMethod().Name + "] // From : " + Parser_ObjectValue.GetContentControlName(this));

			this.InnerCellProperties = newItem;
			// << Comand Type >>
			CommanderType = newItem.CommanderType;
			IsEditLevel = InnerCellProperties.EditLevel;

			// The call is not awaited, but an async method runs synchronously up to its first
			// await. NumberingFormat.Source is therefore already set when the upload below
			// re-splits the value. The grid of text boxes is rebuilt later on the dispatcher and
			// binds to whatever InlineText values exist by then.
			SpecialFormatBuildAsync(this.InnerCellProperties.SpecialStringFormat);

			// The initial load never raises Evt_CustomCellCtrlCommand; only the result flag tells
			// whether the stored value was a UInt32.
			return Upload_CellObjectValue(false, NotiReason.DISABLE, this.InnerCellProperties.ObjectValue);
		}
		/// <summary>
		/// Returns true only when the chosen object is a UInt32 and it was written to
		/// InnerCellProperties. Even on false, the display is refreshed from the stored value. The
		/// event is raised only when notiEnable is true, and it carries the identity, the reason,
		/// the old and new stored values, and the flag.
		/// </summary>
		public bool Upload_CellObjectValue(bool notiEnable, NotiReason notiReason, object param)
		{
			string log_func_arg = "";
			string log_func_push = "";

			if (param != null)
			{
				log_func_arg = "[PrevObj] : " + Parser_ObjectValue.GetObjValStringWithObjectType(this.CellObjectValue) + " //  ";
				log_func_push = "[NewObj] : " + Parser_ObjectValue.GetObjValStringWithObjectType(param);
			}
			InnerDebugPrint.LocationInfo("[" + System.Reflection.MethodBase.GetCurrentMethod().Name + "] // From : " + Parser_ObjectValue.GetContentControlName(this), log_func_arg + log_func_push);

			// << Return Flag >>
			bool retFlag = false;

			object PrevObject = null;

			// The old value is captured before any merge, so the event can report both sides of
			// the change.
			PrevObject = this.InnerCellProperties.ObjectValue;
			// << Decide Uploading Object >>
			Object _UploadObject = this.InnerCellProperties.ObjectValue;

			// << Merge Object >>
			if ((param != null) && (param.GetType() == _UploadObject.GetType()))
			{
				// A candidate replaces the stored value only when its runtime type matches
				// exactly. For example, a stored uint 0x10 with param uint 0x20 uploads 0x20, but
				// param int 5 keeps 0x10.
				_UploadObject = param;
			}
			if ((_UploadObject is UInt32) && this.InnerCellProperties != null)
			{
				this.InnerCellProperties.ObjectValue = _UploadObject;

				IsEditLevel = this.InnerCellProperties.EditLevel;
				retFlag = true;
			}
			
			string printValues = "Update Value : " + Parser_ObjectValue.GetObjValStringWithObjectType(this.InnerCellProperties.ObjectValue);
			InnerDebugPrint.DescInfo("[ElementObject Update Call] :::  " + printValues);
			// This always runs after the merge, so any uncommitted typing is overwritten by the
			// stored value and PrevObjValue is reset to it.
			ElementObjectValueUpdate(this.InnerCellProperties.ObjectValue);

			if (notiEnable == true)
			{
				CUC_ControlValueUpdateResult args = new CUC_ControlValueUpdateResult(this.InnerCellProperties.Identity, notiReason, PrevObject, this.InnerCellProperties.ObjectValue, retFlag);

				Evt_CustomCellCtrlCommand?.Invoke(this, args);
				InnerDebugPrint.DescInfo("[Event Send] :::  [CellSelector] <- [[" + System.Reflection.MethodBase.GetCurrentMethod().Name + "] // From : " + Parser_ObjectValue.GetContentControlName(this) + "]", args.EvtLogString);
			}

			return retFlag;
		}

		/// <summary>
		/// This sets both the live value and the focus snapshot to the same object. For a UInt32 it
		/// also re-splits the number into the two inline texts through HexSourceValue.
		/// </summary>
		public void ElementObjectValueUpdate(object value)
		{
			this.CellObjectValue = value;
			PrevObjValue = this.CellObjectValue;
			
			// << Get Hex CellObject Value>>
			if (value is UInt32)
			{
				this.HexSourceValue = (UInt32)value;
			}
		}

		/// <summary>
		/// Prefix, suffix and box text are black only in ReadWrite mode; every other edit level
		/// gets dim gray.
		/// </summary>
		private Brush GetTextForegroundColor()
		{
			if (this.IsEditLevel == EditLevel.ReadWrite)
			{
				return System.Windows.Media.Brushes.Black;
			}
			else
			{
				return System.Windows.Media.Brushes.DimGray;
			}
		}

		/// <summary>
		/// SpecialFormatBuildAsync replaces this instance on each format build, so the parser
		/// always works from the latest Source.
		/// </summary>
		private protected NumSpecFormat NumberingFormat = new NumSpecFormat();
		public async Task SpecialFormatBuildAsync(String formatSource)
		{
			// << Parsing Format Info >>
			InnerDebugPrint.LocationInfo("[" + System.Reflection.MethodBase.GetCurrentMethod().Name + "] // From : " + Parser_ObjectValue.GetContentControlName(this));
			SpecialFormatInfo formatSet = Parser_SpecialFormatString.GetFormatInfo(formatSource);

			// Labels start hidden and black on every build, so a format without a prefix or suffix
			// hides the old label. The old string stays in the property but is collapsed.
			this.PrefixVisible = Visibility.Collapsed;
			this.SuffixVisible = Visibility.Collapsed;
			this.PrefixForeground = System.Windows.Media.Brushes.Black;
			this.SuffixForeground = System.Windows.Media.Brushes.Black;
			this.NumberingFormat = new NumSpecFormat();
			InnerDebugPrint.DescInfo(" >>> Special Format Info <<<", formatSet.DebugPrint()??"");

			if (!String.IsNullOrEmpty(formatSet.PrefixFormat))
			{
				this.PrefixString = formatSet.PrefixFormat;
				this.PrefixVisible = Visibility.Visible;
			}

			if (!String.IsNullOrEmpty(formatSet.SuffixFormat))
			{
				this.SuffixString = formatSet.SuffixFormat;
				this.SuffixVisible = Visibility.Visible;
			}

			this.PrefixForeground = GetTextForegroundColor();
			this.SuffixForeground = GetTextForegroundColor();

			this.NumberingFormat = new NumSpecFormat();
			this.NumberingFormat.Source = formatSet.NumberFormat.Source;

			// Task.Run only hands the work to a pool thread, which then blocks in
			// Dispatcher.Invoke. All grid changes happen on the control's UI thread, and the await
			// returns once the rebuild is done.
			await Task.Run(() =>
			{
				_gridSpecialString.Dispatcher.Invoke(() =>
				{
					_gridSpecialString.ColumnDefinitions.Clear();
					_gridSpecialString.RowDefinitions.Clear();
					_gridSpecialString.Children.Clear();
					// Each dictionary key doubles as the TextBox Tag and its grid column. A
					// one-part format gives column 0 only. A two-part format gives column 0 for
					// MSB, column 1 for the dot and column 2 for LSB.
					Dictionary<int, SpecialNumInfo> patternPair = new Dictionary<int, SpecialNumInfo>();
					patternPair.Add(patternPair.Count, new SpecialNumInfo() { Type = SpecNumType.NUMBER, Format = this.NumberingFormat.MSB });

					if (!string.IsNullOrEmpty(this.NumberingFormat.LSB))
					{
						patternPair.Add(patternPair.Count, new SpecialNumInfo() { Type = SpecNumType.DOT, Format = "" });
						patternPair.Add(patternPair.Count, new SpecialNumInfo() { Type = SpecNumType.NUMBER, Format = this.NumberingFormat.LSB });
					}
					// These flags let identical MSB and LSB format strings still produce two
					// boxes. For example, with both set to "FF", the first entry matches MSB and
					// sets doneMSB. The third entry also equals MSB, but because doneMSB is
					// already set it falls through to the LSB branch.
					bool doneMSB = false;
					bool doneLSB = false;
					foreach (var item in patternPair)
					{
						this._gridSpecialString.ColumnDefinitions.Add(new ColumnDefinition()
						{
							Width = GridLength.Auto
						});

						TextBox textBox = new TextBox();

						textBox.Tag = item.Key;
						textBox.BorderThickness = new Thickness(0);

						if (item.Value.Type == SpecNumType.NUMBER)
						{
							if (!string.IsNullOrEmpty(item.Value.Format))
							{
								if ((item.Value.Format.Equals(this.NumberingFormat.MSB)) && (doneMSB == false))
								{
									textBox.Name = "_txtBox_NumberFormatMSB";
									textBox.MaxLines = 1;
									// MaxLength equals the length of the format part, so a
									// four-character part accepts at most four characters.
									textBox.MaxLength = item.Value.Format.Length;

									textBox.BorderThickness = new Thickness(0, 0, 0, 1);
									textBox.BorderBrush = System.Windows.Media.Brushes.DimGray;

									textBox.PreviewTextInput += this._txtBox_EditableBox_PreviewTextInput;
									textBox.LostFocus += this._txtBox_InlineEditor_LostFocus;
									textBox.GotFocus += this._txtBox_InlineEditor_GotFocus;
									textBox.PreviewKeyDown += this._txtBox_InlineEditor_PreviewKeyDown;
									textBox.PreviewMouseDown += this._txtBox_InlineEditor_PreviewMouseDown;

									// UpdateSourceTrigger.PropertyChanged pushes each keystroke
									// into InlineText_MSB at once, instead of waiting for focus to
									// leave.
									Binding binding = new Binding("InlineText_MSB");
									binding.Mode = BindingMode.TwoWay;
									binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
									textBox.SetBinding(TextBox.TextProperty, binding);

									doneMSB = true;
								}
								else if ((item.Value.Format.Equals(this.NumberingFormat.LSB)) && (doneLSB == false))
								{
									textBox.Name = "_txtBox_NumberFormatLSB";
									textBox.MaxLines = 1;
									textBox.MaxLength = item.Value.Format.Length;

									textBox.BorderThickness = new Thickness(0, 0, 0, 1);
									textBox.BorderBrush = System.Windows.Media.Brushes.DimGray;

									textBox.PreviewTextInput += this._txtBox_EditableBox_PreviewTextInput;
									textBox.LostFocus += this._txtBox_InlineEditor_LostFocus;
									textBox.GotFocus += this._txtBox_InlineEditor_GotFocus;
									textBox.PreviewKeyDown += this._txtBox_InlineEditor_PreviewKeyDown;
									textBox.PreviewMouseDown += this._txtBox_InlineEditor_PreviewMouseDown;

									Binding binding = new Binding("InlineText_LSB");
									binding.Mode = BindingMode.TwoWay;
									binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
									textBox.SetBinding(TextBox.TextProperty, binding);

									doneLSB = true;
								}
								else
								{
									// A number part matching neither format leaves its column
									// defined but adds no box. A number entry with an empty format
									// skips this block entirely and gets a plain, unbound box.
									continue;
								}
							}
						}
						else
						{
							// The separator box is fixed text that cannot take focus, so keyboard
							// navigation moves only between the number boxes.
							textBox.Text = ".";
							textBox.FontWeight = System.Windows.FontWeights.Bold;
							textBox.Focusable = false;
							textBox.IsReadOnly = true;
						}

						// Read-only mode also removes the underline that marks the editable parts.
						if (this.IsEditLevel == EditLevel.ReadOnly)
						{
							textBox.Focusable = false;
							textBox.IsReadOnly = true;
							textBox.BorderThickness = new Thickness(0);
						}

						Converter_DataGridEditLevelToTextColor converter = new Converter_DataGridEditLevelToTextColor();
						converter.Convert(this.IsEditLevel, typeof(System.Windows.Media.Brush), null, CultureInfo.CreateSpecificCulture("en-US"));

						textBox.Foreground = GetTextForegroundColor();
						this._gridSpecialString.Children.Add(textBox);
						// The column is assigned after the box is added; the key from the
						// dictionary above places it.
						Grid.SetColumn(textBox, item.Key);

						InnerDebugPrint.DescInfo(" >>> Add Special TextBox (" + this._gridSpecialString.Children.Count.ToString() + ") <<< Text : [" + textBox.Text + "]");
					}
				});
			});
		}

		#region // << XAML Inner Event Handler >>
		/// <summary>
		/// In editable mode, a click on a box that does not yet hold focus is marked handled and
		/// focus is set directly. The TextBox then does not process the click itself, so the
		/// SelectAll from GotFocus is not replaced by a caret placement.
		/// </summary>
		void _txtBox_InlineEditor_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			string arg = "Sender is " + Parser_ObjectValue.GetSenderElementType(sender);
			InnerDebugPrint.LocationInfo("[Inner Event Handler] [" + System.Reflection.MethodBase.GetCurrentMethod().Name + " (" + Parser_ObjectValue.GetContentControlName(this) + ")] // " + arg);

			FrameworkElement element = sender as FrameworkElement;
			if(this.IsEditLevel == EditLevel.ReadOnly)
			{
				return;
			}

			if ((element == null) || (element.IsKeyboardFocusWithin))
			{
				return;
			}
			e.Handled = true;
			element.Focus();
		}
		/// <summary>
		/// Each typed piece of text must parse as a hex unsigned number, or the input is blocked.
		/// For example, "7" and "a" pass, while "g" and "-" are rejected.
		/// </summary>
		void _txtBox_EditableBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			string arg = "Sender is " + Parser_ObjectValue.GetSenderElementType(sender);
			InnerDebugPrint.LocationInfo("[Inner Event Handler] [" + System.Reflection.MethodBase.GetCurrentMethod().Name + " (" + Parser_ObjectValue.GetContentControlName(this) + ")] // " + arg);

			UInt32 result;
			bool isUINT = false;
			try
			{
				isUINT = UInt32.TryParse(e.Text, System.Globalization.NumberStyles.HexNumber, CultureInfo.CurrentCulture, out result);
			}
			catch
			{
				isUINT = false;
			}

			e.Handled = !isUINT;
		}
		/// <summary>
		/// By default, leaving a box uploads the live value and notifies listeners with the COMMON
		/// reason. In WRITABLE mode it instead silently uploads the value saved when focus arrived,
		/// so text typed without Enter or Tab is discarded.
		/// </summary>
		void _txtBox_InlineEditor_LostFocus(object sender, RoutedEventArgs e)
		{
			string arg = "Sender is " + Parser_ObjectValue.GetSenderElementType(sender);
			InnerDebugPrint.LocationInfo("[Inner Event Handler] [" + System.Reflection.MethodBase.GetCurrentMethod().Name + " (" + Parser_ObjectValue.GetContentControlName(this) + ")] // " + arg);

			string cmdType = "Commander Type : [" + Enum.GetName(typeof(EditorCommander), CommanderType) + "]";
			InnerDebugPrint.DescInfo("[CurrObjValue] >> " + Parser_ObjectValue.GetObjValString(this.CellObjectValue) + "  /  [PrevObjValue] >> " + Parser_ObjectValue.GetObjValString(this.PrevObjValue), cmdType);
			Object param = this.CellObjectValue;
			bool notiEnable = true;
			if (CommanderType == EditorCommander.WRITABLE)
			{
				param = this.PrevObjValue;
				notiEnable = false;
			}
			Upload_CellObjectValue(notiEnable, NotiReason.COMMON, param);
		}
		/// <summary>
		/// This is the snapshot used by LostFocus in WRITABLE mode. It is refreshed on GotFocus and
		/// on every ElementObjectValueUpdate.
		/// </summary>
		Object PrevObjValue { get; set; }
		void _txtBox_InlineEditor_GotFocus(object sender, RoutedEventArgs e)
		{
			string arg = "Sender is " + Parser_ObjectValue.GetSenderElementType(sender);
			InnerDebugPrint.LocationInfo("[Inner Event Handler] [" + System.Reflection.MethodBase.GetCurrentMethod().Name + " (" + Parser_ObjectValue.GetContentControlName(this) + ")] // " + arg);

			// << Refresh PrevObjValue >>
			PrevObjValue = this.CellObjectValue;

			// Selecting all text on focus lets the first keystroke replace the whole part.
			FrameworkElement origin = e.OriginalSource as FrameworkElement;

			if (origin is TextBox)
			{
				(origin as TextBox).SelectAll();
			}

			// The focus request lets the listener on Evt_CustomCellCtrlCommand know that this cell
			// has received focus.
			CUC_FocusUpdateRequest args = new CUC_FocusUpdateRequest(this.InnerCellProperties.Identity, true);

			Evt_CustomCellCtrlCommand?.Invoke(this, args);
			InnerDebugPrint.DescInfo("[Event Send] :::  [CellSelector] <- [[" + System.Reflection.MethodBase.GetCurrentMethod().Name + "] // From : " + Parser_ObjectValue.GetContentControlName(this) + "]", args.EvtLogString);

		}
		/// <summary>
		/// Enter or Tab commits the live value with notification, using WRITE_CMD in WRITABLE mode
		/// and COMMON otherwise. A successful upload marks the key handled, which suppresses Tab's
		/// normal focus move.
		/// </summary>
		void _txtBox_InlineEditor_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if ((e.Key == Key.Return) | (e.Key == Key.Tab))
			{
				string arg = "Sender is " + Parser_ObjectValue.GetSenderElementType(sender);
				InnerDebugPrint.LocationInfo("[Inner Event Handler] [" + System.Reflection.MethodBase.GetCurrentMethod().Name + " (" + Parser_ObjectValue.GetContentControlName(this) + ")] // " + arg);
				InnerDebugPrint.DescInfo("[Key Matching OK] [ENTER] or [TAB]");

				try
				{
					if (sender is TextBox)
					{
						NotiReason notiReason = NotiReason.COMMON;
						if (CommanderType == EditorCommander.WRITABLE)
						{
							notiReason = NotiReason.WRITE_CMD;
						}
						e.Handled = Upload_CellObjectValue(true, notiReason, this.CellObjectValue);
						// Clearing focus fires LostFocus. Because the upload has just reset
						// PrevObjValue to the committed value, a WRITABLE cell re-uploads that
						// same value silently rather than reverting it.
						Keyboard.ClearFocus();
					}
				}
				catch { }
			}
		}
		#endregion // << XAML Inner Event Handler >>
	}
}

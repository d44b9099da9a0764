/*
 * Holds fixed English description text for a set of WinForms controls and their properties. The
 * text is grouped into nested static classes by control kind, plus a Common group for properties
 * many controls share and a Toolbox group with one summary per control. Every entry is a const
 * string, so the compiler copies its value into each place that uses it, and nothing needs to be
 * created or initialized first. Callers reach an entry through both class names, for example
 * Descriptions.Common.Font. There is no mutable state and no required call order, and because each
 * value is a compile-time constant it can be passed as an attribute argument.
 */
namespace Siticone.UI.WinForms
{
    /// <summary>
    /// The outer class is internal, so the nested classes are reachable only inside this assembly
    /// even though they are declared public; their effective accessibility is the narrower of the
    /// two. New text goes into the nested class for its control, or into Common when several
    /// controls share it.
    /// </summary>
    internal class Descriptions
    {
        /// <summary>
        /// The empty constructor makes an instance with no members of its own. The nested classes
        /// are reached through the type name and never through an instance, so creating a
        /// Descriptions object gives access to nothing.
        /// </summary>
        public Descriptions()
        {
        }

        /// <summary>
        /// The names Value, Minimum, Maximum, SmallChange, LargeChange, Style and ThumbColor also
        /// appear in other nested classes. Each nested class is its own scope, so
        /// Descriptions.TrackBar.Value and Descriptions.ScrollBar.Value do not clash, but callers
        /// must always name the nested class.
        /// </summary>
        public static class TrackBar
        {
            /// <summary>
            /// A const value is copied into the calling code at compile time. An edited string
            /// therefore shows up at a use site only after the code containing that use is
            /// recompiled; since the class is internal, that means rebuilding this assembly.
            /// </summary>
            public const string Selectable = "If true, the user can select the control, otherwise false.";
            public const string ShowFocusCue = "If true, the focus feedback will be displayed, otherwise false.";
            public const string EnableFocusCue = "If true, the focus feedback will be enabled, otherwise false.";
            public const string Style = "Gets or Sets the style of the trackbar.";
            public const string Value = "The trackbar's current value.";
            public const string Minimum = "The trackbar's minimum value.";
            public const string Maximum = "The trackbar's maximum value.";
            public const string SmallChange = "The trackbar's small change.";
            public const string LargeChange = "The trackbar's large change.";
            public const string MouseWheelChange = "The trackbar's mouse wheel trackbar change.";
            public const string ThumbColor = "The trackbar's thumb color.";
            public const string FillColor = "The trackbar's fill color.";
        }

        /// <summary>
        /// This group holds a single entry. It sits apart from Common because its text refers to
        /// the target control of a resize, not to a property shared by many controls.
        /// </summary>
        public static class Resize
        {
            public const string TargetControl = "The target control to resize.";
        }

        /// <summary>
        /// Common holds text for properties that appear on many controls. Some nested classes
        /// define their own entries under the same names, such as HoverState, FocusedState,
        /// CheckedState, IconColor, FillColor and Style. A caller gets whichever class it names,
        /// and editing an entry here leaves those other entries as they are.
        /// </summary>
        public static class Common
        {
            public const string AutoRoundedCorners = "If true, the border on the control is rounded off automatically.";
            public const string Font = "The font used to display text in the control.";
            public const string ForeColor = "The foreground color of this control, which is used to display text.";
            public const string HoverImage = "The Image that will be applied when the cursor hovers over the control.";
            public const string CheckedImage = "The Image that will be applied when the control is checked.";
            /// <summary>
            /// The backslash-quote pairs are C# escapes for double quotes inside the literal; they
            /// become plain quote characters in the value. The whole description is a single
            /// literal on one line, and the compiler accepts its length as it stands.
            /// </summary>
            public const string TextFormatNoPrefix = "Turns off processing of prefix characters. Typically, the ampersand (&amp;) mnemonic-prefix character is interpreted as a directive to underscore the character that follows, and the double-ampersand (&amp;&amp;) mnemonic-prefix characters as a directive to print a single ampersand. By specifying (TextFormatNoPrefix = true), this processing is turned off. For example, an input string of \"A & amp;bc & amp;&amp;d\" with (TextFormatNoPrefix = true) applied would result in output of \"A & amp;bc & amp;&amp;d\"";
            public const string IsDesignMode = "Gets a value that indicates whether the Component is currently in design mode.";
            public const string BorderRadius = "The curve angle of the control on all angles.";
            public const string BorderStyle = "The css-like style of the border. You can customize the border to meet your design needs.";
            public const string BorderColor = "The control's border color.";
            public const string BorderThickness = "The border thickness. The higher the value, the thicker the border.";
            public const string Shadow = "Shadow property of the control.";
            public const string Image = "The control's image.";
            public const string ImageSize = "The size of the control's image.";
            public const string ImageOffset = "Setting the position of the control's image.";
            public const string ImageAlign = "The control's image alignment.";
            public const string TextOffset = "The control's text position.";
            public const string TextAlign = "The control's text alignment.";
            public const string TextRenderingHint = "This property allows you to change how text is printed onto the control.";
            public const string TextTransform = "The control's text transform property which allows you to change the appearance of the text.";
            public const string Animated = "If true, the control will be animated while interacting with the mouse.";
            /// <summary>
            /// CheckedState and CheckedStateProperties are two separate constants in this class
            /// with slightly different wording. A caller picks one by name, and changing one does
            /// not affect the other.
            /// </summary>
            public const string CheckedState = "The properties that will be applied when the control is checked.";
            public const string FillColor = "The BackColor that will fill the control.";
            public const string StateBorderColor = "The border color.";
            public const string StateBorderThickness = "The thickness of the border. The higher the value, the thicker the border.";
            public const string PressedColor = "The color of the control when pressed down by the mouse.";
            public const string PressedDepth = "The visual effect of the pressing event. This property helps animate the pressing event.";
            public const string UseTransparentBackground = "If true, the background will allow a transparent color.";
            public const string AutoSize = "Enables automatic resizing based.";
            public const string Text = "The control's text.";
            public const string FocusedColor = "The focused color.";
            public const string FocusIndicator = "The focus indicator.";
            public const string AnimatedGif = "Allows animated GIF Image.";
            public const string CustomizableEdges = "Style the control's border sides.";
            /// <summary>
            /// GradientMode sits next to the numbered fill entries. FillColor (first), FillColor2,
            /// FillColor3 and FillColor4 describe up to four background colors used in a gradient.
            /// </summary>
            public const string GradientMode = "The gradient mode to be applied.";
            public const string FillColor2 = "The second fill BackColor in a gradient mode.";
            public const string ImageFlip = "Flips the image to any given orientation. Supports both Vertical  and Horizontal orientation-flipping options.";
            /// <summary>
            /// The 0 to 360 range appears only inside the text. Nothing in this class reads or
            /// checks it, so any enforcement has to live in the code that uses the property.
            /// </summary>
            public const string ImageRotate = "Sets the angle of rotation for the image. Please provide a value between 0 and 360.";
            public const string InnerColor = "The inner BackColor of the control.";
            public const string Maximum = "Gets or sets the maximum value of the range of the control.";
            public const string Minimum = "Gets or sets the minimum value of the range of the control.";
            public const string IconColor = "The control's icon color.";
            public const string CheckedStateProperties = "The properties that will be applied when the control is in a checked state.";
            /// <summary>
            /// UncheckedState pairs with CheckedStateProperties above. The CheckBox group further
            /// down repeats both texts word for word under its own names.
            /// </summary>
            public const string UncheckedState = "The properties that will be applied when the control is in an unchecked state.";
            public const string HoverState = "The properties that will be applied when the cursor is hover the control.";
            public const string CustomImages = "Custom images of the control.";
            public const string FocusedState = "The properties that will be applied when the control is focused.";
            /// <summary>
            /// This is one of several entries naming a control state (checked, unchecked, hover,
            /// focused, disabled, pressed). Each state has its own constant, so adding a state
            /// means adding a new constant rather than changing an existing one.
            /// </summary>
            public const string DisabledState = "The properties that will be applied when the cursor is in a disabled state.";
            public const string FillColor3 = "The third BackColor that will fill the control in a gradient mode.";
            public const string FillColor4 = "The fourth BackColor that will fill the control in a gradient mode.";
            public const string PressedState = "The state of the control when pressed.";
            public const string InnerOffset = "Offset values within the inner bounds of the control.";
            public const string RightToLeft = "Gets or sets value indicating whether control's elements are aligned to support locales using right-to-left fonts.";
        }

        /// <summary>
        /// The left and right icon entries come in matching sets of four: the icon itself, then
        /// Size, Cursor and Offset. Keeping both sides in step means a new left entry needs a
        /// matching right entry.
        /// </summary>
        public static class TextBox
        {
            public const string Style = "The TextBox style to render e.g. Material Textbox, or default style.";
            public const string PlaceholderText = "The control's placeholder text.";
            public const string PlaceholderForeColor = "The control's placeholder text ForeColor.";
            public const string IconLeft = "Sets the TextBox's left icon.";
            public const string IconLeftSize = "Sets TextBox's left icon size.";
            public const string IconLeftCursor = "Sets TextBox's left icon cursor.";
            public const string IconLeftOffset = "Sets TextBox's left icon offset (Point).";
            public const string IconRight = "Sets the TextBox's right icon.";
            public const string IconRightSize = "Sets TextBox's right icon size.";
            public const string IconRightCursor = "Sets TextBox's right icon cursor.";
            public const string IconRightOffset = "Sets TextBox's right icon offset (Point).";
        }

        /// <summary>
        /// These entries cover the up-down button and the value. The Value text describes the value
        /// as an integer, unlike TrackBar.Value and ScrollBar.Value.
        /// </summary>
        public static class NumericUpDown
        {
            public const string UpDownButtonVisible = "If true, the UpDown button will be visible.";
            public const string UpDownButtonFillColor = "The UpDown button fill color.";
            public const string UpDownButtonForeColor = "The UpDown button ForeColor.";
            public const string Value = "The control's current value (as an integer).";
        }

        /// <summary>
        /// The FocusedState text here matches Common.FocusedState, and the HoverState text matches
        /// ControlBox.HoverState but not Common.HoverState. They are still separate constants, so
        /// each must be edited on its own.
        /// </summary>
        public static class ComboBox
        {
            public const string ItemsAppearance = "The appearance of the control's items.";
            public const string HoverState = "The properties that will be applied when the cursor is over the control.";
            public const string FocusedState = "The properties that will be applied when the control is focused.";
            public const string StartIndex = "The starting or pre-selected index or position in the items list.";
            public const string Style = "Gets or Sets the style of the textbox.";
            /// <summary>
            /// Items is specific to ComboBox and has no counterpart in Common, so it is reached
            /// only as Descriptions.ComboBox.Items.
            /// </summary>
            public const string Items = "The control's enumerated items as combo item list.";
        }

        /// <summary>
        /// Toolbox holds one summary per control kind rather than per property. Several of its
        /// names also have their own property groups in this class, such as TrackBar, TextBox,
        /// ComboBox, ControlBox and ProgressBar. Those pairs are distinct:
        /// Descriptions.Toolbox.TrackBar is a string, while Descriptions.TrackBar is a nested
        /// class.
        /// </summary>
        public static class Toolbox
        {
            public const string ContextMenuStrip = "A ContextMenuStrip component.";
            public const string Chip = "An advanced chip control.";
            public const string DataGridView = "An advanced themed DataGridView control.";
            public const string ProgressIndicator = "A Windows ProgressIndicator Control.";
            public const string Slider = "An advanced Slider Control.";
            public const string ShadowPanel = "A ShadowPanel Control.";
            public const string RatingStar = "A RatingStar Control.";
            public const string RadioButton = "A RadioButton Control.";
            public const string RadialGauge = "An advanced Radial Gauge Control.";
            public const string RadialProgress = "An Advanced Radial Progress Control.";
            /// <summary>
            /// HtmlLabel and HtmlLabelDetails are two texts for the same control kind, a short name
            /// and a longer explanation, so callers can choose either.
            /// </summary>
            public const string HtmlLabel = "An HtmlLabel Control.";
            public const string HtmlLabelDetails = "A Label control that supports html tags. See our YouTube tutorials to learn more.";
            public const string DateTimePicker = "An advanced DateTimePicker Control.";
            public const string CustomCheckBox = "Provides enhanced visual support for checked and unchecked states.";
            public const string NumericUpDown = "A numeric UpDown control.";
            /// <summary>
            /// HScrollBar and VScrollBar get separate summaries here, but both share the single
            /// ScrollBar property group below.
            /// </summary>
            public const string HScrollBar = "A HScrollBar control.";
            public const string VScrollBar = "A VScrollBar control.";
            public const string TextBox = "A TextBox control.";
            public const string TrackBar = "A TrackBar Control.";
            public const string ToggleSwitch = "A ToggleSwitch Control.";
            public const string Separator = "A Separator Control.";
            public const string Resize = "An advanced resize control.";
            public const string ProgressBar = "An advanced progress bar control.";
            public const string CirclePictureBox = "Advanced circle picturebox.";
            public const string Button = "An advanced Button control that supports animations, border styles, radius customizations, etc.";
            public const string CircleButton = "Advanced circle button control with animation effects features.";
            public const string GradientButton = "An advanced button control that supports a gradient background.";
            public const string GradientCircleButton = "An advanced circle button control that supports a gradient background.";
            public const string AdvancedProgressBar = "Advanced progress bar control.";
            public const string ControlBox = "Advanced controlbox control that supports animations.";
            public const string ComboBox = "Advanced ComboBox Control.";
            public const string CheckBox = "Advanced CheckBox Control.";
            public const string CustomGradientPanel = "Advanced panel control that supports gradient colors.";
            public const string CustomRadioButton = "Advanced RadioButton Control.";
            public const string GradientPanel = "A gradient panel control.";
            public const string GroupBox = "Represents a Windows control that displays a frame around a group of controls with an optional caption.";
            public const string ImageButton = "An advanced ImageButton control.";
            public const string ImageCheckBox = "An Advanced ImageCheckBox control.";
            public const string ImageRadioButton = "An advanced ImageRadioButton control.";
            public const string Panel = "An advanced panel control.";
            public const string PictureBox = "A picturebox control.";
        }

        /// <summary>
        /// CheckedState, HoverState and CustomImages repeat the exact text of
        /// Common.CheckedStateProperties, Common.HoverState and Common.CustomImages. They are
        /// independent constants, so editing the Common copies does not change these.
        /// </summary>
        public static class TileButton
        {
            public const string CheckedState = "The properties that will be applied when the control is in a checked state.";
            public const string HoverState = "The properties that will be applied when the cursor is hover the control.";
            public const string CustomImages = "Custom images of the control.";
            public const string UseTiles = "If true, tiles will be applied.";
            /// <summary>
            /// The text names three modes the button can act in: toggle, radio and general. This
            /// class holds only the wording and not the set of allowed modes.
            /// </summary>
            public const string ButtonMode = "The type of Button. The control can act as a toggle button, radio button or a general button.";
        }

        /// <summary>
        /// ControlBox defines its own IconColor and HoverState even though Common has entries with
        /// the same names. IconColor matches Common's text, while HoverState uses the "cursor is
        /// over" wording shared with ComboBox.
        /// </summary>
        public static class ControlBox
        {
            public const string IconColor = "The control's icon color.";
            public const string HoverState = "The properties that will be applied when the cursor is over the control.";
            public const string IconSize = "The size of the control's icon.";
            /// <summary>
            /// ControlBoxType lists close, maximize and minimize as the kinds. ControlBoxStyle on
            /// the next line separately names Windows and custom as styles.
            /// </summary>
            public const string ControlBoxType = "The controlbox type: close, maximize or minimize.";
            public const string ControlBoxStyle = "The controlbox style: Windows or custom.";
            public const string ShowIcon = "If true, the Control's icon will be displayed, otherwise false.";
            public const string CustomClick = "The custom click event of the Control.";
        }

        /// <summary>
        /// ScrollBar has the largest set of value and range entries (Minimum, Maximum, SmallChange,
        /// LargeChange, Value), alongside entries for the thumb, the bar size and mouse-wheel
        /// behaviour.
        /// </summary>
        public static class ScrollBar
        {
            /// <summary>
            /// The text names the container kinds the scrollbar can attach to: scrollable container
            /// controls, DataGridView, TextBox and RichTextBox.
            /// </summary>
            public const string BindingContainer = "Attaches the ScrollBar to the scroll events of any scrollable container-control or DataGridView, TextBox and RichTextBox.";
            public const string ThumbStyle = "Sets the thumb's style in relation to the ScrollBar.";
            public const string MouseWheelBarPartitions = "The MouseWheel Bar Partitions when using the mouse wheel.";
            public const string ScrollBarSize = "The size of the scrollbar";
            public const string ThumbSize = "The control's thumb size.";
            public const string HighlightOnWheel = "If true, the bar will be highlighted on mouse wheel";
            public const string Minimum = "The minimum scrollbar value";
            public const string Maximum = "The maximum scrollbar value";
            public const string SmallChange = "The amount by which the scroll box position changes when the user clicks a scroll arrow or presses an arrow key.";
            public const string LargeChange = "The amount by which the scroll box position changes when the user clicks a scroll arrow or presses the PAGE UP or PAGE DOWN keys.";
            public const string ThumbColor = "The scrollbar thumb color.";
            /// <summary>
            /// InUpdate describes an update-in-progress state rather than a visual setting, unlike
            /// most of the other entries in this group.
            /// </summary>
            public const string InUpdate = "The state of the control indicating whether it is being updated or not.";
            public const string Value = "The scrollbar current value.";
            public const string BarPosition = "The bar positioning property.";
        }

        /// <summary>
        /// This group holds a single entry, for the image size mode.
        /// </summary>
        public static class PictureBox
        {
            public const string SizeMode = "The size mode or style of the image to be rendered within the control.";
        }

        /// <summary>
        /// Separator defines its own Style entry, apart from Common.BorderStyle and the Style
        /// entries of other groups.
        /// </summary>
        public static class Separator
        {
            public const string Thickness = "The thickness of the separator control.";
            public const string Style = "The css-style of the separator.";
        }

        /// <summary>
        /// ProgressBar has several related value entries: Value, ValuePercentage, PercentageText,
        /// ShowPercentage and Position. FillThickness and ProgressThickness carry identical text
        /// but are separate constants that can be edited independently.
        /// </summary>
        public static class ProgressBar
        {
            public const string Maximum = "The control's maximum value.";
            public const string Minimum = "The control's minimum value.";
            public const string Backwards = "If true, the control will progress in a backward direction.";
            public const string Style = "The progress bar style.";
            public const string ProgressColor = "The progress bar color.";
            public const string ProgressColor2 = "The progress bar second color in a gradient mode.";
            public const string ProgressBrushMode = "The progress bar brush mode.";
            public const string Value = "The progress value.";
            public const string ValuePercentage = "The progress value represented as percentage.";
            public const string PercentageText = "Ther progress percentage text.";
            public const string ShowPercentage = "If true, the control's percentile value will be shown.";
            public const string FillDirection = "Setting the position on the control that will be filled.";
            public const string EnsureVisible = "The property to guarantee the control's visibility.";
            public const string FillThickness = "The thickness of the control's progress.";
            public const string ProgressOffset = "The position of the control's progress.";
            public const string ProgressThickness = "The thickness of the control's progress.";
            public const string Position = "Gets or sets the current position of the progress bar.";
            /// <summary>
            /// ProgressStartCap and ProgressEndCap form a pair describing the two ends of the
            /// progress drawing.
            /// </summary>
            public const string ProgressStartCap = "The design type of progress start.";
            public const string ProgressEndCap = "The design type of progress end.";
            /// <summary>
            /// Animated and AnimationSpeed here are scoped to ProgressBar. Common.Animated has
            /// different wording tied to mouse interaction.
            /// </summary>
            public const string Animated = "If true, the control will be animated.";
            public const string AnimationSpeed = "The speed of the control's animation.";
        }

        /// <summary>
        /// All six entries follow the "Gets or sets" wording, and four of them describe the circles
        /// and animation of the indicator.
        /// </summary>
        public static class ProgressIndicator
        {
            public const string ProgressStyle = "The progress style of the ProressIndicator control.";
            public const string AutoStart = "Gets or sets a value indicating if the animation should start automatically.";
            public const string CircleScale = "Gets or sets the scale for the circles.";
            public const string AnimationSpeed = "Gets or sets the animation speed.";
            public const string NumberOfCircles = "Gets or sets the number of circles used in the animation.";
            public const string CircleColor = "Gets or sets the base color for the circles.";
        }

        /// <summary>
        /// CheckedState and UncheckedState repeat the text of Common.CheckedStateProperties and
        /// Common.UncheckedState. TickColor is the only entry unique to this group.
        /// </summary>
        public static class CheckBox
        {
            public const string TickColor = "Allows you to define the color of the tick icon of the checkbox.";
            public const string CheckedState = "The properties that will be applied when the control is in a checked state.";
            public const string UncheckedState = "The properties that will be applied when the control is in an unchecked state.";
        }

        /// <summary>
        /// This group holds one entry, for how the menu strip is rendered.
        /// </summary>
        public static class ContextMenuStrip
        {
            public const string RenderStyle = "The style to be applied when rendering the context menu strip.";
        }

        /// <summary>
        /// Gradient holds only the rendering quality entry. The gradient colors and mode stay in
        /// Common.
        /// </summary>
        public static class Gradient
        {
            public const string Quality = "The gradient rendering quality option of the control.";
        }

        /// <summary>
        /// Chip has one property entry; its control summary is Toolbox.Chip.
        /// </summary>
        public static class Chip
        {
            public const string ShowCloseButton = "If true, the Chip Close button will be displayed.";
        }
    }
}

/*
 * A WPF text box built on Telerik's RadWatermarkTextBox that limits what the user can enter. The
 * checks are a per-type first-character rule, a whitelist of allowed characters, a length limit,
 * an optional extra regex and a set of reserved placeholder names. On Loaded it swaps its Text
 * binding for a clone that carries a validation rule and updates the source on every Text change,
 * so the bound item sees errors. previousText holds the last accepted value: TextChanged rolls
 * invalid edits back to it, and focus loss reverts empty, invalid or reserved text to it. Focus
 * loss also covers the case where focus passes through the box's own context menu.
 */
using Telerik.Windows.Documents.Fixed.Model.Annotations;
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows.Shapes;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using QuaveTix.ViewModels;
using Telerik.Windows.Controls;

namespace QuaveTix.Controls
{
    public class InputValidatedTextBox : RadWatermarkTextBox
    {
        /// <summary>
        /// Fallback length limits, used when MaxLength is 0 or not given: 16 for the username,
        /// first-name and last-name types and 64 for every other type.
        /// </summary>
        public const int MaxPropertyLength = 64;
        public const int MaxUserPropertyLength = 16;
        public const int MaxUsernameLengthV23 = 32;

        /// <summary>
        /// Extra pattern checked after the type rules in the instance IsValidText. Regex.IsMatch
        /// finds substrings, so the pattern must carry its own ^ and $ to constrain the whole text.
        /// </summary>
        public static readonly DependencyProperty ValidTextRegexProperty = DependencyProperty.Register("ValidTextRegex", typeof(string), typeof(InputValidatedTextBox),
            new PropertyMetadata(null));
        public string ValidTextRegex
        {
            get { return (string)GetValue(ValidTextRegexProperty); }
            set { SetValue(ValidTextRegexProperty, value); }
        }

        /// <summary>
        /// TextChanged puts this value in place whenever Text becomes exactly empty; null turns
        /// this off.
        /// </summary>
        public static readonly DependencyProperty DefaultValueProperty = DependencyProperty.Register("DefaultValue", typeof(string), typeof(InputValidatedTextBox),
            new PropertyMetadata(null));
        public string DefaultValue
        {
            get { return (string)GetValue(DefaultValueProperty); }
            set { SetValue(DefaultValueProperty, value); }
        }

        /// <summary>
        /// Defaults to true. When false, the binding rule rejects empty text, and IsTextEmpty also
        /// treats whitespace-only text as empty.
        /// </summary>
        public static readonly DependencyProperty EmptyTextAllowedProperty = DependencyProperty.Register("EmptyTextAllowed", typeof(bool), typeof(InputValidatedTextBox),
            new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public bool EmptyTextAllowed
        {
            get { return (bool)GetValue(EmptyTextAllowedProperty); }
            set { SetValue(EmptyTextAllowedProperty, value); }
        }

        /// <summary>
        /// Chooses the first-character rule and the reserved names; the default AdHoc only applies
        /// the character whitelist and the length limit.
        /// </summary>
        public static readonly DependencyProperty InputTypeProperty = DependencyProperty.Register("InputType", typeof(InputValidationType), typeof(InputValidatedTextBox),
            new FrameworkPropertyMetadata(InputValidationType.AdHoc, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public InputValidationType InputType
        {
            get { return (InputValidationType)GetValue(InputTypeProperty); }
            set { SetValue(InputTypeProperty, value); }
        }

        /// <summary>
        /// When false, invalid text stays in the box, but the binding rule still reports it as an
        /// error.
        /// </summary>
        public static readonly DependencyProperty RevertInvalidChangesProperty = DependencyProperty.Register("RevertInvalidChanges", typeof(bool), typeof(InputValidatedTextBox),
            new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public bool RevertInvalidChanges
        {
            get { return (bool)GetValue(RevertInvalidChangesProperty); }
            set { SetValue(RevertInvalidChangesProperty, value); }
        }

        /// <summary>
        /// Set by the first DataContextChanged; until then the binding validation rule accepts
        /// every value.
        /// </summary>
        private bool loaded = false;
        /// <summary>
        /// Last text that passed validation, used as the target of every revert; first captured in
        /// OnApplyTemplate.
        /// </summary>
        private string previousText;

        public InputValidatedTextBox()
        {
            // The style is looked up under the base type's key, so the box uses
            // RadWatermarkTextBox's implicit style.
            SetResourceReference(FrameworkElement.StyleProperty, typeof(RadWatermarkTextBox));
            Loaded += InputValidatedTextBox_Loaded;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            DataContextChanged += InputValidatedTextBox_DataContextChanged;
            TextChanged += InputValidatedTextBox_TextChanged;
            LostFocus += InputValidatedTextBox_LostFocus;
            LostKeyboardFocus += InputValidatedTextBox_LostKeyboardFocus;
            previousText = Text;
        }

        /// <summary>
        /// WPF does not allow changes to a Binding that is already in use, so its settings are
        /// copied into a fresh Binding that can take a new rule. Source, ElementName and
        /// RelativeSource are copied only when set, because a Binding accepts just one kind of
        /// source.
        /// </summary>
        protected Binding CloneBinding(Binding binding)
        {
            var newBinding = new Binding();
            if (binding.Source != null)
            {
                newBinding.Source = binding.Source;
            }

            newBinding.AsyncState = binding.AsyncState;
            newBinding.BindingGroupName = binding.BindingGroupName;
            newBinding.BindsDirectlyToSource = binding.BindsDirectlyToSource;
            newBinding.Converter = binding.Converter;
            newBinding.ConverterCulture = binding.ConverterCulture;
            newBinding.ConverterParameter = binding.ConverterParameter;

            if (binding.ElementName != null)
            {
                newBinding.ElementName = binding.ElementName;
            }

            newBinding.FallbackValue = binding.FallbackValue;
            newBinding.IsAsync = binding.IsAsync;
            newBinding.Mode = binding.Mode;
            newBinding.NotifyOnSourceUpdated = binding.NotifyOnSourceUpdated;
            newBinding.NotifyOnTargetUpdated = binding.NotifyOnTargetUpdated;
            newBinding.NotifyOnValidationError = binding.NotifyOnValidationError;
            newBinding.Path = binding.Path;

            if (binding.RelativeSource != null)
            {
                newBinding.RelativeSource = binding.RelativeSource;
            }
            newBinding.StringFormat = binding.StringFormat;
            newBinding.TargetNullValue = binding.TargetNullValue;
            newBinding.UpdateSourceExceptionFilter = binding.UpdateSourceExceptionFilter;
            newBinding.UpdateSourceTrigger = binding.UpdateSourceTrigger;
            newBinding.ValidatesOnDataErrors = binding.ValidatesOnDataErrors;
            newBinding.ValidatesOnExceptions = binding.ValidatesOnExceptions;
            newBinding.XPath = binding.XPath;
            return newBinding;
        }

        protected bool ContainsComma(string text)
        {
            return text.Contains(",");
        }

        protected bool ContainsPeriod(string text)
        {
            return text.Contains(".");
        }

        /// <summary>
        /// Exact, case-sensitive comparison with the placeholder names of each type. For example,
        /// "admin" is reserved for usernames, but "Admin" and "admin " are not. Types that are not
        /// listed never match.
        /// </summary>
        public static bool ContainsRestrictedName(InputValidationType inputType, string text)
        {
            var result = false;
            switch (inputType)
            {
                case InputValidationType.Username:
                case InputValidationType.UsernameFirstCharLetter:
                    result = (text == "admin" || text == "New User");
                    break;
                case InputValidationType.FirstName:
                    result = (text == "First");
                    break;
                case InputValidationType.LastName:
                    result = (text == "Last");
                    break;
                case InputValidationType.LocationName:
                    result = (text == "New Location");
                    break;
                case InputValidationType.RecipeName:
                    result = (text == "New Recipe" || text == "New Routine" || text == "Sample Plan");
                    break;
                case InputValidationType.CertificationName:
                    result = (text == "New Certification");
                    break;
                case InputValidationType.PresetName:
                    result = (text == "New Preset");
                    break;
                case InputValidationType.GroupName:
                    result = (text == "New Group");
                    break;
                case InputValidationType.DataTagName:
                    result = (text == "New Data Tag");
                    break;
            }

            return result;
        }

        /// <summary>
        /// Null or empty text passes, because emptiness is handled separately through
        /// EmptyTextAllowed. Only ASCII letters count, so "é" as the first character fails.
        /// </summary>
        protected static bool FirstCharIsLetter(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return true;
            }

            var regexFirstCharLetter = new Regex("[a-zA-Z]");
            return regexFirstCharLetter.IsMatch(text[0].ToString());
        }

        /// <summary>
        /// Same as FirstCharIsLetter but also accepts an ASCII digit; for example "9th" passes and
        /// "-x" fails.
        /// </summary>
        public static bool FirstCharIsLetterOrNumber(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return true;
            }

            var regexFirstCharLetterOrNumber = new Regex("[a-zA-Z0-9]");
            return regexFirstCharLetterOrNumber.IsMatch(text[0].ToString());
        }

        /// <summary>
        /// The argument is ignored and the Text property is tested instead. The result is true only
        /// when empty text is disallowed and Text is empty or whitespace.
        /// </summary>
        protected bool IsTextEmpty(string text)
        {
            return !EmptyTextAllowed && string.IsNullOrEmpty(Text.Trim());
        }

        /// <summary>
        /// Runs the static check using this box's MaxLength (0 falls back to the type default),
        /// then ANDs in ValidTextRegex when one is set.
        /// </summary>
        protected bool IsValidText(string text)
        {
            var result = IsValidText(InputType, text, MaxLength);

            if (!string.IsNullOrEmpty(ValidTextRegex))
            {
                // A pattern that fails to parse is skipped, leaving the result of the type-based
                // check unchanged.
                try
                {
                    // Here @ only prefixes the identifier, so the property value is used exactly
                    // as given.
                    var regex = new Regex(@ValidTextRegex);
                    result = result && regex.IsMatch(text);
                }
                catch
                {
                }
            }
            
            return result;
        }

        /// <summary>
        /// Three stages in order: the first-character rule for the type, then the character
        /// whitelist, then the length limit. Example: Username with no maxLength gives a limit of
        /// 16; "user_1" starts with a letter, uses only allowed characters and is 6 long, so it
        /// passes. "_user" fails the first stage, and a 17-character name fails the last.
        /// </summary>
        public static bool IsValidText(InputValidationType inputType, string text, int? maxLength = null)
        {
            if (!maxLength.HasValue || maxLength.Value == 0)
            {
                maxLength = (inputType == InputValidationType.Username || inputType == InputValidationType.UsernameFirstCharLetter || inputType == InputValidationType.FirstName || inputType == InputValidationType.LastName) ? MaxUserPropertyLength : MaxPropertyLength;
            }
            var result = true;
            // Only the ...SupportingCommma type adds the comma to the whitelist.
            var allowComma = false;
            switch (inputType)
            {
                case InputValidationType.LocationName:
                    result = ValidLocationName(text);
                    break;

                case InputValidationType.Username:
                    result = ValidUsername(text);
                    break;

                case InputValidationType.RecipeName:
                    result = ValidRecipeName(text);
                    break;

                case InputValidationType.CertificationName:
                    result = ValidCertificationName(text);
                    break;

                case InputValidationType.PresetName:
                    result = ValidPresetName(text);
                    break;

                case InputValidationType.GroupName:
                    result = ValidGroupName(text);
                    break;

                case InputValidationType.FirstName:
                    result = ValidName(text);
                    break;

                case InputValidationType.LastName:
                    result = ValidName(text); 
                    break;

                case InputValidationType.DataTagName:
                    result = ValidDataTagName(text);
                    break;

                case InputValidationType.FormattingOption:
                    result = ValidFormattingOption(text);
                    break;

                case InputValidationType.AdHoc:
                    result = true;
                    break;

                case InputValidationType.AdHocFirstCharLetterOrNumber:
                    result = FirstCharIsLetterOrNumber(text);
                    break;

                case InputValidationType.AdHocFirstCharLetterOrNumberSupportingCommma:
                    result = FirstCharIsLetterOrNumber(text);
                    allowComma = true;
                    break;

                // IP addresses get their own structural check, but they also go through the
                // whitelist and length stages below.
                case InputValidationType.IpAddress:
                    result = ValidIpAddress(text);
                    break;
                
                case InputValidationType.UsernameFirstCharLetter:
                    result = ValidUsernameFirstCharIsLetter(text);
                    break;
            }

            if (!result)
            {
                return false;
            }

            // Both strings are already escaped for use inside a character class. Whitespace,
            // quotes and the symbols listed here are allowed; any other character, such as a comma
            // or a non-ASCII letter, fails the whole text.
            var specialChars = @"\[\]#%\^\*\+=_\\\|~<>³°";
            var valueChars = @"\-/:;\(\)\$&@\.\?!\s""'";

            // The pattern is anchored and uses *, so an empty string passes this stage. Adding
            // null leaves the class without the comma.
            var regex = new Regex("^[a-zA-Z0-9" + specialChars + valueChars + (allowComma ? "\\," : null) + "]*$");
            if (!regex.IsMatch(text))
            {
                return false;
            }

            // A text exactly maxLength long still passes.
            if (text?.Length > maxLength)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Text equal to the last accepted value counts as valid without being checked again, so
        /// reverting to previousText never fails here.
        /// </summary>
        protected bool TextChangeIsValid(string text)
        {
            bool valid = true;
            if (text != previousText)
            {
                valid = IsValidText(text);
            }
            return valid;
        }

        /// <summary>
        /// Each per-type helper below comes down to a first-character check; only
        /// ValidUsernameFirstCharIsLetter requires a letter rather than a letter or digit.
        /// </summary>
        private static bool ValidLocationName(string text)
        {
            return FirstCharIsLetterOrNumber(text);
        }

        private static bool ValidName(string text)
        {
            return FirstCharIsLetterOrNumber(text);
        }

        private static bool ValidRecipeName(string text)
        {
            return FirstCharIsLetterOrNumber(text);
        }

        private static bool ValidCertificationName(string text)
        {
            return FirstCharIsLetterOrNumber(text);
        }

        private static bool ValidPresetName(string text)
        {
            return FirstCharIsLetterOrNumber(text);
        }

        private static bool ValidGroupName(string text)
        {
            return FirstCharIsLetterOrNumber(text);
        }

        private static bool ValidUsername(string text)
        {
            return FirstCharIsLetterOrNumber(text);
        }

        private static bool ValidUsernameFirstCharIsLetter(string text)
        {
            return FirstCharIsLetter(text);
        }

        private static bool ValidDataTagName(string text)
        {
            return FirstCharIsLetterOrNumber(text);
        }

        private static bool ValidFormattingOption(string text)
        {
            return FirstCharIsLetterOrNumber(text);
        }

        private static bool ValidIpAddress(string text)
        {
            var parts = text?.Split('.');
            return parts != null 
                && parts.Length == 4 
                && byte.TryParse(parts[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out byte x) 
                && byte.TryParse(parts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out x)
                && byte.TryParse(parts[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out x) 
                && byte.TryParse(parts[3], NumberStyles.Integer, CultureInfo.InvariantCulture, out x);
        }

        /// <summary>
        /// When the data context moves away from the item the Text binding still points to, the
        /// focus-loss check runs and the text is pushed into that old item before the binding
        /// follows the new context.
        /// </summary>
        private void InputValidatedTextBox_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var textBinding = GetBindingExpression(TextProperty);
            if (e.OldValue != null && textBinding != null && e.OldValue.Equals(textBinding.DataItem))
            {
                LostFocusCheck();
                textBinding.UpdateSource();
            }
            loaded = true;
        }

        /// <summary>
        /// Applies the type's default MaxLength when none is set, then rebuilds the Text binding
        /// with this control's validation rule. Nothing is rebound if Text has no binding.
        /// </summary>
        private void InputValidatedTextBox_Loaded(object sender, RoutedEventArgs e)
        {
            if (MaxLength == 0)
            {
                MaxLength = (InputType == InputValidationType.Username || InputType == InputValidationType.UsernameFirstCharLetter || InputType == InputValidationType.FirstName || InputType == InputValidationType.LastName) ? MaxUserPropertyLength : MaxPropertyLength;
            }
            var textBinding = GetBindingExpression(TextProperty);
            var binding = textBinding?.ParentBinding;
            if (binding != null)
            {
                // For a ValidationViewModel item, EnableValidation is switched off while the
                // binding is cleared and set again, and switched back on afterwards.
                var item = textBinding.DataItem as ValidationViewModel;
                if (item != null)
                {
                    item.EnableValidation = false;
                }

                binding = CloneBinding(binding);

                // The rule reports a message quoting the rejected text; an empty message means the
                // value is valid.
                var validationRule = new InputValidatedTextBoxValidationRule((string text) =>
                {
                    var valid = true;
                    if (loaded)
                    {
                        // This check looks only at null or empty text; whitespace-only text passes
                        // here and is handled by IsTextEmpty elsewhere.
                        valid = EmptyTextAllowed || !string.IsNullOrEmpty(text);
                        valid &= IsValidText(text);
                        valid &= !ContainsRestrictedName(InputType, text);
                    }
                    if (!valid)
                    {
                        return $"\"{text}\" is not valid.";
                    }
                    return string.Empty;
                });

                // The old binding has to be cleared before the clone is attached. PropertyChanged
                // sends each edit to the source right away, and ValidatesOnDataErrors also shows
                // the item's IDataErrorInfo errors.
                BindingOperations.ClearBinding(this, TextProperty);
                binding.ValidationRules.Add(validationRule);
                binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                binding.ValidatesOnDataErrors = true;
                SetBinding(TextProperty, binding);

                if (item != null)
                {
                    item.EnableValidation = true;
                }
            }
        }

        private void InputValidatedTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            LostFocusCheck();
        }

        /// <summary>
        /// When focus moves to this box's own context menu (opened on this box), the check waits
        /// until the menu loses focus; any other focus change checks at once.
        /// </summary>
        private void InputValidatedTextBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if ((e.NewFocus is ContextMenu menu) && (menu.PlacementTarget.Equals(sender)))
            {
                menu.LostFocus += Menu_LostFocus;
                menu.LostKeyboardFocus += Menu_LostKeyboardFocus;
            }
            else
            {
                LostFocusCheck();
            }
        }

        /// <summary>
        /// Setting Text inside this handler raises TextChanged again. For example, a revert to
        /// previousText comes back in, counts as unchanged and so as valid, and ends in the
        /// accepting branch.
        /// </summary>
        private void InputValidatedTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Only exactly empty text is replaced; whitespace is left as it is.
            if (Text == string.Empty && DefaultValue != null)
            {
                Text = DefaultValue;
            }

            var valid = TextChangeIsValid(Text);
            var change = e.Changes.FirstOrDefault();
            // The change added the whole text, as when the first character is typed into an empty
            // box or a paste replaces everything. Example: a Username box that is empty gets "_";
            // AddedLength 1 equals Length 1, so the box is cleared, or refilled from DefaultValue
            // on the re-entry.
            if (!valid && change?.AddedLength == Text.Length)
            {
                // IP addresses are never rolled back while typing, so partial input such as
                // "10.0." stays in the box.
                if (RevertInvalidChanges && InputType != InputValidationType.IpAddress)
                {
                    Text = "";
                }
            }
            else if (!valid)
            {
                if (RevertInvalidChanges && InputType != InputValidationType.IpAddress)
                {
                    Text = previousText;
                    if (change != null)
                    {
                        // After a pure deletion the caret goes back to where the removed text
                        // ended; otherwise it goes to where the rejected insertion began. Example:
                        // deleting "a" from "a_b" gives "_b", which fails; the box returns to
                        // "a_b" with the caret at 0+1=1.
                        CaretIndex = (change.AddedLength == 0 && change.RemovedLength != 0)
                            ? change.Offset + change.RemovedLength
                            : change.Offset;
                    }
                }
            }
            else
            {
                // Empty (when disallowed) or reserved text is kept in the box but not accepted.
                // For example, typing "admin" leaves previousText at "admi", so losing focus
                // reverts to that.
                if (!IsTextEmpty(Text) && !ContainsRestrictedName(InputType, Text))
                {
                    previousText = Text;
                }
            }
        }

        /// <summary>
        /// Unlike TextChanged, this check does not exempt IP addresses, so an incomplete address is
        /// reverted when focus leaves.
        /// </summary>
        private void LostFocusCheck()
        {
            if (IsTextEmpty(Text) || !TextChangeIsValid(Text) || ContainsRestrictedName(InputType, Text))
            {
                if (RevertInvalidChanges)
                {
                    Text = previousText;
                }
            }
        }

        /// <summary>
        /// The check runs only if focus did not come back to the box. Both menu handlers are then
        /// detached, so whichever of them fires first cleans up, and each menu opening attaches
        /// them only once.
        /// </summary>
        private void Menu_LostFocus(object sender, RoutedEventArgs e)
        {
            var menu = sender as ContextMenu;
            if (!IsFocused && !IsKeyboardFocused)
            {
                LostFocusCheck();
            }
            if (menu != null)
            {
                menu.LostFocus -= Menu_LostFocus;
                menu.LostKeyboardFocus -= Menu_LostKeyboardFocus;
            }
        }

        private void Menu_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            var menu = sender as ContextMenu;
            if (!IsFocused && !IsKeyboardFocused)
            {
                LostFocusCheck();
            }
            if (menu != null)
            {
                menu.LostFocus -= Menu_LostFocus;
                menu.LostKeyboardFocus -= Menu_LostKeyboardFocus;
            }
        }
    }

    /// <summary>
    /// Wraps a delegate that returns an error message, where empty means valid. It runs on the
    /// converted value before the source is set, and ValidatesOnTargetUpdated also checks values
    /// pushed from the source; values that are not strings always pass.
    /// </summary>
    class InputValidatedTextBoxValidationRule : ValidationRule
    {
        public InputValidatedTextBoxValidationRule(Func<string, string> validator)
        {
            ValidationMethod = validator;
            ValidationStep = ValidationStep.ConvertedProposedValue;
            ValidatesOnTargetUpdated = true;
        }

        protected Func<string, string> ValidationMethod { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (value is string text)
            {
                var message = ValidationMethod(text);
                return new ValidationResult(string.IsNullOrEmpty(message), message);
            }
            return new ValidationResult(true, null);
        }
    }
}

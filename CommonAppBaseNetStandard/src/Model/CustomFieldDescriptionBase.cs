/*
 * Describes one user-defined field on a time entry and handles its values from end to end. It
 * validates entered or stored text, converts between the current-culture form and the invariant
 * form kept in the database, formats values for display, and reads or writes the entity slot
 * Custom1 to Custom15 chosen by CustomFieldIndex. Subclasses supply the type, required and
 * summable flags, unit and description. DataType and IsNumeric derive from the type and steer
 * every conversion. SerializeForDB and DeSerializeFromDB are inverse conversions, and FormatValue
 * builds on DeSerializeFromDB.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using CommonAppBaseNetStandard.Extensions;
using CommonAppBaseNetStandard.Localized;
using CommonAppBaseNetStandard.PortableLocalized;

namespace CommonAppBaseNetStandard.Model
{
    public abstract class CustomFieldDescriptionBase : ICustomFieldDescriptionBase
    {
        public enum DataTypes
        {
            Numeric, String, Boolean, ComboBox
        }
        /// <summary>
        /// Maximum number of characters that Validate accepts for any field type, checked before
        /// the type-specific rules.
        /// </summary>
        public const int MaxLength = 50;
        public abstract CustomFieldTypes CustomFieldType { get; set; }
        public abstract bool Required { get; set; }
        public abstract bool Summable { get; set; }
        public abstract string Unit { get; set; }
        public abstract string Description { get; set; }

        /// <summary>
        /// A field without a description counts as unused: Validate accepts anything for it, and
        /// SetDefaultValueForNewTimeEntry leaves it untouched.
        /// </summary>
        public bool IsConfigured
        {
            get { return Description.IsNotNothing(); }
        }

        /// <summary>
        /// Groups the field types for display. The five numeric types share one branch, and every
        /// type not listed, including RegularExpression and String, is shown as plain text.
        /// </summary>
        public DataTypes DataType
        {
            get
            {
                switch (CustomFieldType)
                {
                    case CustomFieldTypes.Boolean: return DataTypes.Boolean;

                    case CustomFieldTypes.Distance:
                    case CustomFieldTypes.Expenses:
                    case CustomFieldTypes.MaterialExpenses:
                    case CustomFieldTypes.Integer:
                    case CustomFieldTypes.Float:
                        return DataTypes.Numeric;

                    case CustomFieldTypes.ComboBox: return DataTypes.ComboBox;
                    default: return DataTypes.String;
                }
            }
        }

        /// <summary>
        /// Only booleans and non-summable combo boxes carry over from the previous entry. A
        /// summable combo box gets its first option instead, and every other type starts empty.
        /// </summary>
        public bool ShouldBeCopiedWhenCreatingNewTimeEntries
        {
            get { return (CustomFieldType == CustomFieldTypes.ComboBox && !Summable) || CustomFieldType == CustomFieldTypes.Boolean;} 
        }

        /// <summary>
        /// Gives "Distance in km" for description "Distance" and unit "km", and just the
        /// description when no unit is set.
        /// </summary>
        public string DescriptionPlusUnit
        {
            get
            {
                return Description + (Unit.IsNothing() ? "" : " in " + Unit);
            }
        }

        /// <summary>
        /// Must list the same types as the Numeric branch of DataType, since serialization checks
        /// IsNumeric while formatting checks DataType.
        /// </summary>
        public bool IsNumeric
        {
            get
            {
                switch (CustomFieldType)
                {
                    case CustomFieldTypes.Distance:
                    case CustomFieldTypes.Expenses:
                    case CustomFieldTypes.MaterialExpenses:
                    case CustomFieldTypes.Integer:
                    case CustomFieldTypes.Float:
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Only values 1 to 15 are valid. Any other value makes the slot accessors and
        /// SerializeForDB(string, entity) throw.
        /// </summary>
        public int CustomFieldIndex { get; set; }
        public List<string> ComboBoxOptions { get; set; }
        public string CustomFieldName { get; set; }

        public virtual string RegularExpression { get; set; }


        protected CustomFieldDescriptionBase()
        {
        }

        /// <summary>
        /// Returns whether value is acceptable. errorMessage is overwritten step by step and still
        /// holds a message after success, so it is only meaningful when the result is false.
        /// expectDBFormat switches booleans to "0"/"1" and numbers to the invariant culture.
        /// </summary>
        public bool Validate(string value, bool expectDBFormat, ref string errorMessage)
        {
            if (!IsConfigured)
                return true;

            // The message is set before the empty check so that a required field left empty
            // returns false with this text in place.
            errorMessage = string.Format(PortableResources.Das_Feld__0__muss_ausgefuellt_werden_, Description);
            if (value.IsNothing())
                return !Required;

            if (value.Length > MaxLength)
            {
                errorMessage = string.Format(PortableResources.Das_Feld__0__muss_eine_Groesse_von_maximal__1__Zeichen_haben_ ,Description, MaxLength);
                return false;
            }

            // The pattern matches only strings with no '<' or '>' anywhere, so any angle bracket
            // fails.
            if (!new Regex("^[^<>]*$").IsMatch(value))
            {
                errorMessage =
                    string.Format(
                        PortableResources.Das_Feld__0__darf_keine_spitzen_Klammern_enthalten_, Description);
                return false;
            }

            // This generic invalid message covers the Boolean, ComboBox and RegularExpression
            // cases; numeric cases replace it with a more specific one.
            errorMessage = string.Format(PortableResources.Das_Feld__0__ist_ungueltig, Description);
            switch (CustomFieldType)
            {
                case CustomFieldTypes.Boolean:
                    if (expectDBFormat)
                        return value == "0" || value == "1";
                    // Only the exact lower-case strings are accepted, so "True" fails.
                    return value == "true" || value == "false";
                case CustomFieldTypes.ComboBox:
                    // The option must match exactly and is case-sensitive.
                    return ComboBoxOptions.Contains(value);
                case CustomFieldTypes.Distance:
                case CustomFieldTypes.Expenses:
                case CustomFieldTypes.MaterialExpenses:
                case CustomFieldTypes.Float:
                    errorMessage =
                        string.Format(PortableResources.Das_Feld__0__darf_nur_Zahlen_mit_bis_zu_2_Nachkommastellen_enthalten_,
                            Description);
                    float _convertedToDoubleForFurtherProcessing;
                    // Accepts up to five integer digits and at most two decimals. For example,
                    // "123.45" passes in invariant form, while "123.456" and "-1" fail.
                    return BetterTryParseFloat(value, out _convertedToDoubleForFurtherProcessing, expectDBFormat);
                case CustomFieldTypes.Integer:
                    errorMessage =
                        string.Format(
                            PortableResources.Das_Feld__0__darf_nur_ganze_Zahlen_enthalten_, Description);
                    // Integer fields are checked against the RegularExpression property, so it
                    // must be set for this type as well.
                    return new Regex(RegularExpression).IsMatch(value);
                case CustomFieldTypes.RegularExpression:
                    return new Regex(RegularExpression).IsMatch(value);
                case CustomFieldTypes.String:
                    return true;
                default:
                    throw new Exception($"Unexpected CustomFieldType {CustomFieldType} in ValidCustomFieldAttribute.IsValid()");
            }
        }

        /// <summary>
        /// Turns a value into its stored form. For a Boolean, "true" in any letter case becomes
        /// "1", and anything else, including null, becomes "0". A numeric value is parsed in the
        /// current culture and rewritten in invariant form; for example, "12,5" under a
        /// comma-decimal culture is stored as "12.5". Numeric text that does not parse is stored
        /// unchanged.
        /// </summary>
        public string SerializeForDB(string toParse)
        {
            var returnValue = toParse;
            if (CustomFieldType == CustomFieldTypes.Boolean)
                returnValue = toParse != null && toParse.ToLower() == "true" ? "1" : "0";

            float convertedToDoubleForFurtherProcessing;
            if (IsNumeric && toParse.IsNotNothing() && BetterTryParseFloat(toParse, out convertedToDoubleForFurtherProcessing))
                returnValue = Convert.ToString(convertedToDoubleForFurtherProcessing, CultureInfo.InvariantCulture);

            return returnValue;
        }

        /// <summary>
        /// Same conversion as above, written into the slot that CustomFieldIndex selects.
        /// </summary>
        public void SerializeForDB(string toParse, ICustomFieldEntity e)
        {
            switch (CustomFieldIndex)
            {
                case 1: e.Custom1 = SerializeForDB(toParse); return;
                case 2: e.Custom2 = SerializeForDB(toParse); return;
                case 3: e.Custom3 = SerializeForDB(toParse); return;
                case 4: e.Custom4 = SerializeForDB(toParse); return;
                case 5: e.Custom5 = SerializeForDB(toParse); return;
                case 6: e.Custom6 = SerializeForDB(toParse); return;
                case 7: e.Custom7 = SerializeForDB(toParse); return;
                case 8: e.Custom8 = SerializeForDB(toParse); return;
                case 9: e.Custom9 = SerializeForDB(toParse); return;
                case 10: e.Custom10 = SerializeForDB(toParse); return;
                case 11: e.Custom11 = SerializeForDB(toParse); return;
                case 12: e.Custom12 = SerializeForDB(toParse); return;
                case 13: e.Custom13 = SerializeForDB(toParse); return;
                case 14: e.Custom14 = SerializeForDB(toParse); return;
                case 15: e.Custom15 = SerializeForDB(toParse); return;
                default:
                    throw new Exception("Invalid Custom Field Index");
            }
        }

        public string DeSerializeFromDB(ICustomFieldEntity e)
        {
            return DeSerializeFromDB(GetCustomFieldValue(e));
        }

        /// <summary>
        /// Reverses SerializeForDB. "1" becomes "true", and anything else, null included, becomes
        /// "false". Stored invariant numbers are re-rendered in the current culture, so "12.5"
        /// shows as "12,5" under a comma-decimal culture. Text that does not parse is returned as
        /// is, and null stays null for numeric fields.
        /// </summary>
        public string DeSerializeFromDB(string serialized)
        {
            var returnValue = serialized;
            if (CustomFieldType == CustomFieldTypes.Boolean)
            {
                returnValue = serialized == "1" ? "true" : "false";
            }

            float deserializedNumeric;
            if (IsNumeric &&
                float.TryParse(serialized, NumberStyles.Float, CultureInfo.InvariantCulture, out deserializedNumeric))
                returnValue = Convert.ToString(deserializedNumeric.ToString());
            return returnValue;
        }


        /// <summary>
        /// Strict parser for up to five integer digits, optionally followed by the culture's
        /// currency decimal separator and one or two digits. Signs, thousands separators and a
        /// trailing bare separator are rejected. On failure parsedFloat is 0. toParse must not be
        /// null, because it is trimmed first.
        /// </summary>
        public static bool BetterTryParseFloat(string toParse, out float parsedFloat, bool invariantCulture = false)
        {
            var culture = invariantCulture ? CultureInfo.InvariantCulture : CultureInfo.CurrentCulture;
            var floatPattern = new Regex(@"^(\d{1,5})(\" + culture.NumberFormat.CurrencyDecimalSeparator + @"(\d{1,2}))?$");
            var matches = floatPattern.Matches(toParse.Trim());
            // The pattern is anchored at both ends, so a single match means the whole trimmed
            // string fitted.
            if (matches.Count == 1)
            {
                parsedFloat = matches[0].Groups[1].ToString().ToInt32();
                // Group 2 is the optional separator-plus-decimals part. It has one capture only
                // when decimals were given.
                if (matches[0].Groups.Count == 4 && matches[0].Groups[2].Captures.Count == 1)
                {
                    // Substring(1) drops the separator. The divisor is 10 to the number of decimal
                    // digits. For example, "3.07" gives "07", then 7 / 100 = 0.07, for a total of
                    // 3.07.
                    var decimalStr = matches[0].Groups[2].ToString().Substring(1);
                    parsedFloat += (float)Math.Round(Convert.ToInt32(decimalStr) / (float)Math.Pow(10, matches[0].Groups[2].ToString().Length - 1), 2);
                    // The final rounding trims float noise left from adding the fraction to the
                    // integer part.
                    parsedFloat = (float)Math.Round(parsedFloat, 2);
                }
                return true;
            }
            parsedFloat = 0;
            return false;
        }

        public string FormatValue(ICustomFieldEntity entity, bool omitIfNull = true)
        {
            return FormatValue(GetCustomFieldValue(entity), omitIfNull);
        }

        

        /// <summary>
        /// Builds the display text. Booleans map "1" and "0" to PortableResources.Ja and
        /// PortableResources.Nein; any other value shows General.Please_choose. An empty ComboBox
        /// returns null when omitIfNull is set, unlike the other types, which show Please_choose. A
        /// numeric null with omitIfNull false deserializes to null and shows as "0" plus the unit,
        /// such as "0 km".
        /// </summary>
        public string FormatValue(string currentValue, bool omitIfNull = true)
        {
            switch (DataType)
            {
                case DataTypes.Boolean:
                    {
                        if (currentValue == "1")
                            return PortableResources.Ja;
                        if (currentValue == "0")
                            return PortableResources.Nein;
                        return General.Please_choose;
                    }
                case DataTypes.Numeric:
                    {
                        if (currentValue.IsNothing() && omitIfNull)
                            return General.Please_choose;
                        return (DeSerializeFromDB(currentValue) ?? "0") + (Unit.IsNothing() ? "" : " " + Unit);
                    }
                case DataTypes.ComboBox:
                    {
                        if (currentValue.IsNothing())
                        {
                            if (omitIfNull)
                                return null;
                            return General.Please_choose;
                        }
                        return (DeSerializeFromDB(currentValue) ?? "0") + (Unit.IsNothing() ? "" : " " + Unit);
                    }

                default:
                {
                    if (currentValue.IsNothing() && omitIfNull)
                        return General.Please_choose;
                    // A null value shows as "-" when omitIfNull is false.
                    return (currentValue ?? "-") + (Unit.IsNothing() ? "" : " " + Unit);
                }
            }
        }

        /// <summary>
        /// Reads the raw stored string from the slot chosen by CustomFieldIndex, with no
        /// conversion.
        /// </summary>
        public string GetCustomFieldValue(ICustomFieldEntity e)
        {
            switch (CustomFieldIndex)
            {
                case 1: return e.Custom1;
                case 2: return e.Custom2;
                case 3: return e.Custom3;
                case 4: return e.Custom4;
                case 5: return e.Custom5;
                case 6: return e.Custom6;
                case 7: return e.Custom7;
                case 8: return e.Custom8;
                case 9: return e.Custom9;
                case 10: return e.Custom10;
                case 11: return e.Custom11;
                case 12: return e.Custom12;
                case 13: return e.Custom13;
                case 14: return e.Custom14;
                case 15: return e.Custom15;
                default:
                    throw new Exception("Invalid Custom Field Index");
            }
        }

        /// <summary>
        /// Writes newValue unconverted, so the caller must pass the stored form, unlike
        /// SerializeForDB(string, entity).
        /// </summary>
        public void SetCustomFieldValue(ICustomFieldEntity e, string newValue)
        {
            switch (CustomFieldIndex)
            {
                case 1: e.Custom1 = newValue; return;
                case 2: e.Custom2 = newValue; return;
                case 3: e.Custom3 = newValue; return;
                case 4: e.Custom4 = newValue; return;
                case 5: e.Custom5 = newValue; return;
                case 6: e.Custom6 = newValue; return;
                case 7: e.Custom7 = newValue; return;
                case 8: e.Custom8 = newValue; return;
                case 9: e.Custom9 = newValue; return;
                case 10: e.Custom10 = newValue; return;
                case 11: e.Custom11 = newValue; return;
                case 12: e.Custom12 = newValue; return;
                case 13: e.Custom13 = newValue; return;
                case 14: e.Custom14 = newValue; return;
                case 15: e.Custom15 = newValue; return;
                default:
                    throw new Exception("Invalid Custom Field Index");
            }
        }

        /// <summary>
        /// Fills the field on a new entry. A field that is copied takes the last entry's stored
        /// value, another combo box gets its first option, and anything else is set to null.
        /// ComboBoxOptions must not be empty in the combo box case, because First throws on an
        /// empty list.
        /// </summary>
        public void SetDefaultValueForNewTimeEntry(ICustomFieldEntity lastCreatedTimeEntry, ICustomFieldEntity newTimeEntry)
        {
            if (IsConfigured)
                SetCustomFieldValue(newTimeEntry, ShouldBeCopiedWhenCreatingNewTimeEntries ? GetCustomFieldValue(lastCreatedTimeEntry) : 
                    CustomFieldType==CustomFieldTypes.ComboBox ? ComboBoxOptions.First() : null);
        }
    }
}

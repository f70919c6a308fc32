/*
 * Kinds of text input a control can validate, from user and item names to passwords, IP addresses
 * and ad hoc formats.
 */
namespace QuaveTix.Controls
{
    public enum InputValidationType
    {
        Username,
        FirstName,
        LastName,
        LocationName,
        Password,
        GroupName,
        RecipeName,
        PresetName,
        CertificationName,
        DataTagName,
        FormattingOption,
        AdHoc,
        IpAddress,
        AdHocFirstCharLetterOrNumber,
        AdHocFirstCharLetterOrNumberSupportingCommma,
        UsernameFirstCharLetter,
    }
}

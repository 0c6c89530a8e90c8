namespace Tortezo.Mobile
{
    /// <summary>
    /// Default is not the first member: an unset KeyboardEnum value is Plain, value 0.
    /// </summary>
    public enum KeyboardEnum
    {
        Plain, // Shows a plain keyboard.
        Chat, // Optimizes the keyboard for chats. Shows keyboard without suggestion bar for iOS.
        Default, // Standard type for the current platform.
        Email, // Optimizes the keyboard for entering email addresses.
        Numeric, // Shows a keyboard optimized for numeric entry.
        Telephone, // Shows a keyboard optimized for phone number entry.
        Text, // Shows the standard keyboard.
        Url // Optimizes the keyboard for Url entry.
    }
}

namespace Tortezo.Mobile
{
    /// <summary>
    /// Default is 0; appending new members keeps the numeric values of existing ones.
    /// </summary>
    public enum ReturnKeyTypes
    {
        Default, // Shows "Return" on the return key.
        Go, // Shows "Go" on the return key.
        Google, // Shows "Google" on the return key.
        Join, // Shows "Join" on the return key.
        Next, // Shows "Next" on the return key.
        Route, // Shows "Route" on the return key.
        Search, // Shows "Search" on the return key.
        Send, // Shows "Send" on the return key.
        Yahoo, // Shows "Yahoo" on the return key.
        Done, // Shows "Done" on the return key.
        EmergencyCall,
        Continue
    }
}

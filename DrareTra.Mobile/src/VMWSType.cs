namespace DrareTra.Mobile
{
    /// <summary>
    /// Values shared by the view models; the rides list stores the tab as an int in
    /// VMComboBoxItem.Value.
    /// </summary>
    public static class VMWSType
    {
        public enum SortieOngletType
        {
            AVenir,
            Terminees,
            Invitations
        }
    }
}

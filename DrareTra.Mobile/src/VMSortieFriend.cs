/*
 * Wraps one friend for the invitation lists. It exposes a notifying Invited flag that the tap
 * actions toggle, plus a factory for the placeholder entry that ends the preview list. Friends
 * already invited start with EnableInvite false.
 */
using System;
using Tortezo.Mobile;
using Tortezo.Mobile.Attributes;
using DrareTra.Web.Client;

namespace DrareTra.Mobile
{
    [PageViewModel]
    public class VMSortieFriend : Tortezo.Mobile.BaseViewModel
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string ThumbnailUrl { get; set; }
        public bool EnableInvite { get; set; }

        private bool _invited;
        public bool Invited
        {
            get { return _invited; }
            set
            {
                _invited = value;
                OnPropertyChanged("Invited");
            }
        }

        public bool IsAddButton { get; set; }
        public bool IsNotAddButton { get; set; }

        public Tortezo.Mobile.Action ActionToggleInvite { get; set; }

        public VMSortieFriend(UserInfos ui, bool isAlreadyInvited)
        {
            Id = ui.Id;
            Name = ui.Name;
            ThumbnailUrl = ui.ThumbnailUrl;
            Invited = isAlreadyInvited;
            EnableInvite = !isAlreadyInvited;
            IsAddButton = false;
            IsNotAddButton = true;
            // Flips Invited, which raises the Invited change notification.
            ActionToggleInvite = new Tortezo.Mobile.Action((control, context) => Invited = !Invited);
        }

        public VMSortieFriend() { }

        /// <summary>
        /// The placeholder is built with the parameterless constructor, so it has an empty Id and
        /// no toggle action. Views tell it apart through IsAddButton and IsNotAddButton.
        /// </summary>
        public static VMSortieFriend AddButton()
        {
            return new VMSortieFriend { IsAddButton = true, IsNotAddButton = false, Name = Strings.ADD };
        }
    }
}

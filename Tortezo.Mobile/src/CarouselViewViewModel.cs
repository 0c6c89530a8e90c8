/*
 * Base view model for carousels. The cell template page and the tap action come from
 * PropertyAttribute settings. ShowLoader, ShowStatus, Status, SelectedItem and SelectedIndex are
 * runtime state, and each raises OnPropertyChanged on every assignment. The subclasses in this
 * document add the item source.
 */
using System;
using Tortezo.Mobile.Attributes;

namespace Tortezo.Mobile
{
    public class CarouselViewViewModel : ControlViewModel
    {

        [PropertyAttribute(Order = 2, DisplayName = "Cell Template")]
        public PageReference CellPageReference { get; set; }

        /// <summary>
        /// The attribute is given with no arguments, so no display name, order or default is
        /// specified here.
        /// </summary>
        [PropertyAttribute]
        public Action ItemTappedAction { get; set; }


        private bool _showLoader;

        public bool ShowLoader
        {
            get { return _showLoader; }
            set
            {
                _showLoader = value;
                OnPropertyChanged("ShowLoader");
            }
        }

        private bool _showStatus;

        public bool ShowStatus
        {
            get { return _showStatus; }
            set
            {
                _showStatus = value;
                OnPropertyChanged("ShowStatus");
            }
        }

        
        private string _status;

        public string Status
        {
            get { return _status; }
            set
            {
                _status = value;
                OnPropertyChanged("Status");
            }
        }

        /// <summary>
        /// The setters assign and notify without comparing values, so assigning the same value
        /// again still raises a notification.
        /// </summary>
        private object _selectedItem;

        public object SelectedItem
        {
            get { return _selectedItem;}
            set
            {
                _selectedItem = value;
                OnPropertyChanged("SelectedItem");
            }
        }

        /// <summary>
        /// Nothing here links this index to SelectedItem; whoever sets one is responsible for
        /// keeping the other consistent.
        /// </summary>
        private int _selectedIndex;

        public int SelectedIndex
        {
            get { return _selectedIndex;}
            set
            {
                _selectedIndex = value;
                OnPropertyChanged("SelectedIndex");
            }
        }

    }
}

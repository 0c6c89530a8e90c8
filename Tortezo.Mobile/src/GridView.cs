using Tortezo.Mobile.Components;
using System;
using System.Collections;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    /// <summary>
    /// Grid View
    /// </summary>
    public class GridView : View
    {
        #region Attributes

        /// <summary>
        /// Backing field so that every assignment to IsRefreshing raises a change notification.
        /// </summary>
        bool _isRefreshing;

        /// <summary>
        /// Raised through InvokeItemTapped, which forwards the sender it receives rather than this
        /// view.
        /// </summary>
        public event EventHandler<ItemTappedEventArgs> ItemTapped;

        public event EventHandler<EventArgs> Refreshed;

        #endregion

        #region Properties

        /// <summary>
        /// Obtiene o establece la colección de elementos
        /// </summary>
        public IEnumerable ItemsSource { get; set; }

        /// <summary>
        /// Obtiene o establece el número de columnas
        /// </summary>
        public int Columns { get; set; }

        /// <summary>
        /// Obtiene o estblece la altura de la fila
        /// </summary>
        public int RowHeight { get; set; }

        /// <summary>
        /// Obtiene o estable si es posible hacer el refresh de la colección
        /// </summary>
        public bool IsPullToRefreshEnabled { get; set; }

        /// <summary>
        /// Obtiene o establece la página que representa cada elemento
        /// </summary>
        public PageReference CellPageReference { get; set; }

        /// <summary>
        /// Obtiene o establece la página que representa al header del Grid
        /// </summary>
        public PageReference HeaderPageReference { get; set; }

        /// <summary>
        /// Obtiene o establece la altura del header
        /// </summary>
        public int HeaderRowHeight { get; set; }

        /// <summary>
        /// Notifies on every set, even when the value does not change.
        /// </summary>
        public bool IsRefreshing
        {
            get => _isRefreshing;
            set
            {
                _isRefreshing = value;
                OnPropertyChanged(nameof(IsRefreshing));
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Refreshed handlers run synchronously between the true and false assignments. Work
        /// started asynchronously by a handler can still be running after IsRefreshing turns false.
        /// If a handler throws, IsRefreshing stays true. When pull-to-refresh is disabled, no event
        /// is raised and the flag is only reset.
        /// </summary>
        public void Refresh()
        {
            if (this.IsPullToRefreshEnabled)
            {
                IsRefreshing = true;
                Refreshed?.Invoke(this, new EventArgs());
                IsRefreshing = false;
            }
            else
            {
                IsRefreshing = false;
            }
        }

        public void InvokeItemTapped(object sender, ItemTappedEventArgs e)
        {
            ItemTapped?.Invoke(sender, e);
        }
        #endregion
    }
}

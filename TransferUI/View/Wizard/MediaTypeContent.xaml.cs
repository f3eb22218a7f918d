/*
 * Keeps the wizard's artist and album filter lists sorted by display value while holding their
 * all-select row at the top. Each list sorts once when it loads and again on each click of its
 * sort button, and sortAlbum mirrors sortArist step for step using its own list and direction
 * field. A sort flips the stored direction, sets the all-select row aside, sorts the rest, and
 * refills the bound ObservableCollection in the new order. It then restores the ListView selection
 * from each item's IsSelected flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using TransferUI.Controls;
using TransferUI.ViewModel;
using TransferUI.ViewModel.WizardViewModel;

namespace TransferUI.View.Wizard
{
    /// <summary>
    /// MediaTypeContent.xaml 的交互逻辑
    /// </summary>
    public partial class MediaTypeContent : UserControl
    {
        /// <summary>
        /// 定义为static的话可以一直保留状态
        /// </summary>
        static ListSortDirection artistslistsort;
        /// <summary>
        /// Both directions are static, so they outlive this control and carry over to the next
        /// instance. Each is reset when its list loads.
        /// </summary>
        static ListSortDirection albumslistsort;

        public MediaTypeContent()
        {
            InitializeComponent();
        }


        private void Artistslistview_Loaded(object sender, RoutedEventArgs e)
        {
            // Resetting before the toggle means every newly loaded artist list starts A to Z,
            // whatever direction an earlier instance left in the static field.
            artistslistsort = ListSortDirection.Ascending;
            sortArist();
        }

        private void aristsortBtn_Click(object sender, RoutedEventArgs e)
        {
            sortArist();
        }

        /// <summary>
        /// Toggles first and sorts after, so each button click reverses the current order.
        /// </summary>
        private void sortArist()
        {
            if (artistslistsort == ListSortDirection.Ascending)
            {
                artistslistsort = ListSortDirection.Descending;
            }
            else
            {
                artistslistsort = ListSortDirection.Ascending;
            }
            
            // The sort runs only when the list has items and the first one is a
            // FilterListDataViewModel; for an empty list, only the direction is flipped.
            if (this.Artistslistview.Items != null && this.Artistslistview.Items.Count > 0 && this.Artistslistview.Items[0] is FilterListDataViewModel)
            {
                var ObservableDataCollection = this.Artistslistview.ItemsSource as System.Collections.ObjectModel.ObservableCollection<FilterListDataViewModel>;
                var ListData = new List<FilterListDataViewModel>();
                FilterListDataViewModel allSelectData = null;
                foreach (var m in ObservableDataCollection)
                {
                    if (m.IsAllSelect)
                       allSelectData = m;
                    else
                       ListData.Add(m);
                }
                // The stored direction reads inverted. With Ascending, the comparer compares f2
                // against f1, which gives Z to A; with Descending, it gives A to Z. For the values
                // Apple and Zed, Ascending puts Zed first. List.Sort is not stable, so items with
                // equal display values may change places.
                ListData.Sort(delegate(FilterListDataViewModel f1, FilterListDataViewModel f2)
                {
                    int sortresult = 0;
                    if (artistslistsort == ListSortDirection.Ascending)
                    {
                        sortresult = f2.DisplayValue.CompareTo(f1.DisplayValue);
                    }
                    else
                    {
                        sortresult = f1.DisplayValue.CompareTo(f2.DisplayValue);
                    }
                    return sortresult;
                });
                // Re-inserting the all-select row at index 0 keeps it first in either direction.
                ListData.Insert(0, allSelectData);
                // The same collection object is cleared and refilled rather than replaced, so the
                // ItemsSource still refers to it.
                ObservableDataCollection.Clear();
                foreach (var m in ListData)
                {
                    ObservableDataCollection.Add(m);
                }
                // Clearing the bound collection removes its items from the ListView's selection,
                // so the selection is rebuilt here from each view model's IsSelected flag.
                foreach (var m in this.Artistslistview.Items)
                {
                    var item = m as FilterListDataViewModel;
                    if (item.IsSelected)
                    {
                        this.Artistslistview.SelectedItems.Add(m);                        
                    }
                } 
            }
            
        }

        private void Albumlistview_Loaded(object sender, RoutedEventArgs e)
        {
            // As with the artist list, the reset makes sortAlbum flip to Descending (A to Z), so
            // the album list always opens in A to Z order.
            albumslistsort = ListSortDirection.Ascending;
            sortAlbum();
        }

        private void albumsortBtn_Click(object sender, RoutedEventArgs e)
        {
            sortAlbum();
        }

        private void sortAlbum()
        {
            if (albumslistsort == ListSortDirection.Ascending)
            {
                albumslistsort = ListSortDirection.Descending;
            }
            else
            {
                albumslistsort = ListSortDirection.Ascending;
            }

            if (this.Albumlistview.Items != null && this.Albumlistview.Items.Count > 0 && this.Albumlistview.Items[0] is FilterListDataViewModel)
            {
                var ObservableDataCollection = this.Albumlistview.ItemsSource as System.Collections.ObjectModel.ObservableCollection<FilterListDataViewModel>;
                var ListData = new List<FilterListDataViewModel>();
                FilterListDataViewModel allSelectData = null;
                foreach (var m in ObservableDataCollection)
                {
                    if (m.IsAllSelect)
                        allSelectData = m;
                    else
                        ListData.Add(m);
                }
                // Uses the same inverted comparer as the artist list: Ascending gives Z to A.
                ListData.Sort(delegate(FilterListDataViewModel f1, FilterListDataViewModel f2)
                {
                    int sortresult = 0;
                    if (albumslistsort == ListSortDirection.Ascending)
                    {
                        sortresult = f2.DisplayValue.CompareTo(f1.DisplayValue);
                    }
                    else
                    {
                        sortresult = f1.DisplayValue.CompareTo(f2.DisplayValue);
                    }
                    return sortresult;
                });

                ListData.Insert(0, allSelectData);
                ObservableDataCollection.Clear();
                foreach (var m in ListData)
                {
                    ObservableDataCollection.Add(m);
                }

                // Restores the album selection that was lost when the collection was cleared.
                foreach (var m in this.Albumlistview.Items)
                {
                    var item = m as FilterListDataViewModel;
                    if (item.IsSelected)
                    {
                        this.Albumlistview.SelectedItems.Add(m);
                    }
                } 
            }
        }
    }
}

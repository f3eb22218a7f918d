namespace TransferUI.ViewModel
{
    /// <summary>
    /// One row of an artist or album list; the IsAllSelect row stays on top.
    /// </summary>
    public class FilterListDataViewModel : ViewModelBase
    {
        public bool IsAllSelect { get; set; }

        public string DisplayValue { get; set; }

        /// <summary>
        /// What the row stands for when its text is not enough: a media category or a device
        /// identity.
        /// </summary>
        public string Key { get; set; }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; OnPropertyChanged("IsSelected"); }
        }
    }
}

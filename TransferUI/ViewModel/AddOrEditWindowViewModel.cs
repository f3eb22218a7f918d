/*
 * Backs the add-or-edit name dialog. A constructor supplies the title and an optional starting
 * name, and both OK and CheckValuesOrCloseWindow validate TxtContent in a fixed order. An empty
 * name, a name with special characters, or a name the subscribed handler reports as existing each
 * puts a message in MsgText and shows it for two seconds through IsOpen and a DispatcherTimer. A
 * name that passes sets OperationResult to true and closes the window, while Cancel sets it to
 * false and closes, so the caller reads that field after the dialog ends.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using TransferUI.Utilities;
using TransferUI.View.Windows;
using System.Windows.Threading;

namespace TransferUI.ViewModel
{
    public class AddOrEditWindowViewModel : ViewModelBase
    {
        public delegate bool CheckAddOrEditIsExistHanlder(string txtContent);
        /// <summary>
        /// This event must have a subscriber before a non-empty, valid name is checked, because it
        /// is invoked without a null check; with several handlers attached, only the last handler's
        /// result counts.
        /// </summary>
        public event CheckAddOrEditIsExistHanlder CheckAddOrEditIsExistEvent;

        private bool _isOpen = false;

        public bool IsOpen
        {
            get { return _isOpen; }
            set { _isOpen = value; OnPropertyChanged("IsOpen"); }
        }

        private string _txtContent;

        public string TxtContent
        {
            get { return _txtContent; }
            set { _txtContent = value; OnPropertyChanged("TxtContent"); }
        }

        private string _txtTitle;
        public string TxtTitle
        {
            get { return _txtTitle; }
            set { _txtTitle = value; OnPropertyChanged("TxtTitle"); }
        }

        private string _msgText;
        public string MsgText
        {
            get { return _msgText; }
            set { _msgText = value; OnPropertyChanged("MsgText"); }
        }

        private Color _msgColor = Colors.Red;
        public Color MsgColor
        {
            get { return _msgColor; }
            set { _msgColor = value; OnPropertyChanged("MsgColor"); }
        }

        private ICommand _okCommand;

        public ICommand OkCommand
        {
            get
            {
                // Each read of the property builds a new RelayCommand that wraps the click
                // handler.
                return new RelayCommand((param) => OkCommand_Click());
            }
            set { _okCommand = value; }
        }

        private ICommand _cancelCommand;

        public ICommand CancelCommand
        {
            get
            {
                return new RelayCommand((param) => CancelCommand_Click());
            }
            set { _cancelCommand = value; }
        }

        DispatcherTimer _timer = new DispatcherTimer();

        private AddOrEditWindow _windowObj = null;

        /// <summary>
        /// A public field the caller reads after the window closes; it is true only when a name has
        /// passed every check.
        /// </summary>
        public bool OperationResult = false;

        public AddOrEditWindowViewModel(AddOrEditWindow windowObj)
        {
            TxtTitle = LanguageResManager.GetResourceValue("AddEditView_Title_Name");
            _windowObj = windowObj;
        }
        public AddOrEditWindowViewModel(string txtTitle, AddOrEditWindow windowObj)
        {
            // Appends a colon and a space, so a title of Name becomes "Name: ".
            TxtTitle = txtTitle + ": ";
            _windowObj = windowObj;
        }
        public AddOrEditWindowViewModel(string txtTitle, string playlistName, AddOrEditWindow windowObj)
        {
            TxtTitle = txtTitle + ": ";
            TxtContent = playlistName;
            _windowObj = windowObj;
        }

        private void OkCommand_Click()
        {
            CheckEditValues();
        }


        public void CheckValuesOrCloseWindow()
        {
            CheckEditValues();
        }

        private void CheckEditValues()
        {
            if (string.IsNullOrEmpty(TxtContent))
            {
                MsgText = LanguageResManager.GetResourceValue("Ex_Op_NotAllowed_PlName_Cannot_Empty");
                // While a message is already showing, a new error only replaces the text and does
                // not restart the timer. So if one error appears at 0 s and another at 1.5 s, the
                // message still hides at 2 s.
                if (!IsOpen)
                {
                    IsOpen = true;
                    _timer.Tick += new EventHandler(OnTick);
                    _timer.Interval = TimeSpan.FromSeconds(2);
                    _timer.Start();
                }
            }
            else if (CommonTool.CheckSpecialChar(TxtContent))
            {
                //此列表不可使用特殊符号(\ / : . * ? " < > |)，
                MsgText = LanguageResManager.GetResourceValue("MSG_COM_Cannot_Use_SP_Char") + "(\\ / : . * ? \" < > |)";
                if (!IsOpen)
                {
                    IsOpen = true;
                    _timer.Tick += new EventHandler(OnTick);
                    _timer.Interval = TimeSpan.FromSeconds(2);
                    _timer.Start();
                }
            }
            else if (CheckAddOrEditIsExistEvent(TxtContent))
            {
                MsgText = string.Format(LanguageResManager.GetResourceValue("MSG_Playlist_Name_Exists"), TxtContent);
                if (!IsOpen)
                {
                    IsOpen = true;
                    _timer.Tick += new EventHandler(OnTick);
                    _timer.Interval = TimeSpan.FromSeconds(2);
                    _timer.Start();
                }
            }
            else
            {
                // Set before closing, so the value is already in place when the caller regains
                // control.
                OperationResult = true;
                CloseWindow();
            }
        }

        /// <summary>
        /// The timer is stopped and this handler removed, so it fires only once per message shown
        /// and the next message adds it again.
        /// </summary>
        private void OnTick(object sender, EventArgs e)
        {
            _timer.Stop();
            _timer.Tick -= OnTick;
            IsOpen = false;
        }

        private void CancelCommand_Click()
        {
            OperationResult = false;
            CloseWindow();
        }

        private void CloseWindow()
        {
            // With no window object, the result is still set but nothing closes.
            if (_windowObj != null)
            {
                _windowObj.Close();
            }
        }
    }
}

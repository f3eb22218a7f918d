/*
 * Loads the memos of the device found by identifyKey into a bindable collection of rows once, at
 * construction, and lets the view clear every row's selection. No other code here adds to or
 * removes from the collection after the constructor.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using ImobiePodLib;
using ImobiePodLib.CPod;
using ToolsHelper.SysLog;

namespace TransferUI.ViewModel
{
    /// <summary>
    /// A device's voice memos. The constructor may run on a worker thread: it only reads the
    /// device.
    /// </summary>
    public class VoiceMemosViewModel : ViewModelBase
    {
        public VoiceMemosViewModel(string identifyKey)
        {
            VoiceMemosDetailCollection = new ObservableCollection<VoiceMemosDetailViewModel>();
            // Any exception while reading the device is logged and swallowed, so the collection
            // keeps whatever memos were added before it and the view model is still built.
            try
            {
                IPod ipod = CIPodManager.getInstence().GetCIPodByKey(identifyKey);
                // An unknown key yields an empty list rather than an error.
                if (ipod != null)
                {
                    foreach (VoiceMemo memo in ipod.VoiceMemos)
                    {
                        VoiceMemosDetailCollection.Add(new VoiceMemosDetailViewModel { Name = memo.Name, Time = memo.Seconds, Size = memo.Bytes });
                    }
                }
            }
            catch (Exception ex)
            {
                LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
            }
        }

        public ObservableCollection<VoiceMemosDetailViewModel> VoiceMemosDetailCollection { get; private set; }

        private ICommand _dropCommand;
        public ICommand DropCommand
        {
            get { return _dropCommand; }
            // Raises PropertyChanged so that a command assigned after the view is bound still
            // reaches it.
            set { _dropCommand = value; OnPropertyChanged("DropCommand"); }
        }

        /// <summary>
        /// Clears the selection of every memo.
        /// </summary>
        public void CleanSelectItems()
        {
            ClearSelectVoiceMemos();
        }

        /// <summary>
        /// Clears the selection of every memo.
        /// </summary>
        public void ClearSelectVoiceMemos()
        {
            foreach (VoiceMemosDetailViewModel memo in VoiceMemosDetailCollection)
            {
                memo.IsSelected = false;
            }
        }
    }
}

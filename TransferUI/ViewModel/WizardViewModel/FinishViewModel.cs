using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using ImobiePodLib;
using ImobiePodLib.CPod;
using iTunesAnalyze.Executer;
using ToolsHelper.SysLog;
using TransferUI.DataAccess;
using TransferUI.Entity.Wizard;
using TransferUI.Utilities;

namespace TransferUI.ViewModel.WizardViewModel
{
    /// <summary>
    /// The transfer pages and the export itself. The steps shown depend on the target
    /// (WinzardStepManager.WinzardType) and on the choices of the transfer-type page.
    /// </summary>
    public class FinishViewModel : ViewModelBase
    {
        private WizardViewModel _wizardvm;

        /// <summary>
        /// Whether the wizard exports from the library rather than from a device.
        /// </summary>
        private bool _isiTunesLib;

        /// <summary>
        /// The source's tracks and playlists, read by InitFinishData.
        /// </summary>
        private TrackExporter _exporter;

        private bool _isExporting;

        public FinishViewModel(WizardViewModel wizardvm)
        {
            _wizardvm = wizardvm;
        }

        /// <summary>
        /// [0] transfer type, [1] media types, [2] playlists, [3] PC folder, [4] device, [5] progress.
        /// Null until CreatePages runs.
        /// </summary>
        public List<ViewModelBase> Pages { get; private set; }

        private ViewModelBase _currentPage;
        /// <summary>
        /// The page of the current step.
        /// </summary>
        public ViewModelBase CurrentPage
        {
            get { return _currentPage; }
            set { _currentPage = value; OnPropertyChanged("CurrentPage"); }
        }

        private List<FilterListDataViewModel> _menuCrumbs;
        /// <summary>
        /// The steps of the chosen target; the current one IsSelected.
        /// </summary>
        public List<FilterListDataViewModel> MenuCrumbs
        {
            get { return _menuCrumbs; }
            set { _menuCrumbs = value; OnPropertyChanged("MenuCrumbs"); }
        }

        private bool _isNextEnabled;
        /// <summary>
        /// Whether the current step may be left forward (Next, or Finish).
        /// </summary>
        public bool IsNextEnabled
        {
            get { return _isNextEnabled; }
            set { _isNextEnabled = value; OnPropertyChanged("IsNextEnabled"); }
        }

        private Visibility _backVisibility;
        public Visibility BackVisibility
        {
            get { return _backVisibility; }
            set { _backVisibility = value; OnPropertyChanged("BackVisibility"); }
        }

        private Visibility _nextVisibility;
        public Visibility NextVisibility
        {
            get { return _nextVisibility; }
            set { _nextVisibility = value; OnPropertyChanged("NextVisibility"); }
        }

        private Visibility _finishVisibility;
        public Visibility FinishVisibility
        {
            get { return _finishVisibility; }
            set { _finishVisibility = value; OnPropertyChanged("FinishVisibility"); }
        }

        private Visibility _cancelVisibility;
        public Visibility CancelVisibility
        {
            get { return _cancelVisibility; }
            set { _cancelVisibility = value; OnPropertyChanged("CancelVisibility"); }
        }

        public string BackText
        {
            get { return LanguageResManager.GetResourceValue("iWizard_Button_Back"); }
        }

        public string NextText
        {
            get { return LanguageResManager.GetResourceValue("iWizard_Button_Next"); }
        }

        public string FinishText
        {
            get { return LanguageResManager.GetResourceValue("iWizard_Button_Finish"); }
        }

        public string CancelText
        {
            get { return LanguageResManager.GetResourceValue("iWizard_Button_Cancel"); }
        }

        /// <summary>
        /// The previous step; from the first step, the choice of target.
        /// </summary>
        public ICommand BackCommand
        {
            get
            {
                return new RelayCommand((param) =>
                {
                    List<WinzardStep> steps = GetSteps();
                    int index = steps.IndexOf(WinzardStepManager.getInstence().RecordWinzardStep);
                    if (index <= 0)
                    {
                        _wizardvm.CurrentView = _wizardvm.Pages[0];
                    }
                    else
                    {
                        WinzardStepManager.getInstence().RecordWinzardStep = steps[index - 1];
                        ShowMenuCrumbsAndButton();
                    }
                });
            }
        }

        public ICommand NextCommand
        {
            get
            {
                return new RelayCommand((param) =>
                {
                    List<WinzardStep> steps = GetSteps();
                    int index = steps.IndexOf(WinzardStepManager.getInstence().RecordWinzardStep);
                    WinzardStepManager.getInstence().RecordWinzardStep = steps[index + 1];
                    ShowMenuCrumbsAndButton();
                });
            }
        }

        /// <summary>
        /// Starts the export from the last choice; closes the wizard once the export is done.
        /// </summary>
        public ICommand FinishCommand
        {
            get
            {
                return new RelayCommand((param) =>
                {
                    if (WinzardStepManager.getInstence().RecordWinzardStep == WinzardStep.ExportProgress)
                    {
                        _wizardvm.CloseWizard();
                    }
                    else
                    {
                        StartExport();
                    }
                });
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                return new RelayCommand((param) =>
                {
                    _wizardvm.CloseWizard();
                });
            }
        }

        /// <summary>
        /// Builds the pages once; the source is a device, or the library when isiTunesLib.
        /// </summary>
        public void CreatePages(bool isiTunesLib)
        {
            _isiTunesLib = isiTunesLib;
            Pages = new List<ViewModelBase>
            {
                new SelectTransTypeViewModel(this),
                new SelectMediaTypeViewModel(this),
                new SelectPlayListViewModel(),
                new SelectFolderViewModel(this),
                new SelectDeviceViewModel(this),
                new ExportProgressViewModel()
            };
        }

        /// <summary>
        /// Reads the source again and resets every choice: all media, playlists (all ticked), play
        /// counts and ratings, no folder, no device.
        /// </summary>
        public void InitFinishData()
        {
            if (_isiTunesLib)
            {
                _exporter = TrackExporter.FromLibrary(iTunesLibraryReader.Read());
            }
            else
            {
                _exporter = TrackExporter.FromDevice(CIPodManager.getInstence().GetCIPodByKey(WinzardStepManager.getInstence().DeviceIdentity));
            }
            SelectTransTypeViewModel transType = (SelectTransTypeViewModel)Pages[0];
            transType.IsCheckAllMedia = true;
            transType.IsCheckPlayListEnabled = true;
            transType.IsCheckRatingPlayCountEnabled = true;
            ((SelectMediaTypeViewModel)Pages[1]).InitData(_exporter.Tracks);
            ((SelectPlayListViewModel)Pages[2]).InitData(_exporter.Playlists);
            ((SelectFolderViewModel)Pages[3]).FolderPath = "";
            SelectDeviceViewModel devices = (SelectDeviceViewModel)Pages[4];
            devices.GetDevicesList();
            foreach (FilterListDataViewModel row in devices.Devices)
            {
                row.IsSelected = false;
            }
            ((ExportProgressViewModel)Pages[5]).Start(0);
        }

        /// <summary>
        /// Shows the page of the current step (WinzardStepManager.RecordWinzardStep), the steps of
        /// the chosen target with the current one marked, and the buttons the step allows: Back and
        /// Cancel on every choice, Next before the last choice, Finish on it and once the export is
        /// done.
        /// </summary>
        public void ShowMenuCrumbsAndButton()
        {
            WinzardStep step = WinzardStepManager.getInstence().RecordWinzardStep;
            List<WinzardStep> steps = GetSteps();
            int index = steps.IndexOf(step);
            bool isProgress = step == WinzardStep.ExportProgress;
            bool isLastChoice = index == steps.Count - 2;
            CurrentPage = Pages[PageIndex(step)];
            MenuCrumbs = steps.Select(s => new FilterListDataViewModel { DisplayValue = LanguageResManager.GetResourceValue("iWizard_Step_" + s), IsSelected = s == step }).ToList();
            BackVisibility = isProgress ? Visibility.Collapsed : Visibility.Visible;
            CancelVisibility = isProgress ? Visibility.Collapsed : Visibility.Visible;
            NextVisibility = isProgress || isLastChoice ? Visibility.Collapsed : Visibility.Visible;
            FinishVisibility = isLastChoice || (isProgress && !_isExporting) ? Visibility.Visible : Visibility.Collapsed;
            switch (step)
            {
                case WinzardStep.MediaTypeView:
                    IsNextEnabled = ((SelectMediaTypeViewModel)Pages[1]).HasChoice;
                    break;
                case WinzardStep.FolderSelect:
                    IsNextEnabled = !string.IsNullOrWhiteSpace(((SelectFolderViewModel)Pages[3]).FolderPath);
                    break;
                case WinzardStep.DeviceSelect:
                    IsNextEnabled = ((SelectDeviceViewModel)Pages[4]).SelectedIdentity != null;
                    break;
                case WinzardStep.ExportProgress:
                    IsNextEnabled = !_isExporting;
                    break;
                default:
                    IsNextEnabled = true;
                    break;
            }
        }

        /// <summary>
        /// The steps of the chosen target: a device is chosen first, then what to transfer, the media
        /// types unless all media, the playlists when ticked, the folder for a PC folder, and the
        /// export.
        /// </summary>
        private List<WinzardStep> GetSteps()
        {
            SelectTransTypeViewModel transType = (SelectTransTypeViewModel)Pages[0];
            WinzardType type = WinzardStepManager.getInstence().WinzardType;
            List<WinzardStep> steps = new List<WinzardStep>();
            if (type == WinzardType.Other_Device)
            {
                steps.Add(WinzardStep.DeviceSelect);
            }
            steps.Add(WinzardStep.TransTypeView);
            if (!transType.IsCheckAllMedia)
            {
                steps.Add(WinzardStep.MediaTypeView);
            }
            if (transType.IsCheckPlayListEnabled)
            {
                steps.Add(WinzardStep.PlayListView);
            }
            if (type == WinzardType.PC_Folder)
            {
                steps.Add(WinzardStep.FolderSelect);
            }
            steps.Add(WinzardStep.ExportProgress);
            return steps;
        }

        private static int PageIndex(WinzardStep step)
        {
            switch (step)
            {
                case WinzardStep.MediaTypeView:
                    return 1;
                case WinzardStep.PlayListView:
                    return 2;
                case WinzardStep.FolderSelect:
                    return 3;
                case WinzardStep.DeviceSelect:
                    return 4;
                case WinzardStep.ExportProgress:
                    return 5;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Exports the chosen tracks on a worker thread: all media or the media page's choice, plus
        /// the tracks of the ticked playlists. A PC folder also gets one .m3u per ticked playlist;
        /// the library gets the files in its "Automatically Add to iTunes" folder and is reloaded
        /// when its tab is next shown.
        /// </summary>
        private void StartExport()
        {
            SelectTransTypeViewModel transType = (SelectTransTypeViewModel)Pages[0];
            List<ExportTrack> tracks = transType.IsCheckAllMedia ? new List<ExportTrack>(_exporter.Tracks) : ((SelectMediaTypeViewModel)Pages[1]).ChosenTracks(_exporter.Tracks);
            List<ExportPlaylist> playlists = transType.IsCheckPlayListEnabled ? ((SelectPlayListViewModel)Pages[2]).ChosenPlaylists(_exporter.Playlists) : new List<ExportPlaylist>();
            HashSet<ExportTrack> chosen = new HashSet<ExportTrack>(tracks);
            foreach (ExportTrack track in playlists.SelectMany(p => p.Tracks))
            {
                if (chosen.Add(track))
                {
                    tracks.Add(track);
                }
            }
            WinzardType type = WinzardStepManager.getInstence().WinzardType;
            string folder = ((SelectFolderViewModel)Pages[3]).FolderPath;
            IPod target = type == WinzardType.Other_Device ? CIPodManager.getInstence().GetCIPodByKey(((SelectDeviceViewModel)Pages[4]).SelectedIdentity) : null;
            bool withPlayCounts = transType.IsCheckRatingPlayCountEnabled;
            ExportProgressViewModel progress = (ExportProgressViewModel)Pages[5];
            TrackExporter exporter = _exporter;

            progress.Start(tracks.Count);
            _isExporting = true;
            WinzardStepManager.getInstence().RecordWinzardStep = WinzardStep.ExportProgress;
            ShowMenuCrumbsAndButton();

            exporter.Progress = (position, track) => Application.Current.Dispatcher.BeginInvoke(new Action(() => progress.ShowTrack(position, track.Title)));
            Thread thread = new Thread(() =>
            {
                int exported = 0;
                try
                {
                    switch (type)
                    {
                        case WinzardType.PC_Folder:
                            exported = exporter.ExportToFolder(tracks, folder, playlists);
                            break;
                        case WinzardType.iTunes_Library:
                            exported = exporter.ExportToFolder(tracks, Path.Combine(iTunesAnalyze.Util.UtilTool.ReadiTunesMuiscFolder(), "iTunes", "iTunes Media", "Automatically Add to iTunes"), null);
                            break;
                        default:
                            exported = exporter.ExportToDevice(tracks, target, withPlayCounts);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
                    exporter.FailedTracks.Add(ex.Message);
                }
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (type == WinzardType.iTunes_Library && exported > 0)
                    {
                        DeviceViewModel.getInstence().MainWindowViewModel.IsToiTunesData = true;
                    }
                    progress.ShowResult(exported, exporter.FailedTracks);
                    _isExporting = false;
                    ShowMenuCrumbsAndButton();
                }));
            });
            thread.IsBackground = true;
            thread.Start();
        }
    }
}

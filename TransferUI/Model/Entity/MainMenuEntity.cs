/*
 * Holds the display state of one entry in the left-hand menu: its key, title, resource enum value,
 * icon, file-count text, selection flag and a kind number. Every property is a plain get/set over
 * its backing field, and none raises a change notification, so a bound view sees the values as
 * they are when it binds.
 */
using System.Windows;
using TransferUI.Utilities;

namespace TransferUI.Model.Entity
{
    public class MainMenuEntity
    {
        private string _identifyKey;

        /// <summary>
        /// 选项中获取一个唯一的标识，用于和右侧内容联动    升级功能 About  string类型
        /// </summary>
        public string IdentifyKey
        {
            get { return _identifyKey; }
            set { _identifyKey = value; }
        }

        private string _titleName;

        public string TitleName
        {
            get { return _titleName; }
            set { _titleName = value; }
        }

        private LeftTreeNodesEnum _resKeyName;

        public LeftTreeNodesEnum ResKeyName
        {
            get { return _resKeyName; }
            set { _resKeyName = value; }
        }

        private string _menuIcon;

        public string MenuIcon
        {
            get { return _menuIcon; }
            set { _menuIcon = value; }
        }

        /// <summary>
        /// The count is kept as text, so any number formatting has to happen before it is stored
        /// here.
        /// </summary>
        private string _filesCount;

        public string FilesCount
        {
            get { return _filesCount; }
            set { _filesCount = value; }
        }

        private bool _selectMenu;

        public bool SelectMenu
        {
            get { return _selectMenu; }
            set { _selectMenu = value; }
        }

        /// <summary>
        /// Starts as Hidden, so the count is not shown until a caller sets Visible; Hidden still
        /// reserves the count's layout space, unlike Collapsed.
        /// </summary>
        private Visibility _visibilityFileCount = Visibility.Hidden;

        public Visibility VisibilityFileCount
        {
            get { return _visibilityFileCount; }
            set { _visibilityFileCount = value; }
        }

        /// <summary>
        /// Defaults to true for every new entry unless a caller clears it.
        /// </summary>
        private bool _isCalculate = true;

        public bool IsCalculate
        {
            get { return _isCalculate; }
            set { _isCalculate = value; }
        }

        private int _distinguishedkind;

        public int Distinguishedkind
        {
            get { return _distinguishedkind; }
            set { _distinguishedkind = value; }
        }
    }
}

using System.Windows.Media;

namespace TransferUI.View.Windows
{
    /// <summary>
    /// 图片model
    /// </summary>
    public class ImageSourceModel
    {
        #region 属性

        /// <summary>
        /// 标识
        /// </summary>
        private int _imageId;

        /// <summary>
        /// 图片路径
        /// </summary>
        private string _imagePath;

        /// <summary>
        /// 图片
        /// </summary>
        private ImageSource _imgSource;

        /// <summary>
        /// 图片位置
        /// </summary>
        private ImagePosition _imgPosition = ImagePosition.Bottom;

        /// <summary>
        /// 是否选中
        /// </summary>
        private bool _isCheckRadio;

        /// <summary>
        /// 图片ID
        /// </summary>
        public int ImageId
        {
            // These are plain fields with no change notification, so a WPF binding shows the value
            // present when it reads it. Set every value before the model is bound.
            get { return _imageId; }
            set { _imageId = value; }
        }

        /// <summary>
        /// 图片路径
        /// </summary>
        public string ImagePath
        {
            get { return _imagePath; }
            set { _imagePath = value; }
        }

        /// <summary>
        /// 图片对象
        /// </summary>
        public ImageSource ImgSource
        {
            get { return _imgSource; }
            set { _imgSource = value; }
        }

        /// <summary>
        /// 图片位置
        /// </summary>
        public ImagePosition ImgPosition
        {
            // A new instance reports ImagePosition.Bottom until it is assigned.
            get { return _imgPosition; }
            set { _imgPosition = value; }
        }

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsCheckRadio
        {
            get { return _isCheckRadio; }
            set { _isCheckRadio = value; }
        }

        #endregion
    }

    /// <summary>
    /// 焦点按钮
    /// </summary>
    public class ImageFocus 
    {
        /// <summary>
        /// 焦点按钮id
        /// </summary>
        private int _imgFocusBtnId;

        /// <summary>
        /// 提示
        /// </summary>
        private string _focusBtnTips = "";

        /// <summary>
        /// 按钮id
        /// </summary>
        public int ImgFocusBtnId
        {
            // This class has no change notification either, so bound tips and ids should be set
            // before binding.
            get { return _imgFocusBtnId; }
            set { _imgFocusBtnId = value; }
        }

        /// <summary>
        /// 提示文本
        /// </summary>
        public string FocusBtnTips
        {
            get { return _focusBtnTips; }
            set { _focusBtnTips = value; }
        }
    }
}

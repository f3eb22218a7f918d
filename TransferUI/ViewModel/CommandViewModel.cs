using System.Windows.Input;

namespace TransferUI.ViewModel
{
    /// <summary>
    /// One toolbar command.
    /// </summary>
    public class CommandViewModel : ViewModelBase
    {
        public CommandViewModel(string displayName, ICommand command)
        {
            DisplayName = displayName;
            Command = command;
        }

        /// <summary>
        /// The button's text.
        /// </summary>
        public string DisplayName { get; private set; }

        /// <summary>
        /// What the button does.
        /// </summary>
        public ICommand Command { get; private set; }
    }
}

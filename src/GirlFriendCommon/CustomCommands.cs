/*
 * Provides routed commands that empty a TextBox or PasswordBox and reset its tooltip, enabled only
 * while the box holds text. Each property reads the static Command of a closed ClearCommand<T>
 * type. The first read runs that type's static constructor, which creates the command and
 * registers a class-wide binding for T.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace GirlFriendCommon
{
    /// <summary>
    /// 独自コマンド
    /// </summary>
    internal static class CustomCommands
    {
        public static RoutedUICommand ClearText
        {
            get { return ClearCommand<TextBox>.Command; }
        }

        public static RoutedUICommand ClearPassword
        {
            get { return ClearCommand<PasswordBox>.Command; }
        }

        /// <summary>
        /// CLEARコマンド
        /// </summary>
        public class ClearCommand<T> where T : Control
        {
            /// <summary>
            /// Each closed generic type has its own copy of this field. ClearCommand&lt;TextBox&gt;
            /// and ClearCommand&lt;PasswordBox&gt; therefore hold separate command instances, even
            /// though both are named ClearText.
            /// </summary>
            private static RoutedUICommand command;
            public static RoutedUICommand Command
            {
                get { return command; }
            }

            /// <summary>
            /// コマンド作成
            /// </summary>
            static ClearCommand()
            {
                CommandBinding commandBinding = new CommandBinding();

                command = new RoutedUICommand("ClearText", "ClearText", typeof(T));
                commandBinding.Command = command;

                // The command is disabled while the box is empty, and any other sender type also
                // gets false.
                commandBinding.CanExecute += (s, e) =>
                {
                    var textBox = s as TextBox;
                    if (textBox != null)
                    {
                        e.CanExecute = !string.IsNullOrEmpty(textBox.Text);
                        return;
                    }
                    var passwordBox = s as PasswordBox;
                    if (passwordBox != null)
                    {
                        e.CanExecute = !string.IsNullOrEmpty(passwordBox.Password);
                        return;
                    }

                    e.CanExecute = false;
                };
                commandBinding.Executed += (s, e) =>
                {
                    var textBox = s as TextBox;
                    if (textBox != null)
                    {
                        textBox.Clear();
                        // The tooltip is reset to null together with the content.
                        textBox.ToolTip = null;
                        return;
                    }
                    var passwordBox = s as PasswordBox;
                    if (passwordBox != null)
                    {
                        passwordBox.Clear();
                        passwordBox.ToolTip = null;
                        return;
                    }
                };

                // Registering on the class rather than on an instance makes the binding apply to
                // every control of type T, including controls created later.
                CommandManager.RegisterClassCommandBinding(typeof(T), commandBinding);
            }
        }

    }
}

/*
 * Opens a compiled help file from WPF, either for the Help command or through Show with a topic
 * ID. The static constructor registers the Filename and Keyword attached properties. It also binds
 * ApplicationCommands.Help for every FrameworkElement to CanExecute and Executed. Executed picks
 * search, index or contents by the command parameter. For any other parameter, it looks for a
 * Keyword on the source element or on its visual ancestors and opens that topic. Every path opens
 * the file built by FindFilename.
 */
using EVNODOR.ViewModel.Resources;
using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;


namespace EVNODOR.Windows.Controls
{
    public static class Help
    {
        public static readonly DependencyProperty FilenameProperty;

        public static readonly DependencyProperty KeywordProperty;

        static Help()
        {
            FilenameProperty = DependencyProperty.RegisterAttached("Filename", typeof(string), typeof(Help));
            KeywordProperty = DependencyProperty.RegisterAttached("Keyword", typeof(string), typeof(Help));

            // Class-level binding makes Help available on any FrameworkElement without per-element
            // CommandBindings.
            CommandManager.RegisterClassCommandBinding(typeof(FrameworkElement), new CommandBinding(ApplicationCommands.Help, Executed, CanExecute));
        }

        public static string GetFilename(DependencyObject d)
        {
            return (string)d.GetValue(FilenameProperty);
        }

        public static void SetFilename(DependencyObject d, string value)
        {
            d.SetValue(FilenameProperty, value);
        }

        public static string GetKeyword(DependencyObject d)
        {
            return (string)d.GetValue(KeywordProperty);
        }

        public static void SetKeyword(DependencyObject d, string value)
        {
            d.SetValue(KeywordProperty, value);
        }

        /// <summary>
        /// WinForm용 도움말
        /// </summary>
        /// <param name="topic_IDs"></param>
        public static void Show(string topic_IDs)
        {
            // The topic is opened by ID in the file FindFilename returns, through a throwaway
            // WinForms control as the parent.
            System.Windows.Forms.Help.ShowHelp(new System.Windows.Forms.Control()
                                             , EVNODOR.Windows.Controls.Help.FindFilename(null)
                                             , System.Windows.Forms.HelpNavigator.TopicId
                                             , topic_IDs);
        }

        private static void CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            FrameworkElement element = sender as FrameworkElement;
            // FindFilename always appends the help folder and file name, so the filename is never
            // empty. The command is therefore enabled whenever the sender is a FrameworkElement.
            if (element != null)
            {
                string filename = FindFilename(element);
                if (!string.IsNullOrEmpty(filename))
                    args.CanExecute = true;
            }
        }

        private static void Executed(object sender, ExecutedRoutedEventArgs args)
        {
            DependencyObject origin = args.OriginalSource as DependencyObject;
            string param = string.Empty;
            if (args.Parameter != null)
                param = args.Parameter.ToString();

            // A missing parameter becomes an empty string and falls to the default branch.
            switch (param)
            {
                case "Search":
                    System.Windows.Forms.Help.ShowHelp(new System.Windows.Forms.Control()
                        , FindFilename(origin)
                        , System.Windows.Forms.HelpNavigator.Find
                        , "");
                    break;
                case "Index":
                    System.Windows.Forms.Help.ShowHelp(new System.Windows.Forms.Control()
                        , FindFilename(origin)
                        , System.Windows.Forms.HelpNavigator.Index);
                    break;
                case "Content":
                    System.Windows.Forms.Help.ShowHelp(new System.Windows.Forms.Control()
                        , FindFilename(origin)
                        , System.Windows.Forms.HelpNavigator.TableOfContents);
                    break;
                default:
                    // The Keyword on the original source wins. Otherwise the sender's visual
                    // ancestors are searched.
                    string keyword = GetKeyword(origin);
                    if (keyword == null)
                        keyword = FindKeyword(sender as DependencyObject);

                    Debug.WriteLine(string.Format("HelpID: {0}", keyword));

                    if (!string.IsNullOrEmpty(keyword))
                    {
                        int id;
                        // A numeric keyword is opened as a topic ID, and any other text is opened
                        // as a keyword. For example, "120" opens topic 120, while "Overview" is
                        // opened as the keyword "Overview".
                        if (int.TryParse(keyword, out id))
                            System.Windows.Forms.Help.ShowHelp(new System.Windows.Forms.Control()
                                , FindFilename(null)
                                , System.Windows.Forms.HelpNavigator.TopicId
                                , id.ToString());
                        else
                            System.Windows.Forms.Help.ShowHelp(new System.Windows.Forms.Control()
                                , FindFilename(origin)
                                , keyword);
                    }
                    else
                    {
                        // With no keyword found, the help file opens at its default page.
                        System.Windows.Forms.Help.ShowHelp(new System.Windows.Forms.Control()
                            , FindFilename(origin));
                    }
                    break;
            }

        }

        /// <summary>
        /// The search starts at the sender's visual parent, not the sender itself, and climbs one
        /// parent per call. It returns the first non-null Keyword, or an empty string at the tree's
        /// root.
        /// </summary>
        private static string FindKeyword(DependencyObject sender)
        {
            if (sender != null)
            {
                DependencyObject parent = VisualTreeHelper.GetParent(sender);
               
                if (parent != null)
                {
                    string keyword = GetKeyword(parent);
                    if (keyword == null)
                        return FindKeyword(parent);
                    else
                        return keyword;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// The argument is not used. The path is always the startup folder plus "Help\" plus
        /// MenuResource.HelpFile, with a backslash added first when the startup path does not
        /// already end in one.
        /// </summary>
        private static string FindFilename(DependencyObject sender)
        {
            string filename = string.Empty;
            filename = System.Windows.Forms.Application.StartupPath.Trim();

            if (filename[filename.Length - 1] != '\\')
                filename = filename + "\\";
            filename = filename + "Help\\" + MenuResource.HelpFile;

            return filename;
        }
    }
}

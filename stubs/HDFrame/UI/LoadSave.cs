// Stand-in for the vendor's HDFrame framework, written from its callers.
// Open/save of a project file: file dialogs, the question to save unsaved changes, the last folder kept in the settings.
using System;
using System.IO;
using System.Windows;
using Microsoft.Win32;

namespace HDFrame
{
    /// <summary>The owner of a <see cref="LoadSave"/>: says whether its data changed and reads or writes the file named in <see cref="LoadSave.FileName"/>.</summary>
    public interface ILoadSave
    {
        bool DataChanged();
        bool LoadFile();
        bool SaveFile();
    }

    /// <summary>
    /// Asks for file names and calls back its owner to load or save. <see cref="FileName"/> is set before each call back;
    /// when the call back fails the previous name is restored.
    /// </summary>
    public class LoadSave
    {
        private const string SettingSection = "LoadSave";
        private const string SettingLastFolder = "LastFolder";

        private readonly ILoadSave owner;
        private readonly Window window;
        private string fileName = string.Empty;
        private string lastFolder;

        /// <param name="owner">Called back for DataChanged, LoadFile and SaveFile.</param>
        /// <param name="window">Owner of the dialogs; null uses the application's main window.</param>
        public LoadSave(ILoadSave owner, Window window)
        {
            this.owner = owner ?? throw new ArgumentNullException(nameof(owner));
            this.window = window;
            lastFolder = Setting.GetValue<string>(SettingSection, SettingLastFolder, string.Empty);
        }

        /// <summary>The file dialogs' filter, e.g. "EVNODOR (*.EVNODOR)|*.EVNODOR".</summary>
        public string Filter { get; set; } = UiText.Pick("Alle Dateien", "All files") + " (*.*)|*.*";

        /// <summary>The current file; empty for a project not saved yet. Never null.</summary>
        public string FileName
        {
            get { return fileName; }
            set { fileName = value ?? string.Empty; }
        }

        /// <summary>After the question about unsaved changes, asks for a file and has the owner load it.</summary>
        public bool Load()
        {
            if (!SecurityQuestion()) return false;
            var dialog = new OpenFileDialog { Filter = Filter, CheckFileExists = true, Multiselect = false };
            SetFolder(dialog);
            if (ShowDialog(dialog) != true) return false;
            return CallBack(dialog.FileName, owner.LoadFile);
        }

        /// <summary>Has the owner save to the current file; without a file name it asks for one (<see cref="SaveAs"/>).</summary>
        public bool Save()
        {
            if (FileName.Length == 0) return SaveAs();
            return owner.SaveFile();
        }

        /// <summary>Asks for a file name and has the owner save to it.</summary>
        public bool SaveAs()
        {
            var dialog = new SaveFileDialog { Filter = Filter, OverwritePrompt = true, AddExtension = true, DefaultExt = DefaultExtension() };
            if (FileName.Length > 0) dialog.FileName = Path.GetFileName(FileName);
            SetFolder(dialog);
            if (ShowDialog(dialog) != true) return false;
            return CallBack(dialog.FileName, owner.SaveFile);
        }

        /// <summary>Stores the last folder used in the settings (written to disk by <see cref="Setting.Save"/>).</summary>
        public void SaveSettings()
        {
            Setting.SetValue(SettingSection, SettingLastFolder, lastFolder ?? string.Empty);
        }

        /// <summary>
        /// Where the owner's data changed, asks whether to save it first: Yes saves (and goes on only if saving worked),
        /// No goes on without saving, Cancel stops. Returns whether the caller may go on.
        /// </summary>
        public bool SecurityQuestion()
        {
            if (!owner.DataChanged()) return true;
            var name = FileName.Length > 0 ? Path.GetFileName(FileName) : UiText.Pick("das neue Projekt", "the new project");
            var text = UiText.Pick("Sollen die Änderungen an " + name + " gespeichert werden?", "Do you want to save the changes to " + name + "?");
            var caption = System.Reflection.Assembly.GetEntryAssembly()?.GetName().Name ?? "EVNODOR";
            var dialogOwner = DialogOwner();
            var answer = dialogOwner != null
                ? MessageBox.Show(dialogOwner, text, caption, MessageBoxButton.YesNoCancel, MessageBoxImage.Question)
                : MessageBox.Show(text, caption, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
            switch (answer)
            {
                case MessageBoxResult.Yes: return Save();
                case MessageBoxResult.No: return true;
                default: return false;
            }
        }

        private bool CallBack(string chosenFile, Func<bool> action)
        {
            var previous = FileName;
            FileName = chosenFile;
            lastFolder = Path.GetDirectoryName(chosenFile);
            if (action()) return true;
            FileName = previous;
            return false;
        }

        private void SetFolder(FileDialog dialog)
        {
            var folder = FileName.Length > 0 ? Path.GetDirectoryName(FileName) : lastFolder;
            if (!string.IsNullOrEmpty(folder) && Directory.Exists(folder)) dialog.InitialDirectory = folder;
        }

        /// <summary>The extension of the filter's first pattern, e.g. "EVNODOR" for "*.EVNODOR"; empty for "*.*".</summary>
        private string DefaultExtension()
        {
            var parts = (Filter ?? string.Empty).Split('|');
            if (parts.Length < 2) return string.Empty;
            var pattern = parts[1].Split(';')[0].Trim();
            var ext = Path.GetExtension(pattern).TrimStart('.');
            return ext == "*" ? string.Empty : ext;
        }

        private bool? ShowDialog(CommonDialog dialog)
        {
            var dialogOwner = DialogOwner();
            return dialogOwner != null ? dialog.ShowDialog(dialogOwner) : dialog.ShowDialog();
        }

        private Window DialogOwner()
        {
            return window ?? UiText.MainWindowOrNull();
        }
    }
}

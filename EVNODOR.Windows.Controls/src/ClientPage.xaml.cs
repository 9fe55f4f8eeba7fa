/*
 * Hosts the docking layout of the client page. At construction it captures the XAML-defined pane
 * arrangement as an XML string, then loads any saved arrangement through LayoutData. It applies
 * that arrangement when the page loads, writes it back on unload, and can reset to the captured
 * default. LayoutData owns the persisted copy, reading the per-user file once when created and
 * writing it only when asked. The default must be captured right after InitializeComponent and
 * before any saved layout is applied, because the reset command reloads exactly that string.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.Docking;
using HDFrame.WPF.Controlls;
using EVNODOR.ViewModel;
using EVNODOR.ViewModel.Resources;
using System.Windows.Input;
using Telerik.Windows.Controls;
using System.Windows.Threading;
using EVNODOR.Windows.Commands;
using static System.Net.Mime.MediaTypeNames;
using Application = System.Windows.Application;

namespace EVNODOR.Windows.Controls
{
    /// <summary>
    /// Interaction logic for ClientPage.xaml
    /// </summary>
    public partial class ClientPage : InputControlBase<ClientPageViewModel>
    {
        // 保存布局配置文件数据，可以保存到文件和加载
        LayoutData data;
        // 窗口布局的Xml字符串
        private string defaultLayoutStr = "";

        public ClientPage() : base()
        {
            InitializeComponent();

            // 默认的Xml布局保存
            defaultLayoutStr = SaveLayoutAsString();

            // 加载布局
            data = new LayoutData();
            // An empty string means the file was missing or unreadable, so the freshly captured
            // default becomes the layout that LayOutLoadAtLoad will apply.
            if (data.Xmllayout == "")
                data.Xmllayout = defaultLayoutStr;
        }

        private string SaveLayoutAsString()
        {
            // The docking control writes into memory; the position is then rewound to the start so
            // the reader returns the whole XML instead of nothing.
            System.IO.MemoryStream isoStore = new System.IO.MemoryStream();
            Docking.SaveLayout(isoStore);
            isoStore.Seek(0, System.IO.SeekOrigin.Begin);
            System.IO.StreamReader sr = new System.IO.StreamReader(isoStore);
            return sr.ReadToEnd();
        }

        /// <summary>
        /// Null is ignored, and any exception from parsing or applying the layout is swallowed, so
        /// a corrupt saved layout leaves the current arrangement as it was.
        /// </summary>
        private void LoadLayoutFromString(string layoutStr)
        {
            if (layoutStr == null)
                return;

            try
            {
                // The string is encoded as UTF-8 bytes so LoadLayout can read it as a stream.
                using (System.IO.Stream fs = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(layoutStr)))
                {
                    fs.Seek(0, System.IO.SeekOrigin.Begin);
                    Docking.LoadLayout(fs);
                }
            }
            catch (Exception)
            {
                // false layout info
            }
        }

        private void ShowProjectExplorer_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Only a hidden pane is unhidden; UpdateLayout then forces an immediate measure and
            // arrange so the pane shows at once.
            if (ProjectExplorerPane.IsHidden)
            {
                ProjectExplorerPane.IsHidden = false;
            }

            ProjectExplorerPane.UpdateLayout();
            return;
        }
        private void ShowProject_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (ProjectInfoPane.IsHidden)
            {
                ProjectInfoPane.IsHidden = false;
            }

            ProjectInfoPane.UpdateLayout();
            return;
        }
        //启动软件时加载布局，退出时保存布局内容
        public void SavelayoutToFile()
        {
            //布局内容转换为Xml字符串
            data.Xmllayout = SaveLayoutAsString();

            //保存布局到文件
            data.SaveLayoutToFile();
        }

        /// <summary>
        /// Same steps as SavelayoutToFile, wired as an Unloaded handler: snapshot the current
        /// layout into data, then write it to disk.
        /// </summary>
        public void LayOutSaveAtUnload(object sender, System.Windows.RoutedEventArgs e)
        {
            //布局内容转换为Xml字符串
            data.Xmllayout = SaveLayoutAsString();

            //保存布局到文件
            data.SaveLayoutToFile();
        }

        public void LayOutLoadAtLoad(object sender, System.Windows.RoutedEventArgs e)
        {
            // Applies whatever the constructor left in data, either the saved file content or the
            // default.
            LoadLayoutFromString(data.Xmllayout);
            // The ribbon's reset button is not inside this page: its command is bound on the window that holds both.
            Window window = Window.GetWindow(this);
            // Only the page's first command binding is copied to the host window, and Contains
            // stops a second add when the page loads again; with no host window nothing is added.
            if (window != null && !window.CommandBindings.Contains(this.CommandBindings[0])) window.CommandBindings.Add(this.CommandBindings[0]);
        }
        // 重设布局
        private void ResetLayout_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Reloads the snapshot taken at construction, discarding the user's arrangement; the
            // saved file is untouched until the next save.
            LoadLayoutFromString(defaultLayoutStr);

            ProjectExplorerPane.UpdateLayout();
            ProjectInfoPane.UpdateLayout();
        }

        public void ZoomGraphic3d()
        {
            graphic3d.ZoomGraphic3d();
        }
    }

    /// <summary>
    /// Holds the layout XML in memory and its file path, fixed in the constructor under the local
    /// application data folder, which is created if absent.
    /// </summary>
    public class LayoutData
    {
        //布局的XML字符串存储格式，供保存文件和载入文件用
        string xmllayout;
        string xmlfile;
        public LayoutData()
        {
            // 布局配置文件路径
            string path = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData).Trim();
            // A trailing backslash is ensured before appending the folder name, giving a path
            // ending in EVNODOR\EVNODOR.lay.
            if (path[path.Length - 1] != '\\')
                path += "\\";
            path += string.Format(@"{0}\", "EVNODOR");
            // 如果不存在，则创建文件夹
            if (!System.IO.Directory.Exists(path))
                System.IO.Directory.CreateDirectory(path);
            path += string.Format(@"{0}.lay", "EVNODOR");
            xmlfile = path;
            System.IO.FileInfo fi = new System.IO.FileInfo(xmlfile);
            // 加载布局配置文件
            if (fi.Exists)
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                // An existing layout file is read into a string; a missing or unreadable file
                // leaves the layout empty so the default is used.
                try
                {
                    // Loading through XmlDocument and writing back through XmlTextWriter turns the
                    // file into one XML string; any parse failure goes to the catch below.
                    doc.Load(xmlfile);
                    System.IO.StringWriter stw = new System.IO.StringWriter();
                    System.Xml.XmlTextWriter xtw = new System.Xml.XmlTextWriter(stw);
                    doc.WriteTo(xtw);
                    xmllayout = stw.ToString();
                }
                catch (Exception)
                {
                    xmllayout = "";
                }
            }
            else
                xmllayout = "";
        }

        /// <summary>
        /// The file is opened for writing first, then the stored string is parsed and its content
        /// written out; a string that is not well-formed XML makes LoadXml throw to the caller.
        /// </summary>
        public void SaveLayoutToFile()
        {
            //指定流
            System.Xml.XmlWriter xtw = System.Xml.XmlWriter.Create(xmlfile);
            //设置xml文档的一致性级别
            System.Xml.XmlWriterSettings s = new System.Xml.XmlWriterSettings();
            s.ConformanceLevel = System.Xml.ConformanceLevel.Auto;
            //载入布局XML
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            //载入布局XML
            doc.LoadXml(xmllayout);
            doc.WriteContentTo(xtw);
            xtw.Flush();
            xtw.Close();
        }

        public string Xmllayout
        {
            get => xmllayout;
            set
            {
                // The field changes only when the value differs; no change notification is raised
                // either way.
                if (xmllayout != value)
                {
                    xmllayout = value;
                }
            }
        }
    }
}

/*
 * Places a ProjectExplorer in MainGrid when the page is built. The explorer is built over the
 * StructureData root that comes from the registered data element service. Its toolbar is hidden,
 * and its LanguageChangeCommand is set to the application's culture change command.
 */
using EVNODOR.Windows.Commands;
using HDFrame.Data;
using HDFrame.Data.WPF;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EVNODOR.Services;

namespace EVNODOR.Windows.Controls
{
    /// <summary>
    /// ProjectExplorerPage.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ProjectExplorerPage : UserControl
    {
        private ProjectExplorer m_projectExplorer = null;

        public ProjectExplorerPage()
        {
            InitializeComponent();
            TryCreateProjectExplorer();
        }

        /// <summary>
        /// Any explorer already in MainGrid is removed first. A new one is added only when the
        /// service exists and its Root is a StructureData. Otherwise the grid is left without an
        /// explorer.
        /// </summary>
        private void TryCreateProjectExplorer()
        {
            if (m_projectExplorer != null && MainGrid.Children.Contains(m_projectExplorer))
                MainGrid.Children.Remove(m_projectExplorer);

            var _root = ApplicationServices.getService<EVNODOR.Contracts.IDataElementService>();

            if (_root != null)
            {
                StructureData data = _root.Root as StructureData;

                if (data != null)
                {
                    m_projectExplorer = new ProjectExplorer(data);
                    m_projectExplorer.ToolBarVisibility = Visibility.Collapsed;
                    MainGrid.Children.Add(m_projectExplorer);
                }
            }

            if (m_projectExplorer != null)
                m_projectExplorer.LanguageChangeCommand = CommandProvider.cmdCultureChange;
        }
    }
}

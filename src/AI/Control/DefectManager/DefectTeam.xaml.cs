using AI.Entitys;
using AI.Entitys.Configs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AI.Control.DefectManager
{
    /// <summary>
    /// One rule group (BigGroup) of a defect: its rule items, edited in an EditAttributeDetail,
    /// and whether the group is in use. A group in use has its items in the defect's Selects.
    /// </summary>
    public partial class DefectTeam : UserControl
    {
        private string header;
        private ConfigSEGDefectEntity defect;
        private CLSDefectEntity clsDefect;
        private bool loading;

        public event Action DeleteEvent;

        public DefectTeam()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Name of the rule group; set it before the defect.
        /// </summary>
        public string Header
        {
            get { return header; }
            set { header = value; detail.Header = value; }
        }

        public bool IsSelect
        {
            get { return ChkSelect.IsChecked == true; }
            set { ChkSelect.IsChecked = value; }
        }

        /// <summary>
        /// A group just added keeps IsSelect as given; an existing one shows whether it is in use.
        /// </summary>
        public bool IsNew { get; set; }

        public ConfigSEGDefectEntity Defect
        {
            get { return defect; }
            set { defect = value; Show(value); }
        }

        public CLSDefectEntity CLSDefect
        {
            get { return clsDefect; }
            set { clsDefect = value; Show(value); }
        }

        private List<ConfigItemEntity> Items => defect != null ? defect.Items : clsDefect?.Items;

        private List<ConfigItemEntity> Selects => defect != null ? defect.Selects : clsDefect?.Selects;

        private void Show(object value)
        {
            if (value == null)
                return;
            if (!IsNew)
            {
                loading = true;
                IsSelect = Selects.Any(s => s.BigGroup == header);
                loading = false;
            }
            detail.DataContext = value;
            SyncSelects();
        }

        /// <summary>
        /// Puts the group's items into Selects when the group is in use, and takes them out when
        /// not.
        /// </summary>
        private void SyncSelects()
        {
            if (Items == null || loading)
                return;
            Selects.RemoveAll(s => s.BigGroup == header);
            if (IsSelect)
                Selects.AddRange(Items.Where(i => i.BigGroup == header));
        }

        private void ChkSelect_Changed(object sender, RoutedEventArgs e)
        {
            SyncSelects();
        }

        /// <summary>
        /// The rule editor's add button has added an item to the group.
        /// </summary>
        private void Detail_Click(object sender, RoutedEventArgs e)
        {
            SyncSelects();
        }

        private void BtDelete_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (Items != null)
            {
                Items.RemoveAll(i => i.BigGroup == header);
                Selects.RemoveAll(s => s.BigGroup == header);
            }
            DeleteEvent?.Invoke();
        }
    }
}

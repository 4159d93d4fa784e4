/*
 * Handles menu and docking events for the processor view. Four near-identical handlers turn a
 * sub-menu of check items into a single-choice selector. Each applies the chosen caption to its
 * own dock panel, mapping three looked-up captions to AutoHide, Hidden and Visible. The other
 * handlers pass work to helpers elsewhere in the class: resetting the toolbar layout, registering
 * dock panels when an older saved dock layout is upgraded, and refreshing chart labels after the
 * chart's data binding changes. A registration hook strips the close button from floating
 * container panels, and Dispose releases the designer's component container before the base
 * control.
 */
using DevExpress.Utils;
using System;
using System.Drawing;
using System.Windows.Forms;
using Melnezo.Quickcpu.Infrastructure.Logging;
using DevExpress.XtraBars;
using Color = System.Drawing.Color;
namespace MelneZo.QuickCPU.Controls
{
    public partial class UcProcessorMain : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// No Children - 带子菜单BarSubItem的“bar子项”单击事件
        /// </summary>
        /// <param name="sender">触发事件的对象</param>
        /// <param name="e">事件数据对象</param>
        private void barCheckItemCpuWorkload_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The whole body runs inside this try, so an exception thrown while walking the menu
            // links is written to _logger and not rethrown out of the click handler.
            try
            {
                // Only clicks from a link that has an owner item are handled; a click whose link
                // has no owner leaves every check mark and panel state unchanged.
                if (e != null && e.Link != null && e.Link.OwnerItem != null)
                {
                    var barSubItemOutBound = (e.Link.OwnerItem as BarSubItem);
                    // Walks every link in the parent sub-menu, including the clicked one, and
                    // treats each as a BarCheckItemLink. Items whose caption equals the clicked
                    // caption are checked and all others are unchecked. With captions A, B and C,
                    // a click on B leaves B checked and A and C unchecked, giving radio-button
                    // behaviour.
                    foreach (BarCheckItemLink barCheckItemLink in barSubItemOutBound.ItemLinks)
                    {
                        var barCheckItemInBound = barCheckItemLink.Item;
                        if (barCheckItemInBound != null)
                        {
                            // Matching is by caption, not by reference, so two items sharing a
                            // caption would both end up checked and the panel update below would
                            // run once for each of them.
                            if (barCheckItemInBound.Caption == e.Item.Caption)
                            {
                                barCheckItemInBound.Checked = true;
                                // The check marks are updated even when the panel field is null;
                                // only the visibility change is skipped in that case.
                                if (dockPanelCpuWorkload != null)
                                {
                                    // The caption is compared with three strings fetched by
                                    // numeric id through Strings.Get; a caption equal to none of
                                    // them leaves the panel's visibility as it was.
                                    if (barCheckItemInBound.Caption == SmartAssembly.StringsEncoding.Strings.Get(107131027))
                                    {
                                        // A hidden panel is first made visible, so the switch to
                                        // AutoHide below starts from a shown panel. A panel that
                                        // is already visible or auto-hidden goes straight to
                                        // AutoHide.
                                        if (dockPanelCpuWorkload.Visibility == DevExpress.XtraBars.Docking.DockVisibility.Hidden)
                                        {
                                            dockPanelCpuWorkload.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
                                        }
                                        dockPanelCpuWorkload.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;
                                    }
                                    else if (barCheckItemInBound.Caption == SmartAssembly.StringsEncoding.Strings.Get(107130986))
                                    {
                                        dockPanelCpuWorkload.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
                                    }
                                    else if (barCheckItemInBound.Caption == SmartAssembly.StringsEncoding.Strings.Get(107131008))
                                    {
                                        dockPanelCpuWorkload.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
                                    }
                                }
                            }
                            else
                            {
                                barCheckItemInBound.Checked = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The handler's name is part of the log message, so entries from the four
                // look-alike handlers can be told apart.
                _logger.Error("UcProcessorMain.barCheckItemCpuWorkload_ItemClick()界面逻辑方法发生异常", ex);
            }
        }

        /// <summary>
        /// No Children - 带子菜单BarSubItem的“bar子项”单击事件
        /// </summary>
        /// <param name="sender">触发事件的对象</param>
        /// <param name="e">事件数据对象</param>
        private void barCheckItemCpuClockDistribution_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Same selection logic as the workload handler, driving dockPanelCpuClockDistribution.
            // The three caption ids and their AutoHide, Hidden and Visible mapping are identical
            // across all four handlers, so a change to the mapping has to be copied to each one to
            // keep the menus consistent.
            try
            {
                if (e != null && e.Link != null && e.Link.OwnerItem != null)
                {
                    var barSubItemOutBound = (e.Link.OwnerItem as BarSubItem);
                    foreach (BarCheckItemLink barCheckItemLink in barSubItemOutBound.ItemLinks)
                    {
                        var barCheckItemInBound = barCheckItemLink.Item;
                        if (barCheckItemInBound != null)
                        {
                            if (barCheckItemInBound.Caption == e.Item.Caption)
                            {
                                barCheckItemInBound.Checked = true;
                                if (dockPanelCpuClockDistribution != null)
                                {
                                    if (barCheckItemInBound.Caption == SmartAssembly.StringsEncoding.Strings.Get(107131027))
                                    {
                                        // Same two-step transition as in the workload handler:
                                        // Hidden goes to Visible first, then every matching click
                                        // ends in AutoHide.
                                        if (dockPanelCpuClockDistribution.Visibility == DevExpress.XtraBars.Docking.DockVisibility.Hidden)
                                        {
                                            dockPanelCpuClockDistribution.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
                                        }
                                        dockPanelCpuClockDistribution.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;
                                    }
                                    else if (barCheckItemInBound.Caption == SmartAssembly.StringsEncoding.Strings.Get(107130986))
                                    {
                                        dockPanelCpuClockDistribution.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
                                    }
                                    else if (barCheckItemInBound.Caption == SmartAssembly.StringsEncoding.Strings.Get(107131008))
                                    {
                                        dockPanelCpuClockDistribution.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
                                    }
                                }
                            }
                            else
                            {
                                barCheckItemInBound.Checked = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("UcProcessorMain.barCheckItemCpuClockDistribution_ItemClick()界面逻辑方法发生异常", ex);
            }
        }

        /// <summary>
        /// No Children - 带子菜单BarSubItem的“bar子项”单击事件
        /// </summary>
        /// <param name="sender">触发事件的对象</param>
        /// <param name="e">事件数据对象</param>
        private void barCheckItemCpuTemperatureDistribution_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Copy of the selection logic that drives dockPanelCpuTemperatureDistribution;
            // failures are logged under this handler's own name.
            try
            {
                if (e != null && e.Link != null && e.Link.OwnerItem != null)
                {
                    var barSubItemOutBound = (e.Link.OwnerItem as BarSubItem);
                    foreach (BarCheckItemLink barCheckItemLink in barSubItemOutBound.ItemLinks)
                    {
                        var barCheckItemInBound = barCheckItemLink.Item;
                        if (barCheckItemInBound != null)
                        {
                            if (barCheckItemInBound.Caption == e.Item.Caption)
                            {
                                barCheckItemInBound.Checked = true;
                                if (dockPanelCpuTemperatureDistribution != null)
                                {
                                    if (barCheckItemInBound.Caption == SmartAssembly.StringsEncoding.Strings.Get(107131027))
                                    {
                                        if (dockPanelCpuTemperatureDistribution.Visibility == DevExpress.XtraBars.Docking.DockVisibility.Hidden)
                                        {
                                            dockPanelCpuTemperatureDistribution.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
                                        }
                                        dockPanelCpuTemperatureDistribution.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;
                                    }
                                    else if (barCheckItemInBound.Caption == SmartAssembly.StringsEncoding.Strings.Get(107130986))
                                    {
                                        dockPanelCpuTemperatureDistribution.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
                                    }
                                    else if (barCheckItemInBound.Caption == SmartAssembly.StringsEncoding.Strings.Get(107131008))
                                    {
                                        dockPanelCpuTemperatureDistribution.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
                                    }
                                }
                            }
                            else
                            {
                                barCheckItemInBound.Checked = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("UcProcessorMain.barCheckItemCpuTemperatureDistribution_ItemClick()界面逻辑方法发生异常", ex);
            }
        }


        /// <summary>
        /// No Children - 带子菜单BarSubItem的“bar子项”单击事件
        /// </summary>
        /// <param name="sender">触发事件的对象</param>
        /// <param name="e">事件数据对象</param>
        private void barCheckItemCpuHybridWorkload_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (e != null && e.Link != null && e.Link.OwnerItem != null)
                {
                    // As in the other handlers, the parent sub-menu of the clicked link supplies
                    // the sibling items that are checked and unchecked for
                    // dockPanelCpuHybridWorkload.
                    var barSubItemOutBound = (e.Link.OwnerItem as BarSubItem);
                    foreach (BarCheckItemLink barCheckItemLink in barSubItemOutBound.ItemLinks)
                    {
                        var barCheckItemInBound = barCheckItemLink.Item;
                        if (barCheckItemInBound != null)
                        {
                            if (barCheckItemInBound.Caption == e.Item.Caption)
                            {
                                barCheckItemInBound.Checked = true;
                                if (dockPanelCpuHybridWorkload != null)
                                {
                                    if (barCheckItemInBound.Caption == SmartAssembly.StringsEncoding.Strings.Get(107131027))
                                    {
                                        if (dockPanelCpuHybridWorkload.Visibility == DevExpress.XtraBars.Docking.DockVisibility.Hidden)
                                        {
                                            dockPanelCpuHybridWorkload.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
                                        }
                                        dockPanelCpuHybridWorkload.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;
                                    }
                                    else if (barCheckItemInBound.Caption == SmartAssembly.StringsEncoding.Strings.Get(107130986))
                                    {
                                        dockPanelCpuHybridWorkload.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
                                    }
                                    else if (barCheckItemInBound.Caption == SmartAssembly.StringsEncoding.Strings.Get(107131008))
                                    {
                                        dockPanelCpuHybridWorkload.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
                                    }
                                }
                            }
                            else
                            {
                                barCheckItemInBound.Checked = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("UcProcessorMain.barCheckItemCpuHybridWorkload_ItemClick()界面逻辑方法发生异常", ex);
            }
        }

        /// <summary>
        /// DockPanel注册事件
        /// </summary>
        /// <param name="sender">触发事件的对象</param>
        /// <param name="e">事件数据对象</param>
        private void dockManager_RegisterDockPanel(object sender, DevExpress.XtraBars.Docking.DockPanelEventArgs e)
        {
            // Acts only on a panel that holds child panels and currently has a float form; single
            // panels and docked containers keep their default close button and text.
            if (e != null && e.Panel != null && e.Panel.Count > 0 && e.Panel.FloatForm != null)
            {
                // Without the close button, the floating container cannot be closed from its own
                // caption bar.
                e.Panel.Options.ShowCloseButton = false;
                // A fixed caption replaces whatever text the container was given when it was
                // registered.
                e.Panel.Text = "DockingPanel";
            }
        }

        /// <summary>
        /// 恢复默认工具栏布局按钮单击事件
        /// </summary>
        /// <param name="sender">触发事件的对象</param>
        /// <param name="e">事件数据对象</param>
        private void barBtnResetToolBarLayout_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // All reset work is done in RestoreDefaultBarLayout; sender and e are not used.
            RestoreDefaultBarLayout();
        }


        /// <summary>
        /// DockLayout跨版本升级事件
        /// </summary>
        /// <param name="sender">触发事件的对象</param>
        /// <param name="e">事件数据对象</param>
        private void dockManager_LayoutUpgrade(object sender, LayoutUpgradeEventArgs e)
        {
            // The version stored with the dock layout being restored is handed to
            // RegisterNewDockPanelsForLayoutVersion. Unlike the menu handlers, this one has no
            // try/catch, so an exception from the helper is not caught here.
            RegisterNewDockPanelsForLayoutVersion(e.PreviousVersion);
        }



        /// <summary>
        /// ChartControl设置数据源后事件
        /// </summary>
        /// <param name="sender">触发事件的对象</param>
        /// <param name="e">事件数据对象</param>
        private void chartSensorValue_BoundDataChanged(object sender, EventArgs e)
        {
            // Labels are recomputed through ProcessChartCustomLabel each time the chart's bound
            // data changes, so they are rebuilt for each new data source.
            ProcessChartCustomLabel();
        }




        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，则为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose (disposing is true) and
            // only when the container was created; on the finalizer path they are left alone.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // The base call runs whichever branch was taken above, so XtraUserControl can release
            // its own resources in both cases.
            base.Dispose(disposing);
        }
    }
}

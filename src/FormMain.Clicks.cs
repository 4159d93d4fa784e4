/*
 * Handles two clicks on the main form: a navigation control whose Tag names a page, and the tray
 * icon. For navigation, OnControlTabEntry reads the page number from the sender's Tag and checks
 * it against ApplicationPageType. It then saves the dock layout, shows a wait form and awaits
 * initialization, and only after that updates _selectedPage and navigationFrame.SelectedPage. For
 * the tray icon, a right click opens the popup menu, and a left click sets _mouseClickEventSingle,
 * waits 100 ms and shows the alert notification.
 */
#region Imports References


using MelneZo.QuickCPU.Contract;
using MelneZo.QuickCPU.Controls;
using MelneZo.QuickCPU.Model;
using DevExpress.Utils.Extensions;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Alerter;
using DevExpress.XtraBars.FluentDesignSystem;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors;
using DevExpress.XtraGauges.Core.Base;
using DevExpress.XtraGauges.Win;
using DevExpress.XtraGauges.Win.Base;
using DevExpress.XtraSplashScreen;
using System;
using System.Security.Cryptography;
using System.ServiceProcess;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Reflection;
using System.Linq.Expressions;
using System.Security.Principal;
using System.Diagnostics.Eventing.Reader;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraBars.Ribbon;
using MelneZo.QuickCPU.Controls.Memory;
using DevExpress.XtraLayout;
using System.Collections.Concurrent;
using System.ComponentModel.Design;
using System.Threading;
using MelneZo.QuickCPU.Properties;


#endregion

namespace MelneZo.QuickCPU
{
    public partial class FormMain : FluentDesignForm, ISettingMonitorDataProvider
    {
        #region OnControlTabEntry

        private async void OnControlTabEntry(object sender, EventArgs e)
        {
            // A null sender gives a null tag, so the page check below fails and no page is
            // selected.
            var controlTag = sender != null ? ((DevExpress.XtraEditors.BaseControl)sender).Tag : null;
            try
            {
                // Navigation happens only when the Tag is a string holding an integer that is a
                // defined ApplicationPageType value. For example, a Tag of "abc", or of a number
                // outside the enum, does nothing here.
                if (controlTag != null
                    && controlTag is string
                    && int.TryParse(controlTag as string, out int pageNumber)
                    && Enum.IsDefined(typeof(ApplicationPageType), pageNumber))
                {
                    var selectedPage = (ApplicationPageType)pageNumber;

                    // This runs while _selectedPage still holds the page being left, because every
                    // case below overwrites it afterwards.
                    SaveDockPanelLayoutForSelectedPage();

                    if (selectedPage == ApplicationPageType.IntelCpuSettings)
                    {
                        // The dialog for the Intel settings page is shown before the wait form
                        // appears.
                        ShowIncompatibleSettingsDialog();
                    }

                    SplashScreenManager.ShowDefaultWaitForm();


                    // The handler returns to the message loop at this await, and the wait form
                    // stays up until initialization finishes.
                    await WaitForInitializationCompleted();

                    switch (selectedPage)
                    {
                        case ApplicationPageType.Home:
                            // Home is the only case that calls PerformUserCtrlAction. It passes
                            // the previous page and then the new one, before _selectedPage is
                            // overwritten.
                            PerformUserCtrlAction(_selectedPage, ApplicationPageType.Home);
                            _selectedPage = ApplicationPageType.Home;
                            navigationFrame.SelectedPage = navPageHome;
                            break;

                        case ApplicationPageType.Monitor:
                            _selectedPage = ApplicationPageType.Monitor;
                            navigationFrame.SelectedPage = navPageMonitor;
                            break;

                        case ApplicationPageType.Charts:
                            _selectedPage = ApplicationPageType.Charts;
                            navigationFrame.SelectedPage = navPageCharts;
                            break;

                        case ApplicationPageType.Setting:
                            _selectedPage = ApplicationPageType.Setting;
                            navigationFrame.SelectedPage = navPageSettings;
                            break;

                        case ApplicationPageType.Memory:
                            _selectedPage = ApplicationPageType.Memory;
                            navigationFrame.SelectedPage = navPageMemory;

                            break;

                        case ApplicationPageType.PowerPlanSettings:
                            _selectedPage = ApplicationPageType.PowerPlanSettings;
                            navigationFrame.SelectedPage = navPagePowerPlanSettings;
                            break;

                        case ApplicationPageType.PowerPlanManage:
                            _selectedPage = ApplicationPageType.PowerPlanManage;
                            navigationFrame.SelectedPage = navigationPagePowerPlanManagement;

                            break;

                        case ApplicationPageType.PowerPlanCompare:
                            _selectedPage = ApplicationPageType.PowerPlanCompare;
                            navigationFrame.SelectedPage = navigationPageComparePowerPlan;

                            break;

                        case ApplicationPageType.IntelCpuSettings:
                            _selectedPage = ApplicationPageType.IntelCpuSettings;
                            navigationFrame.SelectedPage = navPageIntelSettings;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // The same looked-up message text is used for the log entry and for the dialog
                // shown to the user.
                _logger.Error(SmartAssembly.StringsEncoding.Strings.Get(107206269), ex);
                ShowException(ex, SmartAssembly.StringsEncoding.Strings.Get(107206269), false);
            }
            finally
            {
                // This runs on every path, including an invalid Tag for which no wait form was
                // shown.
                SplashScreenManager.CloseDefaultWaitForm();
            }
        }

        #endregion

        #region notifyIcon_MouseClick

        private async void notifyIcon_MouseClick(object sender, MouseEventArgs e)
        {
            if(e.Button == MouseButtons.Right)
            {
                // The popup is shown only once the form's window handle exists. The return that
                // follows means a right click never reaches the alert.
                if (IsHandleCreated)
                    popupMenu.ShowPopup(Control.MousePosition);
                return;
            }

            // Middle and extra mouse buttons are ignored.
            if (e.Button != MouseButtons.Left)
                return;

            // The flag is set before the delay, so it is already true while the handler is paused
            // at the await.
            _mouseClickEventSingle = true;

            await Task.Delay(100);

            // This runs 100 ms after a left click, on the context that resumes the await.
            ShowAlertNotification(false);
        }

        #endregion
    }
}

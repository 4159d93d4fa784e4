using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Alerter;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors;
using MelneZo.QuickCPU;
using MelneZo.QuickCPU.Controls;
using MelneZo.QuickCPU.Controls.Chart;
using MelneZo.QuickCPU.Controls.Memory;
using MelneZo.QuickCPU.Controls.Power;
using MelneZo.QuickCPU.Controls.Sensor;
using MelneZo.QuickCPU.Infrastructure;
using MelneZo.QuickCPU.Model;
using MelneZo.QuickCPU.Model.Event;
using MelneZo.QuickCPU.Model.Settings;
using MelneZo.QuickCPU.Service;
using Processor.Management.Memory.Service;
using Processor.Management.Model.Sensors;
using Processor.Management.Power.Service;
using Xunit;

namespace QuickCPU.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void EachNavigationElementShowsItsPage()
        {
            WithMainWindow(form =>
            {
                var expected = new (string Element, string Page, Type Content)[]
                {
                    ("acMonitor", "navPageMonitor", typeof(UcSensorTreeAll)),
                    ("acCharts", "navPageCharts", typeof(UcDataCharts)),
                    ("acMemory", "navPageMemory", typeof(UcSystemMemoryMain)),
                    ("acSettings", "navPageSettings", typeof(UcApplicationSettings)),
                    ("asPowerPlanSettings", "navPagePowerPlanSettings", typeof(PowerSchemeSettings)),
                    ("acPowerPlanManagement", "navigationPagePowerPlanManagement", null),
                    ("acComparePowerPlans", "navigationPageComparePowerPlan", null),
                    ("acIntelProcessorSettings", "navPageIntelSettings", null),
                    ("acHome", "navPageHome", typeof(UcProcessorMain)),
                };
                var frame = Field<NavigationFrame>(form, "navigationFrame");
                foreach (var (element, page, content) in expected)
                {
                    ClickElement(form, Field<AccordionControlElement>(form, element));
                    NavigationPage navigationPage = Field<NavigationPage>(form, page);
                    WaitFor(() => frame.SelectedPage == navigationPage);
                    Assert.True(navigationPage.Visible, page);
                    if (content != null)
                    {
                        Assert.IsType(content, navigationPage.Controls.Cast<Control>().Single());
                    }
                }
            });
        }

        [Fact]
        public void TheFahrenheitUnitChangesTheShownTemperature()
        {
            WithMainWindow(form =>
            {
                var page = Field<UcProcessorMain>(form, "ucProcessorMain");
                Field<BarCheckItem>(form, "bciTemperatureCelsius").PerformClick();
                WaitForTick(form);
                Assert.Contains("°C", page.TileTemperaturePackageValue);
                double celsius = Number(page.TileTemperaturePackageValue);

                Field<BarCheckItem>(form, "bciTemperatureFahrenheit").PerformClick();
                WaitForTick(form);
                Assert.Contains("°F", page.TileTemperaturePackageValue);
                Assert.True(new AppSettingsManager().TemperatureUnitFahrenheit);
                Assert.InRange(Number(page.TileTemperaturePackageValue), celsius * 9 / 5 + 32 - 15, celsius * 9 / 5 + 32 + 15);

                Field<BarCheckItem>(form, "bciTemperatureCelsius").PerformClick();
                Assert.False(new AppSettingsManager().TemperatureUnitFahrenheit);
            });
        }

        [Fact]
        public void MemoryAutoCleanupByUsageRunsTheCleanersAboveItsThreshold()
        {
            WithMainWindow(form =>
            {
                // Above 99 % of memory in use: not reached, nothing is cleaned.
                ApplyMemoryCleanup(form, 99);
                Call(form, "MonitorMemoryCleanupSettings");
                Assert.Equal(DateTime.MinValue, Field<DateTime>(form, "_memoryAutoCleanupLastPerformed"));

                // Above 1 %: the working-set cleaner collects this process's memory.
                int collections = GC.CollectionCount(GC.MaxGeneration);
                ApplyMemoryCleanup(form, 1);
                Call(form, "MonitorMemoryCleanupSettings");
                Assert.NotEqual(DateTime.MinValue, Field<DateTime>(form, "_memoryAutoCleanupLastPerformed"));
                WaitFor(() => GC.CollectionCount(GC.MaxGeneration) >= collections + 2);
            }, restore: settings => settings.MemoryAutoCleanupEnabled = false);
        }

        [Fact]
        public void TheIdleStateMonitorSwitchesToTheChosenPlanAndRestoresThePreviousOne()
        {
            var manager = new ProcessorPowerManager();
            Guid previous = manager.GetActivePowerSchemeId();
            Guid idlePlan = manager.GetAllPowerSchemes().PowerSchemes.First(s => s.SchemeGuid != previous).SchemeGuid;
            WithMainWindow(form =>
            {
                Cursor.Position = new Point(10, 10);
                var settings = new IddleStateMonitorSettings(true, 1, idlePlan, false);
                Call(form, "iddleStateSettingMonitor_Apply", Field<UcProcessorMain>(form, "ucProcessorMain"), new IddleStateMonitorEventArgs(settings));
                Assert.True(Field<Timer>(form, "monitorSettingsTimer").Enabled);

                WaitFor(() => manager.GetActivePowerSchemeId() == idlePlan);

                // Typing is input too: key presses restore the previous plan.
                WaitFor(() => PressKey() && manager.GetActivePowerSchemeId() == previous);
            }, restore: s =>
            {
                s.IddleStateMonitorEnanbled = false;
                manager.SetActivePowerScheme(previous);
            });
        }

        [Fact]
        public void TheTrayAlertShowsLiveValues()
        {
            WithMainWindow(form =>
            {
                Call(form, "notifyIcon_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                WaitFor(() => Application.OpenForms.OfType<AlertForm>().Any());
                AlertForm alert = Application.OpenForms.OfType<AlertForm>().Single();

                Control utilization = alert.Controls["lblAlertCpuUtilization"];
                Control clock = alert.Controls["lblAlertCpuClock"];
                Assert.NotNull(utilization);
                Assert.Contains("%", utilization.Text);
                Assert.Contains("MHz", clock.Text);
                Assert.Contains("°", alert.Controls["lblAlertCpuTemperature"].Text);
                Assert.NotEqual(string.Empty, alert.Controls["lblAlertCpuHeaderText"].Text);

                utilization.Text = string.Empty;
                WaitForTick(form);
                Assert.Contains("%", utilization.Text);
                alert.Close();
                WaitFor(() => !Field<bool>(form, "_alertFormActive"));
            });
        }

        [Fact]
        public void ClosingWithMinimizeToTrayHidesTheWindowInsteadOfClosingIt()
        {
            WithMainWindow(form =>
            {
                var minimizeWhenClosing = Field<BarCheckItem>(form, "bciMinimizeToSystemTrayWhenClosing");
                if (!minimizeWhenClosing.Checked)
                {
                    minimizeWhenClosing.PerformClick();
                }
                Assert.True(new AppSettingsManager().MinimizeToSystemTrayWhenClosing);

                form.Close();
                Application.DoEvents();
                Assert.False(form.IsDisposed);
                Assert.False(form.Visible);

                Field<BarButtonItem>(form, "ppmItemApplicationOpen").PerformClick();
                Assert.True(form.Visible);
            }, restore: s => s.MinimizeToSystemTrayWhenClosing = false);
        }

        [Fact]
        public void ResetSensorDataAlsoResetsTheMonitorPagesMemorySensors()
        {
            WithMainWindow(form =>
            {
                ClickElement(form, Field<AccordionControlElement>(form, "acMonitor"));
                var page = Field<NavigationPage>(form, "navPageMonitor");
                WaitFor(() => page.Controls.OfType<UcSensorTreeAll>().Any());
                var used = (Sensor)Field<GenericMemory>(page.Controls.OfType<UcSensorTreeAll>().Single(), "_systemMemory").Sensors.Single(s => s.Name == "Used Memory");
                used.Update(1000000f);
                used.Update(1f);

                Field<BarButtonItem>(form, "btnRefresh").PerformClick();
                Assert.True(used.Max < 1000000f);
            });
        }

        [Fact]
        public void ResetUserInterfaceDeletesTheSavedLayoutsOfPagesNotOpenedYet()
        {
            WithMainWindow(form =>
            {
                foreach (string file in new[] { ApplicationPath.PathToBarLayoutFileForMonitorCtrl, ApplicationPath.PathToApplicationChartsLayoutFile })
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(file));
                    File.WriteAllText(file, "<Layout />");
                }
                Field<BarButtonItem>(form, "bbiResetUi").PerformClick();
                Assert.False(File.Exists(ApplicationPath.PathToBarLayoutFileForMonitorCtrl));
                Assert.False(File.Exists(ApplicationPath.PathToApplicationChartsLayoutFile));
            }, confirm: "Reset UI");
        }

        private static void ApplyMemoryCleanup(FormMain form, int usageAbove)
        {
            var settings = new MemoryCleanupSettings(true, true, false, false, MemoryAutoCleanupType.MemoryUsageCapacity, 60, usageAbove);
            Call(form, "autocleanupSettings_Apply", null, new MemoryAutoCleanupEventArgs(settings));
        }

        // Starts the main window as Program does, runs the test, then closes it from the tray menu.
        // An error dialog would wait for a user: it is closed and reported as the test's failure. The question captioned confirm is answered Yes.
        private static void WithMainWindow(Action<FormMain> test, Action<AppSettingsManager> restore = null, string confirm = null)
        {
            var dialogs = new List<string>();
            using (var watchdog = new Timer { Interval = 500 })
            {
                watchdog.Tick += (s, e) =>
                {
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        if (dialog.Text == confirm)
                        {
                            dialog.Controls.OfType<Button>().First(b => b.Text == "Yes").PerformClick();
                            continue;
                        }
                        dialogs.Add(dialog.Text + ": " + string.Join(" ", dialog.Controls.Cast<Control>().Select(c => c.Text)));
                        dialog.Close();
                    }
                };
                watchdog.Start();
                FormMain.ShowSplashScreen(true);
                var form = new FormMain();
                try
                {
                    form.Show();
                    WaitFor(() => form.Visible && !Field<bool>(form, "_applicationLoading"));
                    test(form);
                }
                finally
                {
                    restore?.Invoke(new AppSettingsManager());
                    Field<BarButtonItem>(form, "ppmItemApplicationClose").PerformClick();
                    form.Dispose();
                    Application.DoEvents();
                }
            }
            Assert.Empty(dialogs);
        }

        private static void ClickElement(FormMain form, AccordionControlElement element)
        {
            var accordion = Field<AccordionControl>(form, "accordionControl");
            accordion.Controls.OfType<Button>().Single(b => b.Text == element.Text).PerformClick();
        }

        // Lets the sensor timer run its background worker once more.
        private static void WaitForTick(FormMain form)
        {
            var worker = Field<System.ComponentModel.BackgroundWorker>(form, "backgroundWorker");
            bool completed = false;
            System.ComponentModel.RunWorkerCompletedEventHandler handler = (s, e) => completed = true;
            worker.RunWorkerCompleted += handler;
            WaitFor(() => completed);
            worker.RunWorkerCompleted -= handler;
            Application.DoEvents();
        }

        private static void WaitFor(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(15), "Timed out waiting.");
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        // A key press (Shift) through the X server's XTEST extension, as a user's typing arrives.
        private static bool PressKey()
        {
            IntPtr display = XOpenDisplay(null);
            uint shift = XKeysymToKeycode(display, (UIntPtr)0xffe1);
            XTestFakeKeyEvent(display, shift, true, UIntPtr.Zero);
            XTestFakeKeyEvent(display, shift, false, UIntPtr.Zero);
            return XCloseDisplay(display) == 0;
        }

        [DllImport("libX11.so.6")]
        private static extern IntPtr XOpenDisplay(string displayName);

        [DllImport("libX11.so.6")]
        private static extern byte XKeysymToKeycode(IntPtr display, UIntPtr keysym);

        [DllImport("libX11.so.6")]
        private static extern int XCloseDisplay(IntPtr display);

        [DllImport("libXtst.so.6")]
        private static extern int XTestFakeKeyEvent(IntPtr display, uint keycode, bool isPress, UIntPtr delay);

        private static double Number(string text)
        {
            return double.Parse(new string(text.TakeWhile(c => char.IsDigit(c) || c == '.' || c == ',').ToArray()).Replace(',', '.'),
                System.Globalization.CultureInfo.InvariantCulture);
        }

        private static void Call(object owner, string method, params object[] arguments)
        {
            owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, arguments);
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }
    }
}

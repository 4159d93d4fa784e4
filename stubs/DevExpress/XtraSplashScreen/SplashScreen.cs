// Stand-in for DevExpress WinForms: splash screens and the default wait form, shown (non-modal, on the
// calling UI thread) and closed through the splash screen manager.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraWaitForm;

namespace DevExpress.XtraSplashScreen
{
    public class SplashScreen : XtraForm
    {
        public SplashScreen()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
        }

        // Commands sent through SplashScreenManager.SendCommand.
        public virtual void ProcessCommand(Enum cmd, object arg)
        {
        }
    }

    internal class DefaultWaitForm : Form
    {
        public DefaultWaitForm()
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(240, 60);
            Controls.Add(new ProgressPanel { Dock = DockStyle.Fill, Padding = new Padding(8) });
        }
    }

    public class SplashScreenManager
    {
        private static Form _splashForm;
        private static Form _waitForm;

        public static SplashScreenManager Default { get; } = new SplashScreenManager();

        public static bool IsSplashFormVisible => _splashForm != null && _splashForm.Visible;

        public static void ShowForm(Type splashFormType)
        {
            ShowForm(null, splashFormType, false, false, false);
        }

        public static void ShowForm(Form parentForm, Type splashFormType, bool useFadeIn, bool useFadeOut, bool throwExceptionIfAlreadyOpened)
        {
            if (_splashForm != null)
            {
                if (throwExceptionIfAlreadyOpened)
                {
                    throw new InvalidOperationException("Splash Form has already been opened.");
                }
                return;
            }
            _splashForm = (Form)Activator.CreateInstance(splashFormType);
            Show(_splashForm, parentForm);
        }

        public static void CloseForm()
        {
            CloseForm(false);
        }

        public static void CloseForm(bool throwExceptionIfAlreadyClosed)
        {
            if (_splashForm == null)
            {
                if (throwExceptionIfAlreadyClosed)
                {
                    throw new InvalidOperationException("Splash Form has already been closed.");
                }
                return;
            }
            Form form = _splashForm;
            _splashForm = null;
            form.Close();
            form.Dispose();
        }

        public static void ShowDefaultWaitForm()
        {
            if (_waitForm == null)
            {
                _waitForm = new DefaultWaitForm();
                Show(_waitForm, Form.ActiveForm);
            }
        }

        public static void CloseDefaultWaitForm()
        {
            if (_waitForm != null)
            {
                Form form = _waitForm;
                _waitForm = null;
                form.Close();
                form.Dispose();
            }
        }

        public void SendCommand(Enum cmd, object arg)
        {
            (_splashForm as SplashScreen)?.ProcessCommand(cmd, arg);
        }

        private static void Show(Form form, Form parent)
        {
            if (parent != null && parent.Visible)
            {
                form.StartPosition = FormStartPosition.Manual;
                form.Location = new Point(parent.Left + (parent.Width - form.Width) / 2, parent.Top + (parent.Height - form.Height) / 2);
            }
            form.Show();
            form.Refresh();
        }
    }
}

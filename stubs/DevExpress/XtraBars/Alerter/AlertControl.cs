// Stand-in for DevExpress WinForms: alert windows, small borderless top-most forms shown at the bottom
// right of the screen; handlers may add controls before it shows; it closes itself after AutoFormDelay
// unless the mouse is over it.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Alerter
{
    public class AlertInfo
    {
        public AlertInfo(string caption, string text)
        {
            Caption = caption;
            Text = text;
        }

        public string Caption { get; set; }
        public string Text { get; set; }
        public Image Image { get; set; }
        public object Tag { get; set; }
    }

    public class AlertForm : Form
    {
        private readonly Control[] _own;

        public AlertForm(AlertInfo info)
        {
            Info = info;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            BackColor = SystemColors.Window;
            var caption = new Label { Text = info?.Caption, Location = new Point(8, 6), AutoSize = true, Font = new Font(Font, FontStyle.Bold) };
            var text = new Label { Text = info?.Text, Location = new Point(8, 24), AutoSize = true };
            var close = new Button { Text = "×", FlatStyle = FlatStyle.Flat, Size = new Size(20, 20), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            close.FlatAppearance.BorderSize = 0;
            close.Click += (s, e) => Close();
            _own = new Control[] { caption, text, close };
            Controls.AddRange(_own);
        }

        public AlertInfo Info { get; }

        // Fits the form round every control and places it above the task bar's corner.
        internal void FitAndPlace()
        {
            var children = Controls.Cast<Control>().Where(c => c.Visible || !IsHandleCreated).ToList();
            int width = Math.Max(250, children.Max(c => c.Right) + 8);
            int height = Math.Max(80, children.Max(c => c.Bottom) + 8);
            ClientSize = new Size(width, height);
            _own[2].Location = new Point(width - 22, 2);
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            Location = new Point(area.Right - Width - 8, area.Bottom - Height - 8);
        }

        // Controls a handler added belong to the caller: they leave the form before it is disposed.
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            foreach (Control control in Controls.Cast<Control>().Except(_own).ToList())
            {
                Controls.Remove(control);
            }
            base.OnFormClosed(e);
        }
    }

    public class AlertFormEventArgs : EventArgs
    {
        public AlertFormEventArgs(AlertForm alertForm)
        {
            AlertForm = alertForm;
        }

        public AlertForm AlertForm { get; }
    }

    public delegate void AlertFormEventHandler(object sender, AlertFormEventArgs e);

    public class AlertFormClosingEventArgs : AlertFormEventArgs
    {
        public AlertFormClosingEventArgs(AlertForm alertForm, CloseReason closeReason)
            : base(alertForm)
        {
            CloseReason = closeReason;
        }

        public CloseReason CloseReason { get; }
    }

    public delegate void AlertFormClosingEventHandler(object sender, AlertFormClosingEventArgs e);

    public class AlertControl : Component
    {
        public AlertControl()
        {
        }

        public AlertControl(IContainer container)
        {
            container?.Add(this);
        }

        // Milliseconds an alert stays before it closes itself.
        public int AutoFormDelay { get; set; } = 7000;

        public event AlertFormEventHandler BeforeFormShow;
        public event AlertFormEventHandler FormLoad;
        public event AlertFormClosingEventHandler FormClosing;

        public void Show(Form owner, string caption, string text)
        {
            Show(owner, new AlertInfo(caption, text));
        }

        public void Show(Form owner, AlertInfo info)
        {
            var form = new AlertForm(info);
            var args = new AlertFormEventArgs(form);
            BeforeFormShow?.Invoke(this, args);
            form.FitAndPlace();
            var timer = new Timer { Interval = Math.Max(AutoFormDelay, 100) };
            timer.Tick += (s, e) =>
            {
                if (!form.Bounds.Contains(Control.MousePosition))
                {
                    timer.Stop();
                    form.Close();
                }
            };
            form.FormClosing += (s, e) => FormClosing?.Invoke(this, new AlertFormClosingEventArgs(form, e.CloseReason));
            form.FormClosed += (s, e) =>
            {
                timer.Dispose();
                form.BeginInvoke(new Action(form.Dispose));
            };
            form.Load += (s, e) => FormLoad?.Invoke(this, args);
            form.Show();
            timer.Start();
        }
    }
}

using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using System;
using System.ComponentModel;
using SmartAssembly.StringsEncoding;

namespace MelneZo.QuickCPU
{

	public class AppSplashScreen : SplashScreen
	{
		public AppSplashScreen()
		{
			InitializeComponent();
			// This runs after InitializeComponent so that the designer's placeholder label text
			// does not replace it.
			labelCopyright.Text = System.String.Format(Strings.Get(107396762));
		}

		#region Overrides

		public override void ProcessCommand(Enum cmd, object arg)
		{
			base.ProcessCommand(cmd, arg);
		}
		#endregion

		#region IDisposable
		protected override void Dispose(bool disposing)
		{
			// The null check skips the container when it was never assigned.
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region !Designer
		private IContainer components;
		private MarqueeProgressBarControl progressBarControl;
		private LabelControl labelCopyright;
		private PictureEdit peImage;

		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(AppSplashScreen));
			progressBarControl = new MarqueeProgressBarControl();
			labelCopyright = new LabelControl();
			peImage = new PictureEdit();
			((System.ComponentModel.ISupportInitialize)(progressBarControl.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(peImage.Properties)).BeginInit();
			SuspendLayout();
			// 
			// progressBarControl
			// 
			progressBarControl.Dock = System.Windows.Forms.DockStyle.Bottom;
			progressBarControl.EditValue = 0;
			progressBarControl.Location = new System.Drawing.Point(1, 299);
			progressBarControl.Name = Strings.Get(107396721) /* &quot;progressBarControl&quot; */;
			progressBarControl.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(244, 247, 248);
			progressBarControl.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			progressBarControl.Size = new System.Drawing.Size(438, 10);
			progressBarControl.TabIndex = 5;
			// 
			// labelCopyright
			// 
			labelCopyright.Appearance.BackColor = System.Drawing.Color.FromArgb(244, 247, 248);
			labelCopyright.Appearance.Font = new System.Drawing.Font(Strings.Get(107396696) /* &quot;Microsoft Sans Serif&quot; */, 8.5F);
			labelCopyright.Appearance.Options.UseBackColor = true;
			labelCopyright.Appearance.Options.UseFont = true;
			labelCopyright.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			labelCopyright.Location = new System.Drawing.Point(148, 272);
			labelCopyright.Name = Strings.Get(107396651) /* &quot;labelCopyright&quot; */;
			labelCopyright.Size = new System.Drawing.Size(54, 13);
			labelCopyright.TabIndex = 6;
			labelCopyright.Text = Strings.Get(107396662) /* &quot;labelCopyright&quot; */;
			// 
			// peImage
			// 
			peImage.Dock = System.Windows.Forms.DockStyle.Fill;
			peImage.EditValue = resources.GetObject(Strings.Get(107396617) /* &quot;AppImage.Image&quot; */);
			peImage.Location = new System.Drawing.Point(1, 1);
			peImage.Name = Strings.Get(107396624) /* &quot;peImage&quot; */;
			peImage.Properties.AllowFocused = false;
			peImage.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			peImage.Properties.Appearance.Options.UseBackColor = true;
			peImage.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			peImage.Properties.ShowMenu = false;
			peImage.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
			peImage.Properties.SvgImageColorizationMode = DevExpress.Utils.SvgImageColorizationMode.Full;
			peImage.Size = new System.Drawing.Size(438, 308);
			peImage.TabIndex = 9;
			// 
			// AppSplashScreen
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(440, 310);
			Controls.Add(progressBarControl);
			Controls.Add(labelCopyright);
			Controls.Add(peImage);
			Name = Strings.Get(107397091) /* &quot;AppSplashScreen&quot; */;
			Padding = new System.Windows.Forms.Padding(1);
			Text = Strings.Get(107397070) /* &quot;AppSplashScreen&quot; */;
			((System.ComponentModel.ISupportInitialize)(progressBarControl.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(peImage.Properties)).EndInit();
			ResumeLayout(false);
			PerformLayout();

		}
		#endregion
	}
}

/*
 * Shows rotating ad controls in a panel. Once started with an AdStore, it displays the next ad at
 * once and then replaces it on every timer tick. Stop, which disposal also calls, releases the
 * timer, so Start can run again afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Gizmox.SoldeLia.Migration.Common.Controls
{
	internal class AdView : Panel
	{
		private AdStore mobjAdStore;
		private Timer mobjTimer;

		public void Start(AdStore objAdStore)
		{
			// Ignored while already running, so a second call neither replaces the store nor
			// creates a second timer.
			if (mobjTimer == null)
			{
				this.mobjAdStore = objAdStore;
				if (this.mobjAdStore != null)
				{
					// A null store leaves the view idle with no timer.
					this.Start();
				}
			}
		}

		private void Start()
		{
			if (mobjTimer == null)
			{
				this.ShowAd();
				this.mobjTimer = new Timer();
				// 20000 ms, so a new ad every 20 seconds.
				this.mobjTimer.Interval = 20000;
				this.mobjTimer.Tick += new EventHandler(OnTimerTick);
				this.mobjTimer.Start();
			}
		}

		public void Stop()
		{
			if (this.mobjTimer != null)
			{
				this.mobjTimer.Stop();
				this.mobjTimer.Dispose();
				this.mobjTimer = null;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.Stop();
			}
			base.Dispose(disposing);
		}

		private void ShowAd()
		{
			var objAdControl = this.mobjAdStore.GetNextAd();
			// When the store returns no ad, the ad already shown stays on screen.
			if (objAdControl != null)
			{
				this.Controls.Clear();
				objAdControl.Dock = DockStyle.Fill;
				objAdControl.BackColor = Color.Transparent;
				this.Controls.Add(objAdControl);
			}
		}

		private void OnTimerTick(object sender, EventArgs e)
		{
			this.ShowAd();
		}
	}
}

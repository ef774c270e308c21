/*
 * Shows a message in a window that closes itself. A two-second timer calls Close, and the first
 * close attempt is cancelled while the opacity animates to zero over one second. When the
 * animation ends it calls Close again, which then goes through because AlreadyFaded is set.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace GenericApp
{
    /// <summary>
    /// winShowMessage.xaml etkileşim mantığı
    /// </summary>
    public partial class winShowMessage : Window
    {
        /// <summary>
        /// Set on the first close so that the second Close, from the finished animation, is not
        /// cancelled again.
        /// </summary>
        bool AlreadyFaded = false;
        public winShowMessage(string message)
        {
            InitializeComponent();

            txtMessage.Text = message;

            DispatcherTimer timer = new DispatcherTimer();

            timer.Interval = TimeSpan.FromSeconds(2);

            timer.Tick += timer_Tick;

            timer.Start();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Places the window 10 device-independent units from the top of the screen.
            this.Top = 10;
            AlreadyFaded = false;
        }

        void timer_Tick(object sender, EventArgs e)
        {
            // One tick starts the fade-out; a running timer would keep the closed window alive.
            ((DispatcherTimer)sender).Stop();
            Close();

        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!AlreadyFaded)
            {
                AlreadyFaded = true;
                // Keeps the window open until the fade ends.
                e.Cancel = true;
       
                var anim = new System.Windows.Media.Animation.DoubleAnimation(0, TimeSpan.FromMilliseconds(1000));
                anim.Completed += anim_Completed;
                this.BeginAnimation(UIElement.OpacityProperty, anim);
            }
        }

        private void anim_Completed(object sender, EventArgs e)
        {
            Close();
        }

        private void btnTest_Click(object sender, RoutedEventArgs e)
        {
            this.Opacity = .1;
        }
    }
}

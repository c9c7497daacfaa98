/*
 * Modal WebView2 window that shows one URL, with cookies cleared before navigation and again after
 * the dialog closes.
 */
using System;
using System.Windows;

namespace VelveVel
{
    public partial class Browser : Window
    {
        bool deletecookies = false;
        Uri urltoshow;

        public Browser()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs after the dialog is first rendered, so the WebView2 core is created only once the
        /// window is visible; any failure is shown in a message box instead of escaping the async
        /// void method.
        /// </summary>
        protected override async void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);
            try
            {
                await browser.EnsureCoreWebView2Async(null);
                if (deletecookies) browser.CoreWebView2.CookieManager.DeleteAllCookies();
                browser.Source = urltoshow;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message);
            }
        }

        internal void ShowUrlWithoutCookies(Uri uri)
        {
            deletecookies = true;
            urltoshow = uri;
            ShowDialog();
            // Runs after the dialog has closed; the null check skips clearing when the WebView2
            // core was never created.
            browser.CoreWebView2?.CookieManager.DeleteAllCookies();
        }
    }
}

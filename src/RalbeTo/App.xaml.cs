/*
 * Starts the app by storing a platform-supplied storage directory in Common.DirectoryPath, showing
 * the login page and creating one IdeasViewModel for the app's lifetime. The lifecycle handlers
 * share a SiaqodbOffline instance from SyncFactory. OnStart and OnResume open the TMEDB file under
 * that directory, while OnSleep, OnPause and OnDestroy flush and close it. A second Siaqodb
 * instance from the same factory is flushed or closed alongside it. OnResume also records the
 * resume moment as an idea's end time when Common.tempideaval is set.
 */
using System;
using Xamarin.Forms;
using RalbeTo.Xaml;
using RalbeTo.Model;
using Plugin.DeviceInfo;
using RalbeTo.ViewModel;
using Sqo;
using SiaqodbSyncProvider;

namespace RalbeTo
{
    public partial class App : Application
    {
        /// <summary>
        /// Held in a field so OnResume updates idea end times through the same instance built in
        /// the constructor.
        /// </summary>
        ViewModel.IdeasViewModel ideasVM;
        public App()
        {
            InitializeComponent();
            Xuni.Forms.Core.LicenseManager.Key = "YOUR_XUNI_LICENSE_KEY";
             // Must be set here, before OnStart and OnResume build the database path from it.
             ViewModel.Common.DirectoryPath = DependencyService.Get<IImeiService>().GetDirectory().ToString();
            Application.Current.MainPage = new Xaml.cntLogin();

            ideasVM = new ViewModel.IdeasViewModel();
        }

        /// <summary>
        /// Asks a yes/no question on the current page and returns the answer.
        /// </summary>
        public System.Threading.Tasks.Task<bool> ShowMessage(AlertTypes type, string title, string message, string accept, string cancel)
        {
            return MainPage.DisplayAlert(title, message, accept, cancel);
        }

        protected override void OnStart()
        {
            SiaqodbOffline sqSinc = SyncFactory.GetCurrentInstance();
            if (sqSinc != null)
            {
                // OnResume passes identical arguments, so the same file is reopened after sleep.
                sqSinc.Open(Common.DirectoryPath+ "/TMEDB", 68157440, 1800);
            }

        }
        protected override void OnSleep()
        {
            try
            {
                SiaqodbOffline sqSinc = SyncFactory.GetCurrentInstance();
                if (sqSinc != null)
                {
                    // Flush runs before Close so pending writes reach the file before the handle
                    // is released.
                    sqSinc.Flush(); sqSinc.Close();
                }
                // This second instance is flushed but kept open while the app sleeps, and is
                // closed when the app is destroyed.
                Sqo.Siaqodb sqS = SyncFactory.GetCurrentInstanceSOnly();
                if (sqS != null)
                {
                    sqS.Flush();
                }
            }
            catch (Exception ex)
            {
            }
        }
        protected override void OnResume()
        {
            string o = Android.OS.Environment.ExternalStorageDirectory.AbsolutePath;
            SiaqodbOffline sqS = SyncFactory.GetCurrentInstance();

            if (sqS != null)
            {
                sqS.Open(Common.DirectoryPath + "/TMEDB",68157440,1800);
            }

            // The flag is cleared after the update so a later resume does not overwrite the stored
            // end time.
            if (ViewModel.Common.tempideaval)
            {
                Common.ideaEndDateTime = DateTime.Now;
                ideasVM.updateIdeaEndTime();
                ViewModel.Common.tempideaval = false;

            }
        }
        protected virtual void OnPause()
        {
            try
            {
                SiaqodbOffline sqSinc = SyncFactory.GetCurrentInstance();
                if (sqSinc != null)
                {
                    sqSinc.Flush(); sqSinc.Close();
                }
                Sqo.Siaqodb sqS = SyncFactory.GetCurrentInstanceSOnly();
                if (sqS != null)
                {
                    sqS.Close();
                }
            }
            catch (Exception ex)
            {
            }
        }
        protected virtual void OnDestroy()
        {
            try
            {
                SiaqodbOffline sqSinc = SyncFactory.GetCurrentInstance();
                if (sqSinc != null)
                {
                    sqSinc.Flush(); sqSinc.Close();
                }
            }
            catch (Exception ex)
            {
            }

            // A separate try block lets the second instance close even when closing the first one
            // throws.
            try
            {
                Sqo.Siaqodb sqS = SyncFactory.GetCurrentInstanceSOnly();
                if (sqS != null)
                {
                    sqS.Flush(); sqS.Close();
                }
            }
            catch (Exception ex)
            {
            }
        }
    }
}

/*
 * Captures a photo with the device camera, shows it, and stores a downscaled JPEG of it with a
 * chosen category, a title and a description. The constructor loads the categories into the picker
 * and starts location tracking. The camera handler fills priview with the full capture and
 * priviewReSized with a 640x480 JPEG. The save handler checks the inputs in turn, passes the
 * resized bytes and the selected category id to the view model, then replaces the main page with a
 * fresh instance. Both text entries are filtered against the same character pattern, and the back
 * button asks for confirmation before stopping location tracking and navigating.
 */
using Plugin.Connectivity;
using Plugin.DeviceInfo;
using Plugin.Media;
using Plugin.Media.Abstractions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RalbeTo.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Text.RegularExpressions;


namespace RalbeTo.Xaml
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CP_Picture : ContentPage
    {
        PictureViewModel PictureVM;
        ConfigViewModel configVM;
        Piccategory catp;
        /// <summary>
        /// Full-size captured bytes; saving is refused while this is null, and it is reset after
        /// each save attempt.
        /// </summary>
        byte[] priview;
        /// <summary>
        /// The 640x480, quality-60 JPEG that is actually handed to insertPic.
        /// </summary>
        byte[] priviewReSized;
        Android.Graphics.Bitmap bb;
        bool backstatus = false;
        string strLatitude, strLongitude;

        public CP_Picture()
        {
            InitializeComponent();
            PictureVM = new PictureViewModel();
            btnCam.IsEnabled = true;
            // Categories are loaded during construction so the picker opens on the placeholder at
            // index 0.
            BindPictureCategory();
            // A failure to start location tracking is swallowed so the page still opens.
            try
            {
                Common.loc.ObtainMyLocation();
            }
            catch (Exception ex)
            {
            }
        }

        private async void Button_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The button stays disabled for the whole capture; the finally block re-enables it
                // on every path, including the early return when no camera exists.
                btnCam.IsEnabled = false;
                await CrossMedia.Current.Initialize();

                if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                {
                    await DisplayAlert("No Camera", "No camera available", "Ok");

                    return;
                }

                // SaveToAlbum also keeps a copy in the device gallery; a cancelled capture returns
                // null and leaves any earlier picture in place.
                var file1 = await CrossMedia.Current.TakePhotoAsync(new Plugin.Media.Abstractions.StoreCameraMediaOptions() { SaveToAlbum = true });

                if (file1 != null)
                {
                    btnCam.IsEnabled = true;

                    using (var memoryStream = new MemoryStream())
                    {
                        // The bytes are copied out before the media file is disposed, so priview
                        // does not depend on the file.
                        file1.GetStream().CopyTo(memoryStream);
                        file1.Dispose();
                        priview = memoryStream.ToArray();
                    }

                    // The preview opens a new stream over the captured bytes each time it is
                    // needed, so it does not depend on the file disposed above.
                    var previewBytes = priview;
                    ImgPreview.Source = ImageSource.FromStream(() => new MemoryStream(previewBytes));

                    var full = Android.Graphics.BitmapFactory.DecodeByteArray(priview, 0, priview.Length);
                    // The aspect ratio is not kept: a 3000x4000 portrait is scaled to exactly 640
                    // wide by 480 high.
                    var bb = Android.Graphics.Bitmap.CreateScaledBitmap(full, 640, 480, false);
                    // CreateScaledBitmap may return the source itself when it already has the
                    // target size, and recycling it then would free the bitmap about to be
                    // compressed.
                    if (!ReferenceEquals(full, bb))
                        full.Recycle();

                    using (var memoryStream2 = new MemoryStream())
                    {
                        // JPEG quality 60 on the 0–100 scale.
                        bb.Compress(Android.Graphics.Bitmap.CompressFormat.Jpeg, 60, memoryStream2);

                        priviewReSized = memoryStream2.ToArray();

                    }
                    // Recycle releases the native pixel memory straight away instead of waiting
                    // for garbage collection.
                    bb.Recycle();
                }
            }
            catch (Exception ex)
            {
                // The full exception text, stack trace included, is what the user sees.
                await DisplayAlert("", ex.ToString(),
                        "Ok");
            }
            finally
            {
                btnCam.IsEnabled = true;
            }



        }
       
        /// <summary>
        /// syncLock and isInCall stop a second tap on Save from running while one is already in
        /// progress.
        /// </summary>
        private readonly object syncLock = new object();
        private bool isInCall = false;
        void cbxEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // -1 means nothing is selected, so catp keeps its previous value.
                if (cbxEdit.SelectedIndex != -1)
                {
                    // The index is applied to the same sort by id that the combo box shows.
                    catp = (Piccategory)PictureVM.OBPictureCategory.OrderBy(x => x.id).ElementAt(cbxEdit.SelectedIndex);

                }
            }
            catch { }
        }

        private void Entry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Null or empty text skips the pattern check.
            if (TxEntery.Text != "" && TxEntery.Text != null)
            {
                // Only ASCII letters, digits, space and the listed punctuation pass; any other
                // character, such as an accented letter, clears the whole entry rather than just
                // that character.
                Regex r = new Regex("^[a-zA-Z0-9_\\-/.,()@#$&+?!;:'\"* ]*$");
                Boolean checkentryflag = r.IsMatch(TxEntery.Text.ToString());
                if (checkentryflag == false)
                {
                    DisplayAlert("Alert", "Invalid Outlet Name", "OK");
                    TxEntery.Text = string.Empty;
                    return;
                }
            }
            // Beyond 100 characters the entry only loses focus; the text itself is not shortened.
            if (TxEntery.Text.Length > 100)
            {
                TxEntery.Unfocus();
            }
        }

        private void btnSave_Clicked(object sender, EventArgs e)
        {
            lock (syncLock)
            {
                // A tap arriving while isInCall is true returns at once without touching the flag.
                if (isInCall)
                    return;
                isInCall = true;
            }
            try
            {
                // Checks run in order and stop at the first failure: picture, category (index 0 is
                // the "Select one" placeholder), title, description.
                if (priview == null)
                {
                    DisplayAlert("", "Please capture image",
                          "Ok");
                    return;
                }
                else if (cbxEdit.SelectedIndex == -1 || cbxEdit.SelectedIndex == 0)
                {
                    DisplayAlert("", "Please select picture category",
                           "Ok");
                    return;
                }
                else if (TxEntery.Text == "" || TxEntery.Text == null)
                {
                    DisplayAlert("", "Please enter title",
                           "Ok");
                    return;
                }
                else if (En_Remark.Text == "" || En_Remark.Text == null)
                {
                    DisplayAlert("", "Please enter description",
                           "Ok");
                    return;
                }

                // catp comes from the picker handler, and the resized JPEG rather than the full
                // capture is stored.
                PictureVM.insertPic(En_Remark.Text, TxEntery.Text, catp.id, priviewReSized, 1);
                // insertPic reports its outcome through blsucess rather than a return value.
                if (PictureVM.blsucess == true)
                {
                    DisplayAlert("", "Successfully saved",
                          "Ok");


                }
                else
                {
                    DisplayAlert("", "Picture not saved",
                          "Ok");

                }



                priview = null;
                ImgPreview.Source = null;
                cbxEdit.SelectedIndex = 0;
                TxEntery.Text = "";
                En_Remark.Text = "";

                // A new page instance replaces this one whatever the outcome, reloading categories
                // and restarting location tracking.
                Application.Current.MainPage = new CP_Picture();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Clearing the flag in finally means the early validation returns also release it.
                lock (syncLock)
                {
                    isInCall = false;
                }
            }
        }

        private void BindPictureCategory()
        {
            // The picker is detached before the collection is cleared and refilled.
            cbxEdit.ItemsSource = null;
            PictureVM.OBPictureCategory.Clear();
            PictureVM.GetPictureCategoryOB();
            if (PictureVM.OBPictureCategory.Count != 0)
            {
                // The placeholder is added only when categories exist; sorting by id puts it first
                // as long as no category has a lower id, and the selection handler sorts the same
                // way so picker indices line up.
                PictureVM.OBPictureCategory.Insert(0, new Piccategory { id = 0, desc = "Select one" });
                cbxEdit.ItemsSource = PictureVM.OBPictureCategory.OrderBy( x=> x.id);
                cbxEdit.SelectedIndex = 0;
            }
        }
        /// <summary>
        /// Both branches return true immediately, cancelling the default back navigation; the
        /// confirmation dialog runs afterwards on the main thread.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            // "0" leads back to the tabbed MenuPage; any other value leads to CustomerMenu.
            if (Common.intCustomerId == "0")
            {
                try
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        //Your code will run on the main thread.
                        if (await DisplayAlert("Pictures", "Do you really want to exit?", "Yes", "No"))
                        {
                            try
                            {
                                // Location tracking is stopped whichever answer is given.
                                Common.loc.StopMyLocation();
                            }
                            catch (Exception ex)
                            {
                            }
                            MenuPage mnpage = new MenuPage();
                            List<ContentPage> taps = mnpage.Children.ToList();
                            Application.Current.MainPage = mnpage;
                            // taps[1] is the second tab of the newly created menu.
                            mnpage.CurrentPage = taps[1];
                        }
                        else
                        {
                            try
                            {
                                Common.loc.StopMyLocation();
                            }
                            catch (Exception ex)
                            {
                            }
                        }



                    });
                }
                catch
                {
                }

                return true;
            }
            else
            {
                try
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        //Your code will run on the main thread.
                        if (await DisplayAlert("Pictures", "Do you really want to exit?", "Yes", "No"))
                        {
                            try
                            {
                                Common.loc.StopMyLocation();
                            }
                            catch (Exception ex)
                            {
                            }
                            // CustomerMenu replaces the whole main page rather than being pushed
                            // onto a stack.
                            Application.Current.MainPage = new CustomerMenu();
                        }
                        else
                        {
                            try
                            {
                                Common.loc.StopMyLocation();
                            }
                            catch (Exception ex)
                            {
                            }
                        }



                    });
                }
                catch
                {
                }

                return true;
            }
        }

        /// <summary>
        /// Same pattern and 100-character rule as the title entry, with its own alert text.
        /// </summary>
        private void En_Remark_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (En_Remark.Text != "" && En_Remark.Text != null)
            {
                Regex r = new Regex("^[a-zA-Z0-9_\\-/.,()@#$&+?!;:'\"* ]*$");
                Boolean checkentryflag = r.IsMatch(En_Remark.Text.ToString());
                if (checkentryflag == false)
                {
                    DisplayAlert("Alert", "Invalid Description", "OK");
                    En_Remark.Text = "";
                    return;
                }
            }
            if (En_Remark.Text.Length > 100)
            {
                En_Remark.Unfocus();
            }
        }
    }
}

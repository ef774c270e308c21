/*
 * Backs a page with two image slots: slot 1 can be filled from the camera or the photo library,
 * and slot 2 from the camera only. Each capture sets that slot's preview source and HasImage flag,
 * then calls CopyPhotoAsync. CopyPhotoAsync copies the file into local storage, records its name
 * and stores the bytes from ImageResizer.ResizeImage as Base64 text in that slot's string. The
 * slot number passed to CopyPhotoAsync decides which FileName and Base64 property are written, and
 * the matching BorrarImagen action clears that slot. Commands are built on first read and reused
 * afterwards.
 */
using System;
using Xamarin.Forms;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using System.Threading.Tasks;
using GenericApp.Code;
using Acr.UserDialogs;
using PCLStorage;

namespace GenericApp.ViewModels
{
    public class AddMediaViewModel : BindableBase
    {
        /// <summary>
        /// Preview sources for slot 1 and slot 2; each BorrarImagen action sets its own slot's
        /// source back to null.
        /// </summary>
        private ImageSource _imageSource;
        private ImageSource _imageSource2;
        /// <summary>
        /// Command fields start null and are filled on first read of the matching property, so
        /// later reads return the same instance.
        /// </summary>
        private DelegateCommand _cambiarImagen;
        private DelegateCommand _sacarFoto;
        private DelegateCommand _sacarFoto2;
        private DelegateCommand _agregarImagen;
        private DelegateCommand _borrarImagen;
        private DelegateCommand _borrarImagen2;


        public ImageSource ImageSourceProperty
        {
            get { return _imageSource; }
            set
            {
                Set(() => ImageSourceProperty, ref _imageSource, value);
            }
        }
        public ImageSource ImageSourceProperty2
        {
            get { return _imageSource2; }
            set
            {
                Set(() => ImageSourceProperty2, ref _imageSource2, value);
            }
        }

        /// <summary>
        /// Plain auto-properties with no Set call, so setting them runs no notification code.
        /// </summary>
        public bool HasImage { get; set; }

        public bool HasImage2 { get; set; }

        /// <summary>
        /// FileName and FileName2 receive the copied file's name for slots 1 and 2, and they keep
        /// it even after the slot is cleared.
        /// </summary>
        public string FileName { get; set; }
        public string FileName2 { get; set; }
        public string FileName3 { get; set; }
        public string FileName4 { get; set; }
        public string FileName5 { get; set; }


        /// <summary>
        /// Base64 of the resized bytes per slot: null until CopyPhotoAsync succeeds for that slot,
        /// and null again once the slot is cleared.
        /// </summary>
        public string Base64String { get; set; }
        public string Base64String2 { get; set; }

        public ICommand CambiarImagen
        {
            get
            {
                return _cambiarImagen ?? (_cambiarImagen = new DelegateCommand(async () => await CambiarImagenAction()));
            }
        }
        public int HEADER_ID { get; set; }
        public string CLASS_ID { get; set; }

        /// <summary>
        /// Camera capture into slot 1 that only sets the preview and HasImage. It copies nothing,
        /// leaves Base64String and FileName as they were, and has no try/catch of its own.
        /// </summary>
        async Task CambiarImagenAction()
        {
            // Without a usable camera the action returns silently, with no message to the user.
            if (!Plugin.Media.CrossMedia.Current.IsCameraAvailable ||
 !Plugin.Media.CrossMedia.Current.IsTakePhotoSupported)
            {
                return;
            }

            var photo = await Plugin.Media.CrossMedia.Current.TakePhotoAsync(new Plugin.Media.Abstractions.StoreCameraMediaOptions
            {
                PhotoSize = Plugin.Media.Abstractions.PhotoSize.Small,
                Directory = "Sample",
                Name = "test.jpg",
                CompressionQuality = 92
            });

            // A null result ends the action and leaves the slot unchanged.
            if (photo == null)
            {
                return;
            }

            ImageSourceProperty = ImageSource.FromFile(photo.Path);
            HasImage = true;

        }

        public ICommand SacarFoto
        {
            get
            {
                return _sacarFoto ?? (_sacarFoto = new DelegateCommand(async () => await SacarFotoAction()));
            }
        }
        public ICommand SacarFoto2
        {
            get
            {
                return _sacarFoto2 ?? (_sacarFoto2 = new DelegateCommand(async () => await SacarFotoAction2()));
            }
        }
        /// <summary>
        /// Fills slot 1; any exception shows its message, as CopyPhotoAsync does.
        /// </summary>
        async Task SacarFotoAction()
        {
            try
            {
                if (!Plugin.Media.CrossMedia.Current.IsCameraAvailable || !Plugin.Media.CrossMedia.Current.IsTakePhotoSupported)
                {
                    return;
                }

                // Slot 1 captures are named temp_img_.jpg and slot 2 captures temp_img2_.jpg;
                // CopyPhotoAsync later takes the last path segment as the local copy's name.
                var photo = await Plugin.Media.CrossMedia.Current.TakePhotoAsync(new Plugin.Media.Abstractions.StoreCameraMediaOptions
                {
                    PhotoSize = Plugin.Media.Abstractions.PhotoSize.Small,
                    Directory = "Sample",
                    Name = "temp_img_.jpg",
                    CompressionQuality = 92
                });

                if (photo == null)
                {
                    return;
                }

                // The preview is set before the copy. If CopyPhotoAsync hits an exception, the
                // preview and HasImage stay set while Base64String keeps its old value.
                ImageSourceProperty = ImageSource.FromFile(photo.Path);
                HasImage = true;
                await CopyPhotoAsync(photo, 1);
            }
            catch (Exception exe)
            {
                UserDialogs.Instance.Alert(exe.Message, "Error", "ok");
            }
        }
        /// <summary>
        /// Same steps as SacarFotoAction, but for slot 2: it writes ImageSourceProperty2 and
        /// HasImage2, and calls CopyPhotoAsync with slot 2.
        /// </summary>
        async Task SacarFotoAction2()
        {
            try
            {
                if (!Plugin.Media.CrossMedia.Current.IsCameraAvailable || !Plugin.Media.CrossMedia.Current.IsTakePhotoSupported)
                {
                    return;
                }

                var photo = await Plugin.Media.CrossMedia.Current.TakePhotoAsync(new Plugin.Media.Abstractions.StoreCameraMediaOptions
                {
                    PhotoSize = Plugin.Media.Abstractions.PhotoSize.Small,
                    Directory = "Sample",
                    Name = "temp_img2_.jpg",
                    CompressionQuality = 92
                });

                if (photo == null)
                {
                    return;
                }

                ImageSourceProperty2 = ImageSource.FromFile(photo.Path);
                HasImage2 = true;
                await CopyPhotoAsync(photo, 2);
            }
            catch (Exception exe)
            {
                UserDialogs.Instance.Alert(exe.Message, "Error", "ok");
            }
        }

        public ICommand AgregarImagen
        {
            get
            {
                return _agregarImagen ?? (_agregarImagen = new DelegateCommand(async () => await AgregarImagenAction()));
            }
        }
        /// <summary>
        /// Fills slot 1 from the photo library at Large size instead of Small. Unlike the camera
        /// actions it has no try/catch, so picker errors are not turned into an alert here.
        /// </summary>
        async Task AgregarImagenAction()
        {
            if (!Plugin.Media.CrossMedia.Current.IsPickPhotoSupported)
            {
                return;
            }

            var photo = await Plugin.Media.CrossMedia.Current.PickPhotoAsync(new Plugin.Media.Abstractions.PickMediaOptions
            {
                PhotoSize = Plugin.Media.Abstractions.PhotoSize.Large
            });

            // A null pick leaves the slot untouched.
            if (photo == null)
            {
                return;
            }

            ImageSourceProperty = ImageSource.FromFile(photo.Path);
            HasImage = true;

            await CopyPhotoAsync(photo, 1);
        }
        /// <summary>
        /// imagen selects the slot: 2 writes FileName2 and Base64String2, and 1 writes FileName and
        /// Base64String. Any other value writes FileName but sets no Base64 string, because the
        /// switch has no default case.
        /// </summary>
        async Task CopyPhotoAsync(Plugin.Media.Abstractions.MediaFile photoPicked, int imagen)
        {
            IFolder rootFolder = FileSystem.Current.LocalStorage;
            // The name is the text after the last '/'. For example, a path ending in
            // /Sample/temp_img_.jpg gives temp_img_.jpg, and a path with no '/' is used whole.
            string[] res = photoPicked.Path.Split('/');
            string photoFileName = res[res.Length - 1];

            try
            {
                using (var srcStream = photoPicked.GetStream())
                {
                    // ReplaceExisting overwrites an earlier copy with the same name, so repeated
                    // captures under one name leave a single file in local storage.
                    var newFile = await rootFolder.CreateFileAsync(photoFileName, CreationCollisionOption.ReplaceExisting);
                    var fileDest = await newFile.OpenAsync(FileAccess.ReadAndWrite);
                    await srcStream.CopyToAsync(fileDest);
                    fileDest.Dispose();
                    fileDest = null;
                    // Slot 2 keeps its own name in FileName2.
                    if (imagen == 2) FileName2 = photoFileName;
                    else FileName = photoFileName;

                    // A second stream is opened because the copy has already read srcStream to its
                    // end.
                    var fs = photoPicked.GetStream();
                    Byte[] photo = new Byte[fs.Length];
                    await fs.ReadAsync(photo, 0, (int)fs.Length);                    
                            // The resizer gets the full original bytes and a bound of 800 by 800;
                            // a null result counts as a failed resize.
                            Byte[] compress = await ImageResizer.ResizeImage(photo, 800, 800);
                            photo = null; //Free resources
                            // On a failed resize, the slot is cleared through its BorrarImagen
                            // action and the user is asked to try again. FileName and the copied
                            // file stay as already set.
                            if (compress == null)
                            {
                            srcStream.Dispose();
                            fs.Dispose();
                            GC.Collect();
                            switch (imagen) {
                                case 1:
                                    await BorrarImagenAction();
                                    break;
                                case 2:
                                    await BorrarImagenAction2();
                                    break;
                            }                            
                            UserDialogs.Instance.Alert("Intente de nuevo", "Aviso", null); // Give feedback for re-do
                            return;
                            }
                            // The slot's Base64 string changes only after a successful resize.
                            switch (imagen)
                            {
                                case 1:
                                    Base64String = (Convert.ToBase64String(compress));
                                    break;
                                case 2:
                                    Base64String2 = (Convert.ToBase64String(compress));
                                    break;
                            }
                            compress = null;
                            srcStream.Dispose();
                            fs.Dispose();
                            fs = null;
                }
            }
            catch (Exception exe)
            {
                // Any exception from the copy, read or resize is shown as an alert and is not
                // rethrown to the caller.
                UserDialogs.Instance.Alert(exe.Message, "Error", "ok");
            }

        }
        public ICommand BorrarImagen
        {
            get
            {
                return _borrarImagen ?? (_borrarImagen = new DelegateCommand(async () => await BorrarImagenAction()));
            }
        }

        /// <summary>
        /// Clears slot 1's preview, flag and Base64 text, but not FileName. With no await inside,
        /// it completes synchronously.
        /// </summary>
        async Task BorrarImagenAction()
        {
            ImageSourceProperty = null;
            HasImage = false;
            Base64String = null;
            GC.Collect();
        }
        public ICommand BorrarImagen2
        {
            get
            {
                return _borrarImagen2 ?? (_borrarImagen2 = new DelegateCommand(async () => await BorrarImagenAction2()));
            }
        }

        /// <summary>
        /// Slot 2 counterpart of BorrarImagenAction, leaving FileName2 as it is.
        /// </summary>
        async Task BorrarImagenAction2()
        {
            ImageSourceProperty2 = null;
            HasImage2 = false;
            Base64String2 = null;
            GC.Collect();
        }
    }
}

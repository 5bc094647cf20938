/*
 * Lets the user pick a GIF and, on Apply, uploads it and makes the returned link their profile
 * picture. The pick handler checks the path's extension and stores the pick in selectedFile, which
 * the apply handler needs before it does any work. Apply disables both buttons, reads the whole
 * file, rejects it above 1,000,000 bytes, posts it as a multipart form with the user's id and
 * token, and parses the JSON reply. On code 1 it sends the returned string as picUrl through
 * SendEditUserInfo. Each branch that completes re-enables both buttons and shows a toast.
 */
using RALVEBEX.Common;
using RALVEBEX.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RALVEBEX.Views.SubViews {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomGifProfilePage : ContentPage {

        /// <summary>
        /// Set only by an accepted GIF pick; a cancelled pick or a rejected file does not clear an
        /// earlier value.
        /// </summary>
        FileResult selectedFile;

        public CustomGifProfilePage() {
            InitializeComponent();
        }

        async void OnPickFileButtonClicked(object sender, EventArgs e) {
            FileResult result = await FilePicker.PickAsync(new PickOptions {
                PickerTitle = "Select a GIF"
            });

            if (result == null) {
                SelFileLabel.Text = "Current file: none";
            } else {
                // The comparison ignores case, so "a.GIF" passes; only the path's extension is
                // checked, not the file's content.
                if (!string.Equals(Android.Webkit.MimeTypeMap.GetFileExtensionFromUrl(result.FullPath), "gif", StringComparison.OrdinalIgnoreCase)) {
                    DependenciesManager.ShowToast("The file is not a gif!");
                    return;
                }

                selectedFile = result;
                SelFileLabel.Text = "Current file: " + result.FileName;
            }
        }

        async void OnApplyButtonClicked(object sender, EventArgs e) {
            if (selectedFile != null) {
                // Both buttons stay disabled until a result is known, so the selection can't
                // change and no second upload starts meanwhile.
                PickFileButton.IsEnabled = false;
                ApplyButton.IsEnabled = false;

                byte[] fileReadBytes = File.ReadAllBytes(selectedFile.FullPath);
                // The whole file is read before the size check: 1,000,000 bytes passes, 1,000,001
                // is rejected and both buttons are enabled again.
                if (fileReadBytes.Length > 1000000) {
                    PickFileButton.IsEnabled = true;
                    ApplyButton.IsEnabled = true;
                    DependenciesManager.ShowToast("The file size is too big!");
                    return;
                }

                DependenciesManager.ShowToast("Uploading...");

                string url = $"{StaticConfigs.httpDN}/user/api/v1/file?fileName=avatar.jpg";
                Dictionary<string, object> postParameters = new Dictionary<string, object>();
                // The upload always goes under the fixed name avatar.jpg with type image/jpg.
                postParameters.Add("file", new ResUploader.FileParameter(fileReadBytes, "avatar.jpg", "image/jpg"));
                string userAgent = "RALVEBEX-HTTP/1.0";
                SimpleResponseStringData data = null;

                // A failed request, an error status or a reply that isn't JSON leaves data null,
                // which is reported as code -1 below.
                try {
                    HttpWebResponse uploadResponse = ResUploader.MultipartFormPost(url, userAgent,
                                                                                     postParameters, StaticConfigs.UserID,
                                                                                     StaticConfigs.AccessToken);

                    string responseText;
                    using (StreamReader sr = new StreamReader(uploadResponse.GetResponseStream())) {
                        responseText = sr.ReadToEnd();
                    }

                    // The body is turned back into UTF-8 bytes because DataContractJsonSerializer
                    // reads from a stream; the "as" cast yields null when the result isn't a
                    // SimpleResponseStringData.
                    using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(responseText))) {
                        DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(SimpleResponseStringData));
                        data = ser.ReadObject(ms) as SimpleResponseStringData;
                    }

                    uploadResponse.Close();
                } catch (Exception ex) when (ex is WebException || ex is IOException || ex is SerializationException) {
                }

                if (data != null) {
                    // Code 1 marks a successful upload, and data.data holds the link that is
                    // passed on as picUrl.
                    if (data.code == 1) {
                        Console.WriteLine(data.data);

                        UserDetailsResponse editResponse = await RequestServiceManager.SendEditUserInfo(StaticConfigs.UserID, StaticConfigs.AccessToken,
                            ("picUrl", data.data));

                        if (editResponse != null) {
                            if (editResponse.code == 1) {
                                PickFileButton.IsEnabled = true;
                                ApplyButton.IsEnabled = true;
                                DependenciesManager.ShowToast("Success!");
                            } else {
                                PickFileButton.IsEnabled = true;
                                ApplyButton.IsEnabled = true;
                                Console.WriteLine(editResponse.message);
                                DependenciesManager.ShowToast("Unknown code " + editResponse.code + "; Please contact your administrator.");
                            }
                        } else {
                            // A null reply from SendEditUserInfo is reported as code -1, the same
                            // code used when the upload reply can't be parsed.
                            PickFileButton.IsEnabled = true;
                            ApplyButton.IsEnabled = true;
                            DependenciesManager.ShowToast("Unknown code -1; Please contact your administrator.");
                        }
                    } else {
                        PickFileButton.IsEnabled = true;
                        ApplyButton.IsEnabled = true;
                        DependenciesManager.ShowToast("Unknown code " + data.code + "; Please contact your administrator.");
                    }
                } else {
                    PickFileButton.IsEnabled = true;
                    ApplyButton.IsEnabled = true;
                    DependenciesManager.ShowToast("Unknown code -1; Please contact your administrator.");
                }
            } else {
                // The buttons were never disabled on this path, so re-enabling them changes
                // nothing.
                PickFileButton.IsEnabled = true;
                ApplyButton.IsEnabled = true;
                DependenciesManager.ShowToast("Please select a file before!");
            }
        }
    }
}

/*
 * Imports Wi-Fi certificates from a user-chosen file into the view model and deletes the selected
 * one. The add handler enforces a limit of 10 and opens a file dialog.
 * ParseAndImportX509Certificate2Collection then imports the file with .NET and, if no certificate
 * has a private key, reads an RSA key from the PEM text with BouncyCastle or asks for a password
 * through an overlay that calls the same method again. On success the certificates and any keys
 * are written out as PEM text, stored as a WifiCert named after the file, and each certificate is
 * shown in the system certificate dialog.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

using BrivaTia.v250.Concretes;
using QuaveTix.Controls;
using QuaveTix.Helpers;
using QuaveTix.ViewModels.ConfigFiles;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;

namespace QuaveTix.Views.ApexConfigView.Connectivity
{
	/// <summary>
	/// Interaction logic for WifiCertsPanel.xaml
	/// </summary>
	public partial class WifiCertsPanel : UserControl
	{     
        private WifiCertsViewModel ViewModel => DataContext as WifiCertsViewModel;

		public WifiCertsPanel()
		{
			InitializeComponent();
		}
        private async void LorledorPanelHeader_AddButtonClicked(object sender, RoutedEventArgs e)
        {
            // When ViewModel is null the lifted comparison yields false, so the dialog still
            // opens.
            if (ViewModel?.WifiCerts.Count >= 10)
            {
                // The limit is passed as the format argument of the localized message.
                string localMessage = string.Format(TryFindResource("Message_Error_Max_WifiCerts") as string, 10);
                TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog { MessageText = localMessage });
                return;
            }

            string filePath;

            // The path is copied out before the using block ends, so the dialog is disposed before
            // the import is awaited.
            using (var openFileDialog = new System.Windows.Forms.OpenFileDialog())
            {
                openFileDialog.Title = $"{TryFindResource("Message_Open_Certificate_File")}";
                openFileDialog.Filter = "Certificate Files (*.cer;*.crt;*.der;*.pem;*.p7b;*.pfx;*.p12)|*.cer;*.crt;*.der;*.pem;*.p7b;*.pfx;*.p12|All Files (*.*)|*.*";

                if (openFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK || string.IsNullOrWhiteSpace(openFileDialog.FileName))
                {
                    return;
                }

                filePath = openFileDialog.FileName;
            }

            await ParseAndImportX509Certificate2Collection(filePath);
        }

        /// <summary>
        /// A null password marks the first attempt. The prompt's retry passes a non-empty password,
        /// and the exception filter below then stops a second prompt, so the retry cannot loop.
        /// </summary>
        private async Task ParseAndImportX509Certificate2Collection(string filePath, string password = null)
        {
            try
            {
                X509Certificate2Collection certificates = new X509Certificate2Collection();
                byte[] rawCertificateData = File.ReadAllBytes(filePath);
                // This text view is only used to search for PEM markers and to parse a PEM key.
                // For binary DER or PFX data the searches simply find nothing.
                string rawCertificateDataAsString = Encoding.UTF8.GetString(rawCertificateData);

                // Exportable is needed because ExportCertificateToPem later converts the private
                // key into a BouncyCastle key pair.
                if (password != null)
                    certificates.Import(rawCertificateData, password, X509KeyStorageFlags.Exportable);
                else
                    certificates.Import(rawCertificateData, null, X509KeyStorageFlags.Exportable);

                if (!certificates.OfType<X509Certificate2>().Any(certificate => certificate.PrivateKey != null))
                {
                    // An encrypted PEM key with no password yet ends this attempt. The whole
                    // method runs again once a password is entered.
                    if (rawCertificateDataAsString.Contains("ENCRYPTED PRIVATE KEY") && password == null)
                    {
                        PromptForCertificatePasswordAndImport(filePath);
                        return;
                    }
                    
                    // This also matches the "RSA PRIVATE KEY" and "ENCRYPTED PRIVATE KEY" markers,
                    // the second one on the retry that has a password.
                    if (rawCertificateDataAsString.Contains("PRIVATE KEY"))
                    {
                        RSA privateKey = ParsePrivateKeyFromPemFile(rawCertificateDataAsString, password);
                        
                        // A null result means the parser has already shown its own error, so the
                        // import stops without a further message.
                        if (privateKey == null)
                            return;
                        
                        // The key is attached to the last certificate, so the export writes it
                        // straight after that certificate's block. An empty collection makes Last
                        // throw, and the general handler below reports that.
                        certificates.OfType<X509Certificate2>().Last().PrivateKey = privateKey;
                    }
                }

                await ImportX509Certificate2Collection(certificates, Path.GetFileNameWithoutExtension(filePath));
            }
            catch (System.Security.Cryptography.CryptographicException) when (password == null)
            {
                PromptForCertificatePasswordAndImport(filePath);
            }
            catch (Exception ex)
            {
                string localMessage = string.Format(Application.Current.TryFindResource("Message_Error_Processing_Wifi_Cert") as string, ex.Message);
                TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog { MessageText = localMessage });
            }
        }

        /// <summary>
        /// Reads PEM objects in order and skips certificates. The first other object decides the
        /// result: an RSA key is converted, and anything else shows the NoDSA message. If only
        /// certificates are found, the general key error is shown. Both error paths return null
        /// after their dialog.
        /// </summary>
        private RSA ParsePrivateKeyFromPemFile(string fileText, string password)
        {
            PemReader pemReader;

            if (password == null)
                pemReader = new PemReader(new StringReader(fileText));
            else
                pemReader = new PemReader(new StringReader(fileText), new PasswordFinder(password));

            object parsedObject;

            while ((parsedObject = pemReader.ReadObject()) != null)
            {
                if (parsedObject is Org.BouncyCastle.X509.X509Certificate)
                    continue;

                RsaPrivateCrtKeyParameters privateKeyParams = null;
                    
                // Some blocks give a full key pair and others give only private parameters. Both
                // forms are accepted.
                if (parsedObject is AsymmetricCipherKeyPair asymmetricCipherKeyPair 
                    && asymmetricCipherKeyPair.Private is RsaPrivateCrtKeyParameters Private)
                {
                    privateKeyParams = Private;
                }
                else if (parsedObject is RsaPrivateCrtKeyParameters keyParameters)
                {
                    privateKeyParams = keyParameters;
                }
                    
                if (privateKeyParams != null)
                {
                    RSA rsa = DotNetUtilities.ToRSA(privateKeyParams);
                    return rsa;
                }

                string localMessage = TryFindResource("Message_Wifi_Cert_PrivateKey_Error_NoDSA") as string;
                TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog { MessageText = localMessage });

                return null;
            }

            string localMessage2 = TryFindResource("Message_Wifi_Cert_PrivateKey_Error") as string;
            TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog { MessageText = localMessage2 });

            return null;
        }

        /// <summary>
        /// The callback runs after the overlay closes. Cancel or an empty password ends the import
        /// silently, and otherwise the parse runs again with the password.
        /// </summary>
        private void PromptForCertificatePasswordAndImport(string filePath)
        {
            var control = new WifiCertsPasswordControl();

            TelerikRadWindowExt.ShowOverlay(control, async () =>
            {
                if (control.Result != System.Windows.Forms.DialogResult.OK)
                    return;


                if (string.IsNullOrEmpty(control.Password))
                    return; 
                await ParseAndImportX509Certificate2Collection(filePath, control.Password);
            });
        }

        private async Task ImportX509Certificate2Collection(X509Certificate2Collection collection, string name)
        {
            // Names come from the file name without extension and are compared ignoring case, so
            // "Client.pem" is rejected when "client" already exists.
            if (ViewModel?.WifiCerts?.Any(existingWifiCert => existingWifiCert?.name?.Equals(name, StringComparison.InvariantCultureIgnoreCase) is true) is true)
            {
                string localMessage = TryFindResource("Message_Wifi_Cert_UniqueName_Error") as string;
                TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog { MessageText = localMessage });
                return;
            }

            string pemCertificates = ExportCertificateCollectionToPem(collection);

            // The identity is the simple name of the first certificate. With an empty collection,
            // indexing throws, and the caller's catch reports it.
            WifiCert newWifiCert = new WifiCert
            {
                body = pemCertificates,
                name = name,
                identity = collection[0].GetNameInfo(X509NameType.SimpleName, false) ?? string.Empty,
            };

            // Each certificate is shown one by one only after the new entry has been stored.
            await ViewModel.AddWifiCert(newWifiCert);                   

            foreach (X509Certificate2 certificate in collection)
            {
                X509Certificate2UI.DisplayCertificate(certificate);
            }
        }

        /// <summary>
        /// Each certificate's PEM text, with its key if it has one, is followed by an extra blank
        /// line.
        /// </summary>
        private static string ExportCertificateCollectionToPem(X509Certificate2Collection collection)
        {
            StringBuilder pemBuilder = new StringBuilder();

            foreach (X509Certificate2 certificate in collection)
            {
                pemBuilder.AppendLine(ExportCertificateToPem(certificate));
                pemBuilder.AppendLine();
            }

            return pemBuilder.ToString();
        }

        private static string ExportCertificateToPem(X509Certificate2 certificate)
        {
            StringBuilder pemBuilder = new StringBuilder();

            // Append the certificate section
            pemBuilder.AppendLine("-----BEGIN CERTIFICATE-----");
            // The DER bytes are Base64-encoded with line breaks every 76 characters.
            pemBuilder.AppendLine(Convert.ToBase64String(certificate.Export(X509ContentType.Cert), Base64FormattingOptions.InsertLineBreaks));
            pemBuilder.AppendLine("-----END CERTIFICATE-----");
            pemBuilder.AppendLine(); // Separate additional keys

            // Append private key if present
            if (certificate.PrivateKey != null)
            {
                // GetKeyPair converts the .NET key to a BouncyCastle pair, and only its private
                // half is written.
                var keyPair = DotNetUtilities.GetKeyPair(certificate.PrivateKey);

                // The writer wraps the same builder, so the key block goes directly after the
                // certificate text.
                using (var stringWriter = new StringWriter(pemBuilder))
                {
                    var pemWriter = new PemWriter(stringWriter);
                    pemWriter.WriteObject(keyPair.Private);
                }
            }

            return pemBuilder.ToString();
        }

        private async void LorledorPanelHeader_DeleteButtonClicked(object sender, RoutedEventArgs e)
        {
            if (ViewModel?.SelectedCert != null)
                await ViewModel.DeleteWifiCert(ViewModel.SelectedCert);
        }

        /// <summary>
        /// GetPassword returns a new character array from the stored string on each call.
        /// </summary>
        private sealed class PasswordFinder : IPasswordFinder
        {
            private readonly string password;
            public PasswordFinder(string password)
            {
                this.password = password;
            }
            public char[] GetPassword()
            {
                return password.ToCharArray();
            }
        }
    }
}

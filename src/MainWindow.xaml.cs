/*
 * Edits the OEM information values kept under the registry key Res.RPath. Save validates the form,
 * then writes the logo, manufacturer, model and optional support fields to the registry. Backup
 * writes the six current registry values as Base64 lines to a file, and load reads such a file
 * back into the text boxes. Backup and load share the same six-line order and the placeholder
 * "ONF", which GetOemValue returns for a missing or empty value and which the loader turns back
 * into empty fields for four of them. Status text goes to the debug box through WriteTBox.
 */
namespace OEMEdit
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Globalization;
    using System.IO;
    using Microsoft.Win32;
    using System;
    using System.Text;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            this.InitializeComponent();
            // The number is built as major version, a dot, then MajorRevision, so the test depends
            // on the major version alone: a major of 5 gives "5.x", which is below 6.0 whatever
            // follows the dot, and a major of 6 or higher passes.
            var version_ = double.Parse(Environment.OSVersion.Version.Major + "." + Environment.OSVersion.Version.MajorRevision, CultureInfo.InvariantCulture);
            if(version_ < 6.0)
            {
                MessageBox.Show("Your version of Windows is not supported. Please use Windows Vista or later.");
                this.Close();
            }

            this.logoBrowseBtn.ToolTip = "Click to navigate to the image's path. Logos must be 120x120, and .bmp files.";
            // Each tooltip is set on both the label and its text box, so hovering over either one
            // shows the same text.
            var logo_tooltip = "The logo of the OEM that will displayed in the control panel.";
            var manuf_tooltip = "The name of the system manufacturer (i.e. Your Company, LLC)";
            var model_tooltip = "The model name of the system (i.e. SomeSystem X7)";
            var hours_tooltip = "The hours at which your company  or business provides support.\nNot required.";
            var phone_tooltip = "The telephone number of your company or business.\nNot required.";
            var web_tooltip = "The website of your company or business.\nNot required.";
            this.logoTBox.ToolTip = logo_tooltip;
            this.logoLbl.ToolTip = logo_tooltip;
            this.manufLbl.ToolTip = manuf_tooltip;
            this.manufTBox.ToolTip = manuf_tooltip;
            this.modelLbl.ToolTip = model_tooltip;
            this.modelTBox.ToolTip = model_tooltip;
            this.supportLbl.ToolTip = hours_tooltip;
            this.supportTBox.ToolTip = hours_tooltip;
            this.phoneLbl.ToolTip = phone_tooltip;
            this.phoneTBox.ToolTip = phone_tooltip;
            this.webLbl.ToolTip = web_tooltip;
            this.webTBox.ToolTip = web_tooltip;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void logoBrowseBtn_Click(object sender, RoutedEventArgs e)
        {
            var opener_ = new OpenFileDialog();
            opener_.Title = "Select A Logo";
            opener_.Filter = "Bitmap Image (*.bmp)|*.bmp";
            opener_.InitialDirectory = "%windir%\\System32";
            opener_.Multiselect = false;
            opener_.ShowDialog(this);
            // FileName stays empty when the dialog is cancelled, so the box keeps its previous
            // text.
            if(opener_.FileName.Length > 0)
            {
                this.logoTBox.Text = opener_.FileName;
            }
        }

        private void saveBtn_Click(object sender, RoutedEventArgs e)
        {
            // Counts failed checks on the three required-looking fields, but each field that
            // passes is written at once, so a save that reports an error can still have written
            // some of them.
            var invalidCount = 0;
            // An empty logo path passes this check and is written as an empty value; only a
            // non-empty path to a file that does not exist counts as invalid.
            if (!File.Exists(this.logoTBox.Text) && this.logoTBox.Text.Length > 0)
            {
                invalidCount++;
            }
            else
            {
                Registry.SetValue(Res.RPath, "Logo", this.logoTBox.Text);
            }

            if (this.manufTBox.Text.Length <= 0)
            {
                invalidCount++;
            }
            else
            {
                Registry.SetValue(Res.RPath, "Manufacturer", this.manufTBox.Text);
            }

            if (this.modelTBox.Text.Length <= 0)
            {
                invalidCount++;
            }
            else
            {
                Registry.SetValue(Res.RPath, "Model", this.modelTBox.Text);
            }

            // The optional support values below are reached only when all three checks passed.
            if(invalidCount > 0)
            {
                MessageBox.Show("The input was either invalid or missing for OEM Logo (not required),  Manufacturer, or System Model.",
                    "Error Occured",
                    MessageBoxButton.OK,
                    MessageBoxImage.Hand,
                    MessageBoxResult.None,
                    MessageBoxOptions.None);
                return; // no reason to continue writing.
            }
            
            // Empty optional fields are skipped rather than written, so any value already in the
            // registry for them stays in place.
            if(this.supportTBox.Text.Length > 0)
            {
                Registry.SetValue(Res.RPath, "SupportHours", this.supportTBox.Text);
            }

            if(this.phoneTBox.Text.Length > 0)
            {
                Registry.SetValue(Res.RPath, "SupportPhone", this.phoneTBox.Text);
            }

            if(this.webTBox.Text.Length > 0)
            {
                Registry.SetValue(Res.RPath, "SupportURL", this.webTBox.Text);
            }

            this.WriteTBox("Saved.", Colors.Green);
        }

        // Writes current settings from the OEMInfo registry RPath to a .oem file.
        private void backupBtn_Click(object sender, RoutedEventArgs e)
        {
            // The name is relative, so the backup goes into the process's current directory as a
            // file named ".oem", replacing any earlier one.
            using (var writer = new StreamWriter(".oem"))
            {
                // The order of these six lines must match the indexes that fromfileBtn_Click reads
                // back; a missing value is written as the encoding of "ONF".
                writer.WriteLine(this.ToBase64(this.GetOemValue("Logo")));
                writer.WriteLine(this.ToBase64(this.GetOemValue("Manufacturer")));
                writer.WriteLine(this.ToBase64(this.GetOemValue("Model")));
                writer.WriteLine(this.ToBase64(this.GetOemValue("SupportHours")));
                writer.WriteLine(this.ToBase64(this.GetOemValue("SupportPhone")));
                writer.WriteLine(this.ToBase64(this.GetOemValue("SupportURL")));

                writer.Close();
                writer.Dispose();
            }

            this.WriteTBox("Wrote file.", Colors.Green);
        }

        // string to base64
        internal string ToBase64(string text)
        {
            // Encodes the text's UTF-8 bytes; for example, "ONF" becomes "T05G".
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }

        // base64 to string
        internal string FromBase64(string base64)
        {
            // Throws FormatException for text that is not Base64 and ArgumentNullException for
            // null, which are the two cases fromfileBtn_Click catches as an invalid file.
            return Encoding.UTF8.GetString(Convert.FromBase64String(base64));
        }

        // Returns string of value in OEMInfo registry RPath
        internal string GetOemValue(string valueName)
        {
            // When the key or value is absent, GetValue returns null or the "ONF" default, and an
            // existing empty string fails the length test, so all of these end in "ONF"; otherwise
            // the value is read a second time and returned.
            if(Registry.GetValue(Res.RPath, valueName, "ONF")?.ToString().Length > 0)
            {
                return (string)Registry.GetValue(Res.RPath, valueName, "ONF");
            }

            return "ONF";
        }

        // Dump Contents of normal exceptions
        internal void DUMP(Exception ex)
        {
            // Names the dump after the current time down to the second; two dumps within the same
            // second write to the same file in the current directory, and the later one replaces
            // the earlier.
            var dateTime = DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss", CultureInfo.InvariantCulture);
            using (var writer = new StreamWriter($"{dateTime}.dmp"))
            {
                writer.WriteLine(ex.Message);
                writer.WriteLine(ex.Source);
                writer.WriteLine(ex.HelpLink);
            }
        }

        private void fromfileBtn_Click(object sender, RoutedEventArgs e)
        {
            var opener_ = new OpenFileDialog();
            opener_.Multiselect = false;
            opener_.Filter = "OEM Information File (*.oem)|*.oem";
            opener_.Title = "Select OEM Information File (*.oem)";
            opener_.ShowDialog(this);

            if(opener_.FileName.Length > 0)
            {
                try
                {
                    using(var reader = new StreamReader(opener_.OpenFile()))
                    {
                        string[] values = new string[6];
                        // Reads exactly six lines. In a shorter file, ReadLine returns null and
                        // FromBase64 throws ArgumentNullException, which is reported as an invalid
                        // file; any lines after the sixth are ignored.
                        for(int i = 1; i <= 6; i++)
                        {
                            values[i - 1] = this.FromBase64(reader.ReadLine());
                        }
                        // index 0 == logo
                        // 1 = manufacturer
                        // 2 = model
                        // 3 = support hours
                        // 4 = support phone number
                        // 5 = support web page
                        this.logoTBox.Text = values[0] == "ONF" ? "" : values[0];
                        // Manufacturer and model are copied unchanged, so an "ONF" placeholder
                        // from a backup shows up in these boxes as literal text.
                        this.manufTBox.Text = values[1];
                        this.modelTBox.Text = values[2];
                        this.supportTBox.Text = values[3] == "ONF" ? "" : values[3];
                        this.phoneTBox.Text = values[4] == "ONF" ? "" : values[4];
                        this.webTBox.Text = values[5] == "ONF" ? "" : values[5];

                        this.WriteTBox("Loaded file.", Colors.Green);
                    }
                }
                catch(IOException ex)
                {
                    // Covers I/O failures while opening or reading the file; the exception is
                    // dumped before the message is shown.
                    this.DUMP(ex);
                    MessageBox.Show("Please make sure no other programs are using the selected file.",
                        "Could not access file",
                        MessageBoxButton.OK,
                        MessageBoxImage.Hand);
                }
                catch(Exception ex) when (ex is FormatException || ex is ArgumentNullException)
                {
                    this.DUMP(ex);
                    MessageBox.Show("The selected file is not a valid OEM Information File.",
                        "Could not read file",
                        MessageBoxButton.OK,
                        MessageBoxImage.Hand);
                }
            }
        }

        // Opens the About window over this one; it closes with its owner.
        private void aboutBtn_Click(object sender, RoutedEventArgs e)
        {
            var about_ = new About();
            about_.Owner = this;
            about_.Show();
        }

        private void cancelBtn_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        // Writes to debug box.
        internal void WriteTBox(string text)
        {
            // Uses black when no color is given.
            this.WriteTBox(text, Colors.Black);
        }

        internal void WriteTBox(string text, Color color)
        {
            this.ClearTBox();
            this.debugTBox.Text = text;
            // A new brush is made on each call, so every message carries its own color.
            this.debugTBox.Foreground = new SolidColorBrush(color);
        }

        // Clears the debug box.
        internal void ClearTBox()
        {
            this.debugTBox.Text = "";
        }
    }
}

/*
 * A WPF settings dialog for choosing the interface scale and color, turning on resizing of the
 * dialog itself, and clearing the cache. The constructor fills the scale list from the primary
 * screen height, restores the saved values from Data, centers the dialog over MainWindow.MW, and
 * only then sets isOpen. Scale and color changes are previewed on the main window right away.
 * Apply stores them in Data and an INI file. ClosePanel sends Data's values back to the main
 * window whenever the working copies differ, so Cancel or the close button undoes any preview.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PELROLIA._AFK_Idle_Game
{
    public partial class Setting : Window
    {

        /// <summary>
        /// Labels for the scale combo box; a label's position is the index passed to SetupZoom, so
        /// the order must match its cases 0–8.
        /// </summary>
        private readonly List<string> scaleInterfaceList = new List<string>();

        /// <summary>
        /// Working copies of the chosen color and scale indexes; ClosePanel compares them with Data
        /// to decide whether the main window needs reverting.
        /// </summary>
        private int interfaceColor;
        private int scaleIndex;

        /// <summary>
        /// Stays false during construction, so selection and check events raised while the controls
        /// are filled are ignored.
        /// </summary>
        private bool isOpen;

        public Setting()
        {
            InitializeComponent();
            SetScaleInterface();
        }

        private void SetScaleInterface()
        {
            // Each label is added only when the screen height reaches its threshold, so shorter
            // screens get a shorter list. For example, a height of 900 passes the 696, 779 and 831
            // checks and yields 50%, 67%, 75% and 80% (indexes 0–3).
            double value = SystemParameters.PrimaryScreenHeight;

            scaleInterfaceList.Add("50%");

            if (value >= 696)
            {
                scaleInterfaceList.Add("67%");
            }
            if (value >= 779)
            {
                scaleInterfaceList.Add("75%");
            }
            if (value >= 831)
            {
                scaleInterfaceList.Add("80%");
            }
            if (value >= 935)
            {
                scaleInterfaceList.Add("90%");
            }
            if (value >= 1038)
            {
                scaleInterfaceList.Add("100%");
            }
            if (value >= 1142)
            {
                scaleInterfaceList.Add("110%");
            }
            if (value >= 1298)
            {
                scaleInterfaceList.Add("125%");
            }
            if (value >= 1557)
            {
                scaleInterfaceList.Add("150%");
            }
            scaleComboBox.ItemsSource = scaleInterfaceList.ToArray();

            // When resizing is saved as on, the dialog is scaled before it is centered, so the
            // centering below uses the scaled Width and Height.
            if (Data.INTERFACE_RESIZE == 1)
            {
                checkBox.IsChecked = true;
                SetupZoom(Data.SCALE_INDEX);
            }
            else
            {
                checkBox.IsChecked = false;
            }

            Top = MainWindow.MW.Top + ((MainWindow.MW.Height - Height) / 2);
            Left = MainWindow.MW.Left + ((MainWindow.MW.Width - Width) / 2);

            // Setting SelectedIndex raises the selection handlers, but isOpen is still false, so
            // nothing is previewed and the fields keep the saved values.
            interfaceColor = interfaceColorComboBox.SelectedIndex = Data.INTERFACE_COLOR;
            scaleIndex = scaleComboBox.SelectedIndex = Data.SCALE_INDEX;

            isOpen = true;
        }

        /// <summary>
        /// Checking the box resizes the dialog to the currently chosen scale; the isOpen guard
        /// skips the check made during construction.
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            if (isOpen)
            {
                SetupZoom(scaleIndex);
            }
        }


        private void Drag_MouseDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void ClosePanel(object sender, RoutedEventArgs e)
        {
            ClosePanel();
        }

        /// <summary>
        /// Acts only on a real change after opening: it previews the scale on the main window and
        /// also rescales this dialog if resizing is checked.
        /// </summary>
        private void ScaleComboBox_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
        {
            if (scaleIndex != scaleComboBox.SelectedIndex && isOpen)
            {
                scaleIndex = scaleComboBox.SelectedIndex;
                MainWindow.MW.SetupZoom(scaleIndex);
                if (checkBox.IsChecked.Value)
                {
                    SetupZoom(scaleIndex);
                }
            }

        }
        /// <summary>
        /// Previews the new color on the main window; it is kept only if Apply copies it into Data
        /// before closing.
        /// </summary>
        private void InterfaceColorComboBox_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
        {
            if (interfaceColor != interfaceColorComboBox.SelectedIndex && isOpen)
            {
                interfaceColor = interfaceColorComboBox.SelectedIndex;
                MainWindow.MW.ChangeInterfaceColor(interfaceColor);
            }
        }

        /// <summary>
        /// Any exception is swallowed, so the confirmation text appears only when the main window's
        /// ClearCache returns normally.
        /// </summary>
        private void ClearCache(object sender, RoutedEventArgs e)
        {
            try
            {
                MainWindow.MW.ClearCache();
                txtInfo.Content = "Кэш успешно очищен!";
                ClearTextInfo();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Blanks the message after five seconds; each call starts its own independent delay.
        /// </summary>
        private async void ClearTextInfo()
        {
            await Task.Delay(5000);
            txtInfo.Content = "";
        }

        private void ButtonSettingCancel(object sender, RoutedEventArgs e)
        {
            ClosePanel();
        }

        /// <summary>
        /// Data is updated before ClosePanel runs, so the working copies match Data and the
        /// previewed settings stay on the main window. Convert.ToInt32 turns the nullable check
        /// state into 1 for true and 0 for false or null. Values go under the "Config" section of
        /// the INI file. If an exception occurs, the dialog still closes.
        /// </summary>
        private void ButtonSettingApply(object sender, RoutedEventArgs e)
        {
            try
            {
                Data.INTERFACE_COLOR = interfaceColor;
                Data.SCALE_INDEX = scaleIndex;
                Data.INTERFACE_RESIZE = Convert.ToInt32(checkBox.IsChecked);

                IniFile ini = new IniFile(Data.FILE_CONFIG);
                ini.Write("ScaleIndex", Data.SCALE_INDEX.ToString(), "Config");
                ini.Write("InterfaceColor", Data.INTERFACE_COLOR.ToString(), "Config");
                ini.Write("InterfaceResize", Convert.ToInt32(checkBox.IsChecked).ToString(), "Config");

            }
            catch (Exception)
            {

            }
            ClosePanel();
        }

        /// <summary>
        /// Reverts any previewed color or scale that was not applied, clears the open flag in Data,
        /// and closes the window.
        /// </summary>
        private void ClosePanel()
        {
            if (interfaceColor != Data.INTERFACE_COLOR)
            {
                MainWindow.MW.ChangeInterfaceColor(Data.INTERFACE_COLOR);

            }
            if (scaleIndex != Data.SCALE_INDEX)
            {
                MainWindow.MW.SetupZoom(Data.SCALE_INDEX);

            }
            Data.IS_SETTING_PANEL_OPEN = false;
            Close();
        }

        /// <summary>
        /// Maps a scale index to a factor and multiplies the dialog's base layout by it. For
        /// example, index 7 gives 1.25, so the window becomes 562.5 × 312.5. Any index outside 0–8
        /// falls back to 1.0.
        /// </summary>
        public void SetupZoom(int zoom)
        {
            try
            {
                double scale;

                switch (zoom)
                {
                    case 0:
                        scale = 0.5;
                        break;
                    case 1:
                        scale = 0.67;
                        break;
                    case 2:
                        scale = 0.75;
                        break;
                    case 3:
                        scale = 0.81;
                        break;
                    case 4:
                        scale = 0.91;
                        break;
                    case 5:
                        scale = 1.0;
                        break;
                    case 6:
                        scale = 1.1;
                        break;
                    case 7:
                        scale = 1.25;
                        break;
                    case 8:
                        scale = 1.5;
                        break;
                    default:
                        scale = 1.0;
                        break;
                }

                // All numbers below are the layout's sizes, margins and font sizes at factor 1.0,
                // so each one scales in proportion with the window.
                Width = 450 * scale;
                Height = 250 * scale;

                close.Width = 18 * scale;
                close.Height = 18 * scale;
                close.Margin = new Thickness(0, 13 * scale, 20 * scale, 0);

                txtTitleGrid.Width = 450 * scale;
                txtTitleGrid.Height = 40 * scale;

                txtTitle.FontSize = 22 * scale;

                contentGrid.Width = 410 * scale;
                contentGrid.Height = 60 * scale;
                contentGrid.Margin = new Thickness(0, 70 * scale, 0, 0);

                // Labels, combo boxes and info text share a base font size of 14, so they scale
                // together.
                txtScale.FontSize = txtColor.FontSize = txtClear.FontSize = scaleComboBox.FontSize = interfaceColorComboBox.FontSize = 14 * scale;

                txtScale.Width = txtColor.Width = txtClear.Width = 140 * scale;
                txtScale.Height = txtColor.Height = txtClear.Height = 40 * scale;

                txtScale.Margin = new Thickness(-10 * scale, 0, 0, 0);
                txtColor.Margin = new Thickness(135 * scale, 0, 0, 0);
                txtClear.Margin = new Thickness(280 * scale, 0, 0, 0);

                scaleComboBox.Width = clearCache.Width = 100 * scale;
                interfaceColorComboBox.Width = 150 * scale;
                scaleComboBox.Height = clearCache.Height = interfaceColorComboBox.Height = 24 * scale;

                // The drop-down height scales too, so the visible part of the list keeps the same
                // proportion.
                scaleComboBox.MaxDropDownHeight = interfaceColorComboBox.MaxDropDownHeight = 115 * scale;

                scaleComboBox.Margin = new Thickness(10 * scale, 33 * scale, 0, 0);
                interfaceColorComboBox.Margin = new Thickness(130 * scale, 33 * scale, 0, 0);
                clearCache.Margin = new Thickness(300 * scale, 33 * scale, 0, 0);

                buttonGrid.Width = 420 * scale;
                buttonGrid.Height = 40 * scale;
                buttonGrid.Margin = new Thickness(0, 0, 0, 30 * scale);

                button_setting_ok.Width = button_setting_apply.Width = 100 * scale;
                button_setting_ok.Height = button_setting_apply.Height = 24 * scale;

                // The two buttons are placed 120 units to each side of the center of buttonGrid.
                button_setting_ok.Margin = new Thickness(0, 0, 120 * scale, 0);
                button_setting_apply.Margin = new Thickness(120 * scale, 0, 0, 0);


                checkBoxGrid.Width = 410 * scale;
                checkBoxGrid.Height = 30 * scale;
                checkBoxGrid.Margin = new Thickness(0, 135 * scale, 0, 0);

                checkBox.FontSize = 16 * scale;
                checkBox.Width = 290 * scale;
                checkBox.Height = 20 * scale;
                checkBox.Margin = new Thickness(25 * scale, 0, 0, 0);


                // The info line sits at 158, just below the checkbox row at 135, so the cache
                // message does not overlap it.
                txtInfoGrid.Width = 410 * scale;
                txtInfoGrid.Height = 30 * scale;
                txtInfoGrid.Margin = new Thickness(0, 158 * scale, 0, 0);

                txtInfo.FontSize = 14 * scale;
                txtInfo.Width = 410 * scale;
                txtInfo.Height = 40 * scale;

            }
            catch (Exception)
            {

            }
        }
    }
}

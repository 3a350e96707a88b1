/*
 * Popup that shows one weather reading and collects a text entry. The constructor puts
 * temperature, feels-like value and wind speed into one label, shows the wind direction and the
 * quoted subject, picks a condition icon and rotates the direction arrow. A tap closes the popup
 * without calling back. The button closes it and then passes the Desc text to the callback, as an
 * empty string when that text is null or empty.
 */
using Mopups.Pages;
using Mopups.Services;
using Microsoft.Maui.Controls;
using rentaLix.Model;
using System;

namespace rentaLix.Popup;
public partial class WeatherPopup : PopupPage
{
    /// <summary>
    /// Receives the Desc text from the button handler; the tap handler never calls it.
    /// </summary>
    Action<string> _action;
    public WeatherPopup(WeatherData weatherData, Action<string> action)
    {
        InitializeComponent();
        this._action = action;

        // Example: Temperature 21, FeelLike 19 and WindSpeed 7 give "21/19°C, 7 mph, ", trailing
        // separator included.
        Temperature.Text = weatherData.Temperature.ToString() + "/" + weatherData.FeelLike.ToString() + "°C, "
                                + weatherData.WindSpeed.ToString() + " mph, ";
        WindDirection.Text = weatherData.WindDirection;
        // Wraps the text in quote marks with inner spaces, so Paris shows as " Paris " including
        // the quotes.
        Weatherfor_Lbl.Text = "\" " + weatherData.WeatherFor + " \"";
        getImageFor(weatherData.WeatherCondition);
        rotateImageAngle(weatherData.WindDirection);
    }

    void rotateImageAngle(string windDirection)
    {
        // Any exception is swallowed, leaving the arrow's rotation as it was.
        try
        {
            // Maps the 16 compass points to clockwise degrees from north in 22.5° steps; for
            // example, WSW is step 11, and 11 × 22.5 = 247.5. Any other string, including null,
            // matches no case and leaves the rotation unchanged.
            switch (windDirection)
            {
                case "NNW":
                    Nav_Img.Rotation = 337.5;
                    break;
                case "NW":
                    Nav_Img.Rotation = 315;
                    break;
                case "WNW":
                    Nav_Img.Rotation = 292.5;
                    break;
                case "ENE":
                    Nav_Img.Rotation = 67.5;
                    break;
                case "NE":
                    Nav_Img.Rotation = 45;
                    break;
                case "NNE":
                    Nav_Img.Rotation = 22.5;
                    break;
                case "ESE":
                    Nav_Img.Rotation = 112.5;
                    break;
                case "SSE":
                    Nav_Img.Rotation = 157.5;
                    break;
                case "SE":
                    Nav_Img.Rotation = 135;
                    break;
                case "W":
                    Nav_Img.Rotation = 270;
                    break;
                case "E":
                    Nav_Img.Rotation = 90;
                    break;
                case "N":
                    Nav_Img.Rotation = 0;
                    break;
                case "S":
                    Nav_Img.Rotation = 180;
                    break;
                case "SSW":
                    Nav_Img.Rotation = 202.5;
                    break;
                case "SW":
                    Nav_Img.Rotation = 225;
                    break;
                case "WSW":
                    Nav_Img.Rotation = 247.5;
                    break;
            }
        }
        catch (Exception ex)
        {

            
        }
       
    }

    void getImageFor(int val)
    {
        try
        {
            // Condition codes 0 to 18 each select one bundled image; any other code clears the
            // source to an empty string.
            switch (val)
            {
                case 0:
                    icn.Source = "a.png";
                    break;
                case 1:
                    icn.Source = "b.png";
                    break;
                case 2:
                    icn.Source = "c.png";
                    break;
                case 3:
                    icn.Source = "d.png";
                    break;
                case 4:
                    icn.Source = "e.png";
                    break;
                case 5:
                    icn.Source = "f.png";
                    break;
                case 6:
                    icn.Source = "g.png";
                    break;
                case 7:
                    icn.Source = "h.png";
                    break;
                case 8:
                    icn.Source = "i.png";
                    break;
                case 9:
                    icn.Source = "j.png";
                    break;
                case 10:
                    icn.Source = "k.png";
                    break;
                case 11:
                    icn.Source = "l.png";
                    break;
                case 12:
                    icn.Source = "m.png";
                    break;
                case 13:
                    icn.Source = "n.png";
                    break;
                case 14:
                    icn.Source = "o.png";
                    break;
                case 15:
                    icn.Source = "p.png";
                    break;
                case 16:
                    icn.Source = "q.png";
                    break;
                case 17:
                    icn.Source = "r.png";
                    break;
                case 18:
                    icn.Source = "s.png";
                    break;
                default:
                    icn.Source = "";
                    break;
            }
        }
        catch (Exception ex)
        {

    
        }
       
    }

    /// <summary>
    /// Closes without invoking the callback.
    /// </summary>
    async void TapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
    {
        await MopupService.Instance.PopAsync(true);
    }

    async void BtnY_Clicked(System.Object sender, System.EventArgs e)
    {
        await MopupService.Instance.PopAsync(true);
        // Pops first, then calls back; null or empty text is passed as an empty string, so the
        // callback never receives null.
        _action.Invoke(string.IsNullOrEmpty(Desc.Text) ? "" :Desc.Text);
    }
}
